/*
 * Runtime model of one card. Its constructors take server cards, trade entries, mission enemies,
 * colosseum rivals, master card rows or template IDs, and all of them route into Init. Init sets
 * the identity fields, builds CardAbilityInfo, resolves BaseCardData and computes base stats from
 * level and personality. Stats live in three Parameter layers: m_Card (base), m_Boost (server ext
 * values) and m_Equip (equipment effects), and the public totals sum all three. Order matters:
 * equipment effects read m_Card + m_Boost, so Init and SetExtParam must run before equipment
 * parameters are set.
 */
using System;
using System.Collections;
using UnityEngine;
using ZALDENEX.Net;

/// <summary>
/// カード情報。
/// </summary>
public class CardInfo
{
	/// <summary>
	/// アビリティ情報
	/// </summary>
	public	CardAbilityInfo			CardAbility { get; private set; }
	/// <summary>
	/// 基本カードマスターデータ
	/// </summary>
	public	BaseCardData			BaseCard { get; private set; }
	
	/// <summary>
	/// HP
	/// </summary>
	public	int	HP		{ get{ return m_Card.Hp + m_Boost.Hp + m_Equip.Hp; } }
	/// <summary>
	/// MP
	/// </summary>
	public	int	MP		{ get{ return m_Card.Mp + m_Boost.Mp + m_Equip.Mp; } }
	/// <summary>
	/// Atk
	/// </summary>
	public	int	Atk		{ get{ return m_Card.Atk + m_Boost.Atk + m_Equip.Atk; } }
	/// <summary>
	/// Def
	/// </summary>
	public	int	Def		{ get{ return m_Card.Def + m_Boost.Def + m_Equip.Def; } }
	/// <summary>
	/// Spd
	/// </summary>
	public	int	Spd		{ get{ return m_Card.Spd + m_Boost.Spd + m_Equip.Spd; } }
	/// <summary>
	/// Int
	/// </summary>
	public	int	Int		{ get{ return m_Card.Int + m_Boost.Int + m_Equip.Int; } }

	/// <summary>
	/// HP
	/// </summary>
	public	int	BasedHP		{ get{ return m_Card.Hp;  } }
	/// <summary>
	/// MP
	/// </summary>
	public	int	BasedMP		{ get{ return m_Card.Mp;  } }
	/// <summary>
	/// Atk
	/// </summary>
	public	int	BasedAtk	{ get{ return m_Card.Atk;  } }
	/// <summary>
	/// Def
	/// </summary>
	public	int	BasedDef	{ get{ return m_Card.Def; } }
	/// <summary>
	/// Spd
	/// </summary>
	public	int	BasedSpd	{ get{ return m_Card.Spd; } }
	/// <summary>
	/// Int
	/// </summary>
	public	int	BasedInt	{ get{ return m_Card.Int; } }

	/// <summary>
	/// 拡張HP（叩き割りボーナス）
	/// </summary>
	public	int	ExtHP		{ get{ return m_Boost.Hp ; } }
	/// <summary>
	/// 拡張MP（叩き割りボーナス）
	/// </summary>
	public	int	ExtMP		{ get{ return m_Boost.Mp ; } }
	/// <summary>
	/// 拡張Atk（叩き割りボーナス）
	/// </summary>
	public	int	ExtAtk		{ get{ return m_Boost.Atk ; } }
	/// <summary>
	/// 拡張Def（叩き割りボーナス）
	/// </summary>
	public	int	ExtDef		{ get{ return m_Boost.Def ; } }
	/// <summary>
	/// 拡張Spd（叩き割りボーナス）
	/// </summary>
	public	int	ExtSpd		{ get{ return m_Boost.Spd ; } }
	/// <summary>
	/// 拡張Int（叩き割りボーナス）
	/// </summary>
	public	int	ExtInt		{ get{ return m_Boost.Int ; } }
	
	/// <summary>
	/// ステータス
	/// </summary>
	private struct Parameter
	{
		/// <summary>
		/// Parameter is a struct, so each assignment to m_Card, m_Boost or m_Equip replaces the
		/// whole layer by value.
		/// </summary>
		public int Hp;
		public int Mp;
		public int Atk;
		public int Def;
		public int Spd;
		public int Int;
		
