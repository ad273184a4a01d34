/*
 * Answers a received friend request on the server, accepting through the enter button or refusing;
 * a failed request falls back to Btn_Return, while a successful one shows a message whose OK
 * closes the window.
 */
using UnityEngine;
using ZALDENEX;

/// <summary>
/// Received friend request: accept (enter) or refuse it.
/// </summary>
public class UIAcFriendWndR : IUIAcFriendWnd
{
	private UIAcFriend m_Parent;

	public static UIAcFriendWndR Open( FriendInfo info, UIAcFriend parent )
	{
		UIAcFriendWndR wnd = PrefabView.Open<UIAcFriendWndR>( AccessDefine.PrefabRoot + "Friend/UIFriend_WndR" );
		wnd.m_Parent = parent;
		wnd.Init( info );
		return wnd;
	}

	protected override void Init( FriendInfo info )
	{
		base.Init( info );
		SetInfoText( "RECENT_FIX_MESSAGE_027" );
	}

	protected override void onEnter()
	{
		Answer( true, "SYSTEMPOP_ACCESS_FRIEND_16" );
	}

	private void Btn_Refuse()
	{
		Answer( false, "SYSTEMPOP_ACCESS_FRIEND_17" );
	}

	/// <summary>
	/// Shared by accepting and refusing: isPermit is the answer sent to the server, and doneKey
	/// names the message shown once it succeeds.
	/// </summary>
	private void Answer( bool isPermit, string doneKey )
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Friend.RequestAnswerFriend( Info, isPermit, ( bool success ) =>
		{
			if( !success )
			{
				Btn_Return();
				return;
			}
			Dialog_SystemOk wnd = Dialog_SystemOk.Open( doneKey, true, true, true );
			wnd.DidOk += () =>
			{
				wnd.Dispose();
				Close();
			};
		});
	}
}
