/*
 * Wraps each multiplayer server API in a method that builds the matching request from its
 * NetCommand, fills its fields and sends it with ConnectToServer. The response reaches the
 * caller's callback as a success flag, a message or the raw NetResponse. Every response first
 * passes through CheckMaintenance. On the multiplayer-maintenance result code, CheckMaintenance
 * closes an open system dialog, sends the player home through GoHome (at once or after an OK
 * dialog) and marks the response as a server error. After such a response, only the player sync,
 * main menu and token methods still call back, and only while a Scene_Home or Scene_Mission object
 * exists.
 */
using ZALDENEX.Net;

using System;



using UnityEngine;

/// <summary>
/// サーバとのAPI通信用クラス.
/// マルチプレイ関係.
/// </summary>
public class ZALDENEXNetAPIMultiPlay
{
	/// <summary>
	/// Calls back with the success flag and the response when the result is not maintenance. On
	/// maintenance it calls back only if a Scene_Home or Scene_Mission object is present, so in any
	/// other scene didLoad is never invoked.
	/// </summary>
	public void RequestMultiplayPlayerGetSync( System.Action<bool, NetResponse> didLoad )
	{
		var request = NetCommand.REQ_API_MULTIPLAY_PLAYER_GET_SYNC.ToRequest()
			as ReqApiMultiplayPlayerGetSync;

		request.ConnectToServer( ( res ) => 
		{
            if( CheckMaintenance( res ) == false )
            {
                didLoad( !res.IsError, res );
            }
			else if( GameObject.Find("Scene_Home") != null || GameObject.Find("Scene_Mission") != null )
            {
                didLoad( !res.IsError, res );
            }
		} );	
	}
	
    /// <summary>
    /// Same flow and scene check as the overload above, but only the success flag is passed on.
    /// </summary>
    public void RequestMultiplayPlayerGetSync( System.Action<bool> didLoad )
    {
        var request = NetCommand.REQ_API_MULTIPLAY_PLAYER_GET_SYNC.ToRequest()
            as ReqApiMultiplayPlayerGetSync;

        request.ConnectToServer( ( res ) => 
        {
            if( CheckMaintenance( res ) == false )
            {
                didLoad( !res.IsError );
            }
            else if( GameObject.Find("Scene_Home") != null || GameObject.Find("Scene_Mission") != null )
            {
                didLoad( !res.IsError );
            }
        } );   
    }
    /// <summary>
    /// When didLoadResponse is given, it gets the raw response and didLoad is not called; otherwise
    /// didLoad gets the flag and the response. The normal branch and the
    /// maintenance-in-home-or-mission branch make this same choice.
    /// </summary>
    public void RequestMultiplayMainmenu( System.Action<bool, NetResponse> didLoad, System.Action<NetResponse> didLoadResponse = null )
    {
        var request = NetCommand.REQ_API_MULTIPLAY_MAINMENU.ToRequest()
            as ReqApiMultiplayMainmenu;

        request.ConnectToServer( ( res ) => 
        {
            if( CheckMaintenance( res ) == false )
            {
                if( didLoadResponse != null )
                {
                    didLoadResponse( res );
                }
                else
                {
                    didLoad( !res.IsError, res );
                }
            }
            else if( GameObject.Find("Scene_Home") != null || GameObject.Find("Scene_Mission") != null )
            {
                if( didLoadResponse != null )
                {
                    didLoadResponse( res );
                }
                else
                {
                    didLoad( !res.IsError, res );
                }
            }
        } );   
    }