		public static Parameter Generate( int _hp ,int _mp ,int _atk ,int _def ,int _spd ,int _int )
		{
			var newParam = new Parameter();
			
			newParam.Hp = _hp;
			newParam.Mp = _mp;
			newParam.Atk = _atk;
			newParam.Def = _def;
			newParam.Spd = _spd;
			newParam.Int = _int;
			newParam.Dump();
			return newParam;
		}
		
		/// <summary>
		/// All fields default to zero; SetEquipParam uses this to clear the equipment layer.
		/// </summary>
		public static Parameter Generate( )
		{
			var param= new Parameter();
			param.Dump();
			return param;
		}
		public void Dump(){}
	}

	/// <summary>
	/// カードの能力値。
	/// </summary>
	private Parameter		m_Card  = new Parameter();
	/// <summary>
	/// 合成で高めた能力値
	/// </summary>
	private Parameter		m_Boost = new Parameter();
	/// <summary>
	/// 装備で高めた能力値
	/// </summary>
	private Parameter		m_Equip = new Parameter();

 	/// <summary>
    /// プレイヤたんが所有しているユニークカードID
    /// </summary>
	public int				UniqueCardID { get ; private set; }	
 	/// <summary>
    /// カードId
    /// </summary>
	public int				ID { get ; private set; }
	 
	/// <summary>
    /// 性格種別
    /// </summary>
	public CardDefine.EPersonality	Personality { get ; private set; }	
 
 	/// <summary>
    /// トレード性格
    /// </summary>
	public int						TradePersonality { get ; private set; }	
	
	/// <summary>
    /// 輪廻数
    /// </summary>
	public int				ReincarnateCount { get ; private set; }	
	/// <summary>
    /// 輪廻ポイント
    /// </summary>
	public int				ReincarnatePoint { get ; private set; }	
	 
 	/// <summary>
    /// カードレベル
    /// </summary>
	public int				Level { get ; private set; }	
 	/// <summary>
    /// カードレベルキャップ
    /// </summary>
	public int				LevelMax { get ; private set; }	
 	/// <summary>
    /// カード経験値
    /// </summary>
	public int				Exp { get ; private set; }	
 	/// <summary>
    /// カードの登録日時
    /// </summary>
	private ulong			m_RegisterDate;
	/// <summary>
	/// Only the RocCard constructor sets this; every other path leaves 0, which isGetCard reads as
	/// not obtained.
	/// </summary>
	public ulong			RegisterDate
	{
		get{ return m_RegisterDate;}	
		private set{m_RegisterDate = value;}
	}
	
		
 	/// <summary>
    /// 新規に獲得したカードフラグ
    /// </summary>
	public bool				IsNew { get ; private set; }	
 	/// <summary>
    /// 使用中判定
    /// </summary>
	public bool				IsUsed { get ; private set; }	

	public int				UsedColoosseumId { get ; private set; }	
	
	/// <summary>
	/// カード情報生成
	/// </summary>
	/// <param name="rocCard">カード情報の構造体</param>
	/// <returns>カード情報のクラス</returns>
	public static CardInfo CreateCard( RocCard rocCard )
	{
		return new CardInfo( rocCard );
	}

	/// <summary>
	/// カード情報生成
	/// </summary>
	/// <param name="rocTradeEntry">トレード情報の構造体</param>
	/// <returns>カード情報のクラス</returns>
	public static CardInfo CreateCard( RocTradeEntry rocTradeEntry )
	{
		return new CardInfo( rocTradeEntry );
	}
	
	/// <summary>
	/// カード情報生成
	/// </summary>
	/// <remarks>
	/// 武者修行ダンジョン専用機能。
	/// </remarks>
	/// <param name="tmMissionEnemyCardListAry">カード情報の構造体</param>
	/// <returns>カード情報のクラス</returns>
	public static CardInfo[] CreateCards( Tm_mission_enemy_card_list[] tmMissionEnemyCardListAry )
	{
		// Null or empty input returns null rather than an empty array, so callers must check for
		// null.
		if( tmMissionEnemyCardListAry == null ){ return null; }//!< 要素がゼロ
		if( tmMissionEnemyCardListAry.Length <= 0 ){ return null; }//!< 要素がゼロ

		System.Collections.ArrayList list = new System.Collections.ArrayList();
		                
		foreach( Tm_mission_enemy_card_list card in tmMissionEnemyCardListAry )
		{
			list.Add( new CardInfo( card ) );		
		}
		
		// ArrayList.ToArray with a type yields a typed CardInfo[].
		return (CardInfo[])(list.ToArray( typeof( CardInfo ) ));
	}

