/*
 * Lists players the user can send a present to, either friends or search results, each as a panel.
 * Picking a panel opens UIAcPresentWndS for that player, unless the sending limit is reached, and
 * suspends this screen until the window closes. Init starts on the friend tab. The search tab only
 * clears the list, and onSearch fills it from the input text. Each list change turns off device
 * control, which the callback turns back on.
 */
using UnityEngine;

public class UIAcPresentSend : IUIAcDeviceContents
{
    /// <summary>
    /// Picks the scroll list, the empty-message text and whether the search input is active.
    /// </summary>
    enum EState
    {
        eFriend,
        eOther,
    }

    UIAcInputRoot m_Input;

    GameObject m_FriendOpt;


	public UIAcPresentSend()
        : base()
    {
    }

    public static UIAcPresentSend Open()
    {
        var obj = MonoBehaviour.Instantiate(MCSceneAssets.Load(
            AccessDefine.PrefabRoot + "Present"
            + "/" + "UIPresentSend")) as GameObject;

        var view = obj.GetComponent<UIAcPresentSend>();
        view.Init();
        return view;
    }

    void Init()
    {
        InitInternalLabel(false);
        InitInternalButton(false);
        InitInternalDrags();
        InitInternalPSP2Cursor();
        gameObject.AddComponent<ListPanelClearner>();

        m_Input = base.transform.GetComponentInChildren<UIAcInputRoot>();
        m_Input.Init(Buttons["Button_Search"], 40);

        var panel = base.transform.GetComponentInChildren<UIPanel>();
        // The path must match the prefab's layout, or the lookup fails.
        m_FriendOpt = panel.transform.FindChild("Root/root_friendOpt").gameObject;

        UpdateCount();

        onFriendList(); // フレンド画面から

        SetInfoText("RECENT_FIX_MESSAGE_019", true);
    }

    /// <summary>
    /// Turns off UILocalize so it leaves the text alone, localizes once to get the format templates
    /// back, then fills them in. Each call starts again from the template. With 3 sends the
    /// remaining count is 2; with 6 it is 0 because of Mathf.Max.
    /// </summary>
    void UpdateCount()
    {
        // モード分けをしてあるので
        // 事前にリソースを
        Labels["Label_NowTradeNum"].GetComponent<UILocalize>().enabled = false;
        Labels["Label_CollTradeNum"].GetComponent<UILocalize>().enabled = false;

        Labels["Label_NowTradeNum"].GetComponent<UILocalize>().Localize();
        Labels["Label_CollTradeNum"].GetComponent<UILocalize>().Localize();

        int collValue = 5 - GameMng.Inst.AccessMng.PresentSendNum;

        Labels["Label_NowTradeNum"].text = string.Format(Labels["Label_NowTradeNum"].text, GameMng.Inst.AccessMng.PresentSendNum);
        Labels["Label_CollTradeNum"].text = string.Format(Labels["Label_CollTradeNum"].text, Mathf.Max(collValue, 0));
    }

    /// <summary>
    /// A null or empty list only shows the empty message. Players at an access-locked level get no
    /// panel.
    /// </summary>
    void CreateList( EState state, ZALDENEX.FriendInfo[] info )
    {
        if (info == null || 0 == info.Length)
        {
            InitDispEmpty(state);
            return;
        }

        Labels["_label_emptyMsg"].gameObject.SetActive(false);
        
        // Each state fills its own scroll list.
        UIDraggablePanel panel = Drags[state == EState.eFriend ? "SendFriend_List" : "SearchFriend_List"];

        var panelPrefab = MCSceneAssets.Load<GameObject>(
        AccessDefine.PrefabRoot + "Panel" +
        "/" + "AcPanel_Other");
        
        UIGrid grid = panel.GetComponentInChildren<UIGrid>();
        GameObject newPanel = null;

        foreach (var item in info)
        {
            if (AccessMng.IsAccessLockLevel(item.PlayerLevel))
            {
                continue;
            }
            newPanel = MonoBehaviour.Instantiate(panelPrefab) as GameObject;
            newPanel.transform.parent = grid.transform;
            newPanel.transform.localPosition = Vector3.zero;
            newPanel.transform.localScale = Vector3.one;

            this.AddPanel(state, newPanel, item);
        }
        
        grid.sorted = true;
        grid.Reposition();

        panel.ResetPosition();

        // If every player was skipped, the empty message is shown after layout.
        if (grid.GetComponentsInChildren<AcPanelPresentF>().Length <= 0)
        {
            InitDispEmpty(state);
        }
    }

