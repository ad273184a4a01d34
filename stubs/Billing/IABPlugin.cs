// Stand-in for the billing plugin's IABPlugin: a store on this machine that answers unpaid.
// Queries answer every product asked for; a purchase fails unless a test has set PurchaseSucceeds.
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// Sends product queries and purchase requests to the store.
/// </summary>
public static class IABPlugin
{
	const int BILLING_UNAVAILABLE = 3;

	private static Dictionary<string, Dictionary<string, string>> s_Products = new Dictionary<string, Dictionary<string, string>>();

	static IABPlugin()
	{
		EngineRuntime.Resetting += Clear;
	}

	/// <summary>Whether a purchase goes through; only a test sets it.</summary>
	public static bool PurchaseSucceeds { get; set; }

	/// <summary>
	/// Back to an empty store that refuses purchases, on a device that allows payments (when the engine is reset).
	/// </summary>
	static void Clear()
	{
		PurchaseSucceeds = false;
		s_Products.Clear();
		IABEventListener.IsCanPayment = true;
	}

	/// <summary>
	/// Puts a product in the store's list with its title and price as the store shows it (e.g. "¥120").
	/// </summary>
	public static void SetProduct(string sku, string title, string price)
	{
		s_Products[sku] = new Dictionary<string, string>
		{
			{ "productId", sku }, { "type", "inapp" }, { "title", title }, { "price", price },
		};
	}

	/// <summary>
	/// Answers the details of the products asked for; a product not in the store's list comes back with its ID only.
	/// </summary>
	public static void queryDetails(string[] skus)
	{
		if (!IABEventListener.IsCanPayment)
		{
			IABEventListener.SharedInstance.OnQueryFinished(null, new IabResult(BILLING_UNAVAILABLE, "Billing unavailable"));
			return;
		}
		IabSkuDetails[] details = new IabSkuDetails[skus.Length];
		for (int i = 0; i < skus.Length; i++)
		{
			Dictionary<string, string> product;
			if (!s_Products.TryGetValue(skus[i], out product))
			{
				product = new Dictionary<string, string> { { "productId", skus[i] } };
			}
			details[i] = new IabSkuDetails(JsonSerializer.Serialize(product));
		}
		IABEventListener.SharedInstance.OnQueryFinished(details, null);
	}

	/// <summary>
	/// Requests a purchase; it fails unless PurchaseSucceeds is set.
	/// </summary>
	public static void purchaseProduct(string sku, string developerPayload)
	{
		IABEventListener.SharedInstance.OnPurchaseFinished(PurchaseSucceeds ? new IabPurchase(sku, developerPayload) : null);
	}
}