	/// <summary>
	/// 対応レア度指定でカードを取得
	/// </summary>
	public static CardInfo[] GetTradeCard(int rarelity)
	{
		// Each master row goes through the Tm_card_list constructor: invalid unique ID, eCool,
		// level 1, no boost or equipment.
		Tm_card_list[] card = ZALDENEXApp.SharedInstance.ParamManager.GetTmCardTradeList( rarelity );
		
		System.Collections.Generic.List<CardInfo> list = new System.Collections.Generic.List<CardInfo>();	
		 
		for ( int i=0; i < card.Length; ++i )
		{
			list.Add( new CardInfo( card[i]));
		}
		
		return list.ToArray();	
	}
     
	/// <summary>
	/// シミュレートカード生成
	/// </summary>
	/// <param name="source">元のカード</param>
	/// <param name="level">カードレベル</param>
	/// <param name="persoanl">性格</param>
	/// <returns></returns>
	public static CardInfo Simulate( CardInfo source, int level, int persoanl )
	{
		if( source == null ){ return null; }
		
		// Starts from the template-ID constructor (master abilities, level 1), then overrides
		// personality and level and recomputes only m_Card. Boost and equipment stay zero, and
		// LevelMax keeps the master cap.
		var cardInfo = new CardInfo( source.BaseCard.TemplateID );
		cardInfo.Personality = (CardDefine.EPersonality)persoanl;
		cardInfo.Level = level;
		cardInfo.m_Card = Parameter.Generate(
			GetStatusVal( CardDefine.EStatus.eHP, cardInfo.BaseCard, cardInfo.Level, persoanl )
			, GetStatusVal( CardDefine.EStatus.eMP, cardInfo.BaseCard, cardInfo.Level, persoanl )
			, GetStatusVal( CardDefine.EStatus.eAtk, cardInfo.BaseCard, cardInfo.Level, persoanl )
			, GetStatusVal( CardDefine.EStatus.eDef, cardInfo.BaseCard, cardInfo.Level, persoanl )
			, GetStatusVal( CardDefine.EStatus.eSpd, cardInfo.BaseCard, cardInfo.Level, persoanl )
			, GetStatusVal( CardDefine.EStatus.eInt, cardInfo.BaseCard, cardInfo.Level, persoanl ) );

		return cardInfo;
	}
	///////////////////////////////////////////////////
	
	
	public void Dump( ref string str )
	{
		// Appends one labelled line per field; BaseCardID is the masked template ID and the stats
		// are the three-layer totals.
		str += "CardName     : " + BaseCard.Name + "\n";
		str += "UniqueCardID : " + UniqueCardID + "\n";
		str += "BaseCardID   : " + BaseCardID + "\n";
		str += "Personality  : " + Personality + "\n";
		str += "Level        : " + Level + "\n";
		str += "LevelMax     : " + LevelMax + "\n";
		str += "Exp          : " + Exp + "\n";
		str += "HP           : " + HP + "\n";
		str += "MP           : " + MP + "\n";
		str += "Atk          : " + Atk + "\n";
		str += "Def          : " + Def + "\n";
		str += "Spd          : " + Spd + "\n";
		str += "Int          : " + Int + "\n";
	}
	
	public void Dump()
	{
		string str = string.Empty;
	
		Dump( ref str );
	}



