/*
 * Wraps one card master row (Tm_card_list) as read-only properties. Each property returns a column
 * as it stands, casts it to an enum, or tests it with > 0 for the Disable and Enable flags. Names,
 * profiles and area names come from LocalizeName by template ID. Ability names need an extra
 * ParamManager lookup for the ability name row first. GetMaxLevel combines the row's flags with
 * the rarity master row. The static getScrapResult reads the scrap master on its own and picks one
 * of two reward sets by reincarnation count.
 */
using ZALDENEX.Net;

using EAttr = GameDefine.EAttr;			/// 属性列挙型
using ERank = CardDefine.ERank;				/// 基礎カードのレア度
using ESpecial = CardDefine.ESpecial;		/// 基礎カードの特殊タイプ
using ESilhouette = CardDefine.ESilhouette;	/// 基礎カードのシルエット演出

/// <summary>
/// 基礎カードデータ
/// </summary>
public class BaseCardData
{
	/// <summary>
	/// 基礎カードの情報テーブル
	/// </summary>
	protected Tm_card_list m_TmCardList;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="tmCardList">基礎カードの情報テーブル</param>
	public BaseCardData( Tm_card_list tmCardList )
	{
		m_TmCardList = tmCardList;
	}

	/// <summary>
	/// 基礎カードのレア度
	/// </summary>
	public ERank Rank
	{
		// Rank, Special, Attr and Silhouette cast the raw int column to the enum without a range
		// check, so a column value with no matching enum member still comes back as that number.
		get { return (ERank)m_TmCardList.rarity; }
	}
	
	/// <summary>
	/// 基礎カードの特殊タイプ
	/// </summary>
	public ESpecial Special
	{
		get { return (ESpecial)m_TmCardList.special; }
	}

	public int SpecialIdx
	{
		// Reads the same column as Special but without the enum cast.
		get { return m_TmCardList.special; }
	}

	/// <summary>
	/// 基礎カードの属性
	/// </summary>
	public EAttr Attr
	{
		get { return (EAttr)m_TmCardList.attribute; }
	}
	
	/// <summary>
	/// 基礎カードのシルエット演出
	/// </summary>
	public ESilhouette Silhouette
	{
		get { return (ESilhouette)m_TmCardList.silhouette; }
	}
	
	/// <summary>
	/// 基礎カードのシルエット演出 拡張ID
	/// </summary>
	public int Silhouette_Extend
	{
		get { return m_TmCardList.silhouette_extend_id; }
	}
	
	/// <summary>
	/// シルエット画像ID
	/// </summary>
	public int Silhouette_Collection
	{
		get { return m_TmCardList.silhouette_collection_id; }
	}
	
	/// <summary>
	/// 基礎カードのテンプレートID
	/// </summary>
	public int TemplateID
	{
		get { return m_TmCardList.card_template_id; }
	}
	
	/// <summary>
	/// 基礎HP
	/// </summary>
	public int BaseHP
	{
		// The *_min columns serve as the base stats and the *_max columns as the maxima; nothing
		// in this class interpolates between them by level.
		get { return m_TmCardList.hp_min; }
	}
	
	/// <summary>
	/// 基礎MP
	/// </summary>
	public int BaseMP
	{
		get { return m_TmCardList.mp_min; }
	}
	
	/// <summary>
	/// 基礎攻撃力
	/// </summary>
	public int BaseAtk
	{
		get { return m_TmCardList.atk_min; }
	}
	
	/// <summary>
	/// 基礎防御力
	/// </summary>
	public int BaseDef
	{
		get { return m_TmCardList.def_min; }
	}
	
	/// <summary>
	/// 基礎素早さ
	/// </summary>
	public int BaseSpd
	{
		get { return m_TmCardList.spd_min; }
	}
	
	/// <summary>
	/// 基礎魔力
	/// </summary>
	public int BaseInt
	{
		get { return m_TmCardList.int_min; }
	}

	/// <summary>
	/// 最大HP
	/// </summary>
	public int MaxHP
	{
		get { return m_TmCardList.hp_max; }
	}
	
	/// <summary>
	/// 最大MP
	/// </summary>
	public int MaxMP
	{
		get { return m_TmCardList.mp_max; }
	}
	
