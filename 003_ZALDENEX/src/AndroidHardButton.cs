/*
 * Turns the Android hardware keys (Escape as back, Home and Menu) into game actions once per
 * frame. On a fresh back press, AndroidHardButton first tries to close the topmost system dialog,
 * web view or scene-specific window, found by the per-scene extension classes below. If nothing is
 * closed, it calls the DidBack listener or opens a quit-confirmation dialog. A per-key array of
 * last frame's key state makes each press fire only once, and a short cooldown after network
 * activity blocks input. InputMng holds the static button-enable and pressed flags that gate this,
 * and owns InputAndroid for key polling and InputScroll, which smooths a single finger's drag over
 * a six-frame log.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ElbeRix.Unity.Net;

/// <summary>
/// Only active on Android: Start destroys the component elsewhere, and Update does nothing until
/// Start has set m_Init.
/// </summary>
public class AndroidHardButton : MonoBehaviour {

    /// <summary>
    /// Capacity of CancelBuf; AddCancelName logs and drops any name past the eighth.
    /// </summary>
    const int CANCEL_BUF_MAX = 8;
    const bool AUTOBACK_CONNECT = true;
    const bool AUTOBACK_DIALOG_OK = true;
    const bool AUTOBACK_WEBVIEW = true;

    const float CHECK_RATE = 1 / 30.0f;
    /// <summary>
    /// BACK, HOME and MENU are 0, 1 and 2 and index Buffer; LIST_LENGTH is the count used to size
    /// and loop over it.
    /// </summary>
    public enum AndroidKeyCode { BACK, HOME, MENU, LIST_LENGTH, }

    /// <summary>
    /// BACKキー押下時に実行
    /// </summary>
    public event Action DidBack;

    /// <summary>
    /// HOMEキー押下時に実行
    /// </summary>
    public event Action DidHome;

    /// <summary>
    /// MENUキー押下時に実行
    /// </summary>
    public event Action DidMenu;

    // 特定hierarchy名のオブジェクトがアクティブならとりあえずBACK押下キャンセル
    string[] DEFAULT_CANCEL_NAME = 
    { 
        "UIEventStage(Clone)",
        "UIWebView(Clone)",                       
    };
    /// <summary>
    /// Number of filled slots at the front of CancelBuf; inSceneModal searches only slots 0 to
    /// CancelBufLen-1.
    /// </summary>
    int CancelBufLen = 0;
    string[] CancelBuf = new string[CANCEL_BUF_MAX];

    /// <summary>
    /// Key state from the previous CheckKey pass. A key acts only when it is held now and was not
    /// held then, so holding back fires once.
    /// </summary>
    bool[] Buffer = new bool[(int)AndroidKeyCode.LIST_LENGTH];

    /// <summary>
    /// When set, DidBack fires only while this object is active and any Collider on it is enabled.
    /// The Home and Menu links are private and nothing here assigns them, so isLinkEnable sees null
    /// and lets their listeners through.
    /// </summary>
    public GameObject Back_LinkObject;
    GameObject Home_LinkObject;
    GameObject Menu_LinkObject;

    /// <summary>
    /// Sentinel meaning no cooldown; the &gt;= 0 test in CheckKey skips it.
    /// </summary>
    const float TimeNolimit = -1f;
    float MinimumRepeatTime = 0.2f;
    /// <summary>
    /// End of the post-connection cooldown. Each frame with a network call in progress moves it to
    /// now plus MinimumRepeatTime. For example, if the last connecting frame is at Time.time 10.0,
    /// keys stay blocked until 10.2.
    /// </summary>
    float m_fLastConnectTime = TimeNolimit;
    /// <summary>
    /// Set while the quit dialog opened by QuitCheck is showing; its Yes and No handlers clear it.
    /// This keeps a second press from stacking another dialog.
    /// </summary>
    bool IsQuitDialog;
    bool m_Init = false;
    Dialog_SystemYesNo m_dialog = null;

    void Start()
    {
        // Removing the component on other platforms means Update, CheckKey and CheckBattleResult
        // never run there.
        if (Application.platform != RuntimePlatform.Android)
        {
            Destroy(this);
            return;
        }

        for (int i = 0; i < (int)AndroidKeyCode.LIST_LENGTH; i++)
        {
            Buffer[i] = false;
        }

        m_Init = true;
    }

    void Update()
    {
        if (!m_Init)
        { return; }

        // CheckKey runs first, so a quit dialog opened on this frame is repositioned by
        // CheckBattleResult on the same frame.
        CheckKey();
        CheckBattleResult();
    }

    void OnDestroy()
    {
        // Dropping the event delegates releases the subscribers this component was holding.
        DidBack = null;
        DidHome = null;
        DidMenu = null;
    }

    void CheckKey()
    {
        // Returning early also skips the Buffer update at the end. A key first pressed during
        // loading and still held afterwards therefore counts as a new press once loading ends.
        if (AppMng.Inst.isLoadingLevel)
        { return; }

        //ﾁｭｰﾄﾘｱﾙ中以降＝説明書対象外なら
        if (AppMng.Inst.NowScene != Define.EScene.eAbsoluteStart)
        {
            //通信中はBackを許さない
            if (MCNetManager.SharedInstance.isNowConnecting)
            {
                // Pushing the deadline forward on every connecting frame means the cooldown starts
                // from the last connecting frame, not the first.
                m_fLastConnectTime = Time.time + MinimumRepeatTime;
                return;
            }

            // While the cooldown is running, the early return keeps m_fLastConnectTime from being
            // reset at the end of this method.
            if (m_fLastConnectTime >= 0 && m_fLastConnectTime > Time.time)
            {
                return;
            }

            //ボタン無効中はBackを許さない
            if (!InputMng.IsButtonEnable)
            {
                return;
            }

            if (InputMng.IsButtonPressed)
            {
                return;
            }
        }

        // Edge test: Escape held now and not held on the previous pass.
        if (InputMng.Inst.Android.IsEscape && !Buffer[(int)AndroidKeyCode.BACK])
        {
            // BackButtonEx returns true when it has closed or handed off something, and in that
            // case the press is consumed here.
            if (!BackButtonEx())
            {
                // With no linked object and no DidBack listener, QuitCheck runs here, and it runs
                // again below. The IsQuitDialog flag keeps the second call from opening
                // another dialog.
                if (Back_LinkObject == null && DidBack == null)
                {
                    QuitCheck();
                }

                // The listener needs no modal object showing and an enabled link. Otherwise the
                // press falls to QuitCheck, so a modal blocks DidBack but not the quit prompt.
                if (DidBack != null && !inSceneModal() && isLinkEnable(Back_LinkObject))
                {
                    DidBack();
                }
                else
                {
                    QuitCheck();
                }
            }
        }

        // Home and Menu have no fallback: if their listener is missing or blocked, the press does
        // nothing.
        if (InputMng.Inst.Android.IsHome && !Buffer[(int)AndroidKeyCode.HOME])
        {
            if (DidHome != null && !inSceneModal() && isLinkEnable(Home_LinkObject))
            {
                DidHome();
            }
        }

        if (InputMng.Inst.Android.IsMenu && !Buffer[(int)AndroidKeyCode.MENU])
        {
            if (DidMenu != null && !inSceneModal() && isLinkEnable(Menu_LinkObject))
            {
                DidMenu();
            }
        }

        // Recorded only on passes that get this far, so a held key is remembered even when no
        // listener ran.
        Buffer[(int)AndroidKeyCode.BACK] = Input.GetKey(KeyCode.Escape);
        Buffer[(int)AndroidKeyCode.HOME] = Input.GetKey(KeyCode.Home);
        Buffer[(int)AndroidKeyCode.MENU] = Input.GetKey(KeyCode.Menu);

        // A full pass means no connection and no cooldown is pending, so the sentinel is restored.
        m_fLastConnectTime = TimeNolimit;
    }

    /// <summary>
    /// Priority order: open system dialogs first, then a web view, then the current scene's own
    /// windows. The first that handles the press wins.
    /// </summary>
    bool BackButtonEx()
    {
        if (BackEx_Dialog())
        {
            return true;
        }

        UIWebView web_view = FindObjectOfType(typeof(UIWebView)) as UIWebView;
        if (web_view != null)
        {
            // Before the web view's safe time has passed, the press is still consumed but nothing
            // is closed. SendMessage calls a method named BtnClose on the web view's GameObject.
            if (web_view.isSafeTimePassed())
            {
                //閉じる処理開始
                web_view.SendMessage("BtnClose");
            }
            //閉じるボタンが有効でなくとも、帰墓を中断しJAVA側で処理するので。
            return true;
        }

        return BackEx_Scene();
    }

    /// <summary>
    /// Handles at most one dialog per press, checking in turn OK dialogs (answers OK), Yes/No
    /// dialogs (answers No) and Yes/No/Cancel dialogs (answers Cancel). Dialogs already closing are
    /// skipped. The quit dialog from QuitCheck is a Dialog_SystemYesNo, so while it is open a back
    /// press reaches it here and calls DidTapNo on it rather than calling QuitCheck again.
    /// </summary>
    bool BackEx_Dialog()
    {
        Dialog_SystemOk[] arrDialog_SysOk = FindObjectsOfType(typeof(Dialog_SystemOk)) as Dialog_SystemOk[];
        foreach (var dialog in arrDialog_SysOk)
        {
            if (dialog.isClose)
                continue;

            dialog.DidTapOk();
            return true;
        }

        Dialog_SystemYesNo[] arrDialog_SysYn = FindObjectsOfType(typeof(Dialog_SystemYesNo)) as Dialog_SystemYesNo[];
        foreach (var dialog in arrDialog_SysYn)
        {
            if (dialog.isClose)
                continue;

            dialog.DidTapNo();
            return true;
        }

        Dialog_SystemYesNoCancel[] arrDialog_SysYnCan = FindObjectsOfType(typeof(Dialog_SystemYesNoCancel)) as Dialog_SystemYesNoCancel[];
        foreach (var dialog in arrDialog_SysYnCan)
        {
            if (dialog.isClose)
                continue;

            dialog.DidTapCancel();
            return true;
        }

        return false;
    }

    /// <summary>
    /// True means a scene window took the press. Cases that break, and scenes not listed, return
    /// false, which sends CheckKey on to DidBack or QuitCheck; eCollection and eCampaign always do
    /// so.
    /// </summary>
    bool BackEx_Scene()
    {
        switch (AppMng.Inst.NowScene)
        {
            
             case Define.EScene.eHome:
             case Define.EScene.eMission:                 
                return this.IsAndroidHBEx_Home();

             case Define.EScene.eHuntSelect:
                return this.IsAndroidHBEx_HuntSelect();

             case Define.EScene.eHuntResult:
             case Define.EScene.eZombieSelect:
             case Define.EScene.eQuest:
                return this.IsAndroidHBEx_ZombieSelect();

             case Define.EScene.eColosseum:
                return this.IsAndroidHBEx_Areana();

             //　ゾンビ合成・強化でアビリティ情報ダイアログは閉じて、ソートダイアログは閉じない
             case Define.EScene.eZombieMergeEmpower:
                  // With isSortOnly true, IsAndroidHBEx_DeckEdit stops before the UIAutoEdit step.
                  if(this.IsAndroidHBEx_DeckEdit(true))
                     return true;
                  break;

             case Define.EScene.eDeckEdit:
                  // Deck edit tries the equipment sort and gear-info windows first, then the full
                  // deck-edit list, including UIAutoEdit.
                  if(this.IsAndroidHBEx_Equip())
                     return true;
                  if(this.IsAndroidHBEx_DeckEdit())
                     return true;
                  break;

             //コレクションは動作メモにない
			case Define.EScene.eCollection:
	 		     break;

            //キャンペーンは内部にキャンセルさせるためBack無効にする	
			case Define.EScene.eCampaign:
	 		     break;

            //　合成・強化（アビリティからソートしか閉じない）／　ゾンビアクセス
            case Define.EScene.eAzito:

                // Deck-edit windows are checked before the access windows, so an ability info or
                // sort window over an access window closes first.
                if(this.IsAndroidHBEx_DeckEdit(true))
                    return true;

                if(this.IsAndroidHBEx_Access())
                    return true;
                break;

            //装備
            case Define.EScene.eEquip:
                if(this.IsAndroidHBEx_DeckEdit(true))   //　合成・強化不具合の為   装備のソートからは閉じない
                    return true;

                if(this.IsAndroidHBEx_Equip())
                    return true;

                break;

            case Define.EScene.ePay:
                if(this.IsAndroidHBEx_Pay())
                    return true;
                break;

            case Define.EScene.eMultiPlay:
                if(this.IsAndroidHBEx_MultiPlay())
                    return true;
                break;
            }
        return false;
    }

    /// <summary>
    /// Setting an event to null removes every subscriber of that key, not just one.
    /// </summary>
    public void RemoveEvent(AndroidKeyCode code)
    {
        switch (code)
        {
            case AndroidKeyCode.BACK: DidBack = null; break;
            case AndroidKeyCode.HOME: DidHome = null; break;
            case AndroidKeyCode.MENU: DidMenu = null; break;
        }
    }

    public void RemoveAllEvent()
    {
        DidBack = DidHome = DidMenu = null;
    }

    /// <summary>
    /// No duplicate check, and nothing in this class removes entries, so added names stay searched
    /// for the component's lifetime.
    /// </summary>
    public void AddCancelName(string name)
    {
        if (CancelBufLen < CANCEL_BUF_MAX)
        {
            CancelBuf[CancelBufLen++] = name;
        }
        else
        {
            Debug.Log("CancelBufferOver");
        }
    }

    /// <summary>
    /// An object counts as modal when any object with a default or registered name is found and is
    /// active in the hierarchy, or when the scene-specific check says so.
    /// </summary>
    bool inSceneModal()
    {
        int num = DEFAULT_CANCEL_NAME.Length;
        for (int i = 0; i < num; i++)
        {
            GameObject obj = GameObject.Find(DEFAULT_CANCEL_NAME[i]);
            if (isActive(obj))
            {
                return true;
            }
        }

        num = CancelBufLen;
        for (int i = 0; i < num; i++)
        {
            GameObject obj = GameObject.Find(CancelBuf[i]);
            if (isActive(obj))
            {
                return true;
            }
        }

        // Used only after both name lists find nothing.
        return isUniqueModalInScene();
    }

    bool isUniqueModalInScene()
    {
        // Only eCampaign has a scene-specific modal check; every other scene returns false.
        switch (AppMng.Inst.NowScene)
        {
            case Define.EScene.eCampaign:
                return this.isUniqueModalInScene_Team();

        }

        return false;
    }

    bool isActive(GameObject obj)
    {
        if (obj != null && obj.activeInHierarchy)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// A null link counts as enabled. A link is disabled when it is inactive in the hierarchy or
    /// carries a Collider that is turned off; a link without a Collider stays enabled if it is
    /// active.
    /// </summary>
    bool isLinkEnable(GameObject link)
    {
		if( link != null)
		{
			if( ! link.activeInHierarchy )
			{
				return false;
			}
			Collider col = link.GetComponent<Collider>();

			if(col != null && ! col.enabled)
			{
				return false;
			}
		}

        return true;
    }

    /// <summary>
    /// Opens at most one quit confirmation at a time. Yes quits the application, and both answers
    /// dispose the dialog and clear IsQuitDialog so it can be opened again.
    /// </summary>
    public void QuitCheck()
    {
        if (!IsQuitDialog)
        {
            IsQuitDialog = true;
            m_dialog = Dialog_SystemYesNo.Open("SYSTEMPOP_ANDROID_BACK_00", true, true, true);
            m_dialog.DidYes += () =>
            {
                Application.Quit();
                m_dialog.Dispose();
                IsQuitDialog = false;
            };
            m_dialog.DidNo += () =>
            {
                m_dialog.Dispose();
                IsQuitDialog = false;
            };

            // The dialog is moved by scene so it shows in front of that scene's cameras; eHunt and
            // eCardBattle use large fixed offsets.
            switch (AppMng.Inst.NowScene)
            {
                case Define.EScene.eHunt:           // CameraとUIで都合がつかないと判明したので、やむなくの遠近法度外視の調整
                    m_dialog.transform.Translate(0, 1000, 0);
                    m_dialog.GetComponentInChildren<UIPanel>().transform.localPosition = new Vector3(1000, 0, 300);
                    break;

                case Define.EScene.eCardBattle:
                    m_dialog.transform.Translate(3000, 0, 6);
                    m_dialog.GetComponentInChildren<UIPanel>().transform.localPosition = new Vector3(0, 2000, -500);
                    break;

                default:          // 　NGUIのカメラに先に描画させる
                    m_dialog.transform.Translate(0, 0, -0.35f);
                    break;
            }
        }
    }

    /// <summary>
    /// Each frame while the quit dialog is open in eCardBattle and the battle result UI exists, it
    /// moves the dialog and its panel back near the origin, replacing the eCardBattle offsets set
    /// in QuitCheck.
    /// </summary>
    void CheckBattleResult()
    {
        if (IsQuitDialog == true &&
            AppMng.Inst.NowScene == Define.EScene.eCardBattle &&
            GameObject.Find("UI_BattleResult(Clone)") != null &&
            m_dialog != null)
        {
            m_dialog.transform.localPosition = new Vector3(0, 0, -1.5f);
            m_dialog.GetComponentInChildren<UIPanel>().transform.localPosition = new Vector3(0, 0, 0);
        }
    }
}

// 各UIがAndroidハードボタンを押された時に挙動を調整できるように、拡張メソッドを使う
internal static class AndroidHBEx_Access
{
    /// <summary>
    /// Closes item dialogs before the larger access windows, one per press.
    /// </summary>
    public static bool IsAndroidHBEx_Access(this AndroidHardButton com)
    {
        if (IsCloseDialog())
            return true;

        if (IsCloseAcWindow())
            return true;

        return false;
    }

    /// <summary>
    /// Checks in order the item select window, the item count window and the lot direction panel
    /// (by simulating a panel touch), and closes the first one found.
    /// </summary>
    public static bool IsCloseDialog()
    {
        UIAcWndItemSelect item_select = UnityEngine.Object.FindObjectOfType(typeof(UIAcWndItemSelect)) as UIAcWndItemSelect;
        if (item_select != null)
        {
            item_select.onClose();
            return true;
        }

        AJUIItemNumWnd item_num = UnityEngine.Object.FindObjectOfType(typeof(AJUIItemNumWnd)) as AJUIItemNumWnd;
        if (item_num != null)
        {
            item_num.onClose();
            return true;
        }

        UIAcLotDirection lot_dir = UnityEngine.Object.FindObjectOfType(typeof(UIAcLotDirection)) as UIAcLotDirection;
        if (lot_dir != null)
        {
            lot_dir.onPanelTouch();
            return true;
        }

        return false;
    }

    /// <summary>
    /// For each window type in turn, looks through all instances and closes the first one whose
    /// isActive flag is set; inactive instances are skipped.
    /// </summary>
    static bool IsCloseAcWindow()
    {
        IUIAcTradeRequestWnd[] trade_reqs = UnityEngine.Object.FindObjectsOfType(typeof(IUIAcTradeRequestWnd)) as IUIAcTradeRequestWnd[];
        foreach (var trade_req in trade_reqs)
        {
            if (!trade_req.isActive)
                continue;

            trade_req.onClose();
            return true;
        }

        IUIAcMailWnd[] mail_wnds = UnityEngine.Object.FindObjectsOfType(typeof(IUIAcMailWnd)) as IUIAcMailWnd[];
        foreach (var mail_wnd in mail_wnds)
        {
            if (!mail_wnd.isActive)
                continue;

            mail_wnd.onClose();
            return true;
        }

        IUIAcTradeWnd[] trade_wnds = UnityEngine.Object.FindObjectsOfType(typeof(IUIAcTradeWnd)) as IUIAcTradeWnd[];
        foreach (var trade_wnd in trade_wnds)
        {
            if (!trade_wnd.isActive)
                continue;

            trade_wnd.onClose();
            return true;
        }

        IUIAcPresentWnd[] present_wnds = UnityEngine.Object.FindObjectsOfType(typeof(IUIAcPresentWnd)) as IUIAcPresentWnd[];
        foreach (var present_wnd in present_wnds)
        {
            if (!present_wnd.isActive)
                continue;

            present_wnd.onClose();
            return true;
        }

        IUIAcFriendWnd[] friend_wnds = UnityEngine.Object.FindObjectsOfType(typeof(IUIAcFriendWnd)) as IUIAcFriendWnd[];
        foreach (var friend_wnd in friend_wnds)
        {
            if (!friend_wnd.isActive)
                continue;

            friend_wnd.onClose();
            return true;
        }
        return false;
    }
}
internal static class AndroidHBEx_Areana
{
    /// <summary>
    /// Closes, in order, the league info window, the ranking window and the ticket shop, stopping
    /// at the first found.
    /// </summary>
    public static bool IsAndroidHBEx_Areana(this AndroidHardButton com)
    {
        UIVariablLeagueWnd arena_information = UnityEngine.Object.FindObjectOfType<UIVariablLeagueWnd>();
        if (arena_information != null)
        {
            arena_information.Dispose();
            return true;
        }

        RankingWnd ranking_wnd = UnityEngine.Object.FindObjectOfType<RankingWnd>();
        if (ranking_wnd != null)
        {
            ranking_wnd.Dispose();
            return true;
        }


        UIColTicketShop ticket_shop = UnityEngine.Object.FindObjectOfType<UIColTicketShop>();
        if (ticket_shop != null)
        {
            ticket_shop.onClickClose();
            return true;
        }

        return false;
    }
}

internal static class AndroidHBEx_DeckEdit
{
    /// <summary>
    /// Checks, in order: the ability info window; then, while the tutorial is unfinished, swallows
    /// the press; then the paired equipment controllers, the ability reset confirm and the sort
    /// window; and last, unless isSortOnly, the auto edit window. For example, with isSortOnly true
    /// and only UIAutoEdit open, it returns false.
    /// </summary>
    public static bool IsAndroidHBEx_DeckEdit(this AndroidHardButton com, bool isSortOnly=false)
    {
        AbilityInfoWnd infoWnd = UnityEngine.Object.FindObjectOfType<AbilityInfoWnd>();
        if (infoWnd != null)
        {
            infoWnd.Dispose();
            return true;
        }

        // Returning true here consumes back without closing anything, so neither DidBack nor the
        // quit dialog can run during the tutorial in these scenes.
        if (!TutorialMng.Inst.IsEnd)
        {
            return true;
        }

        UIEquipmentController v3Ctrl = UnityEngine.Object.FindObjectOfType<UIEquipmentController>();
        CEquipmentController v2Ctrl = UnityEngine.Object.FindObjectOfType<CEquipmentController>();
        // Handled only when both controllers exist; then CEquipmentController's return button is
        // pressed.
        if (v3Ctrl != null && v2Ctrl != null)
        {
            v2Ctrl.BtnReturn();
            return true;
        }

        ZMEUIAbilityResetConfirmWnd reset = UnityEngine.Object.FindObjectOfType<ZMEUIAbilityResetConfirmWnd>();
        if (reset != null)
        {
            reset.Dispose();
            return true;
        }

        ZMEUISortWnd sort = UnityEngine.Object.FindObjectOfType(typeof(ZMEUISortWnd)) as ZMEUISortWnd;
        if (sort != null)
        {
            sort.Dispose();
            return true;
        }

        if(isSortOnly)
        {
            return false;
        }

        UIAutoEdit auto = UnityEngine.Object.FindObjectOfType(typeof(UIAutoEdit)) as UIAutoEdit;
        if (auto != null)
        {
            auto.OnNo();
            return true;
        }
        return false;
    }
}

public static class AndroidHBEx_Equip
{
    /// <summary>
    /// The equipment sort window closes before the gear info window.
    /// </summary>
    public static bool IsAndroidHBEx_Equip(this AndroidHardButton com)
    {
        UIEquipSortWindow sort_window = UnityEngine.Object.FindObjectOfType<UIEquipSortWindow>();
        if (sort_window != null)
        {
            sort_window.onClose();
            return true;
        }

        SCUIGearInfo equip_info = UnityEngine.Object.FindObjectOfType<SCUIGearInfo>();
        if (equip_info != null)
        {
            equip_info.Dispose();
            return true;
        }
        return false;
    }
}

internal static class AndroidHBEx_Home
{
    /// <summary>
    /// In eHome and eMission, only the recover shop is handled; anything else falls through to
    /// DidBack or QuitCheck.
    /// </summary>
    public static bool IsAndroidHBEx_Home(this AndroidHardButton com)
    {
        UIRecoverShop shop = UnityEngine.Object.FindObjectOfType(typeof(UIRecoverShop)) as UIRecoverShop;
        if (shop != null)
        {
            shop.onClickClose();
            return true;
        }
        return false;
    }
}

internal static class AndroidHBEx_HuntSelect
{
    /// <summary>
    /// Unlike the deck-edit check, a running tutorial returns false here, so back goes on to
    /// DidBack or QuitCheck. Otherwise it closes the rare list, appear list, guide or course
    /// window, in that order.
    /// </summary>
    public static bool IsAndroidHBEx_HuntSelect(this AndroidHardButton com)
    {
        if (GameMng.Inst.TutorialMng.IsExec())
        { 
            return false; 
        }

        UIRareList rareList = UnityEngine.Object.FindObjectOfType(typeof(UIRareList)) as UIRareList;
        if (rareList != null)
        {
            rareList.onClose();
            return true;
        }

        UIHuntAppearListCtrl appearList = UnityEngine.Object.FindObjectOfType<UIHuntAppearListCtrl>();
        if (appearList != null)
        {
            appearList.forceClose();
            return true;
        }

        UIHuntGuideCtrl guide = UnityEngine.Object.FindObjectOfType<UIHuntGuideCtrl>();
        if (guide != null)
        {
            guide.forceClose();
            return true;
        }

        UICourseWndBase courseWnd = UnityEngine.Object.FindObjectOfType(typeof(UICourseWndBase)) as UICourseWndBase;
        if (courseWnd != null)
        {
            courseWnd.onClose();
            return true;
        }
        return false;
    }
}

internal static class AndroidHBEx_MultiPlay
{
    /// <summary>
    /// Closes the first multiplayer window found, in the listed order, ending with the vitality
    /// recover shop.
    /// </summary>
    public static bool IsAndroidHBEx_MultiPlay(this AndroidHardButton com)
    {
        MultiHuntGuide multiHuntGuide = UnityEngine.Object.FindObjectOfType<MultiHuntGuide>();
        if (multiHuntGuide != null)
        {
            multiHuntGuide.forceClose();
            return true;
        }

        MultiHuntChatWindow MultiHuntChatWindow = UnityEngine.Object.FindObjectOfType<MultiHuntChatWindow>();
        if (MultiHuntChatWindow != null)
        {
            MultiHuntChatWindow.onClose();
            return true;
        }

        MultiHuntDialogJoin MultiHuntDialogJoin = UnityEngine.Object.FindObjectOfType<MultiHuntDialogJoin>();
        if (MultiHuntDialogJoin != null)
        {
            MultiHuntDialogJoin.onClose();
            return true;
        }

        MultiHuntDialogPassword MultiHuntDialogPassword = UnityEngine.Object.FindObjectOfType<MultiHuntDialogPassword>();
        if (MultiHuntDialogPassword != null)
        {
            MultiHuntDialogPassword.onClose();
            return true;
        }

        MultiHuntDialogRecruitment MultiHuntDialogRecruitment = UnityEngine.Object.FindObjectOfType<MultiHuntDialogRecruitment>();
        if (MultiHuntDialogRecruitment != null)
        {
            MultiHuntDialogRecruitment.onClose();
            return true;
        }

        MultiHuntDialogSearch MultiHuntDialogSearch = UnityEngine.Object.FindObjectOfType<MultiHuntDialogSearch>();
        if (MultiHuntDialogSearch != null)
        {
            MultiHuntDialogSearch.onClose();
            return true;
        }

        MultiHuntRewardWindow MultiHuntRewardWindow = UnityEngine.Object.FindObjectOfType<MultiHuntRewardWindow>();
        if (MultiHuntRewardWindow != null)
        {
            MultiHuntRewardWindow.onClose();
            return true;
        }

        UIMHMatchingRoom MHMatchingRoom = UnityEngine.Object.FindObjectOfType<UIMHMatchingRoom>();
        if (MHMatchingRoom != null)
        {
            MHMatchingRoom.onClose();
            return true;
        }

        UIMHVitalityRecoverShop shop = UnityEngine.Object.FindObjectOfType(typeof(UIMHVitalityRecoverShop)) as UIMHVitalityRecoverShop;
        if (shop != null)
        {
            shop.onClickClose();
            return true;
        }
        return false;
    }
}

internal static class AndroidHBEx_Pay
{
    /// <summary>
    /// The coin info popup is handled first through its own back handler; the age popup is forced
    /// to return.
    /// </summary>
    public static bool IsAndroidHBEx_Pay(this AndroidHardButton com)
    {
        CoinInfoPopup coinInfoPopup = UnityEngine.Object.FindObjectOfType<CoinInfoPopup>();
        if (coinInfoPopup != null)
        {
            coinInfoPopup.OnTapBackButton();
            return true;
        }

        UIPayItemEventList itemEventList = UnityEngine.Object.FindObjectOfType<UIPayItemEventList>();
        if (itemEventList != null)
        {
            itemEventList.onClose();
            return true;
        }

        UIPopUpAge popUpAge = UnityEngine.Object.FindObjectOfType<UIPopUpAge>();
        if (popUpAge != null)
        {
            popUpAge.ForceReturn();
            return true;
        }
        return false;
    }
}

public static class AndroidHBEx_Team
{
    /// <summary>
    /// Makes an open event-stage message window count as modal in eCampaign. That blocks the Back,
    /// Home and Menu listeners, and back then opens the quit dialog.
    /// </summary>
    public static bool isUniqueModalInScene_Team(this AndroidHardButton com)
    {
        return EventStage.IsOpenMsgWnd;
    }
}

internal static class AndroidHBEx_ZombieSelect
{
    /// <summary>
    /// Answers No on a zombie select dialog in the eHuntResult, eZombieSelect and eQuest scenes.
    /// </summary>
    public static bool IsAndroidHBEx_ZombieSelect(this AndroidHardButton com)
    {
        ZSDialogExtension zombieSelectDialog = UnityEngine.Object.FindObjectOfType<ZSDialogExtension>();
        if (zombieSelectDialog != null)
        {
            zombieSelectDialog.DidTapNo();
            return true;
        }
        return false;
    }
}

/// <summary>
/// Reports whether each key is held this frame, not whether it was just pressed; AndroidHardButton
/// does its own edge detection with its Buffer.
/// </summary>
public class InputAndroid
{
    public bool IsEscape { get { return Input.GetKey(KeyCode.Escape); } }
    public bool IsHome { get { return Input.GetKey(KeyCode.Home); } }
    public bool IsMenu { get { return Input.GetKey(KeyCode.Menu); } }

    /// <summary>
    /// 初期化。このクラスでは何もしない。
    /// 他のプラットフォームと合わせるために必要。
    /// </summary>
    public void Init()
    {

    }

    /// <summary>
    /// 終了止。このクラスでは何もしない。
    /// 他のプラットフォームと合わせるために必要。
    /// </summary>
    public void Dispose()
    {

    }
}

public class InputMng : MonoBehaviour
{
    /// <summary>
    /// Resolves through AppMng on every access, so it needs AppMng.Inst to be non-null.
    /// </summary>
    public static InputMng Inst { get { return AppMng.Inst.InputMng; } }
    /// <summary>
    /// Static, so one pressed state is shared by all code; CheckKey ignores keys while it is set.
    /// </summary>
    private static bool m_bButtonPressed;           // 2重タッチ判定
    public InputAndroid Android { get; private set; }

    public InputScroll Scroll { get; private set; }

    static bool m_ButtonEnable;
    /// <summary>
    /// The static defaults mean buttons start enabled and not pressed before any instance exists.
    /// </summary>
    static InputMng()
    {
        m_ButtonEnable = true;
        IsButtonPressed = false;
    }

    /// <summary>
    /// Before AppMng exists it always reports true. While the screen fade has any nonzero alpha it
    /// reports false: for example, alpha 0.5 gives false even if m_ButtonEnable is true. The setter
    /// stores the flag without checking either condition.
    /// </summary>
    public static bool IsButtonEnable
    {
        get
        { 
            if(!IsInitEnd)
            { return true; }

            if (GraphicsMng.Inst.Fade.GetFadeAlpha() != 0)
            { return false; }

            return m_ButtonEnable;
        }
        set { m_ButtonEnable = value; }
    }

    public static bool IsButtonPressed
    {
        get { return m_bButtonPressed; }
        set { m_bButtonPressed = value; }
    }

    /// <summary>
    /// Reuses the Scroll created in Awake when there is one; Scroll.Init then allocates a fresh log
    /// and clears all tracking.
    /// </summary>
    public void Init()
    {
        if (Scroll == null)
        {
            Scroll = new InputScroll();
        }
        Scroll.Init();

        if (Android == null)
        {
            Android = new InputAndroid();
        }
        Android.Init();
    }

    /// <summary>
    /// After Dispose, Update skips scrolling because Scroll is null, and Init builds new objects.
    /// </summary>
    public void Dispose()
    {
        Android.Dispose();
        Android = null;

        Scroll.Dispose();
        Scroll = null;
    }

    public bool IsInput()
    {
        return (Input.touchCount > 0);
    }

    public bool IsDown()
    {
        return IsTouchDown();
    }

    /// <summary>
    /// True when any current touch started this frame.
    /// </summary>
    bool IsTouchDown()
    {
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; ++i)
            {
                if (Input.GetTouch(i).phase == TouchPhase.Began)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public bool IsUp()
    {
        return IsTouchUp();
    }

    /// <summary>
    /// Only the Ended phase counts; a Canceled touch is not reported as a release.
    /// </summary>
    bool IsTouchUp()
    {
        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; ++i)
            {
                if (Input.GetTouch(i).phase == TouchPhase.Ended)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public void SetMultiTouch(bool enable)
    {
        Input.multiTouchEnabled = enable;
    }

    public int GetTouchCnt()
    {
        return Input.touchCount;
    }

    static bool IsInitEnd
    {
        get
        {
            return AppMng.Inst != null;
        }
    }

    /// <summary>
    /// Objects recorded by addPushList and checked by checkPressReleaced; only clearPushList
    /// empties it.
    /// </summary>
    private List<GameObject> m_pushList = new List<GameObject>();

    /// <summary>
    /// checkObjectがm_pushListにあるかどうかチェック
    /// </summary>
    /// <param name="checkObject"></param>
    /// <returns>ない場合はtrue</returns>
    public bool checkPressReleaced(GameObject checkObject)
    {
        // The loop leaves i equal to Count when no entry matches, so an empty list also gives
        // true; duplicates added by addPushList are allowed.
        int i = 0;
        for (; i < m_pushList.Count; i++)
        {
            if (m_pushList[i] == checkObject)
            {
                break;
            }
        }
        if (i == m_pushList.Count)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// m_pushList初期化
    /// </summary>
    public void clearPushList()
    {
        m_pushList.Clear();
    }

    /// <summary>
    /// m_pushListにオブジェクトを追加
    /// </summary>
    public void addPushList(GameObject hoveredObject)
    {
        m_pushList.Add(hoveredObject);
    }
    #region ▼InputScrollはInputMngで管理することにします。
    /// <summary>
    /// Awake runs before Init, so Scroll exists and Update can run even if Init is never called.
    /// </summary>
    void Awake()
    {
        Scroll = new InputScroll();
        Scroll.Init();
    }
   
    /// <summary>
    /// One scroll sample per frame feeds the six-frame average.
    /// </summary>
    void Update()
    {
        if (this.Scroll != null)
        {
            this.Scroll.Update();
        }
    }
    #endregion
}

/// <summary>
/// Tracks one finger at a time, turning its movement each frame into a scaled delta (Real) and a
/// moving average of the last LOG_NUM deltas (Value). Init must run before Update, because Update
/// writes into m_Log.
/// </summary>
public class InputScroll
{
    //　ログ
    Vector2[] m_Log;
    /// <summary>
    /// Next slot to write in m_Log; it cycles from 0 to LOG_NUM - 1.
    /// </summary>
    int       m_LogCount;
    private const int LOG_NUM = 6;

    //　倍率（1fあたりの移動量）
    private const float MOBILE_VALUE_SCALE = 0.3f;
    private const float EDITOR_VALUE_SCALE = 30f;

    //　スライド状態
    bool           m_In;
    /// <summary>
    /// True whenever the averaged value is not exactly zero, so it stays true for a few frames
    /// after the finger stops.
    /// </summary>
    public bool In { get { return m_In; } }

    //　リアル値
    Vector2        m_Real = Vector2.zero;
    /// <summary>
    /// Previous position minus current position, times MOBILE_VALUE_SCALE. A finger moving right
    /// from x=100 to x=110 gives Real.x = (100-110) * 0.3 = -3.
    /// </summary>
    public Vector2 Real { get { return m_Real; } }
    
    //　平均値はログから算出する
    Vector2        m_Average = Vector2.zero;                //　算出する平均値
    public Vector2 Value { get { return m_Average; } }

    /// <summary>
    /// fingerId of the tracked touch, or FINGER_ID_INVALID when nothing is tracked.
    /// </summary>
    int            m_FingerId = FINGER_ID_INVALID;
    const int      FINGER_ID_INVALID = -1;


    Vector2        m_CurrPos = Vector2.zero;
    Vector2        m_PrePos  = Vector2.zero;

    public void Init()
    {
        m_Log = new Vector2[LOG_NUM];
        Clear();
    }

    public void Dispose()
    {
        m_Log = null;
    }

    public void Update()
    {
        // UpdateForPSP2 returns false, so the touch path runs every frame.
        if (!UpdateForPSP2())
        {
            UpdateFromTouch();
        }
        
        // Ring-buffer write: with m_LogCount at 5 the sample goes into slot 5, and the index wraps
        // to 0.
        m_Log[m_LogCount] = m_Real;
        m_LogCount ++;
        m_LogCount %= LOG_NUM;

        // Averages all six slots, empty ones included. A single -3 sample among zeros gives -0.5,
        // and after release the value settles to zero as zero samples replace the old ones.
        m_Average = Vector2.zero;
        for( int i = 0 ; i < LOG_NUM ; i ++ )
        {
            m_Average += m_Log[i];
        }
        m_Average *= (1f / (float)LOG_NUM);

        m_In = !(m_Average.magnitude == 0);
    }

    /// <summary>
    /// Works in two modes: with a finger tracked it updates that finger's positions; otherwise it
    /// looks for a touch to start tracking.
    /// </summary>
    void UpdateFromTouch()
    {
        if (m_FingerId != FINGER_ID_INVALID)
        {
            bool isEnd = false;
            if (Input.touchCount > 0)
            {
                bool isFound = false;
                int find_finger_index = 0;
                for (int i = 0; i < Input.touchCount; ++i)
                {
                    var touch = Input.GetTouch(i);

                    // The finger is matched by fingerId because its index in the touch list can
                    // change between frames.
                    if (m_FingerId == touch.fingerId)
                    {
                        isFound = true;
                        find_finger_index = i;
                        break;
                    }
                }

                if (isFound)
                {
                    var touch = Input.GetTouch(find_finger_index);

                    switch (touch.phase)
                    {
                        // セッション終了
                        case TouchPhase.Ended:
                        // The final position of an ending touch still yields a delta on this
                        // frame. Tracking stops on the next frame, when the finger is no longer
                        // found.
                        case TouchPhase.Canceled:
                            isEnd = true;

                            m_PrePos = m_CurrPos;
                            m_CurrPos = touch.position;

                            break;

                        // セッション中
                        default:
                            m_PrePos = m_CurrPos;
                            m_CurrPos = touch.position;
                            break;
                    }
                }
                else
                {
                    m_FingerId = FINGER_ID_INVALID;
                }
            }
            else
            {
                m_FingerId = FINGER_ID_INVALID;
            }

            // The delta is kept on the ending frame through isEnd, and is zeroed as soon as the
            // finger is lost.
            if ((m_FingerId != FINGER_ID_INVALID) || isEnd)
            {
                m_Real = (m_PrePos - m_CurrPos) * MOBILE_VALUE_SCALE;
            }
            else
            {
                m_Real = Vector2.zero;
            }
        }
        else
        {
            // Takes the first touch that is beginning, moving or stationary; ending touches are
            // ignored. Because previous and current positions start equal, the first tracked frame
            // adds a zero delta.
            for (int i = 0; i < Input.touchCount; ++i)
            {
                var touch = Input.GetTouch(i);

                switch (touch.phase)
                {
                    // セッション開始
                    case TouchPhase.Began:
                    case TouchPhase.Moved:
                    case TouchPhase.Stationary:
                        m_CurrPos = touch.position;
                        m_PrePos = touch.position;
                        m_FingerId = touch.fingerId;

                        // Clearing the log drops the old gesture so it does not bleed into the new
                        // average.
                        for (int v3 = 0; v3 < LOG_NUM; ++v3)
                        {
                            m_Log[v3] = Vector2.zero;
                        }

                        break;
                }

                if (m_FingerId != FINGER_ID_INVALID) { break; }
            }

            m_Average = Vector2.zero;
        }
    }

    bool UpdateForPSP2()
    {
        return false;
    }

    bool UpdateFromMouse()
    {
        m_Real.Set(0f, 0f);

        return false;
    }

    /// <summary>
    /// Rebuilds the log and resets tracking, positions and outputs, so the next Update starts as if
    /// no finger had touched.
    /// </summary>
    public void Clear()
    {
        m_FingerId = FINGER_ID_INVALID;

        m_CurrPos = Vector2.zero;
        m_PrePos  = Vector2.zero;

        m_Real = Vector2.zero;
        m_Average = Vector2.zero;

        m_Log = new Vector2[LOG_NUM];
        for (int i = 0; i < LOG_NUM; ++i)
        {
            m_Log[i] = Vector2.zero;
        }
        m_LogCount = 0;

        m_In = false;
    }

    public void Dump()
    {
    }
}