	/// <summary>
	/// カード情報を、受信したカード情報で更新
	/// </summary>
	/// <param name="rocCard">受信したカード情報</param>
	public void UpdateFrom( RocCard rocCard )
	{
		// Init runs first so BaseCard and m_Card exist. Ext values follow, and equipment comes
		// last because its effects are computed from m_Card + m_Boost. Positive flag values map to
		// true.
		Init(
			rocCard.Index,
			rocCard.Id,
			(CardDefine.EPersonality)rocCard.Personality,
			rocCard.ReincarnateCount,
			rocCard.ReincarnatePoint,
			rocCard.Level,
			rocCard.LevelMax,
			rocCard.Exp,
			rocCard.IsNew > 0 ? true : false,
			rocCard.Reused > 0 ? true : false,
			rocCard.UsedColosseum,
			new int[] { rocCard.Ability0, rocCard.Ability1, rocCard.Ability2 }
		);
		
		SetExtParam( rocCard.ExtHp, rocCard.ExtMp, rocCard.ExtAtk, rocCard.ExtDef, rocCard.ExtSpd, rocCard.ExtInt );
		SetEquipParam( rocCard.IsEquipped0, rocCard.IsEquipped0Index );
	}
	public void UpdateFrom( RocTradeEntry rocEntry )
	{
		// A personality of -1 is computed as eCool (0) for stats, while the raw value is kept in
		// TradePersonality below.
		int personality = (rocEntry.CardPersonality == -1) ? 0 : rocEntry.CardPersonality;
		Init
		(
			rocEntry.EntryIndex,
			rocEntry.TemplateId,
			(CardDefine.EPersonality)personality,
			rocEntry.CardReincarnateCount,
			rocEntry.CardReincarnatePoint,
			rocEntry.CardLevel,
			rocEntry.CardLevelMax,
			rocEntry.CardExp,
			false,
			false,
			0,
			new int[] { rocEntry.CardAbility0, rocEntry.CardAbility1, rocEntry.CardAbility2 } );

		SetExtParam( rocEntry.CardExtHp, rocEntry.CardExtMp, rocEntry.CardExtAtk, rocEntry.CardExtDef, rocEntry.CardExtSpd, rocEntry.CardExtInt );
		// Must come after Init, because Init resets TradePersonality to eMax.
		TradePersonality = rocEntry.CardPersonality;
	}

	private CardInfo( RocCard rocCard )
	{
		UpdateFrom( rocCard );
		RegisterDate = rocCard.RegisterDate;
	}
	private CardInfo( RocTradeEntry rocTradeEntry )
	{
		UpdateFrom( rocTradeEntry );
	}

	/// <summary>
	/// カード情報生成
	/// </summary>
	/// <remarks>
	/// 武者修行ダンジョン専用機能。
	/// </remarks>
	/// <param name="tmMissionEnemyCardList"></param>
	private CardInfo( Tm_mission_enemy_card_list tmMissionEnemyCardList )
	{
		// Mission enemies have no reincarnation, use the pre-transmigration level cap and never
		// set equipment, so m_Equip stays zero.
		Init(tmMissionEnemyCardList.card_index,
			 tmMissionEnemyCardList.card_template_id,
			 (CardDefine.EPersonality)tmMissionEnemyCardList.type,
			 0,
			 0,
			 tmMissionEnemyCardList.level,
			 GetLevelMaxBeforeTransmigration(tmMissionEnemyCardList.card_template_id),
			 0, 
			 false,
			 false,
			 0,
			 new int[] { tmMissionEnemyCardList.ability_0,
						 tmMissionEnemyCardList.ability_1,
						 tmMissionEnemyCardList.ability_2});
		SetExtParam(tmMissionEnemyCardList.ext_hp, tmMissionEnemyCardList.ext_mp,
					tmMissionEnemyCardList.ext_atk, tmMissionEnemyCardList.ext_def,
					tmMissionEnemyCardList.ext_spd, tmMissionEnemyCardList.ext_int);
	}
	/// <summary>
	/// 対戦用
	/// </summary>
	public CardInfo(int uniquID, RocColosseumRivalCard rocColosseumRivalCard)
	{
		Init(uniquID,
			 rocColosseumRivalCard.Id,
			 (CardDefine.EPersonality)rocColosseumRivalCard.Personality,
			 0,
			 0,
			 rocColosseumRivalCard.Level,
			 GetLevelMaxBeforeTransmigration(rocColosseumRivalCard.Id),
			 0, 
			 false,
			 false,
			 0,
			 new int[] { rocColosseumRivalCard.Ability0,
						 rocColosseumRivalCard.Ability1,
						 rocColosseumRivalCard.Ability2});
		SetExtParam(rocColosseumRivalCard.ExtHp, rocColosseumRivalCard.ExtMp,
					rocColosseumRivalCard.ExtAtk, rocColosseumRivalCard.ExtDef,
					rocColosseumRivalCard.ExtSpd, rocColosseumRivalCard.ExtInt);
		// A positive Equip0 means equipped. The equipment layer is built from a new EquipInfo
		// after SetExtParam, so the boost is included in its input.
		IsEquipped = rocColosseumRivalCard.Equip0 > 0 ? true : false;
		EquippedIndex = -1;	//	常に装備していると仮定する。
		EquipTempleteID = rocColosseumRivalCard.Equip0;
		EquipLevel = rocColosseumRivalCard.Equip0Level;
		if (IsEquipped)
		{
			EquipInfo equipInfo = new EquipInfo
									(
									rocColosseumRivalCard.Equip0,
									rocColosseumRivalCard.Equip0Level
									);
			SetEquipParam( equipInfo );			
		}
	}

