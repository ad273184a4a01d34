/*
 * Friend request confirmation window. Open instantiates the window prefab, adds this component,
 * parents a shared top section under Anchor/Panel/Root and runs Init. Init hooks the fixed-message
 * popup so that picking an item calls onSelected, which stores the chosen text in m_Message.
 * onEnter asks for confirmation, then sends the request with that message; on failure, or after
 * the success dialog, it leaves through Btn_Return.
 */
using UnityEngine;
using System;
using ZALDENEX;

/// <summary>
/// 申請：フレンド申請確認画面 
/// </summary>
public class UIAcFriendWndS  : IUIAcFriendWnd
{
    /// <summary>
    /// Stays empty unless a popup item is picked, so a request can be sent with an empty message.
    /// </summary>
    private string m_Message = string.Empty;

    /// <summary>
    /// インスタンス生成
    /// </summary>
	public static UIAcFriendWndS Open ( FriendInfo info )
	{
		GameObject objPrefab = Instantiate ( MCSceneAssets.Load (AccessDefine.PrefabRoot + "Friend/UIFriend_WndS") ) as GameObject;
		UIAcFriendWndS com = objPrefab.AddComponent<UIAcFriendWndS> ();
		
		GameObject objTop = Instantiate ( MCSceneAssets.Load ("AzitoV2/Friend/UIFriend_WndTop") ) as GameObject;
		objTop.name		  = "Top";
		// The parent is set before the local position and scale, so both are relative to Root.
		objTop.transform.parent	= objPrefab.transform.Find ("Anchor/Panel/Root");
		objTop.transform.localPosition = new Vector3 ( 1,0,1 );
		objTop.transform.localScale	   = new Vector3 ( 1,1,1 );
		
		com.Init ( info );
		return com;					
	}
	
	protected override void Init ( FriendInfo info )
	{
		base.Init ( info );
		
		FixedMessageApply apply = transform.GetComponentInChildren<FixedMessageApply> ();
		apply.Init ();
		// The popup reports a selection to the receiver object by method name, so onSelected must
		// keep that name.
		apply._PopupList.eventReceiver = gameObject;
		apply._PopupList.functionName  = "onSelected";
		
		SetInfoText ("RECENT_FIX_MESSAGE_026");
	}
	
	protected override void onEnter ()
	{
		Dialog_SystemYesNo snedComf = Dialog_SystemYesNo.Open ("SYSTEMPOP_ACCESS_FRIEND_10",true,true,false);
		snedComf.DidNo  += () =>
		{
			snedComf.Dispose ();
		};
		
		snedComf.DidYes += () =>
		{	
			snedComf.Dispose ();			
			GameMng.Inst.FriendMng.RequestSendFriendRequest ( Info, m_Message , (bool success) => 
			{
				if ( !success )
				{
					Btn_Return ();
					return;
				}
				
				// The success dialog waits for OK before returning; a failure returns with no
				// dialog.
				Dialog_SystemOk wnd = Dialog_SystemOk.Open ("SYSTEMPOP_ACCESS_FRIEND_15",true,true,true);
				wnd.DidOk += () =>
				{	
					wnd.Dispose ();
					Btn_Return ();
				};
			});
		};
	}
	
	private void onSelected ()
	{
		FixedMessageApply fixedMsg = transform.GetComponentInChildren<FixedMessageApply> ();
		// Keeps the first item whose CompareTo against the selection is 0, or null when none
		// matches.
		m_Message = fixedMsg._PopupList.items.Find ( (txt)=> 
		{
			return fixedMsg._PopupList.selection.CompareTo ( txt ) == 0;
		} );
	}
}
