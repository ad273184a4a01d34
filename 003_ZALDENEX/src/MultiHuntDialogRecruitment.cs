/*
 * A recruitment dialog that picks a target, a trend and an optional password, and then hands them
 * to the owner. The isCreateRoom flag chooses which room-info values seed the dialog:
 * RoomTarget/RoomTrend/RoomPassword, or the RecruitmentChange ones. Target and trend are stored
 * 1-based in the room info and read back through 0-based popup indices. Pressing OK accepts only
 * an empty or five-character password and checks the operation time limit. It then calls DidOk
 * with the 1-based indices and the password text, or shows an error and closes. Dispose adds the
 * external close callback to DidClose. The OK and close handlers clear that callback first, so it
 * fires only when Dispose is reached some other way.
 */
using UnityEngine;

/// <summary>
/// ダイアログ Recruitment
/// </summary>
public class MultiHuntDialogRecruitment : IDialog_System
{
    #region Fields

    [SerializeField] Dialog_DispAction m_DialogDispAction;
    [SerializeField] GameObject m_ObjRootScale;
    [SerializeField] UIButtonMessage m_OKButtonMessage;
    [SerializeField] FixedMessageApply m_TargetFixedMessageApply;
    [SerializeField] FixedMessageApply m_TrendFixedMessageApply;
    [SerializeField] UILabel m_LabelPassInput;
    [SerializeField] UIInput m_InputPass;
    [SerializeField] UIPopupList m_TargetPopupList;
    [SerializeField] UIPopupList m_TrendPopupList;
    [SerializeField] UILabel m_UILabelTarget;
    [SerializeField] UILabel m_UILabelTrend;
    [SerializeField] UILabel m_UILabelPassword;

    //Scene
    private SceneMultiHuntPrepare m_scene;
    // パラム
    private System.Action<int, int, string> m_DidOk;
    /// <summary>
    /// External close callback; Dispose appends it to the display action's DidClose.
    /// </summary>
    private System.Action m_didClose;
    /// <summary>
    /// These flags remember whether each popup was open last frame, so Update changes the label
    /// colours only when a popup opens or closes.
    /// </summary>
    private bool m_TargetPopupOpened = false;
    private bool m_TrendPopupOpened = false;

    /// <summary>
    /// Chooses whether Init reads the room's own values or the RecruitmentChange values.
    /// </summary>
    private bool m_createRoom = false;
    #endregion

    /// <summary>
    /// ダイアログ表示
    /// </summary>
    /// <param name="DidOK">Did OK.</param>
    public static MultiHuntDialogRecruitment Open(SceneMultiHuntPrepare scene, System.Action<int, int, string> DidOK, System.Action didClose, bool isCreateRoom)
    {
        View_NowLoading.SharedInstance.ForceVisibleOff();

        var prefab = MCSceneAssets.Load("MultiHunt/Dialog/Dialog_Recruitment") as GameObject;
        var obj = GameObject.Instantiate(prefab) as GameObject;
        var dialog = obj.GetComponent<MultiHuntDialogRecruitment>();
        dialog.Init(scene, DidOK, didClose, isCreateRoom);
        return dialog;
    }

