/*
 * Holds the Next and All-View buttons and the result title animations. The buttons are shown or
 * hidden by activating their objects. Their handlers decide, from the scene's current view mode,
 * whether to call nextMode. The scene's Update polls isResultAnimation while in eWaiting.
 */
using UnityEngine;

public class UIMHRCommon : UIMHRBase {
    [SerializeField] private GameObject m_ButtonNext;
    [SerializeField] private GameObject m_ButtonMsgAllView;
    
    [SerializeField] private Animation m_AnimResultLine;
    [SerializeField] private Animation m_AnimLabelResult;
    
    /// <summary>
    /// True while the title label animation plays; the scene stays in eWaiting until it stops.
    /// </summary>
    public bool isResultAnimation
    {
        get { return m_AnimLabelResult.isPlaying; }
    }
    
    // Use this for initialization
    void Start () {
        // Both buttons stay hidden until later modes turn them on.
        setNextButtonEnable(false);
        setAllViewButtonEnable(false);
    }
    
    // Update is called once per frame
    void Update () {
    }
    
    //面倒なので局所処理は行わない
    public void setNextButtonEnable(bool enable)
    {
        m_ButtonNext.SetActive(enable);
    }
    
    public bool getNextButtonEnable()
    {
        return m_ButtonNext.activeSelf;
    }
    
    public void setAllViewButtonEnable(bool enable)
    {
        m_ButtonMsgAllView.SetActive(enable);
    }
    
    /// <summary>
    /// Moves every playing state of both animations to 3.0 seconds, so they reach their later
    /// frames without waiting.
    /// </summary>
    public void skipResultAnimation()
    {
        //ラインアニメはキーの再生位置
        if (m_AnimResultLine.isPlaying)        
            foreach (AnimationState state in m_AnimResultLine) state.time = 3.0f;
        if (m_AnimLabelResult.isPlaying)        
            foreach (AnimationState state in m_AnimLabelResult) state.time = 3.0f;
    }
    
    public void onButtonNext()
    {
        //「次へ」を押すと、次のステップへ移行する
        switch(m_SceneResult.ViewMode){
            case SceneMultiHuntResult.EMultiResultViewMode.eWaiting:
                break;
            case SceneMultiHuntResult.EMultiResultViewMode.eFirstMemberAndFriendRequestView:
                break;
            case SceneMultiHuntResult.EMultiResultViewMode.eFirstRewardView:
            case SceneMultiHuntResult.EMultiResultViewMode.eEnd:
                break;
            default:
                m_SceneResult.nextMode();
                break;
        }
    }
    public void onSkipDirection()
    {
        //待機中は、行程を全て飛ばして報酬表示まで移動する
        //見た目上更新が起動するのは、並べ替えアニメーションと報酬結果
        switch(m_SceneResult.ViewMode){
            case SceneMultiHuntResult.EMultiResultViewMode.eWaiting:
                // The skip works only once player data has arrived; Update then advances when the
                // animation stops.
                if(GameMng.Inst.MultiPlayInfo.ResultInfo.Player != null){
                    //アニメーションスキップ
                    skipResultAnimation();
                }
                break;
            case SceneMultiHuntResult.EMultiResultViewMode.eButtleResultViewAnim:
            // Advances one step. From eRewardViewAnim this reaches eRewardView, whose setup opens
            // the remaining cards at once.
            case SceneMultiHuntResult.EMultiResultViewMode.eButtleResultView:
            case SceneMultiHuntResult.EMultiResultViewMode.eRewardViewAnim:
                //数に関係なく報酬表示をスキップして最終ビューまで行く
                m_SceneResult.nextMode();
                break;
            default:
                //ハンティング中、点滅中、報酬表示演出機は無視する
                break;
        }
    }
}
