// Stand-in for the billing plugin's IabPurchase: one completed purchase.

/// <summary>
/// A purchase the store has completed.
/// </summary>
public class IabPurchase
{
	public IabPurchase(string sku, string developerPayload)
	{
		Sku = sku;
		DeveloperPayload = developerPayload;
	}

	/// <summary>The product bought.</summary>
	public string Sku { get; private set; }

	/// <summary>The payload the game passed with the purchase request.</summary>
	public string DeveloperPayload { get; private set; }
}
