/*
 * One row of the received-mail list: Init shows the sender name, subject and new mark, plus the
 * avatar for non-admin senders, and selecting the row raises DidEnter.
 */
using System;
using UnityEngine;

public class UIAcPanelMailR : MCView
{
	public Action DidEnter;

	private MessageInfo m_Info;

	public MessageInfo Info
	{
		get
		{
			return m_Info;
		}
	}

	public void Init(MessageInfo info)
	{
		InitInternalSprite();
		InitInternalLabel();
		m_Info = info;
		if (m_Info != null)
		{
			// Admin messages hide both face sprites and get no avatar loader.
			Sprites["Face_BG"].enabled = !Info.isAdmin;
			Sprites["Chara_Face"].enabled = !Info.isAdmin;
			if (!Info.isAdmin)
			{
				AvatarInfo infoByID = AvatarInfo.GetInfoByID(Info.IconId);
				CharaIconLoadApply charaIconLoadApply = Sprites["Chara_Face"].gameObject.AddComponent<CharaIconLoadApply>();
				charaIconLoadApply.CHARA_NO = infoByID.No;
				charaIconLoadApply.MY_CHARA = false;
			}
			Labels["Label_Name"].text = Info.PlayerName;
			Labels["Label_subject"].text = Info.Subject;
			// The new mark follows isNew directly, with no time-limit handling as in the present
			// rows.
			Sprites["Mark_New"].gameObject.SetActive(Info.isNew);
		}
	}

	protected override void OnDestroy()
	{
		DidEnter = null;
		base.OnDestroy();
	}

	private void onEnter()
	{
		if (DidEnter != null)
		{
			DidEnter();
		}
	}
}
