/*
 * Runs the friend screen of the access device, which has four list modes: friends, received
 * requests, sent requests, and search results. Each tab handler first calls SetLayout, which
 * disables input and resets the saved scroll offset. It then clears the grids through ListClearn,
 * sends a FriendMng request, and calls CreateList with the returned array, which fills a grid with
 * one row per entry. Row taps open a detail window and suspend this screen. The return callbacks
 * bring it back, reload the tab, and put back the scroll offset saved before leaving. Init opens
 * on the friend tab.
 */
using UnityEngine;
using ZALDENEX.Net;

public class UIAcFriend : IUIAcDeviceContents
{
    /// <summary>
    /// Search text field. SetLayout makes it active only in the search state, and onSearch sends
    /// its text.
    /// </summary>
    UIAcInputRoot m_Input;
    /// <summary>
    /// Parent of the cheer point label, so SetLayout shows or hides the whole group at once. It is
    /// visible only in the friend state.
    /// </summary>
    GameObject m_FriendRoot;
    /// <summary>
    /// Scroll offset applied by CreateList when it is above zero. SetLayout zeroes it, and the
    /// row-tap return callbacks restore a value captured before they left.
    /// </summary>
    private float m_scrollPosition;
    /// <summary>
    /// Total friend count, taken from FriendTotalNum after a friend list update and raised by
    /// incFriendNum. SetFriendNum reads it.
    /// </summary>
    private int m_friendNum;

    /// <summary>
    /// List mode. It chooses the panel, the row prefab, the row component type and the empty
    /// message.
    /// </summary>
    private enum EState
    {
        eFriend,
        eNotice,
        eApplied,
        eSearch
    }

    /// <summary>
    /// Instantiates the friend prefab and attaches this component. Init runs before the window is
    /// returned, so the caller gets a filled screen.
    /// </summary>
    public static UIAcFriend Open()
    {
        GameObject currentGameObject = Object.Instantiate(
            MCSceneAssets.Load(AccessDefine.PrefabRoot+"Friend/UIFriend")
            ) as GameObject;

        UIAcFriend window = currentGameObject.AddComponent<UIAcFriend>();

        window.Init();

        return window; 
    }

    /// --------------------------------------------------
    /// <summary>
    /// 初期化
    /// </summary>
    /// --------------------------------------------------
    void Init()
    {
        InitInternalButton();
        InitInternalLabel();

        InitInternalPSP2Cursor();

        m_Input = transform.GetComponentInChildren<UIAcInputRoot>();
        // Binds the input to Button_Search, with 40 passed as given.
        m_Input.Init(Buttons["Button_Search"], 40);

        // ListClearn fetches this component with GetComponent, so it must be added before the
        // first list refresh at the end of Init.
        gameObject.AddComponent<ListPanelClearner>();

        InitInternalDrags();

        m_FriendRoot = Labels["Label_CheerPoint"].transform.parent.gameObject;

        var marks = transform.GetComponentsInChildren<UIDeviceNoticeMark>();

        // Each notice mark is initialised before its count is first refreshed. NoticeUpdate later
        // repeats only the refresh.
        foreach (var mark in marks)
        {
            mark.Init();
            mark.UpdateNum();
        }

        Labels["_label_emptyMsg"].gameObject.SetActive(false);

        // Turns off the UILocalize components so they do not replace the text written here.
        // SetFriendNum still reads their keys when formatting the counts.
        Labels["Label_NowTradeNum"].GetComponent<UILocalize>().enabled = false;
        Labels["Label_CollTradeNum"].GetComponent<UILocalize>().enabled = false;

        Labels["Label_NowTradeNum"].text = string.Empty;
        Labels["Label_CollTradeNum"].text = string.Empty;

        SetCheerNum();

        //--------------------------------------------
        //なかまの更新
        //--------------------------------------------
        UpdateToFriendList((bSuccess) => { });
        //--------------------------------------------
    }

