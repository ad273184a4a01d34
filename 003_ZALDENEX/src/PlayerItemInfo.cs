/*
 * ItemInfo pairs a master item record, looked up by template id, with a player's item index and
 * count. PlayerItemInfo keeps the player's list of these. It merges each server update by template
 * id, wraps cocktail-type items in CocktailInfo, and removes an entry once its count reaches zero.
 * PlayerCocktailInfo has no list of its own: every call reads the cocktail entries from the item
 * holder of the player reached through GameMng. As a result, PlayerItemInfo.GetCnt and
 * GetCocktailList work only when the stored cocktail entries really are CocktailInfo instances.
 */
using UnityEngine;
using ZALDENEX.Net;
using System.Collections.Generic;

//========================================================
public class ItemInfo
{
    /// <summary>What a reward gives (the server's present types), as multiplayer rewards name them.</summary>
    public enum Type
    {
        /// <summary>
        /// Each member takes its value from the matching ServerDefine present-type constant.
        /// </summary>
        CARD = (int)ServerDefine.PRESENT_TYPE_CARD,
        ITEM = (int)ServerDefine.PRESENT_TYPE_ITEM,
        MONEY = (int)ServerDefine.PRESENT_TYPE_GP,
        EQUIP = (int)ServerDefine.PRESENT_TYPE_EQUIP,
    }

    public ItemInfo(int templateId)
		: this( ZALDENEXApp.SharedInstance.ParamManager.GetTmItemList( templateId ) )
    {
    }
	/// <summary>
	/// All public constructors except the parameterless one end up here. TemplateID, CountMax and
	/// isDisableTrade read m_tmItem, so they need a record that was found.
	/// </summary>
	private ItemInfo(Tm_item_list tmItem)
    {
		m_tmItem = tmItem;
        if (m_tmItem == null)
        {
            // An unknown template id leaves m_tmItem null and sets Item_Type to int.MaxValue,
            // which matches none of the cocktail cases.
            Item_Type = (ServerDefine)int.MaxValue;
            return;
        }
        else
        {
            Item_Type = (ServerDefine)m_tmItem.type;
        }

        ItemIndex = -1;
        Item_Count = 0;
    }

    /// <summary>
    /// First looks up the master record by ItemId, then copies the server's index and count over
    /// the defaults.
    /// </summary>
    public ItemInfo(RocItem rocItem)
        : this(rocItem.ItemId)
    {
        this.ItemIndex = rocItem.ItemIndex;
        this.Item_Count = rocItem.ItemCount;
    }
	public ItemInfo(Tm_hunt_ticket_list ticket)
		: this( ticket.ticket_template_id )
	{
        this.Item_Count = ticket.count;
	}
	/// <summary>
	/// Only the five listed slots take gain_value as the count; any other EIdx keeps the count 0.
	/// ItemIndex stores the slot number, not a player item index.
	/// </summary>
	public ItemInfo(Tm_coin_shop_list_list item, ShopItemInfo.EIdx idx)
		: this( item.gain_template_id )
	{
		switch( idx ) {
		case ShopItemInfo.EIdx.Item0:
		case ShopItemInfo.EIdx.Item1:
		case ShopItemInfo.EIdx.Item2:
		case ShopItemInfo.EIdx.Ext0:
		case ShopItemInfo.EIdx.Ext1:
			this.Item_Count = item.gain_value;
			break;
		}
		this.ItemIndex = (int)idx;
	}
    /// <summary>
    /// Picks the first master record of type PLAYER_INVALID_ID. The count stays 0, which makes it
    /// the "none held" fallback that PlayerItemInfo.Medicine returns.
    /// </summary>
    public ItemInfo()
    {
        Item_Type = ServerDefine.PLAYER_INVALID_ID;
		Tm_item_list[] list = ZALDENEXApp.SharedInstance.ParamManager.GetTmItemList ( Item_Type );
        if (list == null)
        {
            return;
        }
        if (list.Length > 0)
        {
            m_tmItem = list[0];
        }
    }
	
	/// <summary>
	/// Looks the master record up again by template id, so Item_Type is recomputed and only the
	/// count and index are copied.
	/// </summary>
	protected ItemInfo(ItemInfo other)
		: this(other.TemplateID)
    {
        Item_Count = other.Item_Count;
        ItemIndex = other.ItemIndex;
    }

