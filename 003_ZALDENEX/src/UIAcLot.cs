/*
 * Runs the cheer lottery screen. Open builds it from a prefab and shows the cheer points. onLot
 * checks that the player has at least 10 points and asks for confirmation. On yes it sends a point
 * consume request, refreshes the point label, and then plays the draw animation. PlayLotAnim
 * suspends this screen and disables device control while the animation window is open, and
 * restores both when it ends. The return button reopens the friend screen.
 */
using UnityEngine;
using ZALDENEX.Net;

/// ------------------------------------------------
/// <summary>
/// オウエン宝箱
/// </summary>
/// ------------------------------------------------
public class UIAcLot : IUIAcDeviceContents
{
    /// <summary>
    /// Holds the lot items. GetLotItem on it maps a draw result to an index and a list row.
    /// </summary>
    private UIAcLotRoot m_Root;

    //--------------------------------
    /// <summary>
    /// 開く
    /// </summary>
    /// <returns></returns>
    //--------------------------------
    public static UIAcLot Open()
    {
        // Instantiates the lot prefab and attaches this component, which is initialised before it
        // is returned.
        GameObject currentGameObject = Object.Instantiate(
            MCSceneAssets.Load(AccessDefine.PrefabRoot+"Friend/UILot")
            ) as GameObject;

        UIAcLot window = currentGameObject.AddComponent<UIAcLot>();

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
        InitInternalLabel();
        InitInternalButton();

        m_Root = transform.GetComponentInChildren<UIAcLotRoot>();

        m_Root.Init();

        SetCheerPoint();

        SetInfoText("RECENT_FIX_MESSAGE_034", true);

        System.GC.Collect();
    }

    /// --------------------------------------------------
    /// <summary>
    ///  スタート
    /// </summary>
    /// --------------------------------------------------
    void Start()
    {
        InitPSP2Cursor();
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
    /// 応援ポイントを設定する
    /// </summary>
    /// --------------------------------------------------
    void SetCheerPoint()
    {
        Labels["Label_CheerPoint"].text = string.Format(
            "{0}/{1}",
            GameMng.Inst.PlayerInfo.Value.CheerPoint,
            20
            );
    }

    /// --------------------------------------------------
    /// <summary>
    /// 抽選のアニメを再生する
    /// </summary>
    /// --------------------------------------------------
    void PlayLotAnim()
    {
        // Only the first entry of the lot result is animated.
        RocPresentEntry entry = GameMng.Inst.PlayerInfo.Present.LotResult.EntryList[0];

        Tm_cheer_gacha_list listInfo = null;

        int currentIndex = -1;

        m_Root.GetLotItem(entry, out currentIndex, out listInfo);

        // If the result matches no item, GetLotItem leaves the index at -1, and the method returns
        // before control is taken away or the screen is suspended.
        if (currentIndex == -1)
        {
            return;
        }

        UIAcDevice device = (UIAcDevice)FindObjectOfType(typeof(UIAcDevice));

        // Device control stays off from here until DidEnd runs.
        device.isCtrl = false;

        Suspend<UIAcLot>();

        UIAcLotDirection lotDir = UIAcLotDirection.Open(
            currentIndex,
            listInfo.type,
            listInfo.template_id,
            listInfo.value
            );

        lotDir.DidEnd += () =>
            {
                // The animation window is disposed before control, the screen and its layout are
                // restored.
                lotDir.Dispose();

                device.isCtrl = true;

                Standby<UIAcLot>();

                IUIAcDeviceContents.ChangeLayout();

                InitPSP2Cursor();
            };
    }

    /// --------------------------------------------------
    /// <summary>
    /// 抽選ボタン
    /// </summary>
    /// --------------------------------------------------
    void onLot()
    {
        System.GC.Collect(1);

        // With fewer than 10 points, a notice is shown and no request is sent.
        if (GameMng.Inst.PlayerInfo.Value.CheerPoint < 10)
        {
            Dialog_SystemYesNo cheer = Dialog_SystemYesNo.Open("SYSTEMPOP_LOTTERY_01", true, true, false);

            cheer.switchButton(Dialog_SystemYesNo.ButtonType.Cheer);

            cheer.DidNo += () =>
                {
                    cheer.Dispose();
                    // Choosing no closes the dialog and calls Btn_Return by name after 0.2
                    // seconds, which reopens the friend screen.
                    Invoke("Btn_Return", 0.2f);
                };

            cheer.DidYes += () =>
                {
                    cheer.Dispose();
                };

            return;
        }

        Dialog_SystemYesNo wnd =
            Dialog_SystemYesNo.Open("SYSTEMPOP_LOTTERY_00", true, true, false);

        // The confirmation text is formatted with the same 10 used in the threshold above.
        wnd.Format(10);

        wnd.DidNo += () =>
            {
                wnd.Dispose();
            };

        wnd.DidYes += () =>
            {
                wnd.Dispose();

                GameMng.Inst.FriendMng.RequestFriendConsumePoint((success) =>
                    {
                        // The point label is refreshed before the success check, so it changes
                        // even when the request fails.
                        SetCheerPoint();

                        if (!success)
                        {
                            return;
                        }

                        PlayLotAnim();
                    });
            };
    }

    /// --------------------------------------------------
    /// <summary>
    /// 戻る
    /// </summary>
    /// --------------------------------------------------
    protected override void Btn_Return()
    {
        // Returning reopens the friend screen instead of running the base handler.
        UIAcFriend.Open();

        IUIAcDeviceContents.ChangeLayout();
    }
}