	/// <summary>
	/// 対戦用
	/// </summary>
	public CardInfo(Tm_colosseum_rival_card_list tmColosseumRivalCardList)
	{
		// No ext values are applied here, so m_Boost and m_Equip stay zero.
		Init(tmColosseumRivalCardList.card_index,
			 tmColosseumRivalCardList.card_template_id,
			 (CardDefine.EPersonality)tmColosseumRivalCardList.type,
			 0,
			 0,
			 tmColosseumRivalCardList.level,
			 GetLevelMaxBeforeTransmigration(tmColosseumRivalCardList.card_template_id),
			 0, 
			 false,
			 false,
			 0,
			 new int[] { tmColosseumRivalCardList.ability_0,
						 tmColosseumRivalCardList.ability_1,
						 tmColosseumRivalCardList.ability_2});
	}
	
	/// <summary>
	/// トレードカード専用拡張するならちゃんとする
	/// </summary>
	/// <param name="tmCard"></param>
	public CardInfo(Tm_card_list tmCard)
	{
		// Fixed defaults: invalid unique ID, eCool, level 1, no experience.
		Init(CardDefine.CARD_INVALID,
			 tmCard.card_template_id,
			 CardDefine.EPersonality.eCool,
			 0,
			 0,
			 1,
			 CardInfo.GetLevelMaxBeforeTransmigration( tmCard.card_template_id ),
			 0, 
			 false,
			 false,
			 0,
			 new int[] { tmCard.ability_0,
						 tmCard.ability_1,
						 tmCard.ability_2});		
	}
	
	/// <summary>
	/// Looks up the master row by template ID and reuses the Tm_card_list constructor.
	/// </summary>
	public CardInfo(int templateId) : this( ZALDENEXApp.SharedInstance.ParamManager.GetTmCardList(templateId, true) )
	{
	}

	/// <summary>
	/// 初期化
	/// </summary>
	private void Init(int uniqueID, int cardID, CardDefine.EPersonality personality, int reincarnateCount, int reincarnatePoint, int level, int levelMax, int exp, bool isNew, bool isUsed, int usedColosseumId, int[] abiIdAry )
	{
		UniqueCardID = uniqueID;
		ID = cardID;
		Personality = personality;
		// Reset on every Init; only the trade-entry path overwrites it afterwards.
		TradePersonality = (int)CardDefine.EPersonality.eMax;		
		ReincarnateCount = reincarnateCount;
		ReincarnatePoint = reincarnatePoint;
		Level = level;
		LevelMax = levelMax;
		Exp = exp;
		IsNew = isNew;
		IsUsed = isUsed;
		UsedColoosseumId = usedColosseumId;
		// Zero ability IDs are dropped inside CardAbilityInfo.
		CardAbility = new CardAbilityInfo( abiIdAry );
		
		// BaseCard must be set before the stat calls, which read its base and max values.
		BaseCard  = BaseCardData.GetBaseCard( cardID );
		m_Card = Parameter.Generate(
			GetStatusVal( CardDefine.EStatus.eHP, BaseCard, Level, (int)Personality )
			, GetStatusVal( CardDefine.EStatus.eMP, BaseCard, Level, (int)Personality )
			, GetStatusVal( CardDefine.EStatus.eAtk, BaseCard, Level, (int)Personality )
			, GetStatusVal( CardDefine.EStatus.eDef, BaseCard, Level, (int)Personality )
			, GetStatusVal( CardDefine.EStatus.eSpd, BaseCard, Level, (int)Personality )
			, GetStatusVal( CardDefine.EStatus.eInt, BaseCard, Level, (int)Personality ) );
	}

