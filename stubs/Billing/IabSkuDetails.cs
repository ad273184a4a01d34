// Stand-in for the billing plugin's IabSkuDetails: the store's details of one product, read from the store's JSON by ElbeRix's IabSkuDetail.

/// <summary>
/// Details of one store product under the names the shop screens read.
/// </summary>
public class IabSkuDetails : IabSkuDetail
{
	public IabSkuDetails(string json) : base(json)
	{
	}

	/// <summary>The product ID.</summary>
	public string Sku { get { return ProductID; } }

	/// <summary>The price as the store shows it, with its currency sign.</summary>
	public string Price_ { get { return FormattedPrice; } }

	/// <summary>The digits of the price.</summary>
	public string PriceValue_ { get { return Price; } }
}
