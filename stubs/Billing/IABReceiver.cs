// Stand-in for the billing plugin's IABReceiver: the event raised with each completed purchase.
using System;

/// <summary>
/// Receives the store's purchase results.
/// </summary>
public static class IABReceiver
{
	/// <summary>Raised with each completed purchase, before IABEventListener's purchaseSucceededEvent.</summary>
	public static event Action<IabPurchase> purchaseSucceededEvent;

	/// <summary>
	/// Hands a completed purchase to the subscribers.
	/// </summary>
	internal static void OnPurchaseSucceeded(IabPurchase purchase)
	{
		if (purchaseSucceededEvent != null)
		{
			purchaseSucceededEvent(purchase);
		}
	}
}
