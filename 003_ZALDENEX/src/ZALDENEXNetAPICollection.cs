/*
 * Asks the server for the full collection card list, sending not_bonus_issue as 0 when isIssue is
 * true and 1 otherwise, and reports success as not IsError.
 */
using UnityEngine;
using ZALDENEX.Net;

//-----------------------------------------
//図鑑機能
//-----------------------------------------
public class ZALDENEXNetAPICollection
{
	//図鑑カードリスト(all)取得
	public void RequestCollectionGetCardListAll( bool isIssue , System.Action<bool> didLoad)
	{
		var request = NetCommand.REQ_API_COLLECTION_GET_CARDLIST_ALL.ToRequest() as ReqApiCollectionGetCardlistAll;
		request.not_bonus_issue = ( isIssue == true ) ? 0 : 1 ; //不思議なずかんかどうか　ガチャ直後なら発行を通知する
		request.ConnectToServer(res =>
		{
			didLoad( !res.IsError ) ;
		}) ;
	}
}
