// Stand-in for the billing plugin's IabPurchase: one completed purchase, with the store's receipt and signature.

/// <summary>
/// A purchase the store has completed.
/// </summary>
public class IabPurchase
{
	public IabPurchase(string sku, string developerPayload, string originalJson, string signature)
	{
		Sku = sku;
		DeveloperPayload = developerPayload;
		OriginalJson = originalJson;
		Signature = signature;
	}

	/// <summary>The product bought.</summary>
	public string Sku { get; private set; }

	/// <summary>The payload the game passed with the purchase request.</summary>
	public string DeveloperPayload { get; private set; }

	/// <summary>The store's receipt: the purchase as JSON (orderId, productId, purchaseTime, purchaseState, developerPayload, purchaseToken).</summary>
	public string OriginalJson { get; private set; }

	/// <summary>The store's signature of the receipt (Base64).</summary>
	public string Signature { get; private set; }
}
