/// <summary>
/// アビリティ.
/// </summary>
public class AbilityDefine
{
	//=========================================================================
	//	定数([UNET用]とある値はサーバ側のenum順と一致しないと不正動作する)
	//=========================================================================
	//! アビリティの不正値
	public const int	ABILITY_INVALID = -1;	//[UNET用]
	//! アビリティ効果の最大数
	public const int	ABILITY_EFFECT_MAX = 3;	//[UNET用]

	//! MPの最小値
	public const int	MP_VALUE_MIN = 0;
	//! MPの最大値
	public const int	MP_VALUE_MAX = 2000;

	//=========================================================================
	//	定義
	//=========================================================================
	//! パラメータ増減値：小
	public const float	ABILITY_RANK1_RATIO =  7.0f;
	//! パラメータ増減値：中
	public const float	ABILITY_RANK2_RATIO = 12.0f;
	//! パラメータ増減値：大
	public const float	ABILITY_RANK3_RATIO = 25.0f;
	//! パラメータ増減値：特大
	public const float	ABILITY_RANK4_RATIO = 50.0f;

	//! 威力.
	public enum ERank
	{
		/// <summary>
		/// eMax equals the number of ranks, 4. New ranks go before it.
		/// </summary>
		eRank1,			//小
		eRank2,			//中
		eRank3,			//大
		eRank4,			//特大

		/// <summary>
		/// Sentinel for counts and loops, not a real rank.
		/// </summary>
		eMax,
	}
	//! ステータス種別.
	public enum EStatus
	{
		/// <summary>
		/// eMax equals the number of statuses, 7. New statuses go before it.
		/// </summary>
		eHP,	//!< HP.
		eMP,	//!< MP.
		eAtk,	//!< 攻撃力.
		eDef,	//!< 防御力.
		eSpd,	//!< 速度.
		eInt,	//!< 知力.
		eLife,	//!< 無力化.

		eMax,	//!< 終端.
	}	
	//! 対象.
	public enum ETgt
	{
		/// <summary>
		/// eMax equals the number of targets, 2.
		/// </summary>
		eI,	//!< 自分(IdolyCard).
		eE,	//!< 敵(IdolyCard).
		
		eMax,
	}
	//! パラメータ参照タイプ　ゾンビも含む.
	public enum ETri
	{
		/// <summary>
		/// This enum has no eMax sentinel.
		/// </summary>
		eFast,				//Lvフィーバー
		eFirst,				//場に出たとき
		eAttack,			//攻撃時
		eDamage,			//被ダメージ時
        eDead,              //ゾンビ討伐後
	}
	//! タイプ.
	public enum EType
	{
		/// <summary>
		/// eMax equals the number of ability types, 10. New types go before it.
		/// </summary>
		eAssist,			//!< アシストアビリティ：攻撃力アップ
		eAttack,			//!< 攻撃
        eLifeDrain,			//!< ライフドレイン
        eEnergyDrain,		//!< エネルギードレイン
		eHeal,				//!< ヒール
		eGreaterHeal,		//!< グレーターヒール
		eRevival,			//!< 蘇生
		eLastStand,			//!< 一矢報いる（ラストスタンド）
		eQuickStrike,		//!< 中断(アビリティ発動したときにアビリティ発動を中断する)
		eSuicidalExplosion,	//!< 自爆(アビリティ発動したら自分が死ぬ)
        
		eMax,	//!< 終端.
	}

}
