using ZALDENEX.Net;

/// <summary>
/// One offer of the medal exchange shop: what it gives (kind, template, amount), its medal price,
/// and its stock and end date when limited. The offer comes from the shop master data; the
/// player's remaining stock comes from the server (RocMedalShop).
/// </summary>
public class MedalItemInfo
{
	Tm_medal_shop_list_list m_Tm;

	/// <summary>
	/// The shop item's ID, as sent when exchanging.
	/// </summary>
	public int ItemID { get { return m_Tm.item_template_id; } }

	/// <summary>
	/// Present type of what is given (card, equipment, item, icon...).
	/// </summary>
	public int Type { get { return m_Tm.gain_type; } }
	public int TempleteID { get { return m_Tm.gain_template_id; } }
	public int GainValue { get { return m_Tm.gain_value; } }
	public int Price { get { return m_Tm.price; } }

	public bool IsCard { get { return Type == (int)ServerDefine.PRESENT_TYPE_CARD; } }
	public bool IsEquip { get { return Type == (int)ServerDefine.PRESENT_TYPE_EQUIP; } }
	public bool IsIcon { get { return Type == (int)ServerDefine.PRESENT_TYPE_ICON; } }

	/// <summary>
	/// True when the offer has a stock.
	/// </summary>
	public bool IsLimit { get { return m_Tm.limit_count > 0; } }

	/// <summary>
	/// Exchanges left.
	/// </summary>
	public int LimitCount { get; private set; }

	/// <summary>
	/// End of the offer ("20-decimal" date), 0 when it has none.
	/// </summary>
	public ulong LimitDate { get { return m_Tm.limit_date; } }
	public bool IsLimitDate { get { return LimitDate > 0; } }

	public string Name { get { return PresentName.GetName(Type, TempleteID); } }
	public string NameWithGain { get { return Name + PresentName.GetQuantity(Type, GainValue, TempleteID); } }

	public MedalItemInfo(Tm_medal_shop_list_list tm)
	{
		m_Tm = tm;
		LimitCount = tm.limit_count;
	}

	/// <summary>
	/// Takes how many exchanges the player has made.
	/// </summary>
	public void Update(RocMedalShop roc)
	{
		if (roc == null || roc.ItemTemplateId != ItemID) return;
		LimitCount = System.Math.Max(0, m_Tm.limit_count - roc.Count);
	}
}