    /// <summary>
    /// Init the specified DidOK.
    /// </summary>
    /// <param name="DidOK">Did OK.</param>
    public void Init(SceneMultiHuntPrepare scene, System.Action<int, int, string> DidOK, System.Action didClose, bool isCreateRoom)
    {
        Init();
        m_scene = scene;
        m_UILabelTarget.SetLavelWithScaling(Localization.Localize("MULTIPLAY_POPUP_000"));
        m_UILabelTrend.SetLavelWithScaling(Localization.Localize("MULTIPLAY_POPUP_001"));
        m_UILabelPassword.SetLavelWithScaling(Localization.Localize("MULTIPLAY_POPUP_002")); 
        m_TargetFixedMessageApply.Init("MULTIPLAY_POPUP_TARGET_LIST_", "000", 1);
        m_TrendFixedMessageApply.Init("MULTIPLAY_POPUP_TREND_LIST_", "000", 1);

        //-----------
        // コールバック
        this.m_DidOk = DidOK;
        this.m_didClose = didClose;

        this.m_createRoom = isCreateRoom;

        m_DialogDispAction.Init(this.m_ObjRootScale);
        if (m_createRoom == true)
        {
            // Stored IDs are 1-based, and 0 maps to the first item: RoomTargetID 3 selects
            // items[2], and 0 selects items[0].
            m_TargetPopupList.selection = m_TargetPopupList.items[GameMng.Inst.MultiPlayInfo.RoomInfo.RoomTargetID == 0 ? 0 : GameMng.Inst.MultiPlayInfo.RoomInfo.RoomTargetID - 1];
            m_TrendPopupList.selection = m_TrendPopupList.items[GameMng.Inst.MultiPlayInfo.RoomInfo.RoomTrendID == 0 ? 0 : GameMng.Inst.MultiPlayInfo.RoomInfo.RoomTrendID - 1];

            // An empty stored password is replaced in the room info itself by the placeholder, so
            // the label never starts blank.
            if (GameMng.Inst.MultiPlayInfo.RoomInfo.RoomPassword == string.Empty)
            {
                GameMng.Inst.MultiPlayInfo.RoomInfo.SetPassword("-----", true);
            }
            m_LabelPassInput.text = GameMng.Inst.MultiPlayInfo.RoomInfo.RoomPassword;
        }
        else
        {
            // Same 1-based mapping as above, applied to the RecruitmentChange values.
            m_TargetPopupList.selection = m_TargetPopupList.items[GameMng.Inst.MultiPlayInfo.RoomInfo.RecruitmentChangeRoomTargetID == 0 ? 0 : GameMng.Inst.MultiPlayInfo.RoomInfo.RecruitmentChangeRoomTargetID - 1];
            m_TrendPopupList.selection = m_TrendPopupList.items[GameMng.Inst.MultiPlayInfo.RoomInfo.RecruitmentChangeRoomTrendID == 0 ? 0 : GameMng.Inst.MultiPlayInfo.RoomInfo.RecruitmentChangeRoomTrendID - 1];

            if (GameMng.Inst.MultiPlayInfo.RoomInfo.RecruitmentChangeRoomPassword == string.Empty)
            {
                GameMng.Inst.MultiPlayInfo.RoomInfo.SetRecruitmentChangePassword("-----", true);
            }
            m_LabelPassInput.text = GameMng.Inst.MultiPlayInfo.RoomInfo.RecruitmentChangeRoomPassword;
        }
        // The input field starts with the same text as the label.
        m_InputPass.text = m_LabelPassInput.text;

        m_DialogDispAction.DidOpen = () =>
        {
            UIButtonExtension.SetEnable(m_OKButtonMessage, true);
        };
        m_DialogDispAction.DidClose = () =>
        {
            Destroy();
        };
        // OK stays disabled until DidOpen runs at the end of the open sequence.
        UIButtonExtension.SetEnable(m_OKButtonMessage, false);
        m_DialogDispAction.Open();

        m_InputPass.didSelect = new UIInput.DidSelect(didSelect);
        // On submit, the entered string also becomes the input's default text.
        m_InputPass.onSubmit = new UIInput.OnSubmit(this.OnSubmit);
    }

    /// <summary>
    /// ダイアログ終了
    /// </summary>
    public override void Dispose()
    {
        if (isClose) return;
        isClose = true;

        if (m_didClose != null)
        {
            // Appended rather than assigned, so it runs after the Destroy handler set in Init.
            m_DialogDispAction.DidClose += m_didClose;
        }
        m_DialogDispAction.Close();
    }

    #region 破棄.
    private void Destroy()
    {
        m_DidOk = null;
        m_didClose = null;
        GameObject.Destroy(this.gameObject);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
    }
    #endregion