    /// --------------------------------------------------
    /// <summary>
    /// 戻るのコールバック
    /// </summary>
    /// <param name="isEntry"></param>
    /// --------------------------------------------------
    protected override void Btn_EntryReturn(bool isEntry)
    {
        // The base handler always runs. The info text is set only when the screen is being
        // entered, not when it is being left.
        base.Btn_EntryReturn(isEntry);

        if (!isEntry)
        {
            return;
        }

        string cheerText = GameMng.Inst.RecentMng.GetCheerText();

        if (!string.IsNullOrEmpty(cheerText))
        {
            // A non-empty cheer text from RecentMng is shown as passed with false. Otherwise the
            // fixed key is passed with true.
            SetInfoText(cheerText, false);
        }
        else
        {
            SetInfoText("RECENT_FIX_MESSAGE_015", true);
        }
    }

    /// --------------------------------------------------
    /// <summary>
    /// 何も無い場合のメッセージを設定する
    /// </summary>
    /// --------------------------------------------------
    void SetEmptyMsg(EState state)
    {
        // A state with no case below keeps the empty string, and that is then localized.
        string str = string.Empty;

        switch(state)
        {
            case EState.eFriend:
                str = "SYSTEMPOP_ACCESS_FRIEND_08";
                break;

            case EState.eApplied:
                str = "SYSTEMPOP_ACCESS_FRIEND_07";
                break;

            case EState.eNotice:

                str = "SYSTEMPOP_ACCESS_FRIEND_06";
                break;

            case EState.eSearch:

                str = "SYSTEMPOP_ACCESS_FRIEND_09";
                break;
        }

        Labels["_label_emptyMsg"].text = Localization.Localize(str);
    }

    /// --------------------------------------------------
    /// <summary>
    /// リストを作る
    /// </summary>
    /// <param name="state"></param>
    /// <param name="info"></param>
    void CreateList(EState state, ZALDENEX.FriendInfo[] info)
    {
        // Forces a collection of generation 2 and below before any rows are built.
        System.GC.Collect(2);
        InitPSP2Cursor();

        // A null or empty array shows the state's empty message and returns before any panel,
        // prefab or grid is touched.
        if (info == null || info.Length == 0)
        {
            Labels["_label_emptyMsg"].gameObject.SetActive(true);

            SetEmptyMsg(state);

            return;
        }

        Labels["_label_emptyMsg"].gameObject.SetActive(false);

        UIDraggablePanel panel = null;

        // Friends and search share one panel, and requests and applied share the other. This
        // matches the panel visibility set in SetLayout.
        switch (state)
        {
            case EState.eFriend:
            case EState.eSearch:
                panel = Drags["SearchFriend_List"];
                break;

            default:
                panel = Drags["Notice_List"];
                break;
        }

        // New rows are parented to the first UIGrid under the chosen panel.
        UIGrid grid = panel.GetComponentInChildren<UIGrid>();

        GameObject instance = null;

        switch (state)
        {
            case EState.eFriend:
                instance = MCSceneAssets.Load<GameObject>(AccessDefine.PrefabRoot + "Panel/AcPanel_Friend");
                break;

            case EState.eNotice:
                instance = MCSceneAssets.Load<GameObject>(AccessDefine.PrefabRoot + "Panel/AcPanel_FriendRequest");
                break;

            case EState.eApplied:
                instance = MCSceneAssets.Load<GameObject>(AccessDefine.PrefabRoot + "Panel/AcPanel_FriendApplied");
                break;

            case EState.eSearch:
                instance = MCSceneAssets.Load<GameObject>(AccessDefine.PrefabRoot + "Panel/AcPanel_Other");
                break;

            default:
                return;
        }

        UIListMoveBtn back = null;

        //戻る
        if (state == EState.eFriend && GameMng.Inst.FriendMng.isBack)
        {
            var current = Object.Instantiate(
                MCSceneAssets.Load(AccessDefine.PrefabRoot+"Panel/List_Friend_BackNext_2line")
                ) as GameObject;

            // The leading space makes this row sort ahead of the item rows when the grid sorts its
            // children by name.
            current.name = " " + current.name;

            current.transform.parent = grid.transform;

            current.transform.localScale = Vector3.one;
            current.transform.localPosition = Vector3.zero;

            back = current.AddComponent<UIListMoveBtn>();

            back.Init(false, true);

            // The lambda captures the state. onListMove ignores any state other than eFriend.
            back.DidEnter = () => { onListMove(false, state); };
        }

        //格納
        GameObject createObject = null;

        // One prefab copy per entry, reset to the grid's local origin and scale one. Reposition
        // then places them.
        foreach (ZALDENEX.FriendInfo scrInfo in info)
        {
            createObject = GameObject.Instantiate<GameObject>(instance);

            createObject.transform.parent = grid.transform;

            createObject.transform.localPosition = Vector3.zero;
            createObject.transform.localScale = Vector3.one;

            // Attaches and wires the state's row component for this entry.
            SetComponent(createObject, state, scrInfo);
        }

        UIListMoveBtn next = null;

        //次へ
        if (state == EState.eFriend && GameMng.Inst.FriendMng.isNext)
        {
            var current = Object.Instantiate(
                MCSceneAssets.Load(AccessDefine.PrefabRoot + "Panel/List_Friend_BackNext_2line")
                ) as GameObject;

            // The "z_" prefix makes the next row sort after the item rows.
            current.name = "z_" + current.name;

            current.transform.parent = grid.transform;

            current.transform.localScale = Vector3.one;
            current.transform.localPosition = Vector3.zero;

            next = current.AddComponent<UIListMoveBtn>();

            next.Init(true, true);

            next.DidEnter = () => { onListMove(true, state); };
        }

        // The grid sorts by name and lays out its rows. ResetPosition then returns the panel to
        // its start, so the saved offset below is applied from a known origin.
        grid.sorted = true;

        grid.Reposition();

        panel.ResetPosition();

        if (m_scrollPosition > 0.0f)
        {
            //算出
            UIDraggablePanel scrollView = gameObject.transform.GetComponentInChildren<UIDraggablePanel>();
            UIPanel panelComponent = scrollView.gameObject.GetComponent<UIPanel>();

            // The upper bound is the item rows' total height minus the clip height and 4. For
            // example, a cell height of 100, 8 entries and a clip height of 400 give 800 - 400 - 4
            // = 396, so a saved 500 becomes 396.
            float heightLimit = grid.cellHeight * info.Length - panelComponent.clipRange.w - 4.0f;

            if (m_scrollPosition > heightLimit)
            {
                m_scrollPosition = heightLimit;
            }

            // With fewer rows than the view holds, the limit goes negative and the offset is
            // clamped to 0.
            if (m_scrollPosition < 0.0f)
            {
                m_scrollPosition = 0.0f;
            }

            scrollView.MoveRelative(new Vector3(0.0f, m_scrollPosition, 0.0f));
        }
    }

