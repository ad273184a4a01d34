using System;
using UnityEngine;
using ZALDENEX;

/// <summary>
/// Base of the friend windows of the access device (send request, answer request, friend):
/// the friend they are about, the enter button (onEnter) and the way back (DidReturn when the
/// player goes back, DidClose when the window finished its job).
/// </summary>
public abstract class IUIAcFriendWnd : IUIAcDeviceContents
{
	public Action DidReturn;
	public Action DidClose;

	public FriendInfo Info { get; private set; }

	protected virtual void Init( FriendInfo info )
	{
		Info = info;
		InitInternalLabel();
		InitInternalSprite();
		InitInternalButton();
		Btn_EntryReturn();
		UILabel label;
		if( Labels.TryGetValue( "Label_Name", out label ) )
		{
			label.text = info.PlayerName;
		}
		if( Labels.TryGetValue( "Label_Level", out label ) )
		{
			label.text = info.PlayerLevel.ToString();
		}
	}

	/// <summary>The window's own action for the enter button.</summary>
	protected abstract void onEnter();

	private void Btn_Enter()
	{
		onEnter();
	}

	/// <summary>Back key: leaves the window like its return button.</summary>
	public void onClose()
	{
		Btn_Return();
	}

	protected override void Btn_Return()
	{
		Action didReturn = DidReturn;
		Dispose();
		if( didReturn != null )
		{
			didReturn();
		}
	}

	/// <summary>The job is done: the window closes and the list is told.</summary>
	protected void Close()
	{
		Action didClose = DidClose;
		Dispose();
		if( didClose != null )
		{
			didClose();
		}
	}
}