	public static bool IsMedicine( int tempalteId )
	{
		Tm_item_list	tmItem	= ZALDENEXApp.SharedInstance.ParamManager.GetTmItemList( tempalteId );
		if (tmItem == null)
		{
			return false;
		}
		// An unknown template id is never medicine. A known one is medicine only when its master
		// type is 0.
		return ( tmItem.type == 0 );
	}

	public static bool IsCocktail( ItemInfo info )
	{
		// An item counts as a cocktail when its type is any of these seven ServerDefine values.
		switch( info.Item_Type ) {
		case ServerDefine.ACCOUNT_STATUS_CONSTRAINT:
		case ServerDefine.ACCOUNT_STATUS_DENIED:
		case ServerDefine.ACCOUNT_STATUS_TRANSFER:
		case ServerDefine.DLG_MAINTENANCE:
		case ServerDefine.NODLG_BOOT:
		case ServerDefine.ITEM_TYPE_GEM_INT:
		case ServerDefine.ITEM_TYPE_GEM_ABI:
			return true;
		}
		return false;
	}

    static protected List<ItemInfo> GetItemList()
    {
        Tm_item_list[] list = ZALDENEXApp.SharedInstance.ParamManager.GetTmItemList();
        List<ItemInfo> infos = new List<ItemInfo>();
        ItemInfo info = null;
        // Builds one entry per master record. Cocktail-type entries are replaced by a CocktailInfo
        // built from the plain entry.
        foreach (Tm_item_list item in list)
        {
            info = new ItemInfo(item);
			if( info.isCocktail ){
				info	= new CocktailInfo( info );
			}
            infos.Add(info);
        }
        return infos;
    }

    /// <summary>
    /// 有効性
    /// </summary>
    public bool isValid
    {
        get { 
            // Template id 0 marks an invalid item. PlayerItemInfo.FindItem by type skips such
            // entries.
            return ( TemplateID == 0 ) ? false : true;
        }
    }

    /// <summary>
    /// アイテム名
    /// </summary>
    public string Name
    {
        get
		{ 
			return LocalizeName.ItemName( TemplateID );
        }
    }
    /// <summary>
    /// アイテム説明
    /// </summary>
    public string Description
    {
        get
		{ 
			return LocalizeName.ItemInfo( TemplateID );
        }
    }
    /// <summary>
    /// テンプレートID
    /// </summary>
    public int TemplateID
    {
        get {
            return m_tmItem.item_template_id;
        }
    }
	/// <summary>
	/// 個数制限
	/// </summary>
	/// <returns>The max.</returns>
	public int CountMax
	{
		get{
			return m_tmItem.count_max;
		}
	}
    /// <summary>
    /// 譲渡できるかどうか
    /// </summary>
    public bool isDisableTrade
    {
        // Only a stored value of 1 disables trading; any other value allows it.
        get { return ( m_tmItem.disable_trade == 1 ) ? true : false; }
    }

    /// <summary>
    /// アイテムインデックス
    /// </summary>
    public int ItemIndex
	{
		get;
		private set;
    }
    /// <summary>
    /// アイテムカウント
    /// </summary>
    public int Item_Count
	{
		get;
		private set;
    }
    /// <summary>
    /// 種別
    /// </summary>
    public ServerDefine Item_Type
	{
		get;
		private set;
    }

    /// <summary>
    /// 型一致
    /// </summary>
    public virtual bool IsMatch(int TemplateID)
    {
        return ( this.TemplateID == TemplateID );
    }
	/// <summary>
	/// 空っぽかどうかを確認します
	/// </summary>
	/// <returns><c>true</c> if is empty; otherwise, <c>false</c>.</returns>
	public bool	isEmpty
	{
		get{
			// Only a count of exactly 0 is empty. PlayerItemInfo deletes an entry once this
			// becomes true.
			return this.Item_Count == 0 ? true : false;
		}
	}
	/// <summary>
	/// カクテルかどうかを確認します
	/// </summary>
	/// <returns><c>true</c> if is cocktail; otherwise, <c>false</c>.</returns>
	public bool	isCocktail
	{
		get{
			return IsCocktail( this );
		}
	}

