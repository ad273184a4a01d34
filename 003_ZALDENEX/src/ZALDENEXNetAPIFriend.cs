/*
 * Wraps the friend server calls: paged lists, sending, answering, removing and declining requests,
 * search, cheering, point exchange and the hunt request. Each method builds a typed request from
 * its arguments and calls didLoad with true only when the response has no error. The FriendInfo
 * overloads of send and dispose pass PlayerId on to the int versions. Remove and answer take
 * FriendInfo only, and they also send its RegisterDate.
 */
using UnityEngine;
using ZALDENEX;
using ZALDENEX.Net;

//-----------------------------------------
//フレンド機能
//-----------------------------------------
public class ZALDENEXNetAPIFriend
{
	//フレンドリスト取得
	public void RequestGetFriendList( int page , int listMax , System.Action<bool> didLoad )
	{
		var request = NetCommand.REQ_API_FRIEND_GET_LIST.ToRequest() as ReqApiFriendGetList;
		// Pages start at 0; page 2 with listMax 20 asks for 20 entries starting at offset 40.
		request.offset = page * listMax ;
		request.count = listMax ;
		request.ConnectToServer(res =>
		{
			didLoad( !res.IsError ) ;
		}) ;
	}

	//フレンドリクエストリスト取得
	public void RequestGetFriendRequestList( int page , int listMax , System.Action<bool> didLoad )
	{
		var request = NetCommand.REQ_API_FRIEND_GET_REQUEST_LIST.ToRequest() as ReqApiFriendGetRequestList;
		request.offset = page * listMax ;
		request.count = listMax ;
		request.ConnectToServer(res =>
		{
			didLoad( !res.IsError ) ;
		}) ;
	}

	//フレンドリクエスト要求
	public void RequestSendFriend( FriendInfo info , string msg , System.Action<bool> didLoad )
	{
		RequestSendFriend( info.PlayerId , msg , didLoad ) ;
	}

	/// <summary>
	/// The message is sent as given, while search below encodes the name to UTF-8 Base64 first.
	/// </summary>
	public void RequestSendFriend( int playerId , string msg , System.Action<bool> didLoad )
	{
		var request = NetCommand.REQ_API_FRIEND_SEND.ToRequest() as ReqApiFriendSend;
		request.target_player_id = playerId ;
		request.text = msg ;
		request.ConnectToServer(res =>
		{
			didLoad( !res.IsError ) ;
		}) ;
	}

	//フレンド削除
	public void RequestRemoveFriend( FriendInfo info , System.Action<bool> didLoad )
	{
		var request = NetCommand.REQ_API_FRIEND_CANCEL.ToRequest() as ReqApiFriendCancel;
		request.target_player_id = info.PlayerId ;
		// The entry's RegisterDate is sent as a long together with the player id; answering a
		// request below sends the same pair.
		request.register_date = ( long )info.RegisterDate ;
		request.ConnectToServer(res =>
		{
			didLoad( !res.IsError ) ;
		}) ;
	}

	//フレンド申請への回答
	public void RequestAnswerFriend( FriendInfo info , bool isPermit , System.Action<bool> didLoad )
	{
		var request = NetCommand.REQ_API_FRIEND_ANSWER.ToRequest() as ReqApiFriendAnswer;
		request.target_player_id = info.PlayerId ;
		request.register_date = ( long )info.RegisterDate ;
		// The answer is sent as 1 to accept and 0 to refuse.
		request.answer = isPermit ? 1 : 0 ;
		request.ConnectToServer(res =>
		{
			didLoad( !res.IsError ) ;
		}) ;
	}

	//フレンド辞退
	public void RequestDisposeFriend( FriendInfo info , System.Action<bool> didLoad )
	{
		RequestDisposeFriend( info.PlayerId , didLoad ) ;
	}

	public void RequestDisposeFriend( int playerId , System.Action<bool> didLoad )
	{
		var request = NetCommand.REQ_API_FRIEND_DISPOSE.ToRequest() as ReqApiFriendDispose;
		request.target_player_id = playerId ;
		request.ConnectToServer(res =>
		{
			didLoad( !res.IsError ) ;
		}) ;
	}

	//フレンド検索
	public void RequestFriendSearch( string name , System.Action<bool> didLoad )
	{
		var request = NetCommand.REQ_API_FRIEND_SEARCH.ToRequest() as ReqApiFriendSearch;
		// The name is sent Base64-encoded from its UTF-8 bytes rather than as raw text.
		request.player_name = ZALDENEXNetAPI.StringToUTF8Base64( name ) ;
		request.ConnectToServer(res =>
		{
			didLoad( !res.IsError ) ;
		}) ;
	}

	//おすすめフレンド検索
	public void RequestFriendSearchRecommended( System.Action<bool> didLoad )
	{
		var request = NetCommand.REQ_API_FRIEND_SEARCH_RECOMMENDED.ToRequest() as ReqApiFriendSearchRecommended;
		request.ConnectToServer(res =>
		{
			didLoad( !res.IsError ) ;
		}) ;
	}

	//フレンドに応援
	public void RequestFriendCheer( int playerId , System.Action<bool> didLoad )
	{
		var request = NetCommand.REQ_API_FRIEND_CHEER.ToRequest() as ReqApiFriendCheer;
		request.target_player_id = playerId ;
		request.ConnectToServer(res =>
		{
			didLoad( !res.IsError ) ;
		}) ;
	}

	//フレンドポイント交換要求
	public void RequestFriendConsumePoint( System.Action<bool> didLoad )
	{
		// No fields are set, so the request carries only the command itself.
		var request = NetCommand.REQ_API_FRIEND_CONSUME_POINT.ToRequest() as ReqApiFriendConsumePoint;
		request.ConnectToServer(res =>
		{
			didLoad( !res.IsError ) ;
		}) ;
	}

	//レアハンター申請
	public void RequestFriendPresentHunt_( int targetPlayerId, int huntTemplateID, int huntCardIndex, System.Action<bool> didLoad)
	{
		// All three values come straight from the caller, and this method does no checks on them.
		var request = NetCommand.REQ_API_FRIEND_PRESENT_HUNT.ToRequest() as ReqApiFriendPresentHunt;
		request.target_player_id = targetPlayerId ;
		request.hunt_template_id = huntTemplateID ;
		request.hunt_card_index = huntCardIndex ;
		request.ConnectToServer(res =>
		{
			didLoad( !res.IsError ) ;
		}) ;
	}
}
