// Stand-in for the billing plugin's IABEventListener: the handlers the game sets for store results.
using System;

/// <summary>
/// Holds the game's handlers for query and purchase results.
/// </summary>
public class IABEventListener
{
	private static IABEventListener s_Instance = new IABEventListener();

	private bool m_IsQueryRegistered;

	public static IABEventListener SharedInstance { get { return s_Instance; } }

	/// <summary>Whether this device allows payments.</summary>
	public static bool IsCanPayment { get; set; } = true;

	public Action purchaseSucceededEvent;
	public Action purchaseFailedEvent;
	public Action didPurchaseRequest;
	public Action<IabSkuDetails[]> querySkuDetailsSucceededEvent;
	public Action<IabResult> querySkuDetailsFailedEvent;

	/// <summary>
	/// Starts delivering query results to the query handlers.
	/// </summary>
	public void RegistQuerySkuDetailsEvent()
	{
		m_IsQueryRegistered = true;
	}

	/// <summary>
	/// Stops delivering query results.
	/// </summary>
	public void UnregistQuerySkuDetailsEvent()
	{
		m_IsQueryRegistered = false;
	}

	/// <summary>
	/// Delivers a query result to the query handlers while they are registered.
	/// </summary>
	internal void OnQueryFinished(IabSkuDetails[] details, IabResult failure)
	{
		if (!m_IsQueryRegistered)
		{
			return;
		}
		if (failure != null)
		{
			if (querySkuDetailsFailedEvent != null)
			{
				querySkuDetailsFailedEvent(failure);
			}
		}
		else if (querySkuDetailsSucceededEvent != null)
		{
			querySkuDetailsSucceededEvent(details);
		}
	}

	/// <summary>
	/// Delivers a purchase result: a success goes to IABReceiver and then to purchaseSucceededEvent.
	/// </summary>
	internal void OnPurchaseFinished(IabPurchase purchase)
	{
		if (purchase == null)
		{
			if (purchaseFailedEvent != null)
			{
				purchaseFailedEvent();
			}
			return;
		}
		IABReceiver.OnPurchaseSucceeded(purchase);
		if (purchaseSucceededEvent != null)
		{
			purchaseSucceededEvent();
		}
	}
}
