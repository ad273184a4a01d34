/*
 * Wraps the present APIs: listing a page, reading one present, sending items with a message, and
 * receiving one, several or all presents. Each reports a success flag to didLoad. Send and gain
 * convert int arrays to strings with IdxAryToString. The receive-all path builds its index array
 * from the player's present list. A private helper turns a request into a coroutine that waits
 * frame by frame on the m_NowLoading flag, which its callback clears.
 */
using ZALDENEX.Net;

using System;
using System.Collections;
using System.Collections.Generic;


using UnityEngine;

/// <summary>
/// プレゼントAPI.
/// </summary>
public class ZALDENEXNetAPIPresent
{
	//コルーチンを待つ
	private bool m_NowLoading = false;
	
	/// <summary>
	/// プレゼント一覧を取得する.
	/// </summary>
	/// <param name="didLoad">このAPIの通信処理後に行う処理.第一引数 : 失敗したときはfalse, 成功したときはtrue.</param>
	public void RequestPresentGetList( int index, int listNum, System.Action<bool> didLoad )
	{
		var request = NetCommand.REQ_API_PRESENT_GET_LIST.ToRequest()
			as ReqApiPresentGetList;
		// Pages are zero-based: index 2 with listNum 20 asks for offset 40 and count 20.
		request.offset = index * listNum;
		request.count = listNum;
		request.ConnectToServer( ( res ) => 
		{
			// A connection error reports false before the general IsError check.
			if( res.IsConnectError )
			{
				didLoad( false );
				return;
			}
			didLoad( !res.IsError );
		} );	
	}
	
	
	/// <summary>
	/// プレゼント情報を取得する.
	/// </summary>
	/// <param name="didLoad">このAPIの通信処理後に行う処理.第一引数 : 失敗したときはfalse, 成功したときはtrue.</param>
	public void RequestPresentGetInfo( int presentIdx, System.Action<bool> didLoad )
	{
		var request = NetCommand.REQ_API_PRESENT_GET_INFO.ToRequest()
			as ReqApiPresentGetInfo;
		request.present_index = presentIdx;
		request.ConnectToServer( ( res ) => 
		{
			didLoad( !res.IsError );
		} );	
	}
	
	
	/// <summary>
	/// プレゼントを送る.
	/// </summary>
	/// <param name="playerId">送り先のプレイヤーID.</param>
	/// <param name="didLoad">Did load.</param>
	public void RequestPresentSend( int playerId, string msg, AttachmentEncoder encode, System.Action<bool> didLoad )
	{
		// The encoder is split into its item type, index and count lists, which the overload below
		// sends as three separate strings.
		RequestPresentSend( playerId, msg, encode.GetItemTypeList(), encode.GetIdxList(), encode.GetNumList(), didLoad);
	}
	
	public void RequestPresentSend( int targetPlayerID, string msg, int[] typeAry, int[] idxAry, int[] cntAry, System.Action<bool> didLoad )
	{
		var request = NetCommand.REQ_API_PRESENT_SEND.ToRequest()
			as ReqApiPresentSend;
		
		request.target_player_id = targetPlayerID;
		// The message is sent through StringToUTF8Base64, not as plain text.
		request.message = ZALDENEXNetAPI.StringToUTF8Base64( msg );
		request.send_type_list_csv = ZALDENEXNetAPI.IdxAryToString( typeAry );
		request.send_index_list_csv = ZALDENEXNetAPI.IdxAryToString( idxAry );
		request.send_value_list_csv = ZALDENEXNetAPI.IdxAryToString( cntAry );
		request.ConnectToServer( ( res ) => 
		{
			didLoad( !res.IsError );
		} );	
	}
	
    /// <summary>
    /// 受け取る.
    /// </summary>
    /// <param name="presentIdx">プレゼントのIndex.</param>
    /// <param name="didLoad">Did load.</param>
    public void RequestPresentGain( int presentIdx, System.Action<bool> didLoad )
    {
        // Wraps the single index in a one-element array, so it goes through the same empty check
        // and request as a batch.
        RequestPresentGain( new int[]{presentIdx}, didLoad );
    }

	/// <summary>
	/// プレゼント受け取る.
	/// </summary>
	/// <param name="presentIdxAry">プレゼント配列受け取る.</param>
	/// <param name="didLoad">このAPIの通信処理後に行う処理.第一引数 : 失敗したときはfalse, 成功したときはtrue.</param>
	public void RequestPresentGain( int[] presentIdxAry, System.Action<bool> didLoad )
	{
        // A null or empty array completes as success without contacting the server; this also
        // covers RequestPresentGainAll when the list is empty.
        if( presentIdxAry == null || presentIdxAry.Length == 0 )
        {
            didLoad( true );
            return;
        }

		var request = NetCommand.REQ_API_PRESENT_GAIN.ToRequest()
			as ReqApiPresentGain;
		request.present_index_list_csv = ZALDENEXNetAPI.IdxAryToString( presentIdxAry );
		request.ConnectToServer( ( res ) => 
		{
			didLoad( !res.IsError );
		} );	
	}

	/// <summary>
	/// Receives every present of the player's list at once.
	/// </summary>
	public void RequestPresentGainAll( System.Action<bool> didLoad )
	{
		// GetPresentList is called with true, and each entry's index field is collected in list
		// order.
		PresentInfo[] list = GameMng.Inst.PlayerInfo.Present.GetPresentList( true );
		RequestPresentGain( System.Array.ConvertAll( list, p => p.index ), didLoad );
	}

	/// <summary>
	/// Sets m_NowLoading, sends the request and yields null each frame until the response callback
	/// clears the flag. The response itself is not passed on.
	/// </summary>
	private System.Collections.IEnumerator ToCoroutineMethod(ReqApiBase request)
	{
		m_NowLoading = true;
		request.ConnectToServer( ( res ) => 
		{
			m_NowLoading = false;
		} );	
		while( m_NowLoading )
		{
			yield return null;
		}
	}
}