    /// --------------------------------------------------
    /// <summary>
    /// カーソルの初期化
    /// </summary>
    /// --------------------------------------------------
    void InitPSP2Cursor()
    {
    }

    /// --------------------------------------------------
    /// <summary>
    /// コンポーネントの設定
    /// </summary>
    /// --------------------------------------------------
    void SetComponent(GameObject obj, EState state, ZALDENEX.FriendInfo info)
    {
        // Adds the row component that matches the state and initialises it with the entry. The
        // second switch casts it back to that same type, so each cast matches the type added
        // above. An undefined state returns without adding anything.
        IAcPanelFriend com = null;

        switch(state)
        {
            case EState.eFriend:
                com = obj.AddComponent<AcPanelFriendF>();
                break;

            case EState.eNotice:
                com = obj.AddComponent<AcPanelFriendR>();
                break;

            case EState.eApplied:
                com = obj.AddComponent<AcPanelFriendA>();
                break;

            case EState.eSearch:
                com = obj.AddComponent<AcPanelFriendS>();
                break;

            default:
                return;
        }

        com.Init(info);

        switch(state)
        {
            case EState.eFriend:
                SetComponentFriend((AcPanelFriendF)com);
                break;

            case EState.eNotice:
                SetComponentRequest((AcPanelFriendR)com);
                break;

            case EState.eApplied:
                SetComponentApplied((AcPanelFriendA)com);
                break;

            case EState.eSearch:
                SetComponentSearch((AcPanelFriendS)com);
                break;
        }
    }

