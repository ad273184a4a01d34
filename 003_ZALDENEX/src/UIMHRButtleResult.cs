/*
 * Shows the battle statistics panel. Start hides the badges and disables the tweens, and
 * setButtleResultView fills the labels from the play data and starts them.
 * stopAnimButtleResultAnim snaps them to their final state, and setAnimButtleResultToReward slides
 * the panel away. The scene calls these methods from nextMode, and the two public callbacks hand
 * control back to nextMode.
 */
using UnityEngine;

public class UIMHRButtleResult : UIMHRBase {
    
    [SerializeField] private UILabel m_LableMissionName;
    [SerializeField] private GameObject m_ObjButtleResult;
    [SerializeField] private UILabel m_LabelClearTime;
    [SerializeField] private UILabel m_LabelShootCount;
    [SerializeField] private UILabel m_LabelHitRate;
    [SerializeField] private UILabel m_LabelHeadShot;
    [SerializeField] private UILabel m_LabelHeadShotHit;
    [SerializeField] private UILabel m_LabelHeadShotHits;
    
    [SerializeField] private TweenAlpha m_TwnAlphaMissionName;
    
    [SerializeField] private TweenPosition m_TwnPosClearTime;
    [SerializeField] private TweenPosition m_TwnPosShootCount;
    [SerializeField] private TweenPosition m_TwnPosHitRate;
    [SerializeField] private TweenPosition m_TwnPosHeadShot;
    
    [SerializeField] private TweenAlpha m_TwnAlphaNewRecord;
    [SerializeField] private TweenScale m_TwnScaleNewRecord;
    
    [SerializeField] private TweenAlpha m_TwnAlphaFailed;
    
    [SerializeField] private UISprite m_SpriteNewRecord;
    [SerializeField] private UISprite m_SpriteFailed;
    
    
    /// <summary>
    /// The tweens stay disabled until setButtleResultView enables them, and both badges stay hidden
    /// unless that method shows the new-record or failed one.
    /// </summary>
    private void Start()
    {
        m_TwnPosClearTime.enabled = false;
        m_TwnPosShootCount.enabled = false;
        m_TwnPosHitRate.enabled = false;
        m_TwnPosHeadShot.enabled = false;
        
        m_SpriteNewRecord.alpha = 0;
        m_SpriteNewRecord.enabled = false;
        m_TwnAlphaNewRecord.enabled = false;
        m_TwnScaleNewRecord.enabled = false;
        
        m_SpriteFailed.alpha = 0;
        m_SpriteFailed.enabled = false;
        m_TwnAlphaFailed.enabled = false;
    }
    
    
    public void setButtleResultView()
    {
        // The "x8" format gives eight lowercase hex digits; for example, OperationID 26 produces
        // the key MULTIPLAY_OPERATION_NAME_0000001a.
        m_LableMissionName.text = Localization.Localize("MULTIPLAY_OPERATION_NAME_" + GameMng.Inst.MultiPlayInfo.RoomInfo.OperationID.ToString("x8"));
        
        //戦闘結果の情報も集計データは直接renderer用のデータに変換済み
        if(GameMng.Inst.MultiPlayInfo.PlayData.IsClear){
            //報酬表示をグレーアウトしたい自分の最終クリア時間を表示
            m_LabelClearTime.text = string.Format( "{0:0.000}" ,(float)GameMng.Inst.MultiPlayInfo.PlayData.ClearTimeDecimal/1000 );
            //新記録かここでチェック
            if(GameMng.Inst.MultiPlayInfo.ResultInfo.IsClearTimeNewRecord){
                m_SpriteNewRecord.enabled = true;
                m_TwnAlphaNewRecord.enabled = true;
                m_TwnScaleNewRecord.enabled = true;
                //新記録の場合、演出遅くして良い
                m_TwnPosShootCount.delay += 0.6f;
                m_TwnPosHitRate.delay += 0.6f;
                m_TwnPosHeadShot.delay += 0.6f;
            }
        }else{
            //失敗
            m_LabelClearTime.text = "---.---";
            m_SpriteFailed.enabled = true;
            m_TwnAlphaFailed.enabled = true;
            
            m_TwnPosShootCount.delay += 0.1f;
            m_TwnPosHitRate.delay += 0.1f;
            m_TwnPosHeadShot.delay += 0.1f;
        }
        
        m_LabelShootCount.text = GameMng.Inst.MultiPlayInfo.PlayData.ShootCount.ToString();
        //命中率クレームがあったので修正
        if(GameMng.Inst.MultiPlayInfo.PlayData.ShootCount == 0){
            m_LabelHitRate.text = "0.00";
        }else{
            m_LabelHitRate.text = string.Format( "{0:0.00}" ,GameMng.Inst.MultiPlayInfo.PlayData.HitRate );
        }
        
        
        m_LabelHeadShot.text = GameMng.Inst.MultiPlayInfo.PlayData.HeadShotCount.ToString();
        // A count of 0 or 1 uses the singular label and 2 or more uses the plural one.
        if(GameMng.Inst.MultiPlayInfo.PlayData.HeadShotCount <= 1){
            m_LabelHeadShotHit.enabled = true;
            m_LabelHeadShotHits.enabled = false;
        }else{
            m_LabelHeadShotHit.enabled = false;
            m_LabelHeadShotHits.enabled = true;
        }
        
        //アニメーションを開始する
        m_TwnPosClearTime.enabled = true;
        m_TwnPosShootCount.enabled = true;
        m_TwnPosHitRate.enabled = true;
        m_TwnPosHeadShot.enabled = true;
        
        m_TwnAlphaMissionName.enabled = true;
    }
    
