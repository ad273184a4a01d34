/*
 * Requests the list of recent players and tells didLoad only whether the call succeeded, with no
 * skip check or maintenance handling.
 */
using ZALDENEX.Net;

using System;


using UnityEngine;

/// <summary>
/// 最近のプレイヤーのAPI.
/// </summary>
public class ZALDENEXNetAPIRecent
{
	//////////////////////////////////////////Request//////////////////////////////////////////////////////////
	/// <summary>
	/// 最近のプレイヤー情報を取得する.
	/// </summary>
	/// <param name="didLoad">Did load.</param>
	public void RequestGetList( System.Action<bool> didLoad )
	{
		var request = NetCommand.REQ_API_RECENT_GET_LIST.ToRequest()
			as ReqApiRecentGetList;
		request.ConnectToServer( ( res ) => 
		{
			didLoad( !res.IsError );
		} );	
	}
}