    /// --------------------------------------------------
    /// <summary>
    /// フレンドのコンポーネントを設定
    /// </summary>
    /// --------------------------------------------------
    void SetComponentFriend(AcPanelFriendF com)
    {
        // Tapping a friend row requests the friend's status before opening the profile.
        com.DidEnter = () =>
            {
                UIDraggablePanel scrollView = gameObject.transform.GetComponentInChildren<UIDraggablePanel>();
                // Captures the panel's y position now, because the list is rebuilt when the
                // profile is closed.
                float tmpScrollPosition = scrollView.transform.localPosition.y;

                // The tab and device control stay disabled until the request finishes. The
                // callback re-enables them on success and on failure alike.
                SetBtnEnable(false, "Tab_Friend");
                SetAcDeviceCtrl(false);

                GameMng.Inst.FriendMng.RequestFriendStatus(com.Info, (success) =>
                {
                    SetAcDeviceCtrl(true);
                    SetBtnEnable(true, "Tab_Friend");

                    if (!success)
                    {
                        return;
                    }

                    UIAcProfileF wnd = UIAcProfileF.Open();

                    // Closing the profile brings this screen back and reloads the friend tab.
                    // onFriend resets the offset through SetLayout, so the saved value is assigned
                    // after it. CreateList sees that value if it runs once this callback has
                    // finished.
                    wnd.DidReturn = () =>
                        {
                            Standby<UIAcFriend>();

                            IUIAcDeviceContents.ChangeLayout();

                            onFriend();

                            m_scrollPosition = tmpScrollPosition;
                        };

                    // The profile is opened before this screen is suspended.
                    Suspend<UIAcFriend>();

                    IUIAcDeviceContents.ChangeLayout();
                });
            };

        //応援した場合、件数を更新する
        com.DidCheer = () =>
            {
                // After a cheer, the remaining count and the point labels are redrawn.
                SetCheerNum();
            };
    }

    /// --------------------------------------------------
    /// <summary>
    /// 受理画面のコンポーネントを設定
    /// </summary>
    /// --------------------------------------------------
    void SetComponentRequest(AcPanelFriendR com)
    {
        com.DidEnter = () =>
            {
                UIDraggablePanel scrollView = gameObject.transform.GetComponentInChildren<UIDraggablePanel>();
                // Stores the panel y minus 17.5. For example, a y of 200 is saved as 182.5.
                float tmpScrollPosition = scrollView.transform.localPosition.y - 17.5f;

                UIAcFriendWndR wnd = UIAcFriendWndR.Open(com.Info, this);

                // Closing and returning from the request window do the same thing: the screen
                // comes back, the request list reloads, and the saved offset is restored.
                wnd.DidClose = () =>
                    {
                        Standby<UIAcFriend>();

                        IUIAcDeviceContents.ChangeLayout();

                        onNotice();

                        m_scrollPosition = tmpScrollPosition;
                    };

                wnd.DidReturn = () =>
                    {
                        Standby<UIAcFriend>();

                        IUIAcDeviceContents.ChangeLayout();

                        onNotice();

                        m_scrollPosition = tmpScrollPosition;
                    };

                Suspend<UIAcFriend>();

                IUIAcDeviceContents.ChangeLayout();
            };
    }

    /// --------------------------------------------------
    /// <summary>
    /// 申請中画面のコンポーネント設定
    /// </summary>
    /// --------------------------------------------------
    void SetComponentApplied(AcPanelFriendA com)
    {
        com.DidEnter = () =>
            {
                UIDraggablePanel scrollView = gameObject.transform.GetComponentInChildren<UIDraggablePanel>();
                // Same flow as the request rows, but the applied window takes no reference to this
                // screen and both exits reload through onRequest.
                float tmpScrollPosition = scrollView.transform.localPosition.y - 17.5f;

                UIAcFriendWndA wnd = UIAcFriendWndA.Open(com.Info);

                wnd.DidClose = () =>
                    {
                        Standby<UIAcFriend>();

                        IUIAcDeviceContents.ChangeLayout();

                        onRequest();

                        m_scrollPosition = tmpScrollPosition;
                    };

                wnd.DidReturn = () =>
                    {
                        Standby<UIAcFriend>();

                        IUIAcDeviceContents.ChangeLayout();

                        onRequest();

                        m_scrollPosition = tmpScrollPosition;
                    };

                Suspend<UIAcFriend>();

                IUIAcDeviceContents.ChangeLayout();
            };
    }

