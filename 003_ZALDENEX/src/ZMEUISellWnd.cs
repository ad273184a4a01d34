/*
 * Shows a sell confirmation dialog for chosen cards: Open instantiates the prefab, attaches this
 * component and calls Init. Init shows the total sell money, then builds one row per card once the
 * icon atlas has loaded. Buttons stay disabled until the Dialog_DispAction open animation reports
 * DidOpen. Closing goes through that action's Close, whose DidClose callback destroys the object
 * after dropping the callbacks and disposing the atlas. OK runs its callback and disables the
 * buttons without closing, while cancel runs its callback and then closes.
 */
using System;
using UnityEngine;

/// <summary>
/// 合成画面用
/// 売却確認ウィンドウです
/// Open でオープン
/// </summary>
public class ZMEUISellWnd : MCView, IDisposable
{
    private System.Action m_DidOk = null;
    private System.Action m_DidCancel = null;

    private ItemIconAtlas m_Atlas = new ItemIconAtlas();

    /// <summary>
    /// プレハブをInstance化&初期化する
    /// </summary>
    /// <param name="list">選択したカードの情報</param>
    public static ZMEUISellWnd Open(MergeCardInfo[] list, System.Action didOK, System.Action didCancel)
    {
        var wnd = (GameObject.Instantiate(MCSceneAssets.Load("Merge/Sell/UISellConfirm")) as GameObject).AddComponent<ZMEUISellWnd>();
        wnd.Init(list, didOK, didCancel);
        return wnd;
    }

    /// <summary>
    /// クローズ
    /// 破棄しているだけなので特に意味はない
    /// </summary>
    public static void Close()
    {
        // Acts on the first instance found in the scene and does nothing when none exists.
        var wnd = GameObject.FindObjectOfType(typeof(ZMEUISellWnd)) as ZMEUISellWnd;
        if (wnd == null)
        {
            return;
        }

        wnd.Dispose();
    }

    public void Dispose()
    {
        var action = gameObject.GetComponent<Dialog_DispAction>();
        // Depends on the Dialog_DispAction component added in Init; the actual destruction happens
        // in its DidClose callback.
        action.Close();
    }

    /// <summary>
    /// 初期化処理
    /// </summary>
    private void Init(MergeCardInfo[] list, System.Action didOK, System.Action didCancel)
    {
        InitInternalLabel(false);
        InitInternalButton(false);

        InitInternalPSP2Cursor();
        PSP2KeyInput.PushCurrentCursor();

        m_DidOk = didOK;
        m_DidCancel = didCancel;

        // null、空であっても見栄え確認できるのが標準設定
        if (list == null)
        {
            Labels["Label_Sum"].text = string.Format(Labels["Label_Sum"].text, 0);
            list = new MergeCardInfo[0];
        }

        // e.g. two cards worth 100 and 250 give a displayed total of 350.
        int sum = 0;
        foreach (var it in list)
        {
            sum += it.SellRankMoney;
        }

        Labels["Label_Sum"].text = string.Format(Localization.instance.Get("SYSTEMPOP_DEDMAN_BUY_00"), sum);

        // Rows are built only after the atlas finishes initialising, because each row receives
        // that atlas.
        m_Atlas.Init(() =>
        {
            CreateList(list);
        });

        // Disabled so nothing can be pressed during the open animation; DidOpen enables them
        // again.
        foreach (var button in this.Buttons.Values)
        {
            button.SetEnable(false);
        }

        var displayAction = gameObject.AddComponent<Dialog_DispAction>();
        displayAction.Init(transform.FindChild("Anchor/Panel/UI_Sell").gameObject);
        displayAction.DidOpen = () =>
        {
            foreach (var button in this.Buttons.Values)
            {
                button.SetEnable(true);
            }
        };
        displayAction.DidClose = () =>
        {
            Destroy();
        };
        displayAction.Open();
    }

    /// <summary>
    /// Callbacks are cleared first so nothing fires into a destroyed view.
    /// </summary>
    private void Destroy()
    {
        // View死亡時クリア
        m_DidOk = null;
        m_DidCancel = null;

        m_Atlas.Dispose();

        GameObject.Destroy(gameObject);
    }

    private void CreateList(MergeCardInfo[] list)
    {
		UIGrid     grid = GetComponentInChildren<UIGrid>();
        UIDraggablePanel panel = GetComponentInChildren<UIDraggablePanel>();
		GameObject prefab = MCSceneAssets.Load<GameObject>("Merge/Sell/SellCardList");

        GameObject instance = null;
        for(int i = 0; i < list.Length ; i++){
            instance = GameObject.Instantiate<GameObject> (prefab);
            instance.transform.parent = grid.transform;
            instance.transform.localPosition = Vector3.zero;
            instance.transform.localScale = Vector3.one;
            // Index padded to three digits, e.g. 7 becomes item_007.
            instance.gameObject.name = "item_" + i.ToString("000");

            var l = instance.AddComponent<ZMEUISellList>();
            l.Init(list[i], m_Atlas);
        }
        // Repositioned once after all rows exist, then the scroll panel is reset to its start.
        grid.Reposition ();
        panel.ResetPosition ();
    }

    /// <summary>
    /// The window stays open; disabling every child button blocks a second OK or a cancel.
    /// </summary>
    private void onOk()
    {
        if(m_DidOk != null)
        {
            m_DidOk();
        }

        var buttons = transform.GetComponentsInChildren<UIButton>();
        foreach(var btn in buttons){
            btn.isEnabled = false;
        }
    }

    /// <summary>
    /// The cancel callback runs before the dialog starts closing.
    /// </summary>
    private void onCnacel()
    {
        if (m_DidCancel != null)
        {
            m_DidCancel();
        }
        Dispose();
    }
}
