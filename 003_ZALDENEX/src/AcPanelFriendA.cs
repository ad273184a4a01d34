/*
 * Friend request panel that runs the base setup and, on enter, raises DidEnter when a handler is
 * attached.
 */
using UnityEngine;
using ZALDENEX;


/// <summary>
/// 申請：フレンド申請 パネル
/// </summary>
public class AcPanelFriendA : IAcPanelFriend
{
	//-------------------
	// PUBLIC METHODS
	//-------------------
	public override void Init ( FriendInfo info  )
	{
		base.Init(info);
	}
	
	protected override void onEnter ()
	{
		if ( DidEnter != null )
			DidEnter ();
	}
}