	/// <summary>
	/// 最大攻撃力
	/// </summary>
	public int MaxAtk
	{
		get { return m_TmCardList.atk_max; }
	}
	
	/// <summary>
	/// 最大防御力
	/// </summary>
	public int MaxDef
	{
		get { return m_TmCardList.def_max; }
	}
	
	/// <summary>
	/// 最大素早さ
	/// </summary>
	public int MaxSpd
	{
		get { return m_TmCardList.spd_max; }
	}

	/// <summary>
	/// 最大魔力
	/// </summary>
	public int MaxInt
	{
		get { return m_TmCardList.int_max; }
	}
	
	/// <summary>
	/// アビリティ
	/// </summary>
	public int Ability
	{
		get { return m_TmCardList.ability; }
	}
	
	/// <summary>
	/// アビリティ（消費ＭＰ：０）
	/// </summary>
	public int Ability0
	{
		get { return m_TmCardList.ability_0; }
	}
	
	/// <summary>
	/// アビリティ（消費ＭＰ：１）
	/// </summary>
	public int Ability1
	{
		get { return m_TmCardList.ability_1; }
	}

	/// <summary>
	/// アビリティ（消費ＭＰ：２）
	/// </summary>
	public int Ability2
	{
		get { return m_TmCardList.ability_2; }
	}
	
	/// <summary>
	/// アビリティ（消費ＭＰ：３）
	/// </summary>
	public int Ability3
	{
		get { return m_TmCardList.ability_3; }
	}
	
	/// <summary>
	/// アビリティ（消費ＭＰ：４）
	/// </summary>
	public int Ability4
	{
		get { return m_TmCardList.ability_4; }
	}
	
	/// <summary>
	/// 図鑑画面のページ
	/// </summary>
	public int CollectionPage
	{
		get { return m_TmCardList.collection_page; }
	}
	
	/// <summary>
	/// 図鑑画面の位置
	/// </summary>
	public int CollectionIdx
	{
		get { return m_TmCardList.collection_index; }
	}
	
	/// <summary>
	/// ハント出現エリア（ex. 空, 水, 光, 闇）
	/// </summary>
	public int EncountArea
	{
		get { return m_TmCardList.encount_area; }
	}
	
	/// <summary>
	/// ハントでプレゼント贈呈中か
	/// </summary>
	public bool EnableHuntPresent
	{
		// Any positive column value counts as true, and zero or negative counts as false; every
		// Disable flag below uses the same test.
		get { return m_TmCardList.enable_hunt_present > 0; }
	}
	
	/// <summary>
	/// 売却不可能オブジェクトか
	/// </summary>
	public bool DisableSell
	{
		get { return m_TmCardList.disable_sell > 0; }
	}
	
	/// <summary>
	/// 交換不可能オブジェクトか
	/// </summary>
	public bool DisableTrade
	{
		get { return m_TmCardList.disable_trade > 0; }
	}
	
	/// <summary>
	/// 再生先にすることの不可能オブジェクトか
	/// </summary>
	public bool DisableReincarnateBase
	{
		get { return m_TmCardList.disable_reincarnate_base > 0; }
	}
	
	/// <summary>
	/// 再生に使用することの不可能オブジェクトか
	/// </summary>
	public bool DisableReincarnateSacrifice
	{
		get { return m_TmCardList.disable_reincarnate_sacrifice > 0; }
	}
	
	/// <summary>
	/// 強化素材にすることの不可能オブジェクトか
	/// </summary>
	public bool DisableFusionBase
	{
		get { return m_TmCardList.disable_fusion_base > 0; }
	}
	
	/// <summary>
	/// 強化に使用することの不可能オブジェクトか
	/// </summary>
	public bool DisableFusionSacrifice
	{
		get { return m_TmCardList.disable_fusion_sacrifice > 0; }
	}
	
	/// <summary>
	/// スクラップ経験値
	/// </summary>
	public int AddExp
	{
		get { return m_TmCardList.add_exp; }
	}
	
	/// <summary>
	/// アプリレシオ
	/// </summary>
	public int AppRatio
	{
		// A fixed 10 that is not read from the row; Dump prints it alongside the stats.
		get { return 10; }
	}