    /// --------------------------------------------------
    /// <summary>
    /// プロフィール画面のコンポーネント設定
    /// </summary>
    /// --------------------------------------------------
    void SetComponentSearch(AcPanelFriendS com)
    {
        // Search rows open the same profile window as friend rows, after clearing the key-input
        // cursor.
        com.DidEnter = () =>
            {
                SetBtnEnable(false, "Tab_Search");
                SetAcDeviceCtrl(false);

                PSP2KeyInput.SetCurrentCursor(null);

                GameMng.Inst.FriendMng.RequestFriendStatus(com.Info, (success) =>
                    {
                        SetAcDeviceCtrl(true);
                        SetBtnEnable(true, "Tab_Search");

                        if (!success)
                        {
                            return;
                        }

                        UIAcProfileF wnd = UIAcProfileF.Open();

                        // Returning here does not reload the list or restore a scroll offset, so
                        // the search results built earlier stay as they are.
                        wnd.DidReturn = () =>
                            {
                                Standby<UIAcFriend>();

                                IUIAcDeviceContents.ChangeLayout();
                            };

                        Suspend<UIAcFriend>();

                        IUIAcDeviceContents.ChangeLayout();
                    });
            };
    }

    /// --------------------------------------------------
    /// <summary>
    /// リストをクリアする
    /// </summary>
    /// --------------------------------------------------
    void ListClearn(System.Action didClearn)
    {
        // Clears every UIGrid under this screen. The caller's continuation runs only in the
        // completion callback, after a collection, so each list is rebuilt only once the old rows
        // are gone.
        GetComponent<ListPanelClearner>().ListClean(transform.GetComponentsInChildren<UIGrid>(), () =>
            {
                System.GC.Collect();
                didClearn();
            });
    }

    /// --------------------------------------------------
    /// <summary>
    /// フレンドの数を設定する
    /// </summary>
    /// --------------------------------------------------
    void SetFriendNum()
    {
        // Free slots are FriendMax minus the current count. For example, a FriendMax of 50 with 12
        // friends gives 38.
        int freeFriendNum = GameMng.Inst.PlayerInfo.FriendMax - m_friendNum;

        // Each label is formatted with its own localization key.
        UILocalize loc = Labels["Label_NowTradeNum"].GetComponent<UILocalize>();

        // Turned off again, in case UILocalize was re-enabled since Init.
        Labels["Label_NowTradeNum"].GetComponent<UILocalize>().enabled = false;
        Labels["Label_CollTradeNum"].GetComponent<UILocalize>().enabled = false;

        Labels["Label_NowTradeNum"].text = Localization.Localize(
            loc.key,
            m_friendNum
            );

        Labels["Label_CollTradeNum"].text = Localization.Localize(
            Labels["Label_CollTradeNum"].GetComponent<UILocalize>().key,
            freeFriendNum
            );
    }

    /// --------------------------------------------------
    /// <summary>
    /// オウエンポイントを設定する
    /// </summary>
    void SetCheerNum()
    {
        // The remaining cheers are 10 minus the player's CheerCount, so a CheerCount of 3 shows 7.
        // The points are shown against a fixed 20.
        int cheerCount = 10 - GameMng.Inst.PlayerInfo.Value.CheerCount;

        Labels["Label_RemainOuen"].text = Localization.Localize(
            "ACCESS_PROFILE_000",
            cheerCount
            );

        Labels["Label_CheerPoint"].text = string.Format(
            "{0}/{1}", 
            GameMng.Inst.PlayerInfo.Value.CheerPoint,
            20
            );
    }

    /// --------------------------------------------------
    /// <summary>
    /// レイアウトを設定する
    /// </summary>
    /// --------------------------------------------------
    void SetLayout(EState state, string buttonName)
    {
        // Changing tabs always disables the given tab button and device control. Each caller
        // re-enables them in its own completion callback.
        m_Input.isActive = (state== EState.eSearch);

        SetBtnEnable(false, buttonName);
        SetAcDeviceCtrl(false);

        // The lot button is shown only on the friend tab, and the auto-search button only on the
        // search tab.
        Buttons["Button_Lot"].gameObject.SetActive(state == EState.eFriend);
        Buttons["Button_AutoSearch"].gameObject.SetActive(state == EState.eSearch);

        Drags["SearchFriend_List"].transform.parent.gameObject.SetActive((state == EState.eFriend || state == EState.eSearch));
        Drags["Notice_List"].transform.parent.gameObject.SetActive((state == EState.eNotice || state == EState.eApplied));

        m_FriendRoot.SetActive(state == EState.eFriend);

        // Any saved offset is dropped here, so callers that restore one must assign it after this
        // method runs.
        m_scrollPosition = 0.0f;
    }