    public void setAnimButtleResultToReward()
    {
        // Adds a new TweenPosition that slides the panel from x 0 to x -1200 over 0.5 seconds.
        // When it finishes, NGUI sends "onRewardScrollEnd" to this object, moving the scene from
        // eRewardViewFlip to eRewardViewAnim.
        TweenPosition tw = m_ObjButtleResult.AddComponent<TweenPosition>();
        tw.to = new Vector3(-1200,0,-0.1f);
        tw.from = new Vector3(0,0,-0.1f);
        tw.duration = 0.5f;
        tw.eventReceiver = transform.gameObject;
        tw.callWhenFinished = "onRewardScrollEnd";
        
        
        //新記録テキストは移動のアニメーションと逆再生
        if(m_SpriteNewRecord.enabled){
            TweenScale scale = m_SpriteNewRecord.GetComponent<TweenScale>();
            TweenScale.Begin(scale.gameObject, 0, scale.to);
            TweenAlpha alpha = m_SpriteNewRecord.GetComponent<TweenAlpha>();
            TweenAlpha.Begin(alpha.gameObject, 0, alpha.to);
        }
    }
    
    
    public void stopAnimButtleResultAnim()
    {
        // A zero duration on the clear-time tween makes this return early; onTweenEnd uses the
        // same check.
        if(m_TwnPosClearTime.duration == 0){
            return;
        }
        // Each position tween is restarted with a duration of 0 toward its target, which puts the
        // labels straight into their final places.
        TweenPosition[] tweens = new TweenPosition[]{m_TwnPosClearTime,m_TwnPosShootCount
        ,m_TwnPosHitRate,m_TwnPosHeadShot};
        for(int i=0;i<tweens.Length;i++){
            TweenPosition.Begin(tweens[i].gameObject, 0, tweens[i].to);
        }
        //オプション要素は状況によって無いため個別対応
        if(m_TwnAlphaNewRecord.enabled){
            TweenAlpha.Begin(m_TwnAlphaNewRecord.gameObject, 0, 1);
            TweenScale.Begin(m_TwnScaleNewRecord.gameObject, 0, new Vector3(183, 35, 1));
        }
        if(m_TwnAlphaFailed.enabled){
            TweenAlpha.Begin(m_TwnAlphaFailed.gameObject, 0, 1);
        }
        TweenAlpha.Begin(m_TwnAlphaMissionName.gameObject, 0, m_TwnAlphaMissionName.to);
    }
    
    /// <summary>
    /// Advances the scene only while the clear-time tween still has a nonzero duration.
    /// </summary>
    public void onTweenEnd()
    {
        if(m_TwnPosClearTime.duration != 0){
            m_SceneResult.nextMode();
        }
    }
    
    /// <summary>
    /// The slide toward the reward view has finished, so the scene moves to the card animation.
    /// </summary>
    public void onRewardScrollEnd()
    {
        m_SceneResult.nextMode();
    }
}
