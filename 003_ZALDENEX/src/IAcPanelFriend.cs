/*
 * Shared base for the friend list panels. Init stores the FriendInfo and builds the label, button
 * and sprite lookups. Then it names the object by int.MaxValue minus CheerCount and ulong.MaxValue
 * minus RegisterDate, so a higher count or a later date gives a smaller key. It also attaches a
 * character icon loader and writes the player name. Subclasses call base.Init first, so Info and
 * the lookups exist before they fill their own labels.
 */
using UnityEngine;
using System;
using ZALDENEX;

/// <summary>
/// フレンド情報・リクエストパネル（基底関数）
/// </summary>
public abstract class IAcPanelFriend : MCView
{
	//エンターイベント
	public System.Action  DidEnter;
	
	//自身の情報
	FriendInfo m_Info;
	public FriendInfo Info { get { return m_Info;}}
	#region PUBLIC METHODS
	
	/// <summary>
	/// 初期化
	/// </summary>
	public virtual void Init (FriendInfo info )
	{
		m_Info = info;
		
		//-------------------
		// コンポーネント初期化
		//-------------------
		InitInternalLabel (false);
		InitInternalButton (false);
		InitInternalSprite ();
		
		//データ不在なら終了
		if ( Info == null ) return;

		//-------------------
		// コンポーネント設定
		//-------------------
		//ソート順
		name = (int.MaxValue - info.CheerCount).ToString () + "_reg_" + ( ulong.MaxValue - info.RegisterDate ).ToString ();
		//アイコン
		CharaIconLoadApply apply = Sprites["Chara_Face"].gameObject.AddComponent<CharaIconLoadApply> ();
		
		// The icon loader is told it shows another player's character, numbered from the avatar
		// entry for IconId.
		AvatarInfo avatarInfo = AvatarInfo.GetInfoByID ( Info.IconId );
		apply.MY_CHARA = false;
		apply.CHARA_NO = avatarInfo.No;
		
		//フレンド名
		Labels ["Label_Name"].text = Info.PlayerName;
	}
	
	
	//-------------------
	// Private METHODS
	//-------------------
	/// <summary>
	/// エンターイベント
	/// </summary>
	protected abstract void onEnter ();
	
	protected override void OnDestroy()
	{
		// Handlers are dropped on destroy so the panel no longer holds its subscribers.
		DidEnter = null;
		base.OnDestroy ();
	}
	#endregion
}
