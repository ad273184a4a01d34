/*
 * Bottom menu bar. Open instantiates the prefab and connects a UIFooterModel, which reads player,
 * quest and tutorial state, to a UIFooterView that holds the buttons. Showing and hiding reuse one
 * TweenPosition with its ends swapped, and m_isAnim blocks button handlers until the tween's
 * finish callback onAnimEnd runs. Button presses arrive at the on* methods, which record the press
 * time, collect generations 0 and 1 and fire the matching delegate. The static Try* helpers find a
 * footer in the scene and do nothing when there is none.
 */
using UnityEngine;

public class UIFooter : MCView, System.IDisposable
{
    [SerializeField]
    private UIFooterView _View = null;
    private UIFooterModel _Model = new UIFooterModel();

    public System.Action DidHunt;
    public System.Action DidColosseum;
    public System.Action DidBar;
    public System.Action DidDeadman;
    public System.Action DidCampaign;
    public System.Action DidAccess;
    public System.Action DidMulti;
    public System.Action DidAnimEnd;

    private enum EState
    {
        eNone = 0,
        eHide,
        eAppear,
    }
    /// <summary>
    /// Starts at eNone, so the first Disp or Hide always plays its tween.
    /// </summary>
    private EState m_State = EState.eNone;
    private bool m_isAnim = false;
    /// <summary>
    /// Presses are accepted only while no slide tween is running.
    /// </summary>
    private bool isValid { get { return !m_isAnim; } }

    private Vector3 m_TpFrom = Vector3.zero;
    private Vector3 m_TpTo = Vector3.zero;

    /// <summary>
    /// Points to the most recently initialized footer.
    /// </summary>
    public static UIFooter SharedInstance;

    /// <summary>
    /// Stays at -1 until the first accepted button press.
    /// </summary>
    private float m_pushedTime = -1;

    public static UIFooter Open()
    {
        GameObject go = (GameObject)GameObject.Instantiate(MCSceneAssets.Load("Common/UI/UIFooter"));
        UIFooter footer = go.GetComponent<UIFooter>();
        footer.Init();
        return footer;
    }

    public void Dispose()
    {
        DidHunt = null;
        DidColosseum = null;
        DidBar = null;
        DidDeadman = null;
        DidCampaign = null;
        DidAccess = null;
        DidMulti = null;
        DidAnimEnd = null;

        if (this._Model != null)
        {
            this._Model.Dispose();
            this._Model = null;
        }
        if (this._View != null)
        {
            this._View.Dispose();
            this._View = null;
        }
        GameObject.Destroy(this.gameObject);
    }

    public static void TryUpdateTicket()
    {
        // FindObjectOfType returns one active instance; any other footers are ignored.
        UIFooter footer = GameObject.FindObjectOfType(typeof(UIFooter)) as UIFooter;
        if (footer == null)
        {
            return;
        }
        footer.UpdateTicket();
    }

    public static void TryDisp()
    {
        UIFooter footer = GameObject.FindObjectOfType(typeof(UIFooter)) as UIFooter;
        if (footer == null)
        {
            return;
        }
        footer.Disp();
    }

    public static void TryHide()
    {
        UIFooter footer = GameObject.FindObjectOfType(typeof(UIFooter)) as UIFooter;
        if (footer == null)
        {
            return;
        }
        footer.Hide();
    }

    public static bool TryMoveCheck()
    {
        UIFooter footer = GameObject.FindObjectOfType(typeof(UIFooter)) as UIFooter;
        if (footer == null)
        {
            return false;
        }
        return footer.m_isAnim;
    }

    /// <summary>
    /// UpdateTicket refreshes the badges only while this is true.
    /// </summary>
    public bool isUpdate { get; set; }

    private void Init()
    {
        SharedInstance = this;
        InitInternalButton();
        InitInternalPSP2Cursor();
        _Model.Init();
        _View.Init(_Model);
        // The multiplayer button is disabled while multiplayer is under maintenance.
        _View[UIFooterView.EButton.eMulti].SetButtonEnabled(_Model.IsOpenMultiPlay);
        TweenPosition tp = transform.GetComponentInChildren<TweenPosition>();
        // The prefab's from-to move is the showing direction; SetDisp swaps the two ends to hide.
        m_TpFrom = tp.from;
        m_TpTo = tp.to;

        // When the tween finishes, onAnimEnd is called by name on this object.
        tp.eventReceiver = this.gameObject;
        tp.callWhenFinished = "onAnimEnd";

        isUpdate = true;
        UpdateTicket();
    }

