using System.Collections.Generic;
using ZALDENEX.Net;

/// <summary>
/// One piece of gear: the server record (RocEquip) or, for a rival's card, only its template and
/// level. Keeps the "read" and "favourite" marks the player changed locally until they are sent
/// (PlayerEquipInfo.ReqReading / ReqFavorite), and works out the cost of a level-up mix.
/// </summary>
public class EquipInfo
{
	/// <summary>
	/// Cost of mixing: money and level-up kits for the chosen number of materials.
	/// </summary>
	public struct MixingCost
	{
		/// <summary>Item template ID of the kit (also shown as its icon).</summary>
		public int useKitId;
		public int useKitNum;
		public int useMoney;
		public int mixingNum;

		public int templateId
		{
			get { return useKitId; }
		}

		/// <summary>
		/// table: level-up row of the base gear's level; kit: the player's kits (null if none).
		/// </summary>
		public void Update( Tm_equip_levelup_list table, ItemInfo kit, int materialNum )
		{
			mixingNum	= materialNum;
			useKitId	= ( table != null ) ? table.equip_levelup_kit_id : 0;
			useKitNum	= ( table != null ) ? table.equip_levelup_kit_num * materialNum : 0;
			useMoney	= ( table != null ) ? table.equip_levelup_money * materialNum : 0;
		}
	}

	/// <summary>
	/// What an equip_levelup request sends: the base gear and the materials.
	/// </summary>
	public class MixingReqInfo
	{
		public int BaseIndex { get; private set; }
		public int[] MaterialIndexes { get; private set; }

		private MixingCost m_Cost;

		public MixingReqInfo( EquipInfo baseEquip, List<EquipInfo> materials )
		{
			BaseIndex		= baseEquip.EquipIndex;
			MaterialIndexes	= materials.ConvertAll( item => item.EquipIndex ).ToArray();
			Tm_equip_levelup_list table = baseEquip.GetMixingCost();
			ItemInfo kit = ( table != null ) ? GameMng.Inst.PlayerInfo.Value.Item.FindItem( table.equip_levelup_kit_id ) : null;
			m_Cost.Update( table, kit, materials.Count );
		}

		public MixingCost GetCost()
		{
			return m_Cost;
		}

		/// <summary>Logs the request (base, materials and cost).</summary>
		public void Dump()
		{
			UnityEngine.Debug.Log( "[EquipMixing] base=" + BaseIndex
				+ " materials=" + string.Join( ",", System.Array.ConvertAll( MaterialIndexes, i => i.ToString() ) )
				+ " kit=" + m_Cost.useKitId + "x" + m_Cost.useKitNum + " money=" + m_Cost.useMoney );
		}
	}

	private Tm_equip_list m_TmEquip;
	private bool m_IsNewServer;
	private bool m_IsRead;
	private bool m_IsFavoriteServer;

	public int EquipIndex { get; private set; }
	public int EquipTemplateID { get; private set; }
	public int Level { get; private set; }
	public int LevelMax { get; private set; }
	public ulong RegisterDate { get; private set; }
	public bool IsEquippedCard { get; private set; }
	public int EquippedCardIndex { get; private set; }
	public bool IsFavorite { get; private set; }
	public EquipEffect EquipEffect { get; private set; }

	/// <summary>
	/// A rival's gear, known only by template and level.
	/// </summary>
	public EquipInfo( int templateId, int level )
	{
		EquipIndex			= -1;
		EquippedCardIndex	= -1;
		SetTemplate( templateId, level );
		LevelMax			= level;
	}

	public EquipInfo( RocEquip roc )
	{
		UpdateFrom( roc, false );
	}

	private EquipInfo()
	{
	}

	private void SetTemplate( int templateId, int level )
	{
		EquipTemplateID	= templateId;
		Level			= level;
		m_TmEquip		= ZALDENEXApp.SharedInstance.ParamManager.GetTmEquipList( templateId );
		EquipEffect		= new EquipEffect( level, m_TmEquip );
	}