	/// <summary>
	/// ステータス取得
	/// </summary>
	/// <param name="status">能力種別</param>
	/// <param name="baseCard">基本カードマスターデータ</param>
	/// <param name="level">カードレベル</param>
	/// <returns>算出したステータス値</returns>
	private static int GetStatusVal(CardDefine.EStatus status, BaseCardData baseCard, int level, int personality=0)
	{
		// Personality supplies the percentage per stat. The level span comes from the rarity's
		// level_max_before, so levels above that cap extrapolate past the max stat.
		Tm_card_personality_list paramPersonality = ZALDENEXApp.SharedInstance.ParamManager.GetTmCardPersonalityList(personality);
		Tm_card_rarity_list paramCardRarity = ZALDENEXApp.SharedInstance.ParamManager.GetTmCardRarityList( (int)baseCard.Rank );
		int levelMax = paramCardRarity.level_max_before;
		
		switch(status)
		{
		case CardDefine.EStatus.eHP: return( GetStatusVal( paramPersonality.ratio_hp, baseCard.BaseHP, baseCard.MaxHP, levelMax, level ) );
		case CardDefine.EStatus.eMP: return( GetStatusVal( paramPersonality.ratio_mp, baseCard.BaseMP, baseCard.MaxMP, levelMax, level ) );
		case CardDefine.EStatus.eAtk: return( GetStatusVal( paramPersonality.ratio_atk, baseCard.BaseAtk, baseCard.MaxAtk, levelMax, level ) );
		case CardDefine.EStatus.eDef: return( GetStatusVal( paramPersonality.ratio_def, baseCard.BaseDef, baseCard.MaxDef, levelMax, level ) );
		case CardDefine.EStatus.eSpd: return( GetStatusVal( paramPersonality.ratio_spd, baseCard.BaseSpd, baseCard.MaxSpd, levelMax, level ) );
		case CardDefine.EStatus.eInt: return( GetStatusVal( paramPersonality.ratio_int, baseCard.BaseInt, baseCard.MaxInt, levelMax, level ) );
		}

		return 0;
	}

	/// <summary>
	/// ステータス取得
	/// </summary>
	/// <param name="statusRatio">ステータスレート</param>
	/// <param name="paramMin">マスターレベルの最小値</param>
	/// <param name="paramMax">マスターレベルの最大値</param>
	/// <param name="levelMax">マスターレベルレベル最大値</param>
	/// <param name="level">取得したいレベル</param>
	/// <returns></returns>
	public static int GetStatusVal( int statusRatio, int paramMin, int paramMax, int levelMax, int level )
	{
		// Linear interpolation from paramMin at level 1 to paramMax at levelMax, then scaled by
		// statusRatio percent and floored. Example: ratio 110, min 100, max 1000, levelMax 50,
		// level 25 gives 100 + 900/49 * 24 = 540.8, times 1.1 = 594.9, so 594. levelMax is
		// expected above 1 because zero_levelMax is a divisor.
		int	zero_levelBase = level - 1;	//!< ０スタートに変換
		int	zero_levelMax = levelMax - 1;
		int	paramRange = paramMax - paramMin;
		
		float	ratio = statusRatio / 100.0f;
		float	increaseRatio = (float)paramRange / zero_levelMax;
		float	statusVal = paramMin + increaseRatio * zero_levelBase;
		int		result = Mathf.FloorToInt( statusVal * ratio );

		return result;
	}
	