    private void SetDisp(bool bDisp)
    {
        EState state = bDisp ? EState.eAppear : EState.eHide;
        // A repeated request in the same direction is ignored, so calling Disp while already shown
        // does not replay the tween.
        if (this.m_State == state)
        {
            return;
        }
        this.m_State = state;

        TweenPosition tp = transform.GetComponentInChildren<TweenPosition>();
        if (bDisp)
        {
            tp.from = m_TpFrom;
            tp.to = m_TpTo;
        }
        else
        {
            tp.from = m_TpTo;
            tp.to = m_TpFrom;
        }
        tp.enabled = true;
        // Reset restarts the tween from the newly assigned from position.
        tp.Reset();
        tp.Play(true);
        m_isAnim = true;
    }

    public void Disp()
    {
        SetDisp(true);
    }

    public void Hide()
    {
        SetDisp(false);
    }

    public void SetEnableCtrl(bool isCtrl)
    {
        // After everything is enabled, multiplayer is gated again by maintenance; during the
        // tutorial, the tutorial's per-button rules are applied last and override both.
        _View.SetButtonEnabled(UIFooterView.EButton.eAll, isCtrl);
        if (isCtrl)
        {
            _View[UIFooterView.EButton.eMulti].SetButtonEnabled(_Model.IsOpenMultiPlay);
        }

        if (_Model.IsTutorial)
        {
            _View.SetTutorialButtonEnabled();
        }
    }

    public void SetButton(UIFooterView.EButton button, bool isCtrl)
    {
        _View.SetButtonEnabled(button, isCtrl);
    }

    public void UpdateTicket()
    {
        if (this.isUpdate)
        {
            this._View[UIFooterView.EButton.eHunt].SetTicketNum(this._Model.HuntTicket);
            this._View[UIFooterView.EButton.eArena].SetTicketNum(this._Model.ArenaTicket);
            this._View[UIFooterView.EButton.eQuest].SetInfomark(this._Model.IsQuestInfomark());
            this._View[UIFooterView.EButton.eDeadMan].SetInfomark(this._Model.IsDeadManInfomark());
            this._View[UIFooterView.EButton.eMulti].SetInfomark(this._Model.IsMultiInfomark());
            this._View[UIFooterView.EButton.eAccess].SetInfomark(this._Model.IsAccessInfomark());
        }
    }

    #region UnityエンジンのMonoBehavior
    private void Start()
    {
        if (_Model.IsTutorial)
        {
            // During the tutorial, button states are reapplied every 0.3 s, starting after 0.1 s;
            // otherwise the component is disabled.
            this.InvokeRepeating("UpdateTutorial", 0.1f, 0.3f);
        }
        else
        {
            this.enabled = false;
        }
    }

    // チュートリアル中のボタン解除
    private void UpdateTutorial()
    {
        this._View.SetTutorialButtonEnabled();
    }

    #endregion UnityエンジンのMonoBehavior

    public void setPushedTime()
    {
        m_pushedTime = Time.time;
    }

    public float getPushedTime()
    {
        return m_pushedTime;
    }

    #region 各ボタンのsendMessage受けメソッド
    private void onAnimEnd()
    {
        // Cleared before DidAnimEnd runs, so presses are already accepted from inside that
        // callback.
        m_isAnim = false;
        if (DidAnimEnd != null)
        {
            DidAnimEnd();
        }
    }

    private void onHunt()
    {
        if (!isValid)
        {
            return;
        }
        setPushedTime();
        // GC.Collect(1) collects generations 0 and 1 before control passes to the delegate.
        System.GC.Collect(1);

        if (DidHunt != null)
        {
            DidHunt();
        }
    }

    private void onColosseum()
    {
        if (!isValid)
        {
            return;
        }
        setPushedTime();
        System.GC.Collect(1);

        if (DidColosseum != null)
        {
            DidColosseum();
        }
    }

    private void onBar()
    {
        if (!isValid)
        {
            return;
        }
        setPushedTime();
        System.GC.Collect(1);

        if (DidBar != null)
        {
            DidBar();
        }
    }

    private void onDeadman()
    {
        if (!isValid)
        {
            return;
        }
        setPushedTime();
        System.GC.Collect(1);

        if (DidDeadman != null)
        {
            DidDeadman();
        }
    }

    private void onMultiPlay()
    {
        if (!isValid)
        {
            return;
        }
        setPushedTime();
        System.GC.Collect(1);

        if (DidMulti != null)
        {
            DidMulti();
        }
    }

    private void onAccess()
    {
        if (!isValid)
        {
            return;
        }
        setPushedTime();
        System.GC.Collect(1);

        if (DidAccess != null)
        {
            DidAccess();
        }
    }
    #endregion 各ボタンのsendMessage受けメソッド
}
