/*
 * Free-text reply window for friends. onEnter reads the input, rejects NG words with a dialog,
 * ignores text failing TextCheck, and otherwise asks for confirmation before sending the subtitle
 * and text through MessageMng. A failed send returns at once; a successful one returns after the
 * OK dialog is closed.
 */
using UnityEngine;

public class UIAcMailWndSF : IUIAcMailWnd
{
	private UIInput m_Input;

	[SerializeField]
	private PSP2CursorBase m_inputCursor;

	private string m_message = string.Empty;

	public static UIAcMailWndSF Open(MessageInfo info, bool isResend)
	{
		GameObject gameObject = Object.Instantiate(MCSceneAssets.Load(AccessDefine.PrefabRoot + "Mail/UIMail_WndF")) as GameObject;
		UIAcMailWndSF component = gameObject.GetComponent<UIAcMailWndSF>();
		component.InitWindow(info, isResend);
		return component;
	}

	private void InitWindow(MessageInfo info, bool isResend)
	{
		base.Init(info);
		if (isResend)
		{
			Labels["Label_SubTitle"].text = info.Subject;
			// For a reply the subject gets a prefix, so "Hello" becomes "Re:Hello".
			Labels["Label_SubTitle"].text = "Re:" + Labels["Label_SubTitle"].text;
		}
		Labels["Label_Message"].text = string.Empty;
		m_Input = base.transform.GetComponentInChildren<UIInput>();
		// Typed input is capped at 64 characters.
		m_Input.maxChars = 64;
		PSP2KeyInput.PushCurrentCursor();
	}

	protected override void onEnter()
	{
		// Without an input field the message stays as it was, empty unless set before.
		if (m_Input != null)
		{
			m_message = m_Input.text;
		}
		if (GameMng.Inst.AccessMng.IsNGWord(m_message))
		{
			Dialog_SystemOk dialog = Dialog_SystemOk.Open("SYSTEMPOP_ACCESS_MESSAGE_05");
			dialog.DidOk += delegate
			{
				dialog.Dispose();
			};
		}
		else if (TextProcessing.TextCheck(m_message))
		{
			Dialog_SystemYesNo confirm = Dialog_SystemYesNo.Open("SYSTEMPOP_ACCESS_MESSAGE_03");
			confirm.DidNo += delegate
			{
				confirm.Dispose();
			};
			confirm.DidYes += delegate
			{
				confirm.Dispose();
				GameMng.Inst.MessageMng.RequestSendMessage(Info, Labels["Label_SubTitle"].text, m_message, delegate(bool success)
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
}