    /// <summary>
    /// Sends the leader, the operation template and the party ids. Unlike the sync methods, a
    /// maintenance response never reaches either callback, whatever scene is loaded.
    /// </summary>
    public void RequestMultiplayStart( int leaderPlayerID, int operationTempleteID, int[] playeridlist, System.Action<bool> didLoad, System.Action<NetResponse> didLoadResponse = null )
    {
        var request = NetCommand.REQ_API_MULTIPLAY_START.ToRequest()
            as ReqApiMultiplayStart;

        request.leader_player_id = leaderPlayerID;
        request.operation_template_id = operationTempleteID;
        // The id array travels as one string built by IdxAryToString, stored in the _csv field.
        request.player_id_list_csv = ZALDENEXNetAPI.IdxAryToString( playeridlist );

        request.ConnectToServer( ( res ) => 
        {
            if( CheckMaintenance( res ) == false )
            {
                if( didLoadResponse != null )
                {
                    didLoadResponse( res );
                }
                else
                {
                    didLoad( !res.IsError );
                }
            }
        } );   
    }

    /// <summary>
    /// Reports a finished session from the MultiPlayData snapshot. didLoad gets the success flag
    /// and, on error, the ResultCode description; on success the message is string.Empty.
    /// </summary>
    public void RequestMultiPlayResult( MultiPlayInfo.MultiPlayData multiData, System.Action<bool, string> didLoad )
    {
        var request = NetCommand.REQ_API_MULTIPLAY_RESULT.ToRequest()
            as ReqApiMultiplayResult;

        request.leader_player_id = multiData.LeaderPlayerID;
        request.operation_template_id = multiData.OperationID;
        // IsClear true is sent as 1, false as 0.
        request.result_clear_flg = multiData.IsClear ? 1 : 0;
        request.result_clear_time = multiData.ClearTimeDecimal;
        request.result_total_shot = multiData.ShootCount;
        request.result_success_shot = multiData.HitCount;
        request.result_head_shot = multiData.HeadShotCount;
        request.player_id_list_csv = ZALDENEXNetAPI.IdxAryToString( multiData.PlayerIdList );
        // The failed wave index is set only on a failed run; on a clear, the field is left as
        // ToRequest created it.
        if ( !multiData.IsClear )
        {
            request.failed_wave_index = multiData.WaveIndex;
        }

        request.ConnectToServer( ( res ) => 
        {
            if( CheckMaintenance( res ) == false )
            {
                string msg = string.Empty;
                if( res.IsError )
                {
                    msg = res.ResultCode.ToDescription();
                }
                didLoad( !res.IsError, msg );
            }
        } );   
    }
    /// <summary>
    /// Filter arguments are copied into the request unchanged. didLoad gets only the success flag,
    /// and nothing at all on a maintenance response.
    /// </summary>
    public void RequestMultiplayRoomSearch( int operationTemplateID, int trend, int isDisplayTargetFriendOnly, int isDisplayTargetNeedPassword, System.Action<bool> didLoad )
    {
        var request = NetCommand.REQ_API_MULTIPLAY_ROOM_SEARCH.ToRequest()
            as ReqApiMultiplayRoomSearch;
        
        request.operation_template_id = operationTemplateID;
        request.trend = trend;
        request.display_target_friend_only = isDisplayTargetFriendOnly;
        request.display_need_password = isDisplayTargetNeedPassword;
        request.ConnectToServer( ( res ) => 
        {
            if( CheckMaintenance( res ) == false )
            {
                didLoad( !res.IsError );
            }
        } );        
    }

    public void RequestMultiplayRoomSearchByHost( int operationTemplateID, string leaderPlayerName, int target, System.Action<bool> didLoad )
    {
        var request = NetCommand.REQ_API_MULTIPLAY_ROOM_SEARCH_BY_HOST.ToRequest()
            as ReqApiMultiplayRoomSearchByHost;
        
        request.operation_template_id = operationTemplateID;
        // The host name is sent through StringToUTF8Base64 rather than as plain text, and target
        // goes into display_limit_friend.
        request.leader_player_name = ZALDENEXNetAPI.StringToUTF8Base64( leaderPlayerName );
        request.display_limit_friend = target;
        request.ConnectToServer( ( res ) => 
        {
            if( CheckMaintenance( res ) == false )
            {
                didLoad( !res.IsError );
            }
        } );        
    }

