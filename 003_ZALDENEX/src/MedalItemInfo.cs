using ZALDENEX.Net;

/// <summary>
/// One offer of the medal exchange (Tm_medal_shop_list row): what it gives (present type,
/// template, amount), its price in medals, and how many exchanges are left when it is limited
/// (the limit less the player's exchanges, RocMedalShop.Count).
/// </summary>
public class MedalItemInfo
{
	private int m_LimitMax;
	private int m_ExchangeCount;

	public int ItemID { get; private set; }
	public int Type { get; private set; }
	public int TempleteID { get; private set; }
	public int GainValue { get; private set; }
	public int Price { get; private set; }

	/// <summary>End of the offer (20-digit date), 0 when it does not end.</summary>
	public ulong LimitDate { get; private set; }

	public MedalItemInfo( Tm_medal_shop_list_list row )
	{
		ItemID		= row.item_template_id;
		Type		= row.type;
		TempleteID	= row.template_id;
		GainValue	= row.gain_value;
		Price		= row.price;
		m_LimitMax	= row.limit_count;
		LimitDate	= row.limit_date;
	}

	/// <summary>The player's exchanges of this offer so far.</summary>
	public void Update( RocMedalShop roc )
	{
		m_ExchangeCount = roc.Count;
	}

	public bool IsCard	{ get { return (ServerDefine)Type == ServerDefine.PRESENT_TYPE_CARD; } }
	public bool IsEquip	{ get { return (ServerDefine)Type == ServerDefine.PRESENT_TYPE_EQUIP; } }
	public bool IsIcon	{ get { return (ServerDefine)Type == ServerDefine.PRESENT_TYPE_ICON; } }

	public string Name
	{
		get { return PresentName.GetName( Type, TempleteID ); }
	}

	/// <summary>
	/// Name for the list: currencies (money, coins, medals) carry their amount in the name, since
	/// the list shows "xN" only for stackable items.
	/// </summary>
	public string NameWithGain
	{
		get
		{
			switch( (ServerDefine)Type )
			{
			case ServerDefine.PRESENT_TYPE_GP:
			case ServerDefine.PRESENT_TYPE_COIN:
			case ServerDefine.PRESENT_TYPE_MEDAL:
				return GainValue.ToString() + " " + Name;
			}
			return Name;
		}
	}

	/// <summary>The number of exchanges is limited.</summary>
	public bool IsLimit
	{
		get { return m_LimitMax > 0; }
	}

	public int LimitCount
	{
		get { return System.Math.Max( 0, m_LimitMax - m_ExchangeCount ); }
	}

	public bool IsLimitDate
	{
		get { return LimitDate > 0; }
	}
}
