using UnityEngine;
using ZALDENEX.Net;

//-----------------------------------------
//コイン機能
//-----------------------------------------
public class ZALDENEXNetAPICoin
{
	//コインショップリスト取得
	public void RequestCoinGetCoinShopList( System.Action<bool> didLoad )
	{
		// Every method here follows one pattern: build the typed request, fill its fields, and
		// report only whether the server answered without an error.
		var request = NetCommand.REQ_API_COIN_GET_COIN_SHOP_LIST.ToRequest() as ReqApiCoinGetCoinShopList;
		request.ConnectToServer(res =>
		{
			didLoad( !res.IsError ) ;
		}) ;
	}

	//コイン消費
	public void ReqestCoinConsume(int itemTemplateId , System.Action<bool> didLoad )
	{
		var request = NetCommand.REQ_API_COIN_CONSUME.ToRequest() as ReqApiCoinConsume ;
		// The template id is sent as given. Whether the consume succeeded is judged only by the
		// response error flag.
		request.item_template_id = itemTemplateId ;
		request.ConnectToServer(res =>
		{
			didLoad( !res.IsError ) ;
		}) ;
	}

	//入金日時リスト取得
	public void RequestCoinGetDepositList( System.Action<bool> didLoad )
	{
		var request = NetCommand.REQ_API_COIN_GET_DEPOSIT_LIST.ToRequest() as ReqApiCoinGetDepositList;
		// The deposit list always starts at the first entry and asks for 50 at most. No paging
		// parameter is exposed.
		request.offset = 0 ;
		request.count = 50 ;
		request.ConnectToServer(res =>
		{
			didLoad( !res.IsError ) ;
		}) ;
	}
	/// <summary>
	/// Sends a Google Play purchase (the store's receipt and signature, URL-escaped for the form, and the price paid) for the
	/// server to check and credit. Google Play products have no template id in the client's master, so the server takes the
	/// product from the receipt.
	/// </summary>
	public void RequestCoinPurchaseGoogleplay( IabPurchase purchase, int unitprice, System.Action<bool> didLoad )
	{
		var request = NetCommand.REQ_API_COIN_PURCHASE_GOOGLEPLAY.ToRequest() as ReqApiCoinPurchaseGoogleplay;
		request.quantity = 1 ;
		request.receipt = WWW.EscapeURL( purchase.OriginalJson ) ;
		request.signature = WWW.EscapeURL( purchase.Signature ) ;
		request.unitprice = unitprice ;
		request.ConnectToServer(res =>
		{
			didLoad( !res.IsError ) ;
		}) ;
	}
	//コインボーナスイベントの要求
	public void RequestCoinBonusEvent( System.Action<bool> didLoad )
	{
		var request = NetCommand.REQ_API_COIN_BONUS_EVENT.ToRequest() as ReqApiCoinBonusEvent;
		request.ConnectToServer(res =>
		{
			didLoad( !res.IsError ) ;
		}) ;
	}
}
