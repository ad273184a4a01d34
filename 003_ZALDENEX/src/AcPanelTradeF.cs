/*
 * Trade panel for a friend that fills the level and friend count from the passed info after the
 * base setup and forwards enter to DidEnter.
 */
using UnityEngine;
using ZALDENEX;


/// <summary>
/// トレード：フレンド情報・トレードパネル
/// </summary>
public class AcPanelTradeF : IAcPanelFriend
{
	//-------------------
	// PUBLIC METHODS
	//-------------------
	public override void Init ( FriendInfo info  )
	{
		base.Init(info);
		Labels ["Label_PlayerLevel"].text = info.PlayerLevel.ToString();
		Labels ["Label_FriendNum"].text   = info.FriendNum.ToString();
	}
	
	protected override void onEnter ()
	{
		if ( DidEnter != null )
			DidEnter ();
	}
}
