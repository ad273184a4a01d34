/*
 * Base for the mail windows. Init fills the sender name, a default subject and, for non-admin
 * senders, the avatar icon. The Return button and onClose raise DidReturn and DidClose for whoever
 * opened the window; subclasses extend Init and supply onEnter.
 */
using System;
using UnityEngine;

public abstract class IUIAcMailWnd : IUIAcDeviceContents
{
	public Action DidClose;

	public Action DidReturn;

	private MessageInfo m_Info;

	public MessageInfo Info
	{
		get
		{
			return m_Info;
		}
	}

	protected virtual void Init(MessageInfo info)
	{
		InitInternalLabel();
		InitInternalButton();
		InitInternalSprite();
		// With null info nothing is filled and Info stays null.
		if (info != null)
		{
			m_Info = info;
			if (!m_Info.isAdmin)
			{
				AvatarInfo infoByID = AvatarInfo.GetInfoByID(Info.IconId);
				CharaIconLoadApply componentInChildren = base.transform.GetComponentInChildren<CharaIconLoadApply>();
				componentInChildren.MY_CHARA = false;
				componentInChildren.CHARA_NO = infoByID.No;
			}
			Sprites["Chara_Face"].enabled = !m_Info.isAdmin;
			Sprites["Face_BG_S"].enabled = !m_Info.isAdmin;
			Labels["Label_Name"].text = Info.PlayerName;
			Labels["Label_SubTitle"].text = Localization.Localize("ACCESS_WINDOW_SUBJECT_00");
		}
	}

	protected override void SelfDispose()
	{
		// Callbacks are dropped before disposal so the opener is not called back afterwards.
		DidClose = null;
		DidReturn = null;
		base.SelfDispose();
	}

	protected override void Btn_EntryReturn(bool isEntry)
	{
		// The argument is ignored; the base always receives false.
		base.Btn_EntryReturn(false);
	}

	protected override void Btn_Return()
	{
		if (DidReturn != null)
		{
			DidReturn();
		}
	}

	public virtual void onClose()
	{
		if (DidClose != null)
		{
			DidClose();
		}
	}

	protected abstract void onEnter();
}