	/// <summary>
	/// 攻撃エフェクト
	/// </summary>
	public int AtkEffect
	{
		get { return m_TmCardList.atk_effect; }
	}
	
	/// <summary>
	/// ハント情報
	/// </summary>
	public int HuntID
	{
		get { return m_TmCardList.hunt_template_id; }
	}

	/// <summary>
	/// 全カードレアリティーズ参照用のカードノのレアリティー（レベル）
	/// </summary>
	public int RankPlus
	{
		get { return m_TmCardList.rarity_plus; }
	}

	/// <summary>
	/// カードの名称
	/// </summary>
	public string Name
	{
		// Name and Profile call LocalizeName with the template ID on every read, so no text is
		// stored in this object.
		get { return LocalizeName.CardName( TemplateID ); }
	}
	
	/// <summary>
	/// カードの説明文
	/// </summary>
	public string Profile
	{
		get { return LocalizeName.CardInfo( TemplateID ); }
	}
	
	/// <summary>
	/// ハント出現エリアの名称（ex. 空, 水, 光, 闇）
	/// </summary>
	public string HuntStageName
	{
		get { return LocalizeName.CardEncountArea( m_TmCardList.encount_area ); }
	}
	
	/// <summary>
	/// 属性の名称
	/// </summary>
	public string Attr_Name
	{
		get { return LocalizeName.AttributeName( Attr ); }
	}

	/// <summary>
	/// アビリティ名
	/// </summary>
	public string Ability_Name
	{
		get
		{
			// Takes two lookups: the ability ID from the card row finds the ability name row, and
			// that row's ability_template_id is what LocalizeName receives. The Ability0 to
			// Ability4 variants below repeat this for each MP-cost slot.
			ZALDENEX.Net.Tm_ability_name_list ZALDENEXTm = GetTmAbilityNameList( Ability );
			return LocalizeName.AbilityName( ZALDENEXTm.ability_template_id );
		}
	}
	/// <summary>
	/// アビリティ名（消費ＭＰ：０）
	/// </summary>
	public string Ability0_Name
	{
		get
		{
			ZALDENEX.Net.Tm_ability_name_list ZALDENEXTm = GetTmAbilityNameList( Ability0 );
			return LocalizeName.AbilityName( ZALDENEXTm.ability_template_id );
		}
	}
	/// <summary>
	/// アビリティ名（消費ＭＰ：１）
	/// </summary>
	public string Ability1_Name
	{
		get
		{
			ZALDENEX.Net.Tm_ability_name_list ZALDENEXTm = GetTmAbilityNameList( Ability1 );
			return LocalizeName.AbilityName( ZALDENEXTm.ability_template_id );
		}
	}
	public string Ability2_Name
	{
		get
		{
			ZALDENEX.Net.Tm_ability_name_list ZALDENEXTm = GetTmAbilityNameList( Ability2 );
			return LocalizeName.AbilityName( ZALDENEXTm.ability_template_id );
		}
	}
	public string Ability3_Name
	{
		get
		{
			ZALDENEX.Net.Tm_ability_name_list ZALDENEXTm = GetTmAbilityNameList( Ability3 );
			return LocalizeName.AbilityName( ZALDENEXTm.ability_template_id );
		}
	}
	public string Ability4_Name
	{
		get
		{
			ZALDENEX.Net.Tm_ability_name_list ZALDENEXTm = GetTmAbilityNameList( Ability4 );
			return LocalizeName.AbilityName( ZALDENEXTm.ability_template_id );
		}
	}
	
	/// <summary>
	/// 引数のIDに該当するレア度の基礎カードデータを取得する
	/// </summary>
	public static BaseCardData GetBaseCard( int baseCardID )
	{
		// Loads the card row through ParamManager and wraps it, so each call builds a new
		// BaseCardData around whatever row the manager returns.
		Tm_card_list ZALDENEXTm = ZALDENEXApp.SharedInstance.ParamManager.GetTmCardList( baseCardID, true );
		return new BaseCardData( ZALDENEXTm );
	}
	
