/*
 * Fixed-message window for non-friends, whose text comes from a popup list of set phrases rather
 * than free input. The popup reports each choice through onSubmit, which stores it in m_Text.
 * onEnter sends that text after a yes/no confirmation, returning at once on failure and after the
 * OK dialog on success.
 */
using UnityEngine;

public class UIAcMailWndSO : IUIAcMailWnd
{
	private string m_Text = string.Empty;

	public static UIAcMailWndSO Open(MessageInfo info, bool isResend)
	{
		GameObject gameObject = Object.Instantiate(MCSceneAssets.Load(AccessDefine.PrefabRoot + "Mail/UIMail_WndS")) as GameObject;
		UIAcMailWndSO component = gameObject.GetComponent<UIAcMailWndSO>();
		component.InitWindow(info, isResend);
		return component;
	}

	private void InitWindow(MessageInfo info, bool isResend)
	{
		base.Init(info);
		if (isResend)
		{
			Labels["Label_SubTitle"].text = info.Subject;
			Labels["Label_SubTitle"].text = "Re:" + Labels["Label_SubTitle"].text;
		}
		FixedMessageApply componentInChildren = base.transform.GetComponentInChildren<FixedMessageApply>();
		componentInChildren.Init();
		// The popup list calls the method named by functionName on eventReceiver when its
		// selection changes, which routes each choice to onSubmit here.
		componentInChildren._PopupList.eventReceiver = base.gameObject;
		componentInChildren._PopupList.functionName = "onSubmit";
		PSP2KeyInput.PushCurrentCursor();
	}

	private void onSubmit()
	{
		FixedMessageApply componentInChildren = base.transform.GetComponentInChildren<FixedMessageApply>();
		m_Text = componentInChildren.text;
	}

	protected override void onEnter()
	{
		Dialog_SystemYesNo confirm = Dialog_SystemYesNo.Open("SYSTEMPOP_ACCESS_MESSAGE_03");
		confirm.DidNo += delegate
		{
			confirm.Dispose();
		};
		confirm.DidYes += delegate
		{
			confirm.Dispose();
			// The subject sent is whatever the subtitle label shows, including any "Re:" prefix.
			GameMng.Inst.MessageMng.RequestSendMessage(Info, Labels["Label_SubTitle"].text, m_Text, delegate(bool success)
			{
				if (!success)
				{
					Btn_Return();
				}
				else
				{
					Dialog_SystemOk wnd = Dialog_SystemOk.Open("SYSTEMPOP_ACCESS_MESSAGE_00");
					wnd.DidOk += delegate
					{
						wnd.Dispose();
						Btn_Return();
					};
				}
			});
		};
	}
}
