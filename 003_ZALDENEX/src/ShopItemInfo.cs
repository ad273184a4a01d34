using ZALDENEX.Net;

/// <summary>
/// One product of the coin shop (Tm_coin_shop_list row): what it gives, how many, and its price in
/// coins. EIdx names the gain slots a product row can fill.
/// </summary>
public class ShopItemInfo
{
	/// <summary>Gain slots of a shop product.</summary>
	public enum EIdx
	{
		Item0,
		Item1,
		Item2,
		Ext0,
		Ext1,
		Max,
	}

	/// <summary>Template ID of the product, sent with coin_consume.</summary>
	public int ShopItemId { get; private set; }

	/// <summary>Template ID of what the product gives.</summary>
	public int GainTemplateId { get; private set; }

	/// <summary>How many of it the product gives.</summary>
	public int Value { get; private set; }

	/// <summary>Price in coins.</summary>
	public int Price { get; private set; }

	/// <summary>Present type (PRESENT_TYPE_*) of what the product gives: an item, arena tickets ...</summary>
	private int m_GainType;

	public ShopItemInfo( Tm_coin_shop_list_list row )
	{
		ShopItemId		= row.item_template_id;
		GainTemplateId	= row.gain_template_id;
		Value			= row.gain_value;
		Price			= row.coin;
		m_GainType		= row.gain_type;
	}

	public string ProductName
	{
		get { return PresentName.GetName( m_GainType, GainTemplateId ); }
	}
}