	/// <summary>
	/// 変身前のレアリティから、レベルアップ最大値を取得
	/// </summary>
	/// <param name="cardTemplateID">カードテンプレートID</param>
	/// <returns>変身前のレベルアップ最大値</returns>
	public static int GetLevelMaxBeforeTransmigration( int cardTemplateID )
	{
		// The rarity comes from the Tm_card_list row here, not from BaseCard.Rank as in the
		// private GetStatusVal.
		Tm_card_list paramCard = ZALDENEXApp.SharedInstance.ParamManager.GetTmCardList( cardTemplateID, true );
		Tm_card_rarity_list paramCardRarity = ZALDENEXApp.SharedInstance.ParamManager.GetTmCardRarityList( paramCard.rarity );
		return paramCardRarity.level_max_before;
	}

	/// <summary>
	/// 変身後のレアリティから、レベルアップ最大値を取得
	/// </summary>
	/// <param name="cardTemplateID">カードテンプレートID</param>
	/// <returns>変身後のレベルアップ最大値</returns>
	public static int GetLevelMaxAfterTransmigration( int cardTemplateID )
	{
		Tm_card_list paramCard = ZALDENEXApp.SharedInstance.ParamManager.GetTmCardList( cardTemplateID, true );
		Tm_card_rarity_list paramCardRarity = ZALDENEXApp.SharedInstance.ParamManager.GetTmCardRarityList( paramCard.rarity );
		return paramCardRarity.level_max_after;
	}

	/// <summary>
	/// 適用されているマスターレベル取得
	/// </summary>
	/// <returns>上限レベル</returns>
	public int GetMaxLevel()
	{
		// Delegates to the base card data.
		return BaseCard.GetMaxLevel();
	}

	/// <summary>
	/// 装備解除
	/// </summary>
	public bool PurgeEquip( EquipInfo equip )
	{
		// Unequips only when the card's EquippedIndex matches the equipment's index; passing 0 and
		// -1 clears m_Equip.
		if( equip == null || EquippedIndex != equip.EquipIndex )
		{
			return false;
		}
		SetEquipParam( 0, -1 );
		return true;
	}

	/// <summary>
	/// 上限かどうか
	/// </summary>
	/// <param name="status"></param>
	/// <returns></returns>
	public bool IsRiseMax( CocktailDefine.EStatus status )
	{
		// Compares only the ext (boost) layer with the cocktail cap. A status outside the six,
		// such as eAbility, returns false.
		int maxVal = CardCocktailLimit.GetLimit( this, status );
		switch( status )
		{
		case CocktailDefine.EStatus.eHP: return ExtHP >= maxVal;
		case CocktailDefine.EStatus.eMP: return ExtMP >= maxVal;
		case CocktailDefine.EStatus.eAtk: return ExtAtk >= maxVal;
		case CocktailDefine.EStatus.eDef: return ExtDef >= maxVal;
		case CocktailDefine.EStatus.eInt: return ExtInt >= maxVal;
		case CocktailDefine.EStatus.eSpd: return ExtSpd >= maxVal;
		}
		
		return false;
	}

	/// <summary>
	/// 委譲したらメモリが発生するのでIDのみ公開します。
	/// </summary>
	public int BaseCardID
	{
		// Keeps the low 20 bits of the template ID; for example 0x100005 becomes 5.
		get
		{
			// 生成テンプレートIDを引数に
			return BaseCard.TemplateID & 0xFFFFF;
		}
	}

	public bool isGetCard
	{
		get
		{
			return RegisterDate != 0;
		}
	}
	
	public int TotalPower
	{
		get
		{
			// Includes base, boost and equipment layers.
			return HP + MP + Atk + Def + Spd + Int;
		}
	}

	public bool isAce
	{
		get
		{
			return Personality == CardDefine.EPersonality.eAce;
		}
	}

	/// <summary>
	/// True only when all of these hold: rank above eRank3, reincarnation of the base not disabled,
	/// level at LevelMax, and no reincarnation yet.
	/// </summary>
	public bool isRedeathAble
	{
		get
		{
            // レア度
            if ((int)BaseCard.Rank <= (int)CardDefine.ERank.eRank3)
            {
                return false;
            }
            // 基礎輪廻済
            if (BaseCard.DisableReincarnateBase)
            {
                return false;
            }
            // カードレベル最大
            if (Level < LevelMax)
            {
                return false;
            }
            // 輪廻していない
            if (ReincarnateCount != 0)
            {
                return false;
            }
			return true;
		}
	}

