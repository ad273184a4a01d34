/*
 * Request panel showing a friend's level and friend count. The button caption is a sprite whose
 * name comes from a localized key, and it is resized to its pixel size after the swap.
 */
using UnityEngine;
using ZALDENEX;
/// <summary>
/// 申請：フレンド情報・申請パネル
/// </summary>
public class AcPanelFriendS : IAcPanelFriend
{
	//-------------------
	// PUBLIC METHODS
	//-------------------
	public override void Init ( FriendInfo info  )
	{
		base.Init(info);
		Labels ["Label_PlayerLevel"].text = Info.PlayerLevel.ToString();
		Labels ["Label_FriendNum"].text   = Info.FriendNum.ToString();
		
		Sprites["btn_text"].spriteName	  = Localization.Localize ( "TEX_ACSES_FRIEND_018" );
		Sprites["btn_text"].MakePixelPerfect();
	}
	
	protected override void onEnter ()
	{
		if ( DidEnter != null )
			DidEnter ();
	}
}