	/// <summary>
	/// 合成可能なレベルのMAX値を返す
	/// </summary>
	public int GetMaxLevel()
	{
		// A card that cannot be a fusion base is capped at level 1 before the rarity table is
		// consulted at all.
		if( DisableFusionBase )
		{
			return 1;
		}
		
		// Looks up the rarity row by the Rank enum's int value. For example, a card that can be a
		// fusion base but not a reincarnation base gets level_max_before; any card allowed both
		// gets level_max_after.
		Tm_card_rarity_list rarityList = ZALDENEXApp.SharedInstance
			.ParamManager.GetTmCardRarityList( (int)Rank );
		
		if( DisableReincarnateBase )
		{
			return rarityList.level_max_before;
		}
		else
		{
			return rarityList.level_max_after;
		}
	}

	/// <summary>
	/// インスタンス化カード画像のプレハブのパス
	/// </summary>
	public static string GetCardResourcesPath(int templateId)
	{
		// The static form takes a template ID directly; the instance overload below passes this
		// card's TemplateID.
		return CardResources.GetPrefabPath( templateId );
	}

	public string GetCardResourcesPath()
	{
		return GetCardResourcesPath( TemplateID );
	}

	public static string GetSlicedName( int templateId, CardResourceDefine.ESpriteType type )
	{
		// Resolves the card's resource data by template ID and asks it for the sprite name of the
		// requested type.
		return CardResources.GetResourceData( templateId ).GetSlicedName( type );
	}

	public string GetSlicedName( CardResourceDefine.ESpriteType type )
	{
		return GetSlicedName( TemplateID, type );
	}

	/// <summary>
	/// カードの情報を文字列としてダンプ
	/// </summary>
	public void Dump( ref string str )
	{
		// Appends to the caller's string instead of returning a new one, so several Dump calls can
		// build one combined text.
		str += "Name       : " + Name + "\n";
		str += "Profile    : " + Profile + "\n";
		str += "Rank       : " + Rank + "\n";
		str += "Attr       : " + Attr + "\n";
		str += "Silhouette : " + Silhouette + "\n";
		str += "BaseHP     : " + BaseHP + "\n";
		str += "BaseMP     : " + BaseMP + "\n";
		str += "BaseAtk    : " + BaseAtk + "\n";
		str += "BaseDef    : " + BaseDef + "\n";
		str += "BaseSpd    : " + BaseSpd + "\n";
		str += "BaseInt    : " + BaseInt + "\n";
		str += "AppRatio   : " + AppRatio + "\n";
	}
	
	/// <summary>
	/// カードの情報を文字列としてダンプ
	/// </summary>
	public void Dump()
	{
		string strDump = string.Empty;
		Dump( ref strDump );
	}

	private Tm_ability_name_list GetTmAbilityNameList( int id )
	{
		return ZALDENEXApp.SharedInstance.ParamManager.GetTmAbilityNameList( id );
	}

	public static void getScrapResult( int BaseCardTemplateID, int ReincarnateCount, ref int reward_type, ref int reward_template_id, ref int reward_value, ref int reward_count )
	{
		// Scrap rewards come from a separate scrap master keyed by base card template ID; the four
		// results are ref parameters so the caller receives them together.
		Tm_scrap_list rTmScrapList = ZALDENEXApp.SharedInstance.ParamManager.GetTmScrapViaID( BaseCardTemplateID );
		if( rTmScrapList == null )
		{
			// With no scrap row, every output is set to 0, overwriting whatever the caller passed
			// in.
			reward_type = reward_template_id = reward_value = reward_count = 0;
			return;
		}

		// Only a count of exactly 0 picks the reincarnate_0 set; any other value, e.g. 1, 3 or -1,
		// takes the reincarnate_1 columns.
		if( ReincarnateCount == 0 )
		{
			reward_type				= rTmScrapList.reward_reincarnate_0_type;
			reward_template_id		= rTmScrapList.reward_reincarnate_0_template_id;
			reward_value			= rTmScrapList.reward_reincarnate_0_value;
			reward_count			= rTmScrapList.reward_reincarnate_0_count;
		}
		else
		{
			reward_type				= rTmScrapList.reward_reincarnate_1_type;
			reward_template_id		= rTmScrapList.reward_reincarnate_1_template_id;
			reward_value			= rTmScrapList.reward_reincarnate_1_value;
			reward_count			= rTmScrapList.reward_reincarnate_1_count;
		}
	}
}
