/*
 * Wraps the colosseum server calls: fetching state, joining, battling, ranking pages and deck
 * choice. Each method fills a typed request from its arguments, sends it, and hands a bool to
 * didLoad when the server answers. RequestColosseumGet alone clears ColosseumMng before sending,
 * and it can silence the shared server-error dialog flag for the length of the call.
 */
using UnityEngine;
using ZALDENEX.Net;

//-----------------------------------------
//コロシアム機能
//-----------------------------------------
public class ZALDENEXNetAPIColosseum
{
	//コロシアム情報取得
	public void RequestColosseumGet( bool dialog , System.Action<bool> didLoad )
	{
		//チュートリアルが終了していなければ、処理はしない
		if( TutorialMng.Inst.IsEnd == false )
		{
			// Before the tutorial ends, no request is sent and ColosseumMng is not cleared, yet
			// the caller is told the call succeeded.
			didLoad( true ) ;
			return ;
		}

		//まずはクリア
		GameMng.Inst.ColosseumMng.Clear() ;

		var request = NetCommand.REQ_API_COLOSSEUM_GET.ToRequest() as ReqApiColosseumGet;

		//お知らせのための処理はエラーダイアログ出さない処理を追加
		if( dialog == false )
		{
			// This flag lives on the shared net manager, so it is set just before sending and
			// reset only inside the callback; until the response comes back it also applies to any
			// other request.
			ZALDENEXNetManager.SharedInstance.IsForceNoDispServerErrorDialog = true ;
		}

		request.ConnectToServer(res =>
		{
			if( dialog == false )
			{
				ZALDENEXNetManager.SharedInstance.IsForceNoDispServerErrorDialog = false ;
			}

			//エラー処理があれば呼んです
			ZALDENEXNetAPI.CheckError( res , 
			() =>
			{
				didLoad( false ) ;		//失敗
			} ,
			() =>
			{
				didLoad( true ) ;		//成功
			} ,
			() =>
			{
				//エラーだけど、メッセージ表示の上で処理を先に進める為に成功にしちゃってる
				didLoad( true ) ;
			} ) ;
		}) ;
	}

	//コロシアム参加要求
	public void RequestColosseumJoin( int colosseum_template_id , int league_index , System.Action<bool> didLoad )
	{
		var request = NetCommand.REQ_API_COLOSSEUM_JOIN.ToRequest() as ReqApiColosseumJoin;
		request.colosseum_template_id = colosseum_template_id ;
		request.league_index = league_index ;
		request.ConnectToServer(res =>
		{
			// The closed and in-progress colosseum codes are reported as success so the caller
			// moves on. Any other error gives false.
			if( res.ResultCode == ServerResultCode.ERR_COLOSSEUM_CLOSED || res.ResultCode == ServerResultCode.ERR_COLOSSEUM_PROCESS )
			{
				//もうコロシアムが終わった
				didLoad( true ) ;
				return ;
			}
			didLoad( !res.IsError ) ;
		}) ;
	}

	//コロシアム戦闘要求
	public void RequestColosseumBattle( int colosseum_template_id , int league_index , int session_index , System.Action<bool> didLoad )
	{
		var request = NetCommand.REQ_API_COLOSSEUM_BATTLE.ToRequest() as ReqApiColosseumBattle;
		request.colosseum_template_id = colosseum_template_id ;
		request.league_index = league_index ;
		request.session_index = session_index ;
		request.ConnectToServer(res =>
		{
			didLoad( !res.IsError ) ;
		}) ;
	}

	//コロシアムランキング取得
	public void RequestGetColosseumRanking( int colosseum_template_id , int league_index , int page_index , System.Action<bool> didLoad )
	{
		var request = NetCommand.REQ_API_COLOSSEUM_RANKING.ToRequest() as ReqApiColosseumRanking;
		request.colosseum_template_id = colosseum_template_id ;
		request.league_index = league_index ;
		request.page_index = page_index ;
		request.ConnectToServer(res =>
		{
			didLoad( !res.IsError ) ;
		}) ;
	}

	//デッキ選択
	public void RequestColosseumSelectDeck( int colosseum_template_id , int league_index , int deckIndex , System.Action<bool> didLoad )
	{
		var request = NetCommand.REQ_API_COLOSSEUM_SELECT_DECK.ToRequest() as ReqApiColosseumSelectDeck;
		request.colosseum_template_id = colosseum_template_id ;
		request.deck_index = deckIndex ;
		request.league_index = league_index ;
		request.ConnectToServer(res =>
		{
			didLoad( !res.IsError ) ;
		}) ;
	}
}
