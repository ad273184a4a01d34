/*
 * Runs the Android in-app purchase flow for the pay screen. Init starts a store product-details
 * query for every shop row whose draw_flag is above zero. On success, the matched details, ordered
 * by view_priority, become the screen's list, and a tapped row starts a store purchase. The store
 * receipt is then sent to the server, and the finish or cancel callbacks given to Init run at the
 * end. Handlers are set on the shared IABEventListener before each plugin call, since the plugin's
 * results come back through those handlers.
 */
using System;
using System.Collections.Generic;

public class Purchase_Android : PurchaseBase
{

	Screen_Pay m_Screen;

	/// <summary>
	/// Caller callbacks from Init; either may be null, and each is checked before it is invoked.
	/// </summary>
	System.Action m_DidFinishedPurchase;
	System.Action m_DidCancel;




	public Purchase_Android ()
	{
	}

	public void Init (Screen_Pay screenPay, System.Action didFinishedPurchase = null,System.Action didCancel=null)
	{
		this.m_Screen = screenPay;
		m_DidFinishedPurchase = didFinishedPurchase;
		m_DidCancel = didCancel;
		// Calling Init is what sends the product query; nothing else in this class starts it.
		InitialConnect ();
	}

	void WillConnect()
	{
		// Locks the loading view visible for the length of a store call; DidConnect is the
		// matching release, reached on success, on failure and from the plugin's request callback.
		View_NowLoading.SharedInstance.IsVisibleLock = true;

	}
	void DidConnect()
	{
		View_NowLoading.SharedInstance.ForceVisibleOff ();
	}

	void InitialConnect()
	{
		QuerySkuDetails ();
	}

	#region PurchaseRequest
	public static ZALDENEX.Net.Tm_android_shop_list_list[] GetGoogleInfoList()
	{
		// Only rows with draw_flag above zero are offered; a row with 0 or a negative flag is
		// neither queried nor listed.
		ZALDENEX.Net.Tm_android_shop_list_list[] Info_list = ZALDENEXApp.SharedInstance.ParamManager.GetTmAndroidShopListListAry ();
		ZALDENEX.Net.Tm_android_shop_list_list[] temp = System.Array.FindAll (Info_list, (i) => i.draw_flag > 0);
		return temp;

	}
	public static string[] GetIDArray()
	{
		ZALDENEX.Net.Tm_android_shop_list_list[] Info_list = GetGoogleInfoList ();
		var val = new List<string> ();
		foreach (var item in Info_list) {
			// IDs keep the order of GetGoogleInfoList and pass through GetProductID, the same
			// mapping CreateSortedProductInfoList uses to match the store's Sku values.
			val.Add ( GetProductID (item.android_id));
		}

		return val.ToArray();
	}

	void QuerySkuDetails()
	{
		var ids = GetIDArray ();
		// Plain assignment replaces whatever handler was set before; RequestPurchaseGoogleStore
		// sets the same three again.
		IABEventListener.SharedInstance.purchaseSucceededEvent = DidFinishedPurchase;
		IABEventListener.SharedInstance.purchaseFailedEvent = DidCancelled;
		IABEventListener.SharedInstance.didPurchaseRequest = DidConnect;

		IABEventListener.SharedInstance.querySkuDetailsSucceededEvent = DispDialog;
		IABEventListener.SharedInstance.querySkuDetailsFailedEvent = QuerySkuDetailFailed;
		// The query handlers are registered before queryDetails is sent, and both DispDialog and
		// QuerySkuDetailFailed unregister them once a reply comes.
		IABEventListener.SharedInstance.RegistQuerySkuDetailsEvent ();

		IABPlugin.queryDetails (ids);
	}
	void DidFinishedPurchase()
	{
		DidConnect ();
		
		
		if (this.m_DidFinishedPurchase != null) {
			this.m_DidFinishedPurchase ();
		}
	}
	void DidCancelled()
	{
		// Drops the receipt forwarder added in RequestPurchaseGoogleStore, so a failed attempt
		// leaves nothing subscribed; removing a handler that is not subscribed does nothing.
		IABReceiver.purchaseSucceededEvent -= RequestCoinPurchase;
		DidConnect ();
		DidCancelledDialog ();
	}
	void DidCancelledDialog()
	{
		if (this.m_DidCancel != null) {
			this.m_DidCancel ();
		}
	}

	void DispDialog(IabSkuDetails[] skuDetails)
	{
		IABEventListener.SharedInstance.UnregistQuerySkuDetailsEvent ();
		ZALDENEX.Net.Tm_android_shop_list_list[] InfoArray = GetGoogleInfoList ();
		List<IabSkuDetails> list = CreateSortedProductInfoList (InfoArray, skuDetails);
		
		// The list must hold at least one item and at least one non-empty Sku; otherwise the
		// empty-list dialog is shown, and the cancel callback runs when it is closed.
		if (0 < list.Count && IsEmptyProductInfoList (list) == false) {
			this.m_Screen.CreateList (list, RequestPurchaseGoogleStore,DidCancelledDialog);
			DidConnect ();
		} else {
			SkuDetailArrayRequestEmpty ();
		}
	}

