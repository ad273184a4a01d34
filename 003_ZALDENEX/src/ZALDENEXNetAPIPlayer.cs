/*
 * Wraps the player APIs. Each method builds its request from a NetCommand, sets any fields and
 * passes didLoad the negation of the response's IsError. The async getter can skip the request
 * when CheckSkip says so. RequestPlayerGetMyStatus reuses RequestPlayerGetStatus with the local
 * player's id.
 */
using ZALDENEX.Net;

using System;


using UnityEngine;

/// <summary>
/// プレイヤー情報.
/// </summary>
public class ZALDENEXNetAPIPlayer
{
	
	/// <summary>
	/// プレイヤーを作成する.
	/// </summary>
	/// <param name="playerName">プレイヤー名.</param>
	/// <param name="didLoad">このAPIの通信処理後に行う処理.第一引数 : 失敗したときはfalse, 成功したときはtrue.</param>
	public void RequestPlayerCreate( string playerName, System.Action<bool> didLoad )
	{
		var request = NetCommand.REQ_API_PLAYER_CREATE.ToRequest()
			as ReqApiPlayerCreate;

		request.player_name = playerName;
		
		request.ConnectToServer( ( res ) => 
		{
			didLoad( !res.IsError );
		} );	
	}
	
	
	/// <summary>
	/// プレイヤー情報を同期で取得する.
	/// </summary>
	/// <param name="didLoad">このAPIの通信処理後に行う処理.第一引数 : 失敗したときはfalse, 成功したときはtrue.</param>
	public void RequestPlayerGetSync( System.Action<bool> didLoad )
	{
		var request = NetCommand.REQ_API_PLAYER_GET_SYNC.ToRequest()
			as ReqApiPlayerGetSync;
		
		request.ConnectToServer( ( res ) => 
		{
			didLoad( !res.IsError );
		} );	
	}
    
    /// <summary>
    /// プレイヤー情報を非同期で取得する.
    /// </summary>
    /// <param name="didLoad">このAPIの通信処理後に行う処理.第一引数 : 失敗したときはfalse, 成功したときはtrue.</param>
    public void RequestPlayerGetAsync( System.Action<bool> didLoad, bool questList = false )
    {
        // When CheckSkip reports that the command can be skipped, didLoad(true) runs synchronously
        // and no request is sent, so the callback fires before this method returns.
        if( ZALDENEXNetManager.SharedInstance.NetAPI.CheckSkip( NetCommand.REQ_API_PLAYER_GET_ASYNC ) )
        {
            didLoad( true );
            return;
        }

        var request = NetCommand.REQ_API_PLAYER_GET_ASYNC.ToRequest()
            as ReqApiPlayerGetAsync;

        // questList true is sent as 1, false as 0.
        request.quest_get_list = questList ? 1 : 0;

        request.ConnectToServer( ( res ) => 
        {
            didLoad( !res.IsError );
        } );   
    }


    /// <summary>
    /// 遭遇戦用のプレイヤー情報を取得する.
    /// </summary>
    /// <param name="didLoad">このAPIの通信処理後に行う処理.第一引数 : 失敗したときはfalse, 成功したときはtrue.</param>
    public void RequestPlayerGetStatus( int tareget_plasyer_id, System.Action<bool> didLoad )
    {
        var request = NetCommand.REQ_API_PLAYER_GET_STATUS.ToRequest()
            as ReqApiPlayerGetStatus;

        // The target id is copied unchanged into the request.
        request.target_player_id = tareget_plasyer_id;
        
        request.ConnectToServer( ( res ) => 
        {
            didLoad( !res.IsError );
        } );   
    }


    /// <summary>
    /// ゲーム内でのチュートリアルフラグを立てる.
    /// </summary>
    /// <param name="didLoad">このAPIの通信処理後に行う処理.第一引数 : 失敗したときはfalse, 成功したときはtrue.</param>
    public void RequestPlayerIncrementTutorial( System.Action<bool> didLoad )
    {
        var request = NetCommand.REQ_API_PLAYER_INCREMENT_TUTORIAL.ToRequest()
            as ReqApiPlayerIncrementTutorial;

        request.ConnectToServer( ( res ) => 
        {
            didLoad( !res.IsError );
        } );   
    }


    /// <summary>
    /// 自分のステータスを取得する.
    /// </summary>
    /// <param name="didLoad">Did load.</param>
    public void RequestPlayerGetMyStatus( System.Action<bool> didLoad )
    {
        // Delegates with GameMng.Inst.PlayerInfo.PlayerID, so the local player info must be set
        // before this is called.
        RequestPlayerGetStatus( GameMng.Inst.PlayerInfo.PlayerID, didLoad );
    }

}