    public void RequestMultiplayRoomSearchRandom( int operationTemplateID, System.Action<bool> didLoad )
    {
        var request = NetCommand.REQ_API_MULTIPLAY_ROOM_SEARCH_RANDOM.ToRequest()
            as ReqApiMultiplayRoomSearchRandom;
        
        // Only the operation template is sent; there are no filter fields to set for a random
        // search.
        request.operation_template_id = operationTemplateID;
        request.ConnectToServer( ( res ) => 
        {
            if( CheckMaintenance( res ) == false )
            {
                didLoad( !res.IsError );
            }
        } );        
    }
    /// <summary>
    /// Checks the room settings before opening. If didLoadResponse is given, the raw response goes
    /// there instead of didLoad.
    /// </summary>
    public void RequestMultiplayRoomOpenCheck( int operationTemplateID, int trend, int target, string password, System.Action<bool> didLoad, System.Action<NetResponse> didLoadResponse = null )
	{
		var request = NetCommand.REQ_API_MULTIPLAY_ROOM_OPEN_CHECK.ToRequest()
			as ReqApiMultiplayRoomOpenCheck;
		request.operation_template_id = operationTemplateID;
		request.trend = trend;
		request.target = target;
		request.password = password;
        request.ConnectToServer( ( res ) => 
        {
            if( CheckMaintenance( res ) == false )
            {
                if( didLoadResponse != null )
                {
                    didLoadResponse( res );
                }
                else
                {
                    didLoad( !res.IsError );
                }
            }            
        } );        
    }
    /// <summary>
    /// didLoadResponse has no default here, but passing null still falls back to didLoad through
    /// the same null check.
    /// </summary>
    public void RequestMultiplayRoomOpen( int photonIndex, string photonRoomID, System.Action<bool> didLoad, System.Action<NetResponse> didLoadResponse )
    {
        var request = NetCommand.REQ_API_MULTIPLAY_ROOM_OPEN.ToRequest()
            as ReqApiMultiplayRoomOpen;
        request.photon_index = photonIndex;
        request.photon_room_id = photonRoomID;
        request.ConnectToServer( ( res ) => 
        {
            if( CheckMaintenance( res ) == false )
            {
                if( didLoadResponse != null )
                {
                    didLoadResponse( res );
                }
                else
                {
                    didLoad( !res.IsError );
                }
            }
        } );        
    }
    public void RequestMultiplayRoomClose( System.Action<bool> didLoad )
    {
        var request = NetCommand.REQ_API_MULTIPLAY_ROOM_CLOSE.ToRequest()
            as ReqApiMultiplayRoomClose;
        // No fields are set; the request is sent as ToRequest builds it.
        request.ConnectToServer( ( res ) => 
        {
            if( CheckMaintenance( res ) == false )
            {
                didLoad( !res.IsError );
            }
        } );        
    }
    /// <summary>
    /// Updates the trend, target and password of the room, with the same callback choice as
    /// RequestMultiplayRoomOpenCheck.
    /// </summary>
    public void RequestMultiplayRoomUpdateInfo( int trend, int target, string password, System.Action<bool> didLoad, System.Action<NetResponse> didLoadResponse = null )
    {
        var request = NetCommand.REQ_API_MULTIPLAY_ROOM_UPDATE_INFO.ToRequest()
            as ReqApiMultiplayRoomUpdateInfo;
        request.trend = trend;
        request.target = target;
        request.password = password;
        request.ConnectToServer( ( res ) => 
        {
            if( CheckMaintenance( res ) == false )
            {
                if( didLoadResponse != null )
                {
                    didLoadResponse( res );
                }
                else
                {
                    didLoad( !res.IsError );
                }
            }  
        } );        
    }

