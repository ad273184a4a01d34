/*
 * Bridges the quest scene and the quest detail popup. Init caches the current SceneQuest once.
 * Valid opens the popup for a quest and subscribes to its close, start and reward events, and
 * Invalid closes it. Closing the popup refreshes the scene's list and scale, while start and
 * reward requests are forwarded to the scene's ReceiveQuest and ReceiveReward. Init must run
 * before Valid, because the handlers use the cached scene.
 */
using System;
using UnityEngine;

public class QUIDetail : MonoBehaviour {
    private bool m_Init;

    private SceneQuest m_Scene;

    private QuestInfo m_QuestInfo;

    public QUIDetail() {
    }

    public QuestInfo QstInfo {
        get {
            return this.m_QuestInfo;
        }
    }

    public void Init(QUIMng uim) {
        // Repeated calls are ignored, so the scene is looked up only once.
        if(this.m_Init) {
            return;
        }
        this.m_Scene = GameMng.Inst.ThisScene<SceneQuest>();
        this.m_Init = true;
    }

    public void Invalid() {
        UIQuestDetail.closeFadeOutViaStatic();
    }

    public void Valid(QuestInfo questInfo) {
        this.m_QuestInfo = questInfo;
        UIQuestDetail questDetail = UIQuestDetail.Open(this.m_Scene, questInfo);
        // The popup's remake flag is passed straight to QuestList, which is called without the
        // display reset.
        questDetail.DidCloseDetailScaleAnim += new Action<bool>((bool remake) => {
            this.m_Scene.QuestList(this.m_QuestInfo.isLimitedQuest, false, remake);
            this.m_Scene.ResetScale(this.m_QuestInfo.isLimitedQuest);
        });
        questDetail.DidStart += new Action<QuestInfo, Action<bool>>(this.DidStartFunc);
        questDetail.DidReward += new Action<QuestInfo, Action<bool>>(this.DidRewardFunc);
    }

    private void DidStartFunc(QuestInfo info, Action<bool> didEnd = null) {
        this.m_QuestInfo = info;
        if(!TutorialMng.Inst.IsEnd) {
            this.m_Scene.InvalidDispIconOrder();
        }
        this.m_Scene.ReceiveQuest(this.m_QuestInfo, didEnd);
    }

    private void DidRewardFunc(QuestInfo info, Action<bool> didEnd = null) {
        this.m_QuestInfo = info;
        if(!TutorialMng.Inst.IsEnd) {
            this.m_Scene.InvalidDispIconOrder();
        }
        this.m_Scene.ReceiveReward(this.m_QuestInfo, didEnd);
    }
}