    /// <summary>
    /// OKボタン
    /// </summary>
    private void onRecruitment()
    {
        if (isClose) return;
        IsEnableButton = false;

        if (m_DidOk != null)
        {
            // Clears the close callback so the OK path never also fires it.
            m_didClose = null;
            // Only lengths 0 and 5 pass. For "123", the error is shown, the buttons are turned
            // back on and this dialog stays open.
            if (m_LabelPassInput.text.Length != 5 && m_LabelPassInput.text.Length != 0)
            {
                Dialog_SystemOk dialog = Dialog_SystemOk.Open(Localization.Localize("MULTIPLAY_POPUP_MESSAGE_000"), true, true, true);
                dialog.DidOk += () =>
                {
                    dialog.Dispose();
                };
                IsEnableButton = true;
            }
            else
            {
                var passValue = SceneMultiHuntPreareModel.textToValueForPassword(m_LabelPassInput.text);
                // A converter result of -1 becomes an empty password; any other value becomes five
                // zero-padded digits, so 7 becomes "00007".
                var passText = (passValue == -1) ? string.Empty : passValue.ToString("D5");

                // If a time limit exists and is not valid, an error is shown (the message depends
                // on the mode) and this dialog closes without calling DidOk.
                if (GameMng.Inst.MultiPlayInfo.RoomInfo.Operation.TimeLimit != null)
                {
                    if (GameMng.Inst.MultiPlayInfo.RoomInfo.Operation.TimeLimit.isValid == false)
                    {
                        Dialog_SystemOk dialog;
                        if (m_createRoom == true)
                        {
                            dialog = Dialog_SystemOk.Open(Localization.instance["CONNECTION_ERROR_80ae"], true, true, true);
                        }
                        else
                        {
                            dialog = Dialog_SystemOk.Open(Localization.Localize("MULTIPLAY_POPUP_308"), true, true, true);
                        }


                        dialog.DidOk += () =>
                        {
                            // The error dialog's OK asks the scene to reset the operation info and
                            // passes the error dialog's Dispose as the completion callback.
                            m_scene.resetOperationInfomation(dialog.Dispose);
                        };

                        this.Dispose();
                        return;
                    }
                }

                // Idx is 0-based, so adding 1 gives the same 1-based IDs that Init reads; Idx 0 is
                // sent as 1.
                m_DidOk(m_TargetFixedMessageApply.Idx + 1, m_TrendFixedMessageApply.Idx + 1, passText);
                Dispose();
            }
        }
    }

    public void onClose()
    {
        // Closing is refused while a Dialog_SystemOk instance, found by its cloned object name, is
        // still on screen.
        if (isClose || GameObject.Find("Dialog_SystemOk(Clone)") != null) return;
        IsEnableButton = false;
        // Cancelling through this handler never invokes the external close callback.
        m_didClose = null;

        Dispose();
    }

    private void OnSubmit(string inputString)
    {
        this.m_InputPass.defaultText = inputString;
        this.m_InputPass.text = inputString;
    }

    private void didSelect()
    {
        // Clears both the input and the label only while the placeholder is shown.
        if (m_InputPass.text == "-----")
        {
            m_InputPass.text = string.Empty;
            m_LabelPassInput.text = string.Empty;
        }
    }

    private void Update()
    {
        // Restores the placeholder when the keyboard is closed and the field is empty.
        if (!m_InputPass.isOpenKeyboard() && m_InputPass.text == string.Empty)
        {
            m_InputPass.text = "-----";
        }

        if (m_InputPass.text != string.Empty &&
            m_InputPass.text != "-----")
        {
            // A non-null result from the model replaces the typed text.
            var retInputText = SceneMultiHuntPreareModel.CheckPasswordLetter(m_InputPass.text);
            if (retInputText != null) m_InputPass.text = retInputText;
        }

        // While the target popup is open, the trend popup's label is dimmed to 0.25 grey; it
        // returns to white when the popup closes.
        if (m_TargetPopupList.isOpen && !m_TargetPopupOpened)
        {
            const float disableColor = 0.25f;
            m_TargetPopupOpened = true;
            m_TrendPopupList.textLabel.color = new Color(disableColor, disableColor, disableColor);
        }
        if (!m_TargetPopupList.isOpen && m_TargetPopupOpened)
        {
            m_TargetPopupOpened = false;
            m_TrendPopupList.textLabel.color = new Color(1, 1, 1);
        }

        // Likewise, while the trend popup is open, the password input's label is dimmed.
        if (m_TrendPopupList.isOpen && !m_TrendPopupOpened)
        {
            const float disableColor = 0.25f;
            m_TrendPopupOpened = true;
            m_InputPass.label.color = new Color(disableColor, disableColor, disableColor);
        }
        if (!m_TrendPopupList.isOpen && m_TrendPopupOpened)
        {
            m_TrendPopupOpened = false;
            m_InputPass.label.color = new Color(1, 1, 1);
        }
    }
}