    public void RequestMultiplayRoomJoinCheck( int leaderId, int openDateTime, string password, System.Action<bool> didLoad, System.Action<NetResponse> didLoadResponse = null )
    {
        var request = NetCommand.REQ_API_MULTIPLAY_ROOM_JOIN_CHECK.ToRequest()
            as ReqApiMultiplayRoomJoinCheck;
        request.leader_player_id = leaderId;
        // openDateTime is an int and is sent unchanged as open_datetime, together with the leader
        // id and password.
        request.open_datetime = openDateTime;
        request.password = password;
        request.ConnectToServer( ( res ) => 
        {
            if( CheckMaintenance( res ) == false )
            {
                if( didLoadResponse != null )
                {
                    didLoadResponse( res );
                }
                else
                {
                    didLoad( !res.IsError );
                }
            }
        } );        
    }

    public void RequestMultiplayRoomJoinOrRemove( int[] partyPlayerIDList, System.Action<bool> didLoad, System.Action<NetResponse> didLoadResponse )
    {
        var request = NetCommand.REQ_API_MULTIPLAY_ROOM_JOIN_OR_REMOVE.ToRequest()
            as ReqApiMultiplayRoomJoinOrRemove;
        // The party ids are joined into one string by IdxAryToString before sending.
        request.party_player_id_csv = ZALDENEXNetAPI.IdxAryToString( partyPlayerIDList );
        request.ConnectToServer( ( res ) => 
        {
            if( CheckMaintenance( res ) == false )
            {
                if( didLoadResponse != null )
                {
                    didLoadResponse( res );
                }
                else
                {
                    didLoad( !res.IsError );
                }
            }
        } );        
    }

    /// <summary>
    /// Uploads connection quality figures (average and maximum ping, plus the delay and loss
    /// strings) for one operation and leader.
    /// </summary>
    public void RequestMultiplayNetworkQa( int operationId, int leaderId, ulong eventStartDatetime, int pingAve, int pingMax, string networkDelay, string networkLoss, System.Action<bool> didLoad, System.Action<NetResponse> didLoadResponse = null )
    {
        var request = NetCommand.REQ_API_MULTIPLAY_NETWORK_QA.ToRequest()
            as ReqApiMultiplayNetworkQa;
        request.operation_template_id = operationId;
        request.leader_player_id = leaderId;
        // The ulong start time is cast to long; in an unchecked context, a value above
        // long.MaxValue wraps to a negative number.
        request.start_datetime = (long)eventStartDatetime;
        request.ping_ave = pingAve;
        request.ping_max = pingMax;
        request.info_network_delay = networkDelay;
        request.info_network_loss = networkLoss;
        request.ConnectToServer( ( res ) => 
        {
            if( CheckMaintenance( res ) == false )
            {
                if( didLoadResponse != null )
                {
                    didLoadResponse( res );
                }
                else
                {
                    didLoad( !res.IsError );
                }
            }
        } );        
    }

    public void RequestMultiplayRoomKeepalive( System.Action<bool> didLoad, System.Action<NetResponse> didLoadResponse = null )
    {
        var request = NetCommand.REQ_API_MULTIPLAY_ROOM_KEEPALIVE.ToRequest()
            as ReqApiMultiplayRoomKeepalive;
        // No fields are set, so the keepalive carries only what ToRequest puts in the request.
        request.ConnectToServer( ( res ) => 
        {
            if( CheckMaintenance( res ) == false )
            {
                if( didLoadResponse != null )
                {
                    didLoadResponse( res );
                }
                else
                {
                    didLoad( !res.IsError );
                }
            }
        } );        
    }

