/*
 * Present panel for a friend: it fills the level and friend count, swaps the button caption sprite
 * to a localized name and snaps it to pixel size; enter raises DidEnter when set.
 */
using UnityEngine;
using ZALDENEX;


/// <summary>
/// プレゼント：フレンド情報・欲しいものパネル
/// </summary>
public class AcPanelPresentF : IAcPanelFriend
{
	//-------------------
	// PUBLIC METHODS
	//-------------------
	public override void Init ( FriendInfo info  )
	{
		base.Init(info);
		Labels ["Label_PlayerLevel"].text = Info.PlayerLevel.ToString();
		Labels ["Label_FriendNum"].text   = Info.FriendNum.ToString();
		
		Sprites["btn_text"].spriteName	  = Localization.Localize ( "TEX_ACSES_PRESENT_005" );
		Sprites["btn_text"].MakePixelPerfect();
	}
	
	protected override void onEnter ()
	{
		if ( DidEnter != null )
			DidEnter ();
	}	
}