    /// <summary>
    /// The UpdateFrom overloads change only the index and count; the master record and type stay as
    /// built.
    /// </summary>
    public void UpdateFrom(RocItem rocItem)
    {
        this.ItemIndex = rocItem.ItemIndex;
        this.Item_Count = rocItem.ItemCount;
    }
    public void UpdateFrom(RocValueInfo rocValueInfo)
    {
        this.ItemIndex = rocValueInfo.ItemIndex;
        this.Item_Count = rocValueInfo.NowValue;
    }
    protected void UpdateFrom(RocTradeEntry roc)
    {
        this.ItemIndex = roc.EntryIndex;
        this.Item_Count = roc.Value;
	}

	protected Tm_item_list	m_tmItem;
};


//========================================================
public class PlayerCocktailInfo
{
    public PlayerCocktailInfo()
	{
	}

	public int GetCocktailNum()
	{
		// The list is rebuilt on each call, so each method here filters the player's items afresh.
		List<CocktailInfo> list = GameMng.Inst.PlayerInfo.Value.Item.GetCocktailList();
		return list.Count;
	}

	public CocktailInfo GetCocktail( int idx )
	{
		List<CocktailInfo> list = GameMng.Inst.PlayerInfo.Value.Item.GetCocktailList();
		// Any index at or past the end gives null rather than an exception.
		if( idx >= list.Count ){
			return null;
		}
		return list[ idx ];
	}

	public int GetCnt( int templateID )
	{
		ItemInfo	item	= GameMng.Inst.PlayerInfo.Value.Item.FindItem( templateID );
		if( item == null ){
			return 0;
		}
		return item.Item_Count;
	}	

	// テンプレートIDの対応
	public void UpdateCocktail()
	{
	}

	public void Dump( ref string str )
	{
		List<CocktailInfo> list = GameMng.Inst.PlayerInfo.Value.Item.GetCocktailList();
		foreach( CocktailInfo item in list ){
			// Entries are appended one after another with no separator. The parameterless Dump
			// builds the string and then discards it.
			str	+= item.Name + " : " + item.Number;
		}
	}
	public void Dump()
	{
		string	str	= string.Empty;
		Dump( ref str );
	}
}

//========================================================
public class PlayerItemInfo
{
    public PlayerItemInfo()
	{
	}

	public ItemInfo	Medicine	{
		get{
			// Returns the first held item of this type. If none is held, it returns a new count-0
			// ItemInfo, so Medicine_Count is 0 rather than failing. Each read searches the list
			// again.
			List<ItemInfo>	items	= FindItem( ServerDefine.PLAYER_INVALID_ID );
			return ( items.Count > 0 ) ? items[ 0 ] : new ItemInfo();
		}
	}
	public int	Medicine_Count	{ get{ return Medicine.Item_Count; } }
	public ItemInfo	Ammunition	{
		get{
			List<ItemInfo>	items	= FindItem( ServerDefine.ITEM_TYPE_AMMUNITION_PACK );
			return ( items.Count > 0 ) ? items[ 0 ] : new ItemInfo();
		}
	}

	public PlayerCocktailInfo	Cocktail	{
		get;
		private set;
	}
	//------------------------------------------------

	public void Init()
	{
		// Init must run before GetCnt, because Cocktail is only created here.
		m_Items		= new List<ItemInfo>();
		m_Items.Clear();
		Cocktail	= new PlayerCocktailInfo ();
	}
	public void Dispose()
	{
		m_Items.Clear();
		if( Cocktail != null ){
			Cocktail	= null;
		}
	}

	public int GetCnt( int templateID )
	{
		// Searches this list first. If nothing matches, it asks Cocktail, which searches the item
		// holder of the player reached through GameMng. It returns 0 when neither search finds the
		// item.
		ItemInfo item = m_Items.Find( (items) => items.IsMatch(templateID));
		if( item != null ){
			return item.Item_Count;
		}
		return Cocktail.GetCnt( templateID );
	}

	/// <summary>
	/// アイテム上限に達しているかどうかを調べます
	/// </summary>
	/// <param name="templateID"></param>
	/// <param name="value"></param>
	/// <returns></returns>
	public bool IsMaxItem(int templateID, int value = 0)
	{
		int		nHave	=		GetCnt( templateID );
		Tm_item_list i		=	ZALDENEXApp.SharedInstance.ParamManager.GetTmItemList (templateID);
		// The check is strictly greater than. For example, with 98 held, value 3 and count_max 99,
		// 101 > 99 gives true. With 99 held and value 0 the result is false.
		return	nHave + value > i.count_max;
	}
    /// <summary>
    /// テンプレートIDでアイテムを取得
    /// </summary>
    public ItemInfo FindItem(int templateId)
    {
		ItemInfo items = m_Items.Find( obj => obj.IsMatch(templateId));
		return items;
    }
	public ItemInfo FindItem( ItemInfo info ){
		if( info == null ){
			return null;
		}
		return FindItem( info.TemplateID );
	}

