// Stand-in for the billing plugin's IABPlugin: a store on this machine that answers unpaid.
// Queries answer every product asked for (with its title and price when the store's product list, Billing/store.json, has it);
// a purchase fails unless a test has set PurchaseSucceeds, and then comes with a receipt and its signature.
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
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
		Clear();
	}

	/// <summary>Whether a purchase goes through; only a test sets it.</summary>
	public static bool PurchaseSucceeds { get; set; }

	/// <summary>
	/// Back to the store's own product list (Billing/store.json beside the program: each product's ID, title and price),
	/// refusing purchases, on a device that allows payments (when the engine is reset).
	/// </summary>
	static void Clear()
	{
		PurchaseSucceeds = false;
		s_Products.Clear();
		IABEventListener.IsCanPayment = true;
		string file = Path.Combine(AppContext.BaseDirectory, "Billing", "store.json");
		if (File.Exists(file))
		{
			foreach (JsonElement product in JsonDocument.Parse(File.ReadAllText(file)).RootElement.GetProperty("products").EnumerateArray())
			{
				SetProduct(product.GetProperty("productId").GetString(), product.GetProperty("title").GetString(), product.GetProperty("price").GetString());
			}
		}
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
	/// Requests a purchase; it fails unless PurchaseSucceeds is set. A completed purchase gets a new order ID, and its
	/// receipt a signature (here the Base64 SHA-256 of the receipt: the stand-in store has no signing key).
	/// </summary>
	public static void purchaseProduct(string sku, string developerPayload)
	{
		if (!PurchaseSucceeds)
		{
			IABEventListener.SharedInstance.OnPurchaseFinished(null);
			return;
		}
		string receipt = JsonSerializer.Serialize(new Dictionary<string, object>
		{
			{ "orderId", "GPA." + Guid.NewGuid().ToString("N") }, { "productId", sku },
			{ "purchaseTime", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() }, { "purchaseState", 0 },
			{ "developerPayload", developerPayload }, { "purchaseToken", Guid.NewGuid().ToString("N") },
		});
		string signature = Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(receipt)));
		IABEventListener.SharedInstance.OnPurchaseFinished(new IabPurchase(sku, developerPayload, receipt, signature));
	}
}
