/*
 * Lets the R shoulder button move the PSP2 cursor from the card scroll or empower list into the
 * status window's ability buttons behind a black panel, and hands it back when the panel is
 * dismissed. Init or the empower initializers hook DidPushTopCursorAnyKey onto cursors.
 * DidOpenUIStatus_L, called directly or through InitForEmpower, must run first so that m_uiStatus
 * is set; until then the handler ignores keys. DispBlackPanel saves the focused cursor in
 * m_prevCursor, and ReturnCardProc later restores it and clears the field.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// AJ用PSP2カードスクロールパーツのステータスウィンドウ近辺処理クラス
/// </summary>
public class AJUICardScrollStatusPSP2 : MonoBehaviour
{
    AJUICardScroll m_cardScrol;             //AJカードスクロールパーツ
    MUIStatus m_uiStatus;

    /// <summary>
    /// Holds the cursor that had focus before the panel opened. Null means no return is pending,
    /// and DidTapAbilityBlackPanel ignores taps in that state.
    /// </summary>
    PSP2CursorBase m_prevCursor;

    /// <summary>
    /// AJカードスクロールポインタの初期化
    /// </summary>
    /// <param name="cardScrol"></param>
    public void Init(AJUICardScroll cardScrol)
    {
        m_cardScrol = cardScrol;

        //ソートボタンに触れた瞬間にステータスブラックパネルは表示させない
        //スクロール停止時のイベント受け取りのため、スクロールカーソルにOnInputAnyEventを設定する
        m_cardScrol.SortAttributeButton.OnInputAnyEvent += DidPushTopCursorAnyKey;
        m_cardScrol.SortRareButton.OnInputAnyEvent += DidPushTopCursorAnyKey;
        m_cardScrol.CursorCard.OnInputAnyEvent += DidPushTopCursorAnyKey;
    }

    ///<summary>
    ///ステータスウィンドウを開いた直後の処理
    ///</summary>
    public void DidOpenUIStatus_L(MUIStatus ui)
    {
        m_uiStatus = ui;
        foreach (var btn in m_uiStatus.DispAbilityButtons)
        {
            btn.Cursor.OnInputAnyEvent += DidPushAbilityCursorAnyKey;
        }

        m_uiStatus.DidTapBlackPanelEvent += DidTapAbilityBlackPanel;
        m_uiStatus.DidTapAbilityEvent += DidTapAbilityButton;
    }

    ///<summary>
    ///スクロールカーソルキー入力時処理
    ///</summary>
    bool DidPushTopCursorAnyKey(PSP2CursorBase cursor, PSP2KeyInput.ButtonName button)
    {
        // m_cardScrol is null on the empower path, where Init is not called, so only the
        // status-window conditions decide there. Otherwise any key is ignored while the scroll is
        // still moving.
        if ((m_cardScrol != null && !m_cardScrol.IsIdlingScroll) ||
            m_uiStatus == null || !m_uiStatus.IsUseAbilityInfoButtons)
        {
            return false;
        }

        switch (button)
        {
            //R：ステータス表示
            case PSP2KeyInput.ButtonName.RightShoulder:
                // Returns true only for R, after the panel is opened; every other button returns
                // false.
                DispBlackPanel(m_uiStatus, cursor);
                return true;

            default:
                return false;
        }
    }

    ///<summary>
    ///ブラックパネル表示
    ///</summary>
    void DispBlackPanel(MUIStatus ui, PSP2CursorBase currentCursor)
    {
        m_prevCursor = currentCursor;
        PSP2KeyInput.GetInfoBarBackBtnKeyMsg().enabled = false;
        // Assumes at least one ability button exists, because index 0 receives the cursor.
        PSP2KeyInput.SetCurrentCursor(ui.DispAbilityButtons[0].Cursor);
        ui.SetDispBlackPanel(true);
    }

    ///<summary>
    ///アビリティカーソルキー入力時処理
    ///<returns>常にfalse（そのまま移動処理をする）</returns>
    ///</summary>
    bool DidPushAbilityCursorAnyKey(PSP2CursorBase cursor, PSP2KeyInput.ButtonName button)
    {
        //アビリティを触った状態で×（CANCEL）を押した場合はブラックパネルを消す
        if (button == PSP2KeyInput.ButtonName.Cross)
        {
            DidTapAbilityBlackPanel();
            // Cross closes the panel, but the method still returns false so the cursor's usual key
            // handling goes ahead.
            return false;
        }
        return false;
    }

    ///<summary>
    ///アビリティ押下イベント
    ///</summary>
    public void DidTapAbilityButton(MUIStatus ui, AbilityInfoBtn btn)
    {
        // Opening only when the panel is inactive keeps m_prevCursor from being overwritten by an
        // ability cursor.
        if (!ui.BlackPanelRoot.activeSelf)
        {
            DispBlackPanel(ui, PSP2KeyInput.CurrentCursor);
        }
    }

    ///<summary>
    ///ブラックパネルTAP
    ///</summary>
    public void DidTapAbilityBlackPanel(MUIStatus ui = null)
    {
        // After the tutorial has ended, a tap while input is locked is ignored, including a tap
        // during a running ReturnCardProc. During the tutorial the lock is not checked.
        if (m_prevCursor == null || (TutorialMng.Inst.IsEnd && MCUIManager.SharedInstance.LockInput))
        {
            return;
        }
        MCUIManager.SharedInstance.LockInput = true;
        // The coroutine runs on m_uiStatus, not on the ui argument, so DidOpenUIStatus_L must have
        // set it.
        m_uiStatus.StartCoroutine(ReturnCardProc());
    }

    IEnumerator ReturnCardProc()
    {
        //キーが離されるまで待ってから元のカーソルに戻す
        while(PSP2KeyInput.KeyButtonPush != PSP2KeyInput.ButtonName.None)
        {
            // Polls once per frame until no button is reported pushed.
            yield return null;
        }
        PSP2KeyInput.SetCurrentCursor(m_prevCursor);
        m_prevCursor = null;

        // One extra frame passes between restoring the cursor and hiding the panel and unlocking
        // input.
        yield return null;

        PSP2KeyInput.GetInfoBarBackBtnKeyMsg().enabled = true;
        m_uiStatus.SetDispBlackPanel(false);
        MCUIManager.SharedInstance.LockInput = false;
    }

    ///<summary>
    ///エンパワー用初期化
    ///</summary>
    public void InitForEmpower()
    {
        // FindObjectOfType takes one MUIStatus from the scene. If there is none, DidOpenUIStatus_L
        // dereferences null.
        m_uiStatus = FindObjectOfType<MUIStatus>();
        DidOpenUIStatus_L(m_uiStatus);
    }

    /// <summary>
    /// エンパワー用リストのカーソルを初期化
    /// </summary>
    /// <param name="cursor"></param>
    public void InitEmpowerListCursor(PSP2CursorBase cursor)
    {
        cursor.OnInputForceAnyEvent += DidPushTopCursorAnyKey;
    }

    /// <summary>
    /// エンパワー用空カードのカーソルを初期化
    /// </summary>
    /// <param name="emptyCursor"></param>
    public void InitForEmpowerEmpty(PSP2CursorBase emptyCursor)
    {
        emptyCursor.OnInputAnyEvent += DidPushTopCursorAnyKey;
    }
}
