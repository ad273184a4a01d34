/*
 * Mail panel for a friend. After the base setup it fills the level and friend count labels and
 * resizes the existing button caption sprite to pixel size without changing its name.
 */
using UnityEngine;
using ZALDENEX;


/// <summary>
/// メール：フレンド情報・メールパネル
/// </summary>
public class AcPanelMailF : IAcPanelFriend
{
	//-------------------
	// PUBLIC METHODS
	//-------------------
	public override void Init ( FriendInfo info  )
	{
		base.Init(info);
		Labels ["Label_PlayerLevel"].text = Info.PlayerLevel.ToString();
		Labels ["Label_FriendNum"].text   = Info.FriendNum.ToString();
		Sprites["btn_text"].MakePixelPerfect();
	}
	
	protected override void onEnter ()
	{
		if ( DidEnter != null )
			DidEnter ();
	}
}
