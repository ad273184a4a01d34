/*
 * Shows the received presents one page at a time. Prev and next buttons wrap each page when the
 * store has more pages. Picking a panel fetches its details, opens UIAcPresentWndR and suspends
 * this screen until that window closes or returns. Receive-all asks first, then shows the gained
 * window and follow-up messages before reloading the list. Each server request turns off the tab
 * and device controls, and its callback turns them back on; isLost checks stop work once the
 * screen is gone.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIAcPresentRecieve : IUIAcDeviceContents
{
    /// <summary>
    /// Scroll view holding the list grid. It is reset after building and turned off while the
    /// gained window is open.
    /// </summary>
    [SerializeField]
    private UIDraggablePanel Present_List;

    /// <summary>
    /// Page buttons built by CreateList. They are null when the page has none, and
    /// UpdatePresentList destroys them once the store reports no more pages that way.
    /// </summary>
    UIListMoveBtn m_Next;
    UIListMoveBtn m_Prev;

    public UIAcPresentRecieve()
        : base()
    {

    }

    /// <summary>
    /// The prefab already carries this component, so it is fetched, not added.
    /// </summary>
    public static UIAcPresentRecieve Open()
    {
        var obj = MonoBehaviour.Instantiate(MCSceneAssets.Load(
            AccessDefine.PrefabRoot + "Present"
            + "/" + "UIPresentRecieve")) as GameObject;

        var view = obj.GetComponent<UIAcPresentRecieve>();
        view.Init();
        return view;
    }

    void Init()
    {
        // 初期化最低限
        InitInternalLabel(false);
        InitInternalButton(false);
        InitInternalPSP2Cursor();
        // ReloadList, onListMove and the receive-all flow get this cleaner with GetComponent, so
        // it must be added before the first reload.
        gameObject.AddComponent<ListPanelClearner>();

        // UpdateUIItem shows this label later, once the item count is known.
        Labels["_label_emptyMsg"].gameObject.SetActive(false);

        // Asynchronous. A failed load just leaves the screen empty.
        this.ReloadList((isSuccess) => 
        {
            if ( !isSuccess )
            {
                InitPSP2CursorInEmpty();
            }
        });

        // Set at once, before the reload finishes.
        SetInfoText("RECENT_FIX_MESSAGE_018", true);
    }

    /// <summary>
    /// Builds panels into a grid that the caller has already cleared. A null or empty page builds
    /// nothing and leaves both button refs null.
    /// </summary>
    void CreateList( PresentInfo[] info )
    {
        // Cleared first so the refs only ever point at buttons made for this page.
        m_Next = null;
        m_Prev = null;

        GC.Collect(2);

        if (info == null || info.Length == 0)
        {
             return;
        }

        var panelPrefab = MCSceneAssets.Load<GameObject>(
            AccessDefine.PrefabRoot + "Panel" +
            "/" + "AcPanel_PresentR");

        var grid = GetComponentInChildren<UIGrid>();

        if (GameMng.Inst.PlayerInfo.Present.isPrev)
        {
            var prev = MonoBehaviour.Instantiate(MCSceneAssets.Load(
                AccessDefine.PrefabRoot + "Panel"
                + "/" + "List_BackNext_2line")) as GameObject;

            // The grid is sorted by name, and the leading space puts this button ahead of the
            // present panels.
            prev.name = " " + prev.name;

            prev.transform.parent = grid.transform;
            prev.transform.localScale = Vector3.one;
            prev.transform.localPosition = Vector3.zero;

            UIListMoveBtn btnCtrl = prev.AddComponent<UIListMoveBtn>();
            btnCtrl.Init(false, false);
            // The isNext argument decides which page request onListMove sends.
            btnCtrl.DidEnter = () => { onListMove( /*isNext = */false); };
            m_Prev = btnCtrl;
        }

        GameObject panel = null;
    	for (int i = 0; i < info.Length; i++)
        {
                panel = MonoBehaviour.Instantiate(panelPrefab) as GameObject;
                panel.transform.parent = grid.transform;
                panel.transform.localPosition = Vector3.zero;
                panel.transform.localScale = Vector3.one;

            SetPresentComponent(panel, info[i]);
        }

        

        if (GameMng.Inst.PlayerInfo.Present.isNext)
        {
            var next = MonoBehaviour.Instantiate(MCSceneAssets.Load(
                AccessDefine.PrefabRoot + "Panel"
                + "/" + "List_BackNext_2line")) as GameObject;
            
            // The "z_" prefix sorts this button after the present panels.
            next.name = "z_" + next.name;

            next.transform.parent = grid.transform;
            next.transform.localScale = Vector3.one;
            next.transform.localPosition = Vector3.zero;

            UIListMoveBtn btnCtrl = next.AddComponent<UIListMoveBtn>();
            btnCtrl.Init(true, false);
            btnCtrl.DidEnter = () => { onListMove( /*isNext = */true ); };
            m_Next = btnCtrl;
        }


        grid.sorted = true;
        grid.Reposition();

        // Scroll位置を変更する
        Present_List.ResetPosition();

        // Runs only when panels were built; the empty page returns early above.
        InitPSP2Cursor(/*bLinkListItem = */true);
    }

    void InitPSP2Cursor(bool bLinkListItem = false)
    {
    }

    void InitPSP2CursorInEmpty()
    {
    }

    /// <summary>
    /// Adds panels only for presents in infoList whose index matches no panel already shown. For
    /// shown indexes 1, 2 and a list 1, 2, 3, only 3 is added.
    /// </summary>
    void AddRegister(PresentInfo[] infoList)
    {
        if (infoList == null || infoList.Length == 0)
        {
            return;
        }

        List<PresentInfo> AddList = new List<PresentInfo>();
        foreach (var info in infoList)
        {
            AddList.Add(info);
        }


        // Each shown panel removes at most one matching entry from the pending list.
        var panels = this.GetComponentsInChildren<AcPanelPresentR>();

        foreach (var shown in panels)
        {
            int serch = AddList.FindIndex((item) => 
            {
                return shown.Info.index == item.index;
            });

            if (serch == -1)
            {
                continue;
            }

            AddList.RemoveAt(serch);
        }

        if (AddList.Count == 0)
        {
            return;
        }


        var panelPrefab = MCSceneAssets.Load(
            AccessDefine.PrefabRoot + "Panel" +
            "/" + "AcPanel_PresentR") as GameObject;

        GameObject panel = null;

        var grid = GetComponentInChildren<UIGrid>();
        foreach (var info in AddList)
        {
            panel = MonoBehaviour.Instantiate(panelPrefab) as GameObject;
            panel.transform.parent = grid.transform;
            panel.transform.localPosition = Vector3.zero;
            panel.transform.localScale = Vector3.one;

            SetPresentComponent(panel, info);
        }

        // The grid is laid out again but the scroll position is kept.
        grid.Reposition();

        InitPSP2Cursor();
    }

    /// <summary>
    /// Attaches the AcPanelPresentR component and sets what picking this panel does.
    /// </summary>
    void SetPresentComponent(GameObject obj, PresentInfo info)
    {
        var com = obj.AddComponent<AcPanelPresentR>();

        com.Init(info);
        com.DidEnter = () =>
        {
            // The entry is found again by index when the panel is picked, not taken from the info
            // the panel was built with.
            var getInfo = GameMng.Inst.PlayerInfo.Present.GetPresentInfoByIdx(info.index);
            GameMng.Inst.PlayerInfo.Present.RequestGetPresentInfo(getInfo, (success) =>
            {
                if (!success)
                {
                    // A failed request removes the panel.
                    this.RemovePanel(com);
                    return;
                }

                com.SetRead();
                // Looked up again after the request, so the window gets the store's entry as it is
                // now.
                var sendInfo = GameMng.Inst.PlayerInfo.Present.GetPresentInfoByIdx(getInfo.index);

                var wnd = UIAcPresentWndR.Open(sendInfo);
                // Closing restores this screen; returning also removes the panel.
                wnd.DidClose = () =>
                {
                    this.Standby<UIAcPresentRecieve>();
                    IUIAcDeviceContents.ChangeLayout();
                };
                wnd.DidReturn = () =>
                {
                    this.Standby<UIAcPresentRecieve>();
                    IUIAcDeviceContents.ChangeLayout();
                    this.RemovePanel(com);
                };
                // Suspended only after both callbacks are set.
                this.Suspend<UIAcPresentRecieve>();
                IUIAcDeviceContents.ChangeLayout();
            });
        };
    }

    /// <summary>
    /// Time-limited entries are deleted from the store first. The list refill waits for the panel's
    /// Suicide callback, but the notice icon and item count update at once.
    /// </summary>
    void RemovePanel(AcPanelPresentR panel)
    {
        if (panel.Info.isTimeLimit)
        {
            GameMng.Inst.PlayerInfo.Present.DeletePresentInfo(panel.Info);
        }

        panel.Suicide(() => {
            this.UpdatePresentList();
        });

        UpdateNoticeIcon();
        UpdateUIItem();
    }

    /// <summary>
    /// Runs after a panel is removed. If the store's page is now empty it moves to the previous
    /// page when one exists. Otherwise it refills the page and drops page buttons the store no
    /// longer allows.
    /// </summary>
    void UpdatePresentList()
    {
        if (this.IsListEmpty())
        {
            if (GameMng.Inst.PlayerInfo.Present.isPrev)
            {
                onListMove(false);
            }
            return;
        }

        // Presents that moved onto this page get panels; AddRegister skips the ones already shown.
        AddRegister(GameMng.Inst.PlayerInfo.Present.GetPresentList(false));

        if (!GameMng.Inst.PlayerInfo.Present.isNext && m_Next != null)
        {
            m_Next.gameObject.SetActive(false);
            GameObject.Destroy(m_Next.gameObject);
            m_Next = null;
        }

        if (!GameMng.Inst.PlayerInfo.Present.isPrev && m_Prev != null)
        {
            m_Prev.gameObject.SetActive(false);
            GameObject.Destroy(m_Prev.gameObject);
            m_Prev = null;
        }

        RepositionList();

        InitPSP2Cursor(/*bLinkListItem = */true);
    }

    /// <summary>
    /// ItemNum drives both controls: 0 disables the all-get button and shows the empty message, any
    /// larger number does the opposite.
    /// </summary>
    void UpdateUIItem()
    {
        int num = GameMng.Inst.PlayerInfo.Present.ItemNum;
        // 右側上部の受取ボタン
        UIButton allRecvBtn = Buttons["Button_AllGet"].GetComponent<UIButton>();
        allRecvBtn.SetEnable(num > 0);

        Labels["_label_emptyMsg"].gameObject.SetActive(num == 0);

        // 無条件
       InitPSP2Cursor();
    }

    /// <summary>
    /// Only the Tab_Present button is switched.
    /// </summary>
    void SetButton(bool bEnable)
    {
        SetBtnEnable(bEnable, new string[] { "Tab_Present" });
    }

    /// <summary>
    /// Locks input and asks for the whole list. On failure didEnd gets false and the shown list is
    /// left alone. On success the grid is cleared, CreateList builds the new page and then didEnd
    /// gets true.
    /// </summary>
    void ReloadList(Action<bool> didEnd = null)
    {
        // なんか触らせると好ましくない実装方法である
        SetButton(false);
        SetAcDeviceCtrl(false);

        GameMng.Inst.PlayerInfo.Present.RequestGetListAll((success) =>
        {
            // After the screen is lost, nothing in this callback runs.
            if (isLost) return;

            SetAcDeviceCtrl(true);
            SetButton(true);

            UpdateNoticeIcon();

            if (success == false)
            {
                if (didEnd != null) didEnd(false);
                return;
            }

            UpdateUIItem();

            // Building waits for the clear to finish, so old and new panels never share the grid.
            base.GetComponent<ListPanelClearner>().ListClean(GetComponentInChildren<UIGrid>(), () => 
            {
                CreateList(GameMng.Inst.PlayerInfo.Present.GetPresentList(false));
                if (didEnd != null) didEnd(true);
            });


        });
    }

    void RepositionList()
    {
        var grid = Present_List.GetComponentInChildren<UIGrid>();
        grid.Reposition();
    }

    /// <summary>
    /// Checks the store's current page, not the panels on screen.
    /// </summary>
    bool IsListEmpty()
    {
        var presentList = GameMng.Inst.PlayerInfo.Present.GetPresentList(false);

        return presentList.Length == 0;
    }


    void onRecieve()
    {
    }

    /// <summary>
    /// Turns off input and the cursor, then asks for confirmation before receiving everything.
    /// </summary>
    void onAllRecieve()
    {
        GC.Collect(1);

        // なんか触らせると好ましくない実装方法である
        SetButton(false);
        SetAcDeviceCtrl(false);

        PSP2KeyInput.SetCurrentCursor(null);


        Dialog_SystemYesNo wnd = Dialog_SystemYesNo.Open("SYSTEMPOP_ACCESS_PRESENT_11", true, true, false);

        // The destroy handler is removed before Dispose, so closing with Yes does not run
        // AllReceiveDialogEnd now.
        wnd.DidYes += () =>
        {
            wnd.OnDestroyEvent -= AllReceiveDialogEnd;
            wnd.Dispose();
            GameMng.Inst.PlayerInfo.Present.RequestAllRecieve((success, load) =>
            {
                if (isLost) return;

                // When load is false the controls are unlocked here. Otherwise
                // OpenReceiveAllDialog takes over, and its flow ends in a reload that unlocks
                // them.
                if (load == false)
                {
                    SetButton(true);
                    SetAcDeviceCtrl(true);
                    AllReceiveDialogEnd();
                }
                else
                {
                    this.OpenReceiveAllDialog(success);
                }
            });
        };

        // No removes nothing, so the dialog's destroy still runs AllReceiveDialogEnd.
        wnd.DidNo += () => 
        {
            wnd.Dispose();
            SetButton(true);
            SetAcDeviceCtrl(true);
        };

        wnd.OnDestroyEvent += AllReceiveDialogEnd;
    }

    void AllReceiveDialogEnd()
    {
    }

    /// <summary>
    /// Runs the steps after a receive-all in order: gained window, failure notice, HP notice,
    /// reload. If nothing was gained, only a message is shown before the reload.
    /// </summary>
    void OpenReceiveAllDialog(bool bSuccessReceive)
    {
        IUIAcPresentGainedWnd gaindWnd = IUIAcPresentGainedWnd.Open();

        if (null != gaindWnd)
        {
            // List scrolling is off while the gained window is up and back on when it is OK'd.
            setPresentListActive(false);

            gaindWnd.DidOk += () => {
                gaindWnd.Dispose();
                setPresentListActive(true);

                if (!bSuccessReceive) 
                {
                    Dialog_SystemOk fWnd = Dialog_SystemOk.Open("SYSTEMPOP_ACCESS_PRESENT_02", true, true, true);
                    fWnd.DidOk += () => {
                        fWnd.Dispose();

                        // The HP message is shown only when ExtHp is positive, and in both
                        // branches it comes before the reload.
                        if (0 < GameMng.Inst.AccessMng.ExtHp)
                        {
                            OpenLimitBreakHp(() => { ReceiveAllDialogEnd(); });
                        }
                        else
                        {
                            ReceiveAllDialogEnd();
                        }
                    };
                }
                else if (0 < GameMng.Inst.AccessMng.ExtHp)
                {
                    OpenLimitBreakHp(() => { ReceiveAllDialogEnd(); });
                }
                else
                {
                    ReceiveAllDialogEnd();
                }

            };
        }
        else
        {
            Dialog_SystemOk wnd = Dialog_SystemOk.Open("SYSTEMPOP_ACCESS_PRESENT_12", true, true, true);
            wnd.DidOk += () => {
                wnd.Dispose();
                ReceiveAllDialogEnd();
            };
        }
    }

    /// <summary>
    /// Reloads the list; on failure AllReceiveDialogEnd is called by name after 0.1 seconds, so
    /// that method name must not change.
    /// </summary>
    void ReceiveAllDialogEnd() 
    {
        ReloadList((isSuccess) =>
        {
            if (!isSuccess)
            {
                Invoke("AllReceiveDialogEnd", 0.1f);
            }
        });
    }

    void setPresentListActive(bool enabled)
    {
        Present_List.enabled = enabled;
    }
    /// <summary>
    /// Puts ExtHp into the message, then calls didClose after OK, so didClose must not be null.
    /// </summary>
    void OpenLimitBreakHp(Action didClose)
    {
        Dialog_SystemOk wnd = Dialog_SystemOk.Open("SYSTEMPOP_ACCESS_PRESENT_08", true, true, true);
        wnd.Format(new object[] { GameMng.Inst.AccessMng.ExtHp });
        wnd.DidOk += () =>
        {
            wnd.Dispose();
            didClose();
        };
    }

    void onNewSend()
    {
        GC.Collect(1);

        // While access is locked, only a message is shown and the send screen does not open.
        if (GameMng.Inst.AccessMng.IsAccessLock())
        {
            string msg = string.Format(Localization.Localize("SYSTEMPOP_ACCESS_TRADE_27"), 20);
            Dialog_SystemOk wnd = Dialog_SystemOk.Open( msg , true, true, true);
            wnd.DidOk += () =>  {    wnd.Dispose();    };
            return;
        }
        UIAcPresentSend.Open();
        IUIAcDeviceContents.ChangeLayout();
    }


    /// <summary>
    /// Does nothing if the store has no page in that direction. Otherwise it clears the grid at
    /// once and asks for the page.
    /// </summary>
    void onListMove(bool isNext)
    {
        if (isNext)
        {
            if (!GameMng.Inst.PlayerInfo.Present.isNext) return;
        }
        else
        {
            if (!GameMng.Inst.PlayerInfo.Present.isPrev) return;
        }

        // Tabs stay locked until the page request returns; on failure the fallback reload unlocks
        // them.
        SetButton( /*bEnable = */false);
        SetAcDeviceCtrl(false);

        // 一瞬でキレイにはなっとてほしいので
        // QuickListClearn
        GetComponent<ListPanelClearner>().QuickListClearn(GetComponentInChildren<UIGrid>());

        if (isNext)
        {
            GameMng.Inst.PlayerInfo.Present.RequestNextPresentList((success) =>
            {
                // Device control comes back even on failure or after the screen is lost. The tabs
                // are unlocked here on success, or by the reload on failure.
                SetAcDeviceCtrl(true);

                if (isLost) return;
                if (!success)
                {
                    // A failed page move falls back to a full reload of the list.
                    ReloadList((isSuccess) => { if (!isSuccess) InitPSP2CursorInEmpty(); });
                    return;
                }

                SetButton(true);
                UpdateUIItem();

                // On success the grid is cleared with the animated clear and the new page is built
                // into it.
                GetComponent<ListPanelClearner>().ListClean(GetComponentInChildren<UIGrid>(), () =>
                {
                    CreateList(GameMng.Inst.PlayerInfo.Present.GetPresentList(false));
                });
            });
        }
        else
        {
            GameMng.Inst.PlayerInfo.Present.RequestPrevPresentList((success) =>
            {
                SetAcDeviceCtrl(true);

                if (isLost) return;
                if (!success)
                {
                    ReloadList((isSuccess) => { if (!isSuccess) InitPSP2CursorInEmpty(); });
                    return;
                }

                SetButton(true);
                UpdateUIItem();

                GetComponent<ListPanelClearner>().ListClean(GetComponentInChildren<UIGrid>(), () =>
                {
                    CreateList(GameMng.Inst.PlayerInfo.Present.GetPresentList(false));
                });
            });
        }
    }
}