	/// <summary>
	/// Pairs each shop row with the first store detail whose Sku equals the row's product ID
	/// (string.Compare returning 0); rows with no match are dropped, and details with no row are
	/// ignored. Example: rows A (priority 3) and B (priority 1) with details for both give [B, A].
	/// </summary>
	private List<IabSkuDetails> CreateSortedProductInfoList(ZALDENEX.Net.Tm_android_shop_list_list[] infoArray, IabSkuDetails[] skuDetails)
	{
		var productInfoList = new List<ProductInfoEx>();
		foreach (var shopItemMasterInfo in infoArray)
		{
			foreach (var skuDetail in skuDetails)
			{
				if (0 == string.Compare(GetProductID( shopItemMasterInfo.android_id), skuDetail.Sku))
				{
					productInfoList.Add(new ProductInfoEx(shopItemMasterInfo, skuDetail));
					break;
				}
			}
		}
		// Ascending view_priority; List.Sort is not stable, so rows with equal priority may come
		// out in any order.
		productInfoList.Sort( (a, b) => a.ShopInfo.view_priority - b.ShopInfo.view_priority);
		
		var productSkuList = new List<IabSkuDetails>();
		foreach (var productInfo in productInfoList)
		{
			productSkuList.Add(productInfo.SkuDetail);
		}
		return productSkuList;
	}

	/// <summary>
	/// Returns true when no item has a non-empty Sku, which includes an empty list.
	/// </summary>
	private bool IsEmptyProductInfoList(List<IabSkuDetails> productInfoList)
	{
		foreach (var skuDetail in productInfoList)
		{
			if (!string.IsNullOrEmpty(skuDetail.Sku))
			{
				return false;
			}
		}
		return true;
	}

	private void SkuDetailArrayRequestEmpty()
	{		
		DidConnect ();
		Dialog_SystemOk dialog = Dialog_SystemOk.Open( Localization.instance["IAP_PRODUCT_LIST_EMPTY"], true,true,true);
		dialog.DidOk += ()=>
		{
			dialog.Dispose();
			DidCancelledDialog ();
		};
	}
	void QuerySkuDetailFailed(IabResult failedResult)
	{
		DidConnect ();

		IABEventListener.SharedInstance.UnregistQuerySkuDetailsEvent ();
		Dialog_SystemOk dialog = Dialog_SystemOk.Open( Localization.instance["IAP_PRODUCT_LIST_GET_FAILED"], true,true,true);
		dialog.DidOk += ()=>
		{
			dialog.Dispose();
			DidCancelledDialog ();
		};
	}

	/// <summary>
	/// Runs when a row in the screen's list is tapped; the loading lock set here is released
	/// through DidConnect.
	/// </summary>
	void RequestPurchaseGoogleStore(IabSkuDetails sku)
	{
		WillConnect ();
		string devPayload = CreateDeveloperPayload ();
		
		IABEventListener.SharedInstance.purchaseSucceededEvent = DidFinishedPurchase;
		IABEventListener.SharedInstance.purchaseFailedEvent = DidCancelled;
		IABEventListener.SharedInstance.didPurchaseRequest = DidConnect;
		// The price is kept as text and parsed by RequestCoinPurchase when the receipt arrives.
		m_PurchasingPrice = sku.PriceValue_;
		// Added once per purchase attempt; RequestCoinPurchase and DidCancelled each remove it
		// again.
		IABReceiver.purchaseSucceededEvent += RequestCoinPurchase;
		IABPlugin.purchaseProduct (sku.Sku , devPayload);

	}

	/// <summary>
	/// The price (digits) of the product being bought, sent with its receipt.
	/// </summary>
	string m_PurchasingPrice;

	/// <summary>
	/// The store's receipt of the bought product goes to the server (coin_purchase_googleplay), which credits its coins; once
	/// it has, the success path runs again with the server's coins and monthly sum.
	/// </summary>
	void RequestCoinPurchase(IabPurchase purchase)
	{
		IABReceiver.purchaseSucceededEvent -= RequestCoinPurchase;
		// A price that does not parse as an int is sent as 0: "120" gives 120, "1.20" gives 0.
		int price = 0;
		int.TryParse (m_PurchasingPrice, out price);
		ZALDENEXNetManager.SharedInstance.NetAPI.Coin.RequestCoinPurchaseGoogleplay (purchase, price, success => {
			// On server failure nothing is called, so neither the finish nor the cancel callback
			// runs for that receipt.
			if (success) {
				DidFinishedPurchase ();
			}
		});
	}

	/// <summary>
	/// Builds the store payload from the player ID and the server time joined with no separator, so
	/// 123 and 456789 become "123456789", which is then hashed with ToHashKey.
	/// </summary>
	string CreateDeveloperPayload()
	{
		int userKey = GameMng.Inst.PlayerInfo.PlayerID;
		ulong serverTime = ZALDENEXNetManager.SharedInstance.ServerTime;
		string hashKey = ElbeRix.Unity.IO.MCEncryptHelper.ToHashKey (string.Format ("{0}{1}", userKey, serverTime));

		return hashKey;
	}

	#endregion

}


/// <summary>
/// Pairs a shop master row with its store detail, so CreateSortedProductInfoList can sort by the
/// row's priority and still return the detail.
/// </summary>
public class ProductInfoEx
{
	public ProductInfoEx(ZALDENEX.Net.Tm_android_shop_list_list list, IabSkuDetails detail)
	{
		this.ShopInfo = list;
		this.SkuDetail = detail;
	}

	public ZALDENEX.Net.Tm_android_shop_list_list ShopInfo { get; private set; }

	public IabSkuDetails SkuDetail { get; private set; }
}
