/*
 * Runs the multiplayer hunt result screen as a step-by-step state machine over
 * EMultiResultViewMode, owning three result panels and an optional friend-request popup. Open
 * instantiates the prefab and runs Init. After that, Update polls the fade, the title animation
 * and a card timer, while nextMode moves the mode forward one step and runs the setup for the new
 * mode, sometimes jumping ahead and calling itself again. Button handlers in the panels, tween
 * callbacks, dialogs and the Android back key all advance the screen through nextMode. The last
 * step asks the server to return to the multi-hunt lobby, retrying on failure, then fades to the
 * prepare scene and destroys the result objects.
 */
using UnityEngine;
using System;

public class SceneMultiHuntResult : MultiCtrlBase
{
    /// <summary>
    /// nextMode moves forward by adding one to the integer value, so these members must stay
    /// consecutive and in display order; inserting a value shifts every transition after it.
    /// </summary>
    public enum EMultiResultViewMode{
        eFadeNow = 1,
        eWaiting = 2,
        eButtleResultViewAnim = 3,
        eButtleResultView = 4,
        eRewardViewFlip = 5,
        eRewardViewAnim = 6,
        eRewardView = 7,
        eFirstMemberAndFriendRequestView = 8,
        eFirstRewardView = 9,
        eFirstRewardViewEnd = 10,
        eEnd = 11,
    }
    
    //------unity参照---------//
    [SerializeField] private UIMHRCommon m_UIMHRCommon;
    [SerializeField] private UIMHRButtleResult m_UIMHRButtleResult;
    [SerializeField] private UIMHRRewardResult m_UIMHRRewardResult;
    [SerializeField] private UIMHRFriendReqAndFirstMember m_UIMHRFriendReqAndFirstMember;
    
    //--------public member---------//
    //view mode
    public EMultiResultViewMode ViewMode{
        get { return m_ViewMode;}
        private set { m_ViewMode = value; }
    }
    //get
    public UIMHRCommon UICommon{get{return m_UIMHRCommon;}}
    
    /// <summary>
    /// Unity names instances with a "(Clone)" suffix, so the name is reset to the prefab name. Init
    /// runs right here, before Unity calls Start, so the panels already know the scene when Start
    /// sets their anchors.
    /// </summary>
    public static SceneMultiHuntResult Open()
    {
        //インスタンス作成
        GameObject obj = Instantiate( MCSceneAssets.Load("MultiHunt/Result/UI_MultiHuntResult") )
            as GameObject;
        
        obj.name = "UI_MultiHuntResult";
        
        //this取得
        SceneMultiHuntResult scene = obj.GetComponent<SceneMultiHuntResult>();
        
        scene.Init();
        
        return scene;
    }
    
    /// <summary>
    /// Unity defers Destroy to the end of the frame, so the first-clear dialog is still disposed in
    /// the same call.
    /// </summary>
    private void _Dispose()
    {
        Destroy( gameObject );
        if( m_Dialog != null )
        {
            m_Dialog.Dispose();
        }
    }
    
    //--------initialize-------//
    private void Init()
    {
        //Init
        base.Init( this.GetType() );
        AndroidHardButton androidKey = this.transform.gameObject.AddComponent<AndroidHardButton>();
        // The back key only acts like closing the popup during the friend-request step, while the
        // popup is active and no system OK dialog clone is open. In every other case the normal
        // quit check runs.
        androidKey.DidBack += () =>
        {
            if(ViewMode == EMultiResultViewMode.eFirstMemberAndFriendRequestView && m_UIMHRFriendReqAndFirstMember.gameObject.GetActive() && GameObject.Find("Dialog_SystemOk(Clone)") == null){
                nextMode();
            }else{
                androidKey.QuitCheck();
            }
        };
        androidKey.Back_LinkObject = GameObject.Find("SceneMultiCommon");
        // Update leaves eFadeNow once the fade has finished.
        ViewMode = EMultiResultViewMode.eFadeNow;
        
        // The friend-request popup is not set up here; checkFirstMemberAndFriendRequestFlow
        // creates it later, only when it is needed.
        m_UIMHRCommon.Init( this );
        m_UIMHRButtleResult.Init( this );
        m_UIMHRRewardResult.Init( this );
        
        SoundMng.Inst.ResumeMuteBGM();
    }
    /// <summary>
    /// Start runs after Init, so every panel's anchor is pointed at m_MainCamera only after the
    /// panels have been given the scene.
    /// </summary>
    private void Start()
    {
        m_UIMHRCommon.SetAnchor   ( m_MainCamera );
        m_UIMHRButtleResult.SetAnchor( m_MainCamera );
        m_UIMHRRewardResult.SetAnchor   ( m_MainCamera );
    }
    
