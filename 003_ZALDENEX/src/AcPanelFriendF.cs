/*
 * Cheer panel for one friend. Init fills the level, friend count and cheer count labels, and greys
 * out the cheer button once Info.isCheer is set. onCheer checks two limits on the local player
 * before any request is sent: a hard stop once CheerCount reaches 10, and a yes/no confirmation
 * once CheerPoint reaches 20. Cheer then sends the request, and on success it refreshes the button
 * and shows a result dialog whose OK raises DidCheer.
 */
using UnityEngine;
using System;
using ZALDENEX;

/// <summary>
/// 応援：フレンド情報・応援パネル
/// </summary>
public class AcPanelFriendF : IAcPanelFriend
{
	//応援後イベント
	public System.Action DidCheer;
	//-------------------
	// PUBLIC METHODS
	//-------------------
	public override void Init ( FriendInfo info  )
	{
		base.Init(info);
		Labels["Label_Level"   ].text	= Info.PlayerLevel.ToString();
		Labels["Label_FriendNum"].text	= Info.FriendNum.ToString();
		Labels["Label_CheerNum"].text   = Info.CheerCount.ToString ();
		// The today label is shown only when info.isCheered is set; its text is always the same
		// localized string.
		Labels["Label_CheerNum_Today"].enabled = info.isCheered;
		Labels["Label_CheerNum_Today"].text = Localization.Localize ("ACCESS_FRIEND_003");
		Buttons["Button_Cheer"].SetEnable ( !Info.isCheer );
	}
	
	private void Cheer ()
	{
		GameMng.Inst.FriendMng.RequestFriendCheer ( Info.PlayerId, (bool success)=> 
		{
			if ( !success )
				return;
			
			// The button follows Info.isCheer as it reads when the callback runs, not when the
			// request was made.
			Buttons["Button_Cheer"].SetEnable ( !Info.isCheer );
			
			Dialog_SystemOk wnd = Dialog_SystemOk.Open ( "SYSTEMPOP_YELL_00",true,true,false );
			wnd.Format ( Info.PlayerName , 1 );
			wnd.DidOk += () => {
				wnd.Dispose ();
				if ( DidCheer != null )
					DidCheer ();
			};
		});
	}
	
	protected override void onEnter ()
	{
		if ( DidEnter != null )
			DidEnter ();
	}
	
	private void onCheer ()
	{
		// At 10 or more cheers the request is never sent; for example, CheerCount 10 opens the
		// limit dialog, formatted with 10, and returns.
		if ( GameMng.Inst.PlayerInfo.Value.CheerCount >= 10 )
		{
			Dialog_SystemOk limit = Dialog_SystemOk.Open ( "SYSTEMPOP_YELL_03",true,true,true);
			limit.Format ( 10 );
			limit.DidOk += ()=>  { limit.Dispose(); };
			return;
		}
		
		if ( Info.isCheer )
			return;
	
		// The count limit and the already-cheered check run first, so the confirmation only
		// appears for a cheer that would otherwise be sent.
		if ( GameMng.Inst.PlayerInfo.Value.CheerPoint  >= 20  )
		{
			Dialog_SystemYesNo cpLimit = Dialog_SystemYesNo.Open ( "SYSTEMPOP_YELL_02",true,true,false );
			cpLimit.DidNo   += () => { cpLimit.Dispose (); };
			cpLimit.DidYes  += () => { cpLimit.Dispose (); Cheer ();  };
			return;
		}
		
		Cheer ();
	}
}