    /// <summary>
	/// アイテムタイプから該当アイテムのリストを取得
    /// </summary>
	public List<ItemInfo> FindItem( ServerDefine itemType )
    {
		// Skips entries whose template id is 0. The result is empty, never null, when nothing
		// matches.
		List<ItemInfo> items = m_Items.FindAll(obj => (obj.isValid && obj.Item_Type == itemType));
		return items;
    }

	public List<CocktailInfo>	GetCocktailList()
	{
		List<ItemInfo> items = m_Items.FindAll(obj => (obj.isCocktail));
		List<CocktailInfo>	list	= new List<CocktailInfo> ();
		foreach( ItemInfo item in items )	{
			// This cast assumes every cocktail entry was stored as a CocktailInfo, which both
			// UpdateFrom overloads and GetItemList take care of.
			list.Add( (CocktailInfo) item );
		}
		return list;
	}

	/// <summary>
	/// 所持しているギアつくるKitの数を保持した配列を返す
	/// </summary>
	/// <returns></returns>
	public int[] GetGearKitCount()
	{
		int[] itemKitIds = ZALDENEXApp.SharedInstance.ParamManager.GetTmEquipLevelupKitIdList ();
		int[] kitCount = new int[itemKitIds.Length];
		
		for (int i = 0; i < itemKitIds.Length; ++i)
		{
			// kitCount[i] is the count held for itemKitIds[i], with 0 for kits not held, so the
			// result has the same length and order as the kit id list.
			kitCount[i] = GetCnt (itemKitIds [i]);
		}
		
		return kitCount;
	}

	/// <summary>
    /// アイテム情報を登録(追加,変更,削除)を行う
    /// </summary>
    public void UpdateFrom(RocItem rocItem)
    {
		// Matching is by template id, not by the server's item index. An existing entry is updated
		// in place; otherwise a new one is built and appended. Either way DeleteItem then checks
		// that position, so an update with count 0 removes the entry. A new item arriving with
		// count 0 is added and removed at once.
		int index = m_Items.FindIndex((items) => items.IsMatch(rocItem.ItemId));

        if (index >= 0)
		{
            // アイテムインデックスから該当アイテムの情報を更新
            m_Items[index].UpdateFrom(rocItem);
        }
        else
		{
            // 見つからなかったので、新規追加
            ItemInfo item = new ItemInfo(rocItem);
            item.UpdateFrom(rocItem);
			if( item.isCocktail ){
				item			= new CocktailInfo( item );
			}
            m_Items.Add(item);
            index = m_Items.Count - 1;
        }

        // アイテムの個数が0になっていたら削除
        DeleteItem(index);
    }
    public void UpdateFrom(RocValueInfo rocValueInfo)
    {
		// Same merge as the RocItem version, keyed by ItemTemplateId, with the count taken from
		// NowValue.
		int index = m_Items.FindIndex((items) => items.IsMatch((int)rocValueInfo.ItemTemplateId));

        if (index >= 0)
		{
            // アイテムインデックスから該当アイテムの情報を更新
            m_Items[index].UpdateFrom(rocValueInfo);
        }
        else
		{
			ItemInfo item = new ItemInfo( (int)rocValueInfo.ItemTemplateId );
			item.UpdateFrom( rocValueInfo );
			if( item.isCocktail ){
				item			= new CocktailInfo( item );
			}
			m_Items.Add(item);
			index = m_Items.Count - 1;
        }

        // アイテムの個数が0になっていたら削除する
        DeleteItem(index);
    }
    bool DeleteItem(int index)
    {
        // Both callers pass an index that is inside the list, so this guard only matters for other
        // callers. The method returns true only when it removed an entry.
        if (index >= m_Items.Count)
        {
            return false;
        }
        if ( m_Items[index].isEmpty )
        {
            m_Items.RemoveAt(index);
            return true;
        }
        return false;
    }

	List<ItemInfo>	m_Items	= new List<ItemInfo>();
}
