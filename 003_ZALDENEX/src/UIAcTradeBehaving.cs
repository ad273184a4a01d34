/*
 * Lists the player's trades. Init sets up controls, shows the trade counters and calls onTrade,
 * which clears the grid, requests the trade list from the trade manager and builds one
 * UIAcPanelTrade row per entry. Picking a row first asks the server to mark it read, then opens a
 * window chosen by the trade state and suspends this screen. When that window closes or returns,
 * this screen goes back on standby and onTrade reloads the list. m_isReload carries the window's
 * reload flag into the next list request.
 */
using UnityEngine;

//トレード受取要求リスト
public class UIAcTradeBehaving : IUIAcDeviceContents
{
    /// <summary>
    /// Passed as the last argument of RequestGetTradeList. It starts true and is overwritten by
    /// each trade window's close or return callback.
    /// </summary>
    private bool m_isReload = true;

    public static UIAcTradeBehaving Open()
    {
        GameObject	obj = Instantiate(MCSceneAssets.Load(AccessDefine.PrefabRoot + "Trade/UITradeBehaving")) as GameObject;
        UIAcTradeBehaving	com	= obj.AddComponent<UIAcTradeBehaving>();

        com.Init();
        return com;
    }

    private void Init()
    {
        //コントロール
        InitInternalLabel(false);
        InitInternalButton(false);
        InitInternalPSP2Cursor();

        gameObject.AddComponent<ListPanelClearner>();

        SetTradeCount();

        Labels["_label_emptyMsg"].gameObject.SetActive(false);

        onTrade();
    }

    private void SetTradeCount()
    {
        UILocalize tmp = Labels["Label_NowTradeNum"].GetComponent<UILocalize>();
        // The localizer components are turned off so they do not reapply their own text, while
        // their keys are still read below as format strings.
        tmp.enabled = false;
        Labels["Label_CollTradeNum"].GetComponent<UILocalize>().enabled = false;

        // remain is 5 minus the trades made today plus those held by the trade manager. For
        // example, 2 + 1 gives num 3 and remain 2.
        int num = GameMng.Inst.PlayerInfo.TradeOnedayCount + GameMng.Inst.TradeMng.TradeNum;
        int remain = 5 - num;

        Labels["Label_NowTradeNum"].text = Localization.Localize(tmp.key, num);
        // Each label uses the key from its own localizer.
        Labels["Label_CollTradeNum"].text = Localization.Localize(Labels["Label_CollTradeNum"].GetComponent<UILocalize>().key, remain);
        SetInfoText("RECENT_FIX_MESSAGE_022", true);
    }

    private void CreateList(TradeListInfo[] list)
    {
        if (list == null || list.Length == 0)
        {
            Labels["_label_emptyMsg"].gameObject.SetActive(true);
            InitPSP2CursorInEmpty();
            return;	//リストなし
        }
        
        Labels["_label_emptyMsg"].gameObject.SetActive(false);

        UIDraggablePanel drag = GetComponentInChildren<UIDraggablePanel>();
        UIGrid grid = GetComponentInChildren<UIGrid>();

        GameObject prefabs = MCSceneAssets.Load<GameObject>(AccessDefine.PrefabRoot + "Trade/UITradeB");
        GameObject obj = null;
        foreach (TradeListInfo info in list)
        {
            obj = Instantiate(prefabs) as GameObject;
            // SetComponent names each row after its register date, and grid.sorted orders the rows
            // by that name when they are repositioned.
            obj.transform.parent = grid.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            SetComponent(obj, info);
        }

        grid.sorted = true;
        grid.Reposition();
        drag.ResetPosition();
    }

    private void InitPSP2CursorInEmpty()
    {
    }

    private void SetComponent(GameObject obj, TradeListInfo info)  
    {
        obj.gameObject.name = info.RegisterDate.ToString();
        UIAcPanelTrade com = obj.GetComponent<UIAcPanelTrade>();
        com.Init(info);
        com.DidEnter = () =>
        {
            GameMng.Inst.TradeMng.RequestSetRead(com.Info, (success) =>
            {
                if (!success)
                {
                    // If marking the trade as read fails, the whole screen leaves instead of
                    // opening the trade window.
                    Btn_Return();
                    return;
                }

                com.SetRead();
                var ui = OpenWindow(com.Info);
                // A state with no matching window (eNone or an unknown value) leaves the list
                // active and untouched.
                if (ui == null) return;
                m_isReload = true;
                
                ui.DidClose = (reload) =>
                {
                    m_isReload = reload;
                    // Both callbacks restore this screen and reload the list, honouring the reload
                    // flag the window reported.
                    Standby<UIAcTradeBehaving>();
                    IUIAcDeviceContents.ChangeLayout();
                    onTrade();
                };

                ui.DidReturn = (reload) =>
                {
                    m_isReload = reload;
                    Standby<UIAcTradeBehaving>();
                    IUIAcDeviceContents.ChangeLayout();
                    onTrade();
                };

                // Suspend runs only after a window has opened, so a null window never leaves this
                // screen suspended.
                Suspend<UIAcTradeBehaving>();
                IUIAcDeviceContents.ChangeLayout();
            });
        };
    }

    private IUIAcTradeWnd OpenWindow(TradeListInfo info)
    {
        IUIAcTradeWnd ui = null;

        switch (info.State)
        {
            case TradeListInfo.EState.eRecieve:
                ui = UIAcTradeWndReceive.Open(info);
                break;
            case TradeListInfo.EState.eRerecieve:
                ui = UIAcTradeWndReReceive.Open(info);
                break;
            case TradeListInfo.EState.eSend:
            case TradeListInfo.EState.eResend:
                ui = UIAcTradeWndSend.Open(info);
                break;
            case TradeListInfo.EState.eCancel:
            case TradeListInfo.EState.eTimeOut:
                ui = UIAcTradeWndCancel.Open(info);
                break;
            case TradeListInfo.EState.eEnd:
                ui = UIAcTradeWndComplete.Open(info);
                break;
            default:
                break;
        }

        return ui;
    }

    private void onTrade()
    {
        // The tab button and device controls stay disabled until the list request answers, so the
        // tab cannot start a second reload while one is running.
        SetBtnEnable(false, "Tab_Trade");
		SetAcDeviceCtrl(false);
        Labels["_label_emptyMsg"].gameObject.SetActive(false);
        gameObject.GetComponent<ListPanelClearner>().ListClean(GetComponentsInChildren<UIGrid>(), () =>
        {
            GameMng.Inst.TradeMng.RequestGetTradeList((success) =>
            {
                UpdateNoticeIcon();
                if (success)
                {
                    CreateList(GameMng.Inst.TradeMng.GetTradeList());
                }
                else
                {
                    InitPSP2CursorInEmpty();
                }

                SetTradeCount();
                SetBtnEnable(true, "Tab_Trade");
				SetAcDeviceCtrl(true);
            }, m_isReload);
        });
    }

    private void onNew()
    {
        UIAcTradeRequest.Open();
        IUIAcDeviceContents.ChangeLayout();
    }
}