    /// <summary>
    /// Does nothing once the mode is eEnd. Otherwise it adds one to the mode and runs the case for
    /// the new mode. A case that jumps ahead sets the mode one below its target and calls itself.
    /// For example, setting eFirstRewardView and recursing lands on eFirstRewardViewEnd.
    /// </summary>
    public void nextMode(){
        if(ViewMode != EMultiResultViewMode.eEnd){
            
            //リザルト中はカリングが機能しない仕様なので、見えていなくても描画処理が走るため、描画前に倒されているモンスターは先にdestroyしておく
            MHEnemyBase eb = FindObjectOfType(typeof(MHEnemyBase)) as MHEnemyBase;
            if(eb != null){
                GameObject.Destroy(eb);
            }
            
            ViewMode = (EMultiResultViewMode)((int)ViewMode+1);
            switch(ViewMode){
                case EMultiResultViewMode.eWaiting:
                    //待機中ビューへ
                    m_UIMHRCommon.setAllViewButtonEnable(true);
                    break;
                case EMultiResultViewMode.eButtleResultViewAnim:
                    //ここから演出開始
                    m_UIMHRButtleResult.setButtleResultView();
                    break;
                case EMultiResultViewMode.eButtleResultView:
                    //成績表示で表示ボタンを有効化
                    m_UIMHRButtleResult.stopAnimButtleResultAnim();
                    m_UIMHRCommon.setNextButtonEnable(true);
                    break;
                case EMultiResultViewMode.eRewardViewFlip:
                    //クエストに失敗している場合はここを飛ばす
                    if(GameMng.Inst.MultiPlayInfo.PlayData.LeaderPlayerID != GameMng.Inst.PlayerInfo.PlayerID &&
                    !GameMng.Inst.MultiPlayInfo.PlayData.IsClear){
                        m_UIMHRCommon.setAllViewButtonEnable(false);
                        m_UIMHRCommon.setNextButtonEnable(false);
                        ViewMode = EMultiResultViewMode.eFirstRewardView;
                        nextMode();
                        break;
                    }
                    //報酬表示に移行開始
                    m_UIMHRCommon.setNextButtonEnable(false);
                    //part1~2終了で開始する予定
                    m_UIMHRButtleResult.setAnimButtleResultToReward();
                    m_UIMHRRewardResult.setRewardView();
                    break;
                case EMultiResultViewMode.eRewardViewAnim:
                    //報酬表示演出開始
                    m_UIMHRRewardResult.skipMoveRewardViewAnimation();
                    // Update uses this 0.6-second timer to open one reward card each time it
                    // expires.
                    m_Timer.Set(0.6f);
                    break;
                case EMultiResultViewMode.eRewardView:
                    //報酬演出完了
                    //まだ待機中ループは動作中なので、有効化はしない
                    m_UIMHRCommon.setNextButtonEnable(true);
                    // eRewardView is reached either after every card has opened or through the
                    // skip button. setCardOpenSkip stops the timer and finishes any cards still
                    // closed.
                    m_UIMHRCommon.setAllViewButtonEnable(false);
                    setCardOpenSkip();
                    break;
                case EMultiResultViewMode.eFirstMemberAndFriendRequestView:
                    //フレリク画面、初回プレイヤー獲得画面を表示
                    //次の画面ボタングレーアウト
                    
                    m_UIMHRCommon.setNextButtonEnable(false);
                    //大型クエスト、集まれハンターでもフィールドが倒されている場合は飛ばす
                    if(!GameMng.Inst.MultiPlayInfo.PlayData.IsClear){
                        ViewMode = EMultiResultViewMode.eFirstRewardView;
                        nextMode();
                        break;
                    }else if(GameMng.Inst.MultiPlayInfo.ResultInfo.Player.Length == 0){
                        nextMode();
                        break;
                    }else{
                        checkFirstMemberAndFriendRequestFlow();
                    }
                    break;
                case EMultiResultViewMode.eFirstRewardView:
                    //初回プレイヤー獲得可能なら更に画面表示
                    if(GameMng.Inst.MultiPlayInfo.ResultInfo.FirstClear){
                        if(m_UIMHRFriendReqAndFirstMember != null){
                            m_UIMHRFriendReqAndFirstMember.popupClose();
                        }
                        m_Dialog = Dialog_SystemOk.Open(Localization.Localize("MULTIPLAY_RESULT_POPUP_401"), false, true);
                        m_Dialog.DidOk += () =>
                        {
                            m_Dialog.Dispose();
                            nextMode();
                        };
                    }else{
                        nextMode();
                    }
                    break;
                case EMultiResultViewMode.eFirstRewardViewEnd:
                    //リザルト終了
                    UICommon.setNextButtonEnable(false);
                    // Once the server call succeeds, the fade to the prepare scene starts and the
                    // mode moves on to eEnd, so any later nextMode calls do nothing. The fade
                    // callback plays the city BGM, destroys the popup and disposes this scene.
                    endCall(() =>
                    {
                        SetSceneWithFadeOut( EMultiScene.ePrepare ,() =>{
                            SoundMng.Inst.BGM.Play(SoundDefine.BGM.City);
                            if(m_UIMHRFriendReqAndFirstMember != null){
                                Destroy(m_UIMHRFriendReqAndFirstMember.gameObject);//持続してないためフレリクの削除のみ先に行う
                            }
                            _Dispose();
                        });
                        nextMode();
                    });
                    break;
            }
        }
    }
    