    /// <summary>
    /// Shows the message for the state and moves key input to the dialog button layer.
    /// </summary>
    void InitDispEmpty(EState state)
    {
        Labels["_label_emptyMsg"].gameObject.SetActive(true);
        Labels["_label_emptyMsg"].text = Localization.Localize(state == EState.eFriend ? "SYSTEMPOP_ACCESS_PRESENT_10" : "SYSTEMPOP_ACCESS_FRIEND_09");
        PSP2KeyInput.SetCurrentLayerID(PSP2KeyInput.LAYER_ID.DIALOG_BUTTON);
    }

    void AddPanel(EState state, GameObject panel, ZALDENEX.FriendInfo info)
    {
        var com = panel.AddComponent<AcPanelPresentF>();

        com.Init(info);
        com.DidEnter = () =>
        {
            // At the sending limit only a message is shown and no window opens.
            if (GameMng.Inst.AccessMng.isPresentSendLimit)
            {
                Dialog_SystemOk wnd = Dialog_SystemOk.Open("SYSTEMPOP_ACCESS_PRESENT_09", true, true, true);
                wnd.DidOk += () => { wnd.Dispose(); };
                return;
            }

            // The attachment manager is reset and set to this player before the window opens.
            GameMng.Inst.TradeMng.SendAttachmentMng.Reflesh();
            GameMng.Inst.TradeMng.SendAttachmentMng.Init(info.PlayerId);

            var sendWnd = UIAcPresentWndS.Open(com.Info);
            // Both callbacks restore this screen and refresh the counts, since a send may have
            // changed them.
            sendWnd.DidClose = () =>
            {
                this.Standby<UIAcPresentSend>();
                UpdateCount();
                IUIAcDeviceContents.ChangeLayout();
            };
            sendWnd.DidReturn = () =>
            {
                this.Standby<UIAcPresentSend>();
                UpdateCount();
                IUIAcDeviceContents.ChangeLayout();
            };
            this.Suspend<UIAcPresentSend>();
            IUIAcDeviceContents.ChangeLayout();
        };
    }

    /// <summary>
    /// Return goes to the receive screen.
    /// </summary>
    protected override void Btn_Return()
    {
        UIAcPresentRecieve.Open();
        IUIAcDeviceContents.ChangeLayout();
    }

    /// <summary>
    /// The search input is active only in the search state and the friend options only in the
    /// friend state; both branches turn off device control for the caller's list work.
    /// </summary>
    void RootSwitch(EState state)
    {
        if (state == EState.eFriend)
        {
            m_Input.isActive = false;
            m_FriendOpt.SetActive(true);
        }
        else
        {
            m_Input.isActive = true;
            m_FriendOpt.SetActive(false);
        }

        SetAcDeviceCtrl(false);
    }

    /// <summary>
    /// Clears all grids first and asks for the friend list only after that, then builds the list
    /// from it.
    /// </summary>
    void onFriendList()
    {
        RootSwitch(EState.eFriend);

        Labels["_label_emptyMsg"].gameObject.SetActive(false);

        SetBtnEnable(false, new string[] { "Tab_Friend" });
        // 表示リストを削除する

        base.GetComponent<ListPanelClearner>().ListClean(this.transform.GetComponentsInChildren<UIGrid>(), () => 
        {
            GameMng.Inst.FriendMng.RequestAllFriendList((success) => {
                // Device control comes back even if the screen is lost; the tab and list only when
                // it is not.
                SetAcDeviceCtrl(true);

                if (isLost) return;
                SetBtnEnable(true, new string[] { "Tab_Friend" });
                CreateList(EState.eFriend, GameMng.Inst.FriendMng.GetFriendList());
            }, true);
        });
    }

    /// <summary>
    /// Only clears the lists; onSearch fills them.
    /// </summary>
    void onSearchList()
    {
        RootSwitch(EState.eOther);

        Labels["_label_emptyMsg"].gameObject.SetActive(false);

        SetBtnEnable(false, new string[] { "Tab_Search" });

        // 表示リストを削除する
        base.GetComponent<ListPanelClearner>().ListClean(this.transform.GetComponentsInChildren<UIGrid>(), () => 
        {
            SetAcDeviceCtrl(true);
            SetBtnEnable(true, new string[] { "Tab_Search" });
        });
    }

    void onSearch()
    {
        SetBtnEnable(false, new string[] { "Tab_Search" });
        SetAcDeviceCtrl(false);

        // 表示リストを削除する
        base.GetComponent<ListPanelClearner>().ListClean(this.transform.GetComponentsInChildren<UIGrid>(), () => 
        {

            // Searches with the current input text and builds the list from the results when the
            // reply comes.
            GameMng.Inst.MessageMng.RequestPlayerSearch(m_Input.text, (success) => 
            {
                if (isLost) return;

                SetBtnEnable(true, new string[] { "Tab_Search" });
                SetAcDeviceCtrl(true);
                CreateList(EState.eOther, GameMng.Inst.OtherPlayerMng.GetFriendInfoList(true));
            });
        });
    }
}