    /// --------------------------------------------------
    /// <summary>
    /// 受理リストを再更新してカウントを更新する
    /// </summary>
    void NoticeUpdate()
    {
        // Refreshes the counts on all notice marks under this screen without running Init on them
        // again.
        var marks = transform.GetComponentsInChildren<UIDeviceNoticeMark>();

        foreach (var mark in marks)
        {
            mark.UpdateNum();
        }
    }

    /// --------------------------------------------------
    /// <summary>
    /// [Event]なかま
    /// </summary>
    /// --------------------------------------------------
    void onFriend()
    {
        // Reloads the friend tab with no completion callback.
        UpdateToFriendList( null );
    }

    /// --------------------------------------------------
    /// <summary>
    /// なかまリストを更新
    /// </summary>
    /// <param name="didEnd">終了時のコールバック</param>
    void UpdateToFriendList(System.Action<bool> didEnd = null  )
    {
        // The layout is set and the grids are cleared before the list request is sent. If the
        // request fails, the tab stays empty, but the controls are still re-enabled.
        SetLayout(EState.eFriend, "Tab_Friend");
        SetAcDeviceCtrl(false);

        ListClearn(() =>
        {
            GameMng.Inst.FriendMng.UpdateFriendList( (success) =>
            {
                if (success)
                {
                    CreateList(
                        EState.eFriend,
                        GameMng.Inst.FriendMng.GetFriendList()
                        );

                    // The count is stored before SetFriendNum, because SetFriendNum reads it.
                    m_friendNum = GameMng.Inst.FriendMng.FriendTotalNum;

                    SetFriendNum();
                }

                SetBtnEnable(true, "Tab_Friend");
                SetAcDeviceCtrl(true);

                // CALL callback
                if (didEnd != null)
                {
                    // The caller's callback gets the request's success flag after the controls
                    // have been restored.
                    didEnd( success );
                }
            });

        });
    }

    /// --------------------------------------------------
    /// <summary>
    /// [Event]受理
    /// </summary>
    /// --------------------------------------------------
    void onNotice()
    {
        SetLayout(EState.eNotice, "Tab_Notice");
        SetAcDeviceCtrl(false);

        ListClearn(() =>
        {
            GameMng.Inst.FriendMng.UpdateRequestList((success) =>
            {
                // The notice icon and the mark counts are refreshed whether or not the request
                // succeeded.
                UpdateNoticeIcon();
                NoticeUpdate();

                if (success)
                {
                    CreateList(
                        EState.eNotice,
                        GameMng.Inst.FriendMng.GetFriendRequestList());
                }

                SetBtnEnable(true, "Tab_Notice");
                SetAcDeviceCtrl(true);
            });
        });
    }

    /// --------------------------------------------------
    /// <summary>
    /// [Event]申請
    /// </summary>
    /// --------------------------------------------------
    void onRequest()
    {
        SetLayout(EState.eApplied, "Tab_Request");
        SetAcDeviceCtrl(false);

        ListClearn( () =>
        {
            // Uses the same request as the notice tab, but builds the rows from the applied list.
            GameMng.Inst.FriendMng.UpdateRequestList((success) =>
                {
                    if (success)
                    {
                        CreateList(
                            EState.eApplied, 
                            GameMng.Inst.FriendMng.GetFriendAppliedList());
                    }

                    SetBtnEnable(true, "Tab_Request");
                    SetAcDeviceCtrl(true);
                });
        });
    }

    /// --------------------------------------------------
    /// <summary>
    /// [Event]さがす
    /// </summary>
    /// --------------------------------------------------
    void onSearchList()
    {
        // Only switches to the search layout and clears the grids. No request is sent, so the tab
        // stays empty until a search runs, and its empty message is hidden.
        SetLayout(EState.eSearch, "Tab_Search");

        Labels["_label_emptyMsg"].gameObject.SetActive(false);
        SetAcDeviceCtrl(false);

        ListClearn(() =>
        {
            SetBtnEnable(true, "Tab_Search");
            SetAcDeviceCtrl(true);
        });
    }

