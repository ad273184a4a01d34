/// <summary>
/// HuntDefine class.
/// </summary>
public class	HuntDefine
{
	/// <summary>
	/// Implicit values run from 0, so eMetroEx is 6 and eMax = 7 counts the stages.
	/// </summary>
	public enum EStage
	{
		eNewYork		= 0,
		eJungle,
		eCasino,
		eCarrier,
		eBallPark,
		ePrison,
		eMetroEx,
		eMax
	};
	//-------------------------------------------
	/// <summary>Casino props in the emitter's gimmick list (same order as HuntAssetDefine.CASINO_OBJ_NAME).</summary>
	public enum EStageCasino
	{
		/// <summary>
		/// Aliases the casino asset indices so either enum names the same slot: eOBJ_ATTACH_MEDAL =
		/// 0 ("Coin") and eOBJ_STUN = 1 ("Stun").
		/// </summary>
		eOBJ_ATTACH_MEDAL	= (int)HuntAssetDefine.EGCasino.eCoin,
		eOBJ_STUN			= (int)HuntAssetDefine.EGCasino.eStun,
	}
	//-------------------------------------------
	public enum EGimmickType
	{
		eExp			= 0,
		eFlame,
		eMax,
	}
	//-------------------------------------------
	public enum EHuntType
	{
		/// <summary>
		/// The values are implicit from 0, e.g. eTutorial = 6 and eEventSpCoin = 8. Inserting a
		/// member shifts every later value.
		/// </summary>
		eFree			= 0,
		eNormal,
		eSpecial,
		eCoinFirst,
		eCoin,
		eEvent,
		eTutorial,
		eEventSpTicket,
		eEventSpCoin,
	}
	//-------------------------------------------
	/// <summary>Enemy kinds of the older hunt enemies (HEnemy01..11, HEnemyBoss01), one per class.</summary>
	public enum EEnemy
	{
		/// <summary>
		/// There are twelve kinds with eMax = 12, and eHEnemyBoss01 = 11 follows the eleven regular
		/// enemies.
		/// </summary>
		eHEnemy01		= 0,
		eHEnemy02,
		eHEnemy03,
		eHEnemy04,
		eHEnemy05,
		eHEnemy06,
		eHEnemy07,
		eHEnemy08,
		eHEnemy09,
		eHEnemy10,
		eHEnemy11,
		eHEnemyBoss01,
		eMax
	};
	//-------------------------------------------
	public enum EEnemyType
	{
		/// <summary>
		/// eMax = 6. The per-type tables below add two more slots after these six.
		/// </summary>
		eWalker			= 0,
		eHunter,
		eAttacker,
		eStrTop,
		eStrRoof,
		eParachute,
		eMax
	};
	/// <summary>
	/// Holds five rates for the first five enemy types, so eParachute has no entry. The values sum
	/// to 100 (6+9+5+40+40).
	/// </summary>
	public static float[]	ENEMY_TYPE_APP_RATE	= { 6.0f, 9.0f, 5.0f, 40.0f, 40.0f };
	//-------------------------------------------
	public enum EBoss
	{
		/// <summary>
		/// The sound and attack tables below each have eight entries. Indices 0 to 5 are the
		/// EEnemyType members, index 6 is labelled EBoss.eCreature and index 7 is labelled
		/// EBoss.eMax, so a boss value is offset by the six enemy types.
		/// </summary>
		eCreature	= 0,
		eMax,
	}
	//-------------------------------------------
	public static string[]	s_SoundName	=
	{
		"SND4003",	//	EEnemyType.eWalker
		"SND4003",	//	EEnemyType.eHunter
		"SND4003",	//	EEnemyType.eAttacker
		"SND4004",	//	EEnemyType.eStrTop
		"SND4004",	//	EEnemyType.eStrRoof
		"SND4003",	//	EEnemyType.eParachute
		"SND4005",	//	EBoss.eCreature
		"SND4003",	//	HuntDefine.EBoss.eMax
	};
	//-------------------------------------------
	public static float[]	f_AttackRotateSpped	= 
	{
		80.0f,		//	EEnemyType.eWalker
		100.0f,		//	EEnemyType.eHunter
		100.0f,		//	EEnemyType.eAttacker
		100.0f,		//	EEnemyType.eStrTop
		150.0f,		//	EEnemyType.eStrRoof
		120.0f,		//	EEnemyType.eParachute
		100.0f,		//	EBoss.eCreature
		90.0f,		//	HuntDefine.EBoss.eMax
	};
	//-------------------------------------------
	public static float[]	f_AttackHitWaitTime	= 
	{
		0.8f,		//	EEnemyType.eWalker
		0.7f,		//	EEnemyType.eHunter
		0.8f,		//	EEnemyType.eAttacker
		0.75f,		//	EEnemyType.eStrTop
		0.0f,		//	EEnemyType.eStrRoof
		0.5f,		//	EEnemyType.eParachute
		0.75f,		//	EBoss.eCreature
		0.9f,		//	HuntDefine.EBoss.eMax
	};
	//-------------------------------------------
	public static float[]	f_ThrowAttackTime	= 
	{
		1.4f,		//	EEnemyType.eWalker
		1.2f,		//	EEnemyType.eHunter
		1.4f,		//	EEnemyType.eAttacker
		1.4f,		//	EEnemyType.eStrTop
		1.4f,		//	EEnemyType.eStrRoof
		1.4f,		//	EEnemyType.eParachute
		1.4f,		//	EBoss.eCreature
		1.4f,		//	HuntDefine.EBoss.eMax
	};
	//-------------------------------------------
	public enum EResType
	{
		/// <summary>
		/// HuntCardGetInfo.ResultType stores one of these values for each card result.
		/// </summary>
		eNone			= 0,
		eCharity, 
		eShot,
		eGimmick,
		eMachineGun,
		eBom,
		eCritical,
		eBomGun
	}
	//-------------------------------------------
	public const float HUNT_TIME					= 60.0f;
	public const int BULLET_NUM						= 5;
	public const float HUNT_FIELD_OF_VIEW			= 15.0f;
	//-------------------------------------------
	public const string SHOT_BULLET_TAG				= "ShotBullet";
	public const string SHOT_FLAME_TAG				= "ShotFire";
	public const string ENEMY_COLI_TAG				= "EnemyColi";
	public const string GIMMICK_COLI_TAG			= "GimmickColi";
	public const string THROW_COLI_TAG				= "ThrowColi";
	public const string GROUND_COLI_TAG				= "Ground";
	public const string ENEMY_TAG					= "Enemy" ;
	/// <summary>
	/// Each mask is a single bit: 0x100 is bit 8 and 0x200 is bit 9. OR-ing them gives 0x300, which
	/// selects both layers in one mask.
	/// </summary>
	public const int GROUND_LAYER_MASK				= 0x100 ;	//256
	public const int ENEMY_LAYER_MASK				= 0x200 ;	//512
	//-------------------------------------------
	public const int ENEMY_RADIUS_POP_COUNT			= 3;
	public const float ENEMY_ATTACK_RANGE			= 9f;	// カードの左右を回る距離
	public const float ENEMY_RADIUS_MAX				= 12.0f;
	public const float ENEMY_EMMITER_POS_Y			= -1000.0f;
	public const float BONUS_TIME					= 10.0f;
	//-------------------------------------------
	public const float SHOT_INTERVAL_TIME			= 1.0f;
	public const float LOADING_SOUND_TIME			= 2.0f;
	public const float LOADING_INTERVAL_TIME		= 0.4f;
	public const float LOADING_TIME					= 0.5f;
	public const float LOADING_AFTER_TIME			= 0.1f;
	public const float FLAME_BEFORE_END_TIME		= 0.8f;
	//-------------------------------------------
	public const float ROCK_ON_ANIM_SPEED			= 2f;	// ロックオン時の叫びポーズアニメーションの再生速度倍率
	//-------------------------------------------
	public const string ENEMY_EMIT_WALK_POS_TAG		= "EnemyEmitWalkPos";
	public const string ENEMY_EMIT_HUNT_POS_TAG		= "EnemyEmitHuntPos";
	public const string ENEMY_EMIT_ATK_POS_TAG		= "EnemyEmitAtkPos";
	public const string ENEMY_EMIT_TOP_POS_TAG		= "EnemyEmitTopPos";
	public const string ENEMY_EMIT_ROOF_POS_TAG		= "EnemyEmitRoofPos";
	public const string BARREL_COLI_NAME			= "Barrel/Barrel_Coli";
	public const string ENEMY_EMITTER_NAME			= "EnemyEmitter";
	/// <summary>
	/// This numeric format pads to two digits, e.g. 7.ToString("00") gives "07".
	/// </summary>
	public const string CARD_NUMBER_FORMAT			= "00" ;	//	リアルではずれるため追加
	//-------------------------------------------
	public enum EEventStage {
		/// <summary>
		/// Event stages start at 100, which keeps them apart from the EStage values 0 to 7. eMax is
		/// 101.
		/// </summary>
		eEvStage	= 100,
		eMax,
	}
	//-------------------------------------------
	public enum EResStatus
	{
		/// <summary>
		/// The values are distinct powers of two and can be OR-ed, e.g. eNormal | eBreak = 0x05.
		/// HuntCardGetInfo keeps such a result as a plain int ResultStatus.
		/// </summary>
		eNone			= 0x00,
		eNormal			= 0x01,
		e10Sec			= 0x02,
		eBreak			= 0x04,
		eDrumBreak		= 0x08,
		eDrumStun		= 0x10,
	};
	//-------------------------------------------
	public enum EHitColi
	{
		/// <summary>
		/// Classifies what a shot landed on. eNone (0) means nothing was hit.
		/// </summary>
		eNone			= 0,	//	当たらない
		eEnemy			= 1,	//	発砲場所が敵コリ
		eThrow			= 2,	//	発砲場所が攻撃コリ
		eGimmick		= 3,	//	発砲場所がギミックコリ
		eGround			= 4,	//	発砲場所が地面
	};
	//-------------------------------------------
	public enum EURCount
	{
		/// <summary>
		/// The three thresholds rise in steps of 100000, and eMax sits one above the highest, at
		/// 300001.
		/// </summary>
		eRatio150		= 100000,		//	確率アップ150%
		eRatio200		= 200000,		//	確率アップ200%
		eRatio300		= 300000,		//	確率アップ300%
		eMax			= 300001
	}
}
