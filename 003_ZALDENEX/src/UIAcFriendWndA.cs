using UnityEngine;
using ZALDENEX;

/// <summary>
/// A friend of the list: the enter button ends the friendship after a confirmation.
/// </summary>
public class UIAcFriendWndA : IUIAcFriendWnd
{
	public static UIAcFriendWndA Open( FriendInfo info )
	{
		UIAcFriendWndA wnd = PrefabView.Open<UIAcFriendWndA>( AccessDefine.PrefabRoot + "Friend/UIFriend_WndA" );
		wnd.Init( info );
		return wnd;
	}

	protected override void onEnter()
	{
		Dialog_SystemYesNo confirm = Dialog_SystemYesNo.Open( "SYSTEMPOP_ACCESS_FRIEND_11", true, true, false );
		confirm.DidNo += () =>
		{
			confirm.Dispose();
		};
		confirm.DidYes += () =>
		{
			confirm.Dispose();
			GameMng.Inst.FriendMng.RequestRemoveFriend( Info.PlayerId, ( bool success ) =>
			{
				if( !success )
				{
					Btn_Return();
					return;
				}
				Close();
			});
		};
	}
}
