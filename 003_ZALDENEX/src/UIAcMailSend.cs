/*
 * Screen for choosing a mail recipient, with a friend tab and a player-search tab. Each tab switch
 * or search first clears every grid through ListPanelClearner, with the tab button and device
 * controls turned off until the callback runs. Picking a row suspends this screen and opens a
 * new-message window whose close or return puts this screen back in standby; the Return button
 * goes to the received-mail screen instead.
 */
using UnityEngine;

public class UIAcMailSend : IUIAcDeviceContents
{
	private enum EState
	{
		eFriend = 0,
		eOther
	}

	private UIAcInputRoot m_Input;

	public static UIAcMailSend Open()
	{
		// The prefab lacks this component here, so it is added rather than fetched.
		GameObject gameObject = Object.Instantiate(MCSceneAssets.Load(AccessDefine.PrefabRoot + "Mail/UIMailSend")) as GameObject;
		UIAcMailSend uIAcMailSend = gameObject.AddComponent<UIAcMailSend>();
		uIAcMailSend.Init();
		return uIAcMailSend;
	}

	private void Init()
	{
		InitInternalLabel();
		InitInternalButton();
		InitInternalDrags();
		InitInternalPSP2Cursor();
		base.gameObject.AddComponent<ListPanelClearner>();
		m_Input = base.transform.GetComponentInChildren<UIAcInputRoot>();
		m_Input.Init(Buttons["Button_Search"]);
		// The screen always opens on the friend tab.
		onFriendList();
		SetInfoText("RECENT_FIX_MESSAGE_017");
	}

	private void CreateList(EState state, ZALDENEX.FriendInfo[] list)
	{
		// On a null or empty list only the empty message is shown, with its text and key-input
		// layer chosen by tab: eFriend gives 20, eOther gives 25.
		if (list == null || list.Length == 0)
		{
			Labels["_label_emptyMsg"].gameObject.SetActive(true);
			Labels["_label_emptyMsg"].text = Localization.Localize((state != 0) ? "SYSTEMPOP_ACCESS_FRIEND_09" : "SYSTEMPOP_ACCESS_FRIEND_08");
			PSP2KeyInput.SetCurrentLayerID((state != 0) ? 25 : 20);
			return;
		}
		Labels["_label_emptyMsg"].gameObject.SetActive(false);
		UIDraggablePanel uIDraggablePanel = null;
		UIGrid uIGrid = null;
		if (state == EState.eFriend)
		{
			uIDraggablePanel = Drags["SendFriend_List"];
		}
		else
		{
			uIDraggablePanel = Drags["SearchFriend_List"];
		}
		uIGrid = uIDraggablePanel.GetComponentInChildren<UIGrid>();
		GameObject original = MCSceneAssets.Load<GameObject>(AccessDefine.PrefabRoot + "Panel/AcPanel_MailS");
		ZALDENEX.FriendInfo[] array = list;
		GameObject gameObject = null;
		foreach (ZALDENEX.FriendInfo info in array)
		{
			gameObject = Object.Instantiate(original) as GameObject;
			gameObject.transform.parent = uIGrid.transform;
			gameObject.transform.localPosition = Vector3.zero;
			gameObject.transform.localScale = Vector3.one;
			SetComponent(state, gameObject, info);
		}
		// With sorted set, the grid orders rows by their names, which SetComponent builds from
		// RegisterDate.
		uIGrid.sorted = true;
		uIGrid.Reposition();
		// ResetPosition moves the scroll panel back to its start after the rows change.
		uIDraggablePanel.ResetPosition();
	}

	private void SetComponent(EState state, GameObject obj, ZALDENEX.FriendInfo info)
	{
		obj.gameObject.name = "reg_" + info.RegisterDate;
		AcPanelMailF com = obj.AddComponent<AcPanelMailF>();
		com.Init(info);
		// Friends get the free-text window and everyone else the fixed-message window; isResend is
		// false so the subject gets no "Re:" prefix. Close and return both restore this screen.
		com.DidEnter = delegate
		{
			IUIAcMailWnd iUIAcMailWnd = null;
			iUIAcMailWnd = ((!com.Info.isFriend) ? ((IUIAcMailWnd)UIAcMailWndSO.Open(new MessageInfo(com.Info), false)) : ((IUIAcMailWnd)UIAcMailWndSF.Open(new MessageInfo(com.Info), false)));
			iUIAcMailWnd.DidClose = delegate
			{
				Standby<UIAcMailSend>();
				IUIAcDeviceContents.ChangeLayout();
			};
			iUIAcMailWnd.DidReturn = delegate
			{
				Standby<UIAcMailSend>();
				IUIAcDeviceContents.ChangeLayout();
			};
			Suspend<UIAcMailSend>();
			IUIAcDeviceContents.ChangeLayout();
		};
	}

	private void RootSwitch(EState state)
	{
		Drags["SendFriend_List"].transform.parent.gameObject.SetActive(state == EState.eFriend);
		Drags["SearchFriend_List"].transform.parent.gameObject.SetActive(state == EState.eOther);
	}

	private void onFriendList()
	{
		RootSwitch(EState.eFriend);
		SetBtnEnable(false, "Tab_Friend");
		SetAcDeviceCtrl(false);
		// The search input is active only on the search tab.
		m_Input.isActive = false;
		Labels["_label_emptyMsg"].gameObject.SetActive(false);
		base.gameObject.GetComponent<ListPanelClearner>().ListClean(base.transform.GetComponentsInChildren<UIGrid>(), delegate
		{
			CreateList(EState.eFriend, GameMng.Inst.FriendMng.GetFriendList());
			SetBtnEnable(true, "Tab_Friend");
			SetAcDeviceCtrl(true);
		});
	}

	private void onSearchList()
	{
		RootSwitch(EState.eOther);
		SetBtnEnable(false, "Tab_Search");
		SetAcDeviceCtrl(false);
		m_Input.isActive = true;
		Labels["_label_emptyMsg"].gameObject.SetActive(false);
		base.gameObject.GetComponent<ListPanelClearner>().ListClean(base.transform.GetComponentsInChildren<UIGrid>(), delegate
		{
			// The search tab starts empty; rows appear only after onSearch.
			SetBtnEnable(true, "Tab_Search");
			SetAcDeviceCtrl(true);
		});
	}

	private void onSearch()
	{
		// Input failing TextCheck starts no search and leaves the list as it is.
		if (TextProcessing.TextCheck(m_Input.text))
		{
			SetBtnEnable(false, "Tab_Search");
			SetAcDeviceCtrl(false);
			base.gameObject.GetComponent<ListPanelClearner>().ListClean(base.transform.GetComponentsInChildren<UIGrid>(), delegate
			{
				GameMng.Inst.MessageMng.RequestPlayerSearch(m_Input.text, delegate(bool success)
				{
					// On failure the grids stay cleared and only the controls come back.
					if (success)
					{
						CreateList(EState.eOther, GameMng.Inst.OtherPlayerMng.GetFriendInfoList());
					}
					SetBtnEnable(true, "Tab_Search");
					SetAcDeviceCtrl(true);
				});
			});
		}
	}

	protected override void Btn_Return()
	{
		UIAcMailRecieve.Open();
		IUIAcDeviceContents.ChangeLayout();
	}
}