	/// <summary>
	/// 装備済み判定
	/// </summary>
	public bool		IsEquipped { get; private set; }
	
	/// <summary>
	/// 装備しているインデックス
	/// </summary>
	public int		EquippedIndex { get; private set; }
	
	
	
	
	/// <summary>
	/// 装備に対応した情報にパラメータを更新
	/// </summary>
	private void SetEquipParam( int isEquipped, int equippedIndex )
	{
		// Looks the equipment up by index in the player's equipment list. Effects are applied only
		// when the flag is set and the lookup succeeds. If equipment is found but the flag is off,
		// the player's equipment is updated for it. In every other case m_Equip is zeroed.
		IsEquipped = (isEquipped > 0) ? true : false;
		EquippedIndex = equippedIndex;
		EquipInfo equipInfo = GameMng.Inst.PlayerInfo.Equip.GetEquipByIndex( EquippedIndex );

		if( equipInfo != null && IsEquipped == true )
		{//装備に正常に同期してる時だけ取得できる。
			SetEquipParam(equipInfo);
		}
		else
		{
			if( equipInfo != null && IsEquipped == false )
			{
				GameMng.Inst.PlayerInfo.Equip.UpdateEquippedCard(equipInfo);
			}
			m_Equip = Parameter.Generate();
		}
	}
	
	/// <summary>
	/// 装備に対応した情報にパラメータを更新
	/// </summary>
	private void SetEquipParam( EquipInfo equipInfo )
	{
		// Effect indices 0 to 5 follow HP, MP, Atk, Def, Spd, Int, and each receives base plus
		// boost, so m_Boost must already be current.
		m_Equip = Parameter.Generate
		(
			equipInfo.EquipEffect.GetEffectCardStatus(0, m_Card.Hp + m_Boost.Hp)
			, equipInfo.EquipEffect.GetEffectCardStatus(1, m_Card.Mp + m_Boost.Mp)
			, equipInfo.EquipEffect.GetEffectCardStatus(2, m_Card.Atk + m_Boost.Atk)
			, equipInfo.EquipEffect.GetEffectCardStatus(3, m_Card.Def + m_Boost.Def)
			, equipInfo.EquipEffect.GetEffectCardStatus(4, m_Card.Spd + m_Boost.Spd)
			, equipInfo.EquipEffect.GetEffectCardStatus(5, m_Card.Int + m_Boost.Int)
		);
	}
	
	/// <summary>
	/// 拡張情報を更新
	/// </summary>
	private void SetExtParam( int extHp, int extMp, int extAtk, int extDef, int extSpd, int extInt )
	{
		// Replaces the whole boost layer; the equipment layer is not recomputed here.
		m_Boost = Parameter.Generate( extHp, extMp, extAtk, extDef, extSpd, extInt );	
	}
	
	/// <summary>
	/// 装備クラスをインスタンス化しないやり方が思いつかないため、作った関数。
	/// （EquipInfoはインスタンスをプレイヤ自身が持たないと、不整合が発生する）
	/// 
	/// 装備テンプレートID
	/// </summary>
	public int			EquipTempleteID { get ; private set;}
	
	/// <summary>
	/// 装備Lv
	/// </summary>
	public int			EquipLevel { get ; private set; }


    /// <summary>
    /// 分解結果取得
    /// </summary>
    /// <param name="reward_type"></param>
    /// <param name="reward_template_id"></param>
    /// <param name="reward_value"></param>
    /// <param name="reward_count"></param>
    public void getScrapResult(ref int reward_type, ref int reward_template_id, ref int reward_value, ref int reward_count )
    {
        // Passes the template ID and reincarnation count to BaseCardData, which writes the results
        // through the ref parameters.
        BaseCardData.getScrapResult(
            BaseCard.TemplateID,
            ReincarnateCount,
            ref reward_type,
            ref reward_template_id,
            ref reward_value,
            ref reward_count
        );
    }
}