    /// <summary>
    /// Uses the same scene-dependent callback as RequestMultiplayPlayerGetSync: on maintenance it
    /// still calls back only while Scene_Home or Scene_Mission exists.
    /// </summary>
    public void RequestMultiplayTokenGenerate( System.Action<bool, NetResponse> didLoad )
	{
		var request = NetCommand.REQ_API_MULTIPLAY_TOKEN_GENERATE.ToRequest()
			as ReqApiMultiplayTokenGenerate;

		request.ConnectToServer( ( res ) => 
		{
			if( CheckMaintenance( res ) == false )
			{
				didLoad( !res.IsError, res );
            }
			else if( GameObject.Find("Scene_Home") != null || GameObject.Find("Scene_Mission") != null )
			{
				didLoad( !res.IsError, res );
			}
		} );	
	}
	
	
	/// <summary>
	/// サーバーメンテナンス中かをチェックする.
	/// </summary>
	private bool CheckMaintenance( NetResponse res )
	{
		// Returns true only for ERR_MULTIPLAY_MAINTENANCE, after closing a dialog, starting the
		// return home and marking the response. Any other code returns false at once and leaves
		// the response untouched.
		if ( res.ResultCode == ServerResultCode.ERR_MULTIPLAY_MAINTENANCE )
		{
			// At most one system dialog is destroyed: an OK dialog if present, otherwise a Yes/No
			// dialog. Both are looked up by their instantiated clone names.
			if( GameObject.Find("Dialog_SystemOk(Clone)") )
			{
				UnityEngine.MonoBehaviour.Destroy( GameObject.Find("Dialog_SystemOk(Clone)") ); 
			}
			else if( GameObject.Find("Dialog_SystemYesNo(Clone)") )
			{
				UnityEngine.MonoBehaviour.Destroy( GameObject.Find("Dialog_SystemYesNo(Clone)") );
			}

            // When IsForceNoDispServerErrorDialog is set, a maintenance OK dialog is shown and
            // GoHome waits for its OK. Otherwise GoHome runs immediately.
            if ( ZALDENEXNetManager.SharedInstance.IsForceNoDispServerErrorDialog )
            {
                var dialog = Dialog_SystemOk.Open( Localization.instance["CONNECTION_ERROR_80a9"], true, true, true );
                UnityEngine.Object.DontDestroyOnLoad( dialog ); //ダイアログを走らせている間にシーンを跨ぐ可能性があるので常時DontDestroyOnLoad属性をつける

                dialog.DidOk += ( ) =>
                {
                    //ダイアログが正常に閉じた場合に限りシーンを遷移する
                    dialog.Dispose();
                    GoHome();
                };
            }
            else
            {
                GoHome();
            }
            // This runs before any dialog is answered, so the response is already marked as a
            // server error when the caller's callback runs.
            res.ForceServerError();
			return true;
		}
		return false;
	}
	
	private void GoHome()
	{
        // If either scene object exists, no scene change happens and only MultiPlayInfo is reset.
        bool isSceneActive = ( GameObject.Find("Scene_Home") != null || GameObject.Find("Scene_Mission") != null );
        
        if( isSceneActive == false )
        {
            // The Photon controller's failure and disconnect callbacks are cleared before
            // DisconnectToServer, so handlers registered earlier are not run by this disconnect.
            GameObject photonController = GameObject.Find("PhotonController(Clone)");
            if( photonController != null )
            {
                PhotonConnectCtrl connectCtrl = photonController.GetComponent<PhotonConnectCtrl>();
                if( connectCtrl != null )
                {
                    connectCtrl.DidConnectFailed = null;
                    connectCtrl.DidDiscoonectSuccess = null;
                    connectCtrl.DidConnectToServerFailed = null;
                    connectCtrl.DisconnectToServer();
                }
            }
            // MultiPlayInfo is reset and recreated only in the completion callback of the move to
            // eHome, whatever isSuccess reports.
            AppMng.Inst.SetNextSceneEx( Define.EScene.eHome, ( isSuccess ) =>
            {
                GameMng.Inst.MultiPlayInfo.Reset();
                GameMng.Inst.MultiPlayInfo.ReCreate();
            }, 0.3f, 0.1f, 0.3f );
        }
        else
        {
            // Same reset and recreate as after the scene change, but done at once.
            GameMng.Inst.MultiPlayInfo.Reset();
            GameMng.Inst.MultiPlayInfo.ReCreate();
        }
	}

}
