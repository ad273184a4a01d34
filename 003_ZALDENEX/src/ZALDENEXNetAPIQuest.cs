/*
 * Wraps the quest APIs, each turning the response into success flags for didLoad. The list request
 * can be skipped through CheckSkip unless forced. The start and bonus requests add a second flag
 * that is true when the server returns ERR_QUEST_START_OUTOFDATE; the bonus path does this through
 * LimitedError.
 */
using ZALDENEX.Net;

using System;


using UnityEngine;

/// <summary>
/// サーバとのAPI通信用クラス.
/// クエスト系.
/// </summary>
public class ZALDENEXNetAPIQuest
{
	public void RequestQuestGetList( System.Action<bool> didLoad, bool isForce = false )
	{
		// Without isForce, a skippable list request completes as success at once with no request.
		// With isForce true, the request is always sent.
		if (!isForce && ZALDENEXNetManager.SharedInstance.NetAPI.CheckSkip( NetCommand.REQ_API_QUEST_GET_LIST ) )
		{
			didLoad( true );
			return;
		}
		var request = NetCommand.REQ_API_QUEST_GET_LIST.ToRequest()
			as ReqApiQuestGetList;
		request.ConnectToServer( ( res ) => 
		{
			didLoad( !res.IsError );
		} );	
	}
	
	
	/// <summary>
	/// クエストを読み込む.
	/// </summary>
	/// <param name="didLoad">このAPIの通信処理後に行う処理.第一引数 : 失敗したときはfalse, 成功したときはtrue.</param>
	public void RequestQuestRead( int[] idAry, System.Action<bool> didLoad )
	{
		var request = NetCommand.REQ_API_QUEST_READ.ToRequest()
			as ReqApiQuestRead;
		// The quest ids are joined into one string by IdxAryToString.
		request.quest_template_id_list_csv = ZALDENEXNetAPI.IdxAryToString( idAry );
		request.ConnectToServer( ( res ) => 
		{
			didLoad( !res.IsError );
		} );	
	}
	
    /// <summary>
    /// クエストスタートメソッド.
    /// </summary>
	public void RequestQuestStart( int startQuestID, System.Action<bool, bool> didLoad )
	{
		var request = NetCommand.REQ_API_QUEST_START.ToRequest()
			as ReqApiQuestStart;
		request.start_quest_id = startQuestID;
		request.giveup_quest_id = 0; // NOTE : 現状はクエストを挑戦する際、対象のクエスト以外はすべて放棄する仕様だが、このAPIで放棄する仕様はなくなったので、0を送る.
		request.ConnectToServer( ( res ) => 
		{
            // The second argument is true only for ERR_QUEST_START_OUTOFDATE, which lets callers
            // tell an out-of-date quest from other failures.
            didLoad( !res.IsError, res.ResultCode == ServerResultCode.ERR_QUEST_START_OUTOFDATE );
		} );	
	}
	
    /// <summary>
    /// クエストをと諦めるメソッド.
    /// </summary>
    public void RequestQuestGiveUp( int endQuestID, System.Action<bool> didLoad )
    {
        var request = NetCommand.REQ_API_QUEST_GIVEUP.ToRequest()
            as ReqApiQuestGiveup;
        // Only the quest id is sent; didLoad gets the success flag.
        request.quest_id = endQuestID;
        request.ConnectToServer( ( res ) => 
        {
            didLoad( !res.IsError );
        } );    
    }

    /// <summary>
    /// クエスト報酬ボーナス関数.
    /// </summary>
	public void RequestQuestGainBonus( int bonusQuestID, System.Action<bool, bool> didLoad )
	{
		var request = NetCommand.REQ_API_QUEST_GAIN_BONUS.ToRequest()
			as ReqApiQuestGainBonus;
		request.quest_id = bonusQuestID;
		request.ConnectToServer( ( res ) => 
		{
			LimitedError(res, didLoad);
		} );
	}
	/// <summary>
	/// LIMITED用エラー処理(編成画面で制限時間切れ).
	/// </summary>
	private bool LimitedError( NetResponse res, System.Action<bool, bool> didLoad  )
	{
		// A null didLoad is tolerated here. The return value repeats the out-of-date test for the
		// caller.
		if( didLoad != null )
		{
			didLoad(  !res.IsError,  res.ResultCode == ServerResultCode.ERR_QUEST_START_OUTOFDATE );
		}
		
		return res.ResultCode == ServerResultCode.ERR_QUEST_START_OUTOFDATE;
	}
}