    /// --------------------------------------------------
    /// <summary>
    /// [Event]検索
    /// </summary>
    /// --------------------------------------------------
    void onSearch()
    {
        // When the text check fails, the method returns before any control is disabled or the list
        // is cleared.
        if (!TextProcessing.TextCheck(m_Input.text))
        {
            return;
        }

        SetBtnEnable(false, "Tab_Search");
        SetAcDeviceCtrl(false);

        ListClearn(() =>
        {
            GameMng.Inst.FriendMng.RequestFriendSearch(m_Input.text, (success) =>
            {
                if (success)
                {
                    // Search results are read from OtherPlayerMng, not FriendMng.
                    CreateList(
                        EState.eSearch,
                        GameMng.Inst.OtherPlayerMng.GetFriendInfoList(true));
                }

                SetBtnEnable(true, "Tab_Search");
                SetAcDeviceCtrl(true);
            });
        });
    }

    /// --------------------------------------------------
    /// <summary>
    /// [Event]ランダム検索
    /// </summary>
    /// --------------------------------------------------
    void onAutoSearch()
    {
        SetBtnEnable(false, "Tab_Search");
        SetAcDeviceCtrl(false);

        ListClearn(() =>
        {
            // Fills the search list from the recommended search. The layout and input state are
            // left as they are.
            GameMng.Inst.FriendMng.RequestFriendSearchRecommended((success) =>
            {
                if (success)
                {
                    CreateList(
                        EState.eSearch,
                        GameMng.Inst.OtherPlayerMng.GetFriendInfoList(true));
                }

                SetBtnEnable(true, "Tab_Search");
                SetAcDeviceCtrl(true);
            });
        });
    }

    /// --------------------------------------------------
    /// <summary>
    /// [Event]おうえん宝箱
    /// </summary>
    /// --------------------------------------------------
    void onLot()
    {
        // Opens the lot screen. Its return handler reopens this friend screen.
        UIAcLot.Open();

        IUIAcDeviceContents.ChangeLayout();
    }

    /// --------------------------------------------------
    /// <summary>
    /// [Event]先・戻る
    /// </summary>
    /// <param name="isNext"></param>
    /// --------------------------------------------------
    void onListMove(bool isNext, EState state)
    {
        // Page moves apply only to the friend list. The isNext and isBack flags are read again at
        // press time, and the method returns if that page is not available.
        if (state != EState.eFriend)
        {
            return;
        }

        if (isNext)
        {
            if (!GameMng.Inst.FriendMng.isNext)
            {
                return;
            }
        }
        else if (!GameMng.Inst.FriendMng.isBack)
        {
            return;
        }

        SetLayout(EState.eFriend, "Tab_Friend");

        SetAcDeviceCtrl(false);

        ListClearn(() =>
        {
            if (isNext)
            {
                GameMng.Inst.FriendMng.RequestNextFriendList((success) =>
                    {
                        if (success)
                        {
                            CreateList(EState.eFriend, GameMng.Inst.FriendMng.GetFriendList());
                            // m_friendNum is not read from FriendMng on page moves, so the count
                            // labels are redrawn with the stored value.
                            SetFriendNum();
                        }

                        SetBtnEnable(true, "Tab_Friend");
                        SetAcDeviceCtrl(true);
                    });
            }
            else
            {
                GameMng.Inst.FriendMng.RequestBackFriendList((success) =>
                    {
                        if (success)
                        {
                            CreateList(EState.eFriend, GameMng.Inst.FriendMng.GetFriendList());
                            SetFriendNum();
                        }

                        SetBtnEnable(true, "Tab_Friend");
                        SetAcDeviceCtrl(true);
                    });
            }
        });
    }

    /// --------------------------------------------------
    /// <summary>
    /// なかま申請ボタン
    /// </summary>
    /// --------------------------------------------------
    void onInvite()
    {
    }

    /// --------------------------------------------------
    /// <summary>
    /// なかま申請が成功した場合、フレンド数を加算
    /// </summary>
    public void incFriendNum()
    {
        // Adds one to the stored count and redraws both count labels. The free-slot figure drops
        // by one.
        m_friendNum++;

        SetFriendNum();
    }
}