    /// <summary>
    /// On failure, ConnectRetryCheck is asked; if the player retries, the whole call repeats with
    /// the same callback. If the retry is declined, didEnd is never called and the screen stays on
    /// eFirstRewardViewEnd.
    /// </summary>
    public void endCall(Action didEnd)
    {
        ZALDENEXNetManager.SharedInstance.DispErrorMessagePosition = Vector3.zero;
        SceneMultiCommon.GoToMultiHunt((isSuccess, res) =>
        {
            if(!isSuccess){
                ZALDENEXApp.SharedInstance.ConnectRetryCheck((isSuccess2) =>
                {
                    if( isSuccess2 )
                    {
                        endCall(didEnd);
                    }
                });
                return;
            }
           if(didEnd != null){didEnd();}
            return;
        }
        );
    }
    
    /// <summary>
    /// The popup opens if friend requests are still allowed (friend list not full and the dialog is
    /// permitted) or if any one-time-match users exist. Otherwise the mode advances to
    /// eFirstRewardView.
    /// </summary>
    private void checkFirstMemberAndFriendRequestFlow()
    {
        //フレリクかプレイヤー獲得対象がいるか
        bool flag = false;
        //今回のパーティーに1人もいなかったら呼ばない
        if(GameMng.Inst.MultiPlayInfo.ResultInfo.Player.Length >= 1){
            if(!GameMng.Inst.MultiPlayInfo.ResultInfo.IsMyFriendMax 
            && GameMng.Inst.MultiPlayInfo.ResultInfo.FriendRequestDialgViewOk)
            {
                flag = true;
            }else if(GameMng.Inst.MultiPlayInfo.ResultInfo.OneTimematchuserCount != 0){
                flag = true;
            }
            //呼ぶクラスをセットまたは飛ばす
           if(flag){
                m_UIMHRFriendReqAndFirstMember = UIMHRFriendReqAndFirstMember.Open(this);
            }else{
                nextMode();
            }
        }else{
            nextMode();
        }
    }
    
    /// <summary>
    /// Called on entering eRewardView; it stops the card timer so Update cannot open another card
    /// afterwards.
    /// </summary>
    public void setCardOpenSkip()
    {
        m_Timer.forceEnd();
        m_UIMHRRewardResult.setCardOpenSkip();
    }
    
    private EMultiResultViewMode m_ViewMode;
    /// <summary>
    /// nextMode sets this timer, and Update ticks, resets and ends it during eRewardViewAnim.
    /// </summary>
    private Timer m_Timer = new Timer(false);//報酬スケジュール用、メンバーで持つ
    private Dialog_SystemOk m_Dialog;
    
    //--------private member----------//
    
    //-----更新処理----
    
    private void Update()
    {
        // Only three modes are polled here. The other modes advance through buttons, tween
        // callbacks or dialogs.
        switch(ViewMode){
            case EMultiResultViewMode.eFadeNow:
                //アニメーション無く特殊効果も無いため、有効になり次第eWaitingに移行する
                if(!GraphicsMng.Inst.Fade.isFade && !GraphicsMng.Inst.Fade.IsClose){
                    nextMode();
                }
                break;
            case EMultiResultViewMode.eWaiting:
                // Waits for the title animation to finish and for the result player data to
                // arrive, then preloads the reward thumbnails.
                if(false == m_UIMHRCommon.isResultAnimation
                && GameMng.Inst.MultiPlayInfo.ResultInfo.Player != null) {
                    //設定用のサムネイル読み込み
                    m_UIMHRRewardResult.setRewardImageLoad();
                    nextMode();
                }
                break;
            case EMultiResultViewMode.eRewardViewAnim:
                // Each time the timer expires, the next card opens and the timer restarts. When no
                // cards remain, the mode advances to eRewardView.
                if( m_Timer.Update() )//部品の待機時間
                {
                    if( m_UIMHRRewardResult.rewardCardOpenScheduleUpdate() )//ドロップ数だけ繰り返す
                    {
                        m_Timer.Reset();
                    }
                    else//報酬演出終了
                    {
                        m_Timer.forceEnd();
                        nextMode();//報酬表示演出終了
                    }
                }
                break;
            case EMultiResultViewMode.eFirstRewardViewEnd:
                break;

        }
    }
}
