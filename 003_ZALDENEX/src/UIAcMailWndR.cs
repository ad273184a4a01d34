/*
 * Window showing one received message, from which the player can reply to it or delete it.
 */
using UnityEngine;

public class UIAcMailWndR : IUIAcMailWnd
{
	public static UIAcMailWndR Open(MessageInfo info)
	{
		GameObject gameObject = Object.Instantiate(MCSceneAssets.Load(AccessDefine.PrefabRoot + "Mail/UIMail_WndR")) as GameObject;
		// The prefab already carries this component, so it is fetched, not added.
		UIAcMailWndR component = gameObject.GetComponent<UIAcMailWndR>();
		component.Init(info);
		return component;
	}

	protected override void Init(MessageInfo info)
	{
		base.Init(info);
		// The message subject replaces the default subtitle set by base.Init.
		Labels["Label_SubTitle"].text = info.Subject;
		Labels["Label_Message"].text = info.Message;
		// Markup in the body is honored only for admin messages, and admin messages cannot be
		// replied to.
		Labels["Label_Message"].supportEncoding = info.isAdmin;
		UIButtonExtension.SetEnable(Buttons["Button_Send"], !Info.isAdmin);
	}

	protected override void onEnter()
	{
		IUIAcMailWnd iUIAcMailWnd = null;
		// The reply window inherits this window's DidClose and DidReturn, so finishing the reply
		// returns to whoever opened this one.
		iUIAcMailWnd = ((!Info.isFriend) ? ((IUIAcMailWnd)UIAcMailWndSO.Open(Info, true)) : ((IUIAcMailWnd)UIAcMailWndSF.Open(Info, true)));
		iUIAcMailWnd.DidClose = DidClose;
		iUIAcMailWnd.DidReturn = DidReturn;
		IUIAcDeviceContents.ChangeLayout();
	}

	private void onRemove()
	{
		Dialog_SystemYesNo confirm = Dialog_SystemYesNo.Open("SYSTEMPOP_ACCESS_MESSAGE_04");
		confirm.DidNo += delegate
		{
			confirm.Dispose();
		};
		confirm.DidYes += delegate
		{
			confirm.Dispose();
			GameMng.Inst.MessageMng.RequestRemoveMessage(Info, delegate(bool success)
			{
				// Only a successful removal shows the OK dialog and then returns; on failure
				// nothing further happens.
				if (success)
				{
					Dialog_SystemOk wnd = Dialog_SystemOk.Open("SYSTEMPOP_ACCESS_MESSAGE_01");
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