	/// <summary>
	/// keepLocalMarks: leave the read and favourite marks the player set locally as they are.
	/// </summary>
	public void UpdateFrom( RocEquip roc, bool keepLocalMarks )
	{
		EquipIndex			= roc.EquipIndex;
		LevelMax			= roc.LevelMax;
		RegisterDate		= roc.RegisterDate;
		IsEquippedCard		= roc.IsEquippedCard > 0;
		EquippedCardIndex	= roc.IsEquippedCardIndex;
		m_IsNewServer		= roc.IsNew > 0;
		m_IsFavoriteServer	= roc.Favorite > 0;
		SetTemplate( roc.EquipTemplateId, roc.Level );
		if( !keepLocalMarks )
		{
			m_IsRead	= false;
			IsFavorite	= m_IsFavoriteServer;
		}
	}

	public string Name
	{
		get { return LocalizeName.EquipName( EquipTemplateID ); }
	}

	public string FlavorText
	{
		get { return LocalizeName.EquipInfo( EquipTemplateID ); }
	}

	public bool IsLevelMax
	{
		get { return Level >= LevelMax; }
	}

	/// <summary>
	/// New for the player: the server marks it new and it was not looked at since.
	/// </summary>
	public bool IsNew
	{
		get { return m_IsNewServer && !m_IsRead; }
	}

	/// <summary>
	/// Legendary gear, usable only as mixing material (its table row gives the limit it raises).
	/// </summary>
	public bool IsFusionSacrifice
	{
		get { return FusionSacrificeLimit > 0; }
	}

	public int FusionSacrificeLimit
	{
		get { return ( m_TmEquip != null ) ? m_TmEquip.fusion_sacrifice_limit : 0; }
	}

	/// <summary>
	/// "Lv n" or with isMax "Lv n/max".
	/// </summary>
	public string GetLevelLocalizedText( bool isMax = false )
	{
		return isMax ? Localization.Localize( "GEARMIX_LIST_UI_000", Level, LevelMax ) : Localization.Localize( "GEARMIX_BEFORE_LV", Level.ToString() );
	}

	public EquipInfo Clone()
	{
		return (EquipInfo)MemberwiseClone();
	}

	/// <summary>
	/// Whether item may be mixed into this gear: another piece, not equipped and not a favourite.
	/// </summary>
	public bool IsMixing( EquipInfo item )
	{
		if( item == null || item.EquipIndex == EquipIndex )
		{
			return false;
		}
		return !item.IsEquippedCard && !item.IsFavorite;
	}

	/// <summary>
	/// Level-up table row for this gear's level.
	/// </summary>
	public Tm_equip_levelup_list GetMixingCost()
	{
		return ZALDENEXApp.SharedInstance.ParamManager.GetTmEquipLevelupList( Level );
	}

	public MixingReqInfo GenerateMixingReqInfo( List<EquipInfo> materials )
	{
		return new MixingReqInfo( this, materials );
	}

	public void UpdateEquippedCard( bool isEquipped, int cardIndex )
	{
		IsEquippedCard		= isEquipped;
		EquippedCardIndex	= cardIndex;
	}

	/// <summary>
	/// Same as UpdateEquippedCard, used where the server has already taken the change.
	/// </summary>
	public void ForceUpdateEquippedCardWithRoc( bool isEquipped, int cardIndex )
	{
		UpdateEquippedCard( isEquipped, cardIndex );
	}

	public void SetRead()
	{
		m_IsRead = true;
	}

	/// <summary>
	/// Looked at locally but still new on the server: to be sent.
	/// </summary>
	public bool IsRead()
	{
		return m_IsRead && m_IsNewServer;
	}

	public void UpdateFavorite()
	{
		IsFavorite = !IsFavorite;
	}

	/// <summary>
	/// The favourite mark differs from the server's: to be sent.
	/// </summary>
	public bool IsFavoriteDiff()
	{
		return IsFavorite != m_IsFavoriteServer;
	}
}
