/*
 * Received request panel: after the base setup it hides the Mark_New sprite unless the entry is
 * flagged new, and it forwards enter to DidEnter.
 */
using UnityEngine;
using ZALDENEX;

/// <summary>
/// 受信：フレンド情報・受信パネル
/// </summary>
public class AcPanelFriendR: IAcPanelFriend
{
	//-------------------
	// PUBLIC METHODS
	//-------------------
	public override void Init ( FriendInfo info  )
	{
		base.Init(info);
		if ( !info.isNew ) Sprites["Mark_New"].gameObject.SetActive ( false );
	}
	
	protected override void onEnter ()
	{
		if ( DidEnter != null )
			DidEnter ();
	}
}
