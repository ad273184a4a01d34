/*
 * Shows the quest-complete screen. It loads a prefab, plays every child Animation, and reports the
 * clear to achievements. Update then waits for the animations to stop and, for random-reward
 * quests, shows UIRewardGet before finishing. End calls DidEnd and then destroys the object.
 */
using UnityEngine;
using System;

public class UIQuestComplete : MonoBehaviour, IDisposable
{
    public static UIQuestComplete Open(QuestInfo _questInfo)
    {
        // Open is the only way to get a usable instance, because it calls Init with the quest.
        GameObject obj = Instantiate(MCSceneAssets.Load("Quest/UIQuestComplete")) as GameObject;
        UIQuestComplete ui = obj.AddComponent<UIQuestComplete>();
        ui.Init(_questInfo);
        return ui;
    }

    public System.Action DidEnd;

    public void Dispose()
    {
        DidEnd = null;
        UnityEngine.Object.Destroy(gameObject);
    }


    private int m_Step =0;

    private QuestInfo m_QuestInfo;

    private UIRewardGet m_UIRewardGet;

    void Init(QuestInfo _questInfo)
    {
        m_QuestInfo = _questInfo;

        // If no child has an Animation, IsPlay returns false at once and the screen ends on the
        // first Update.
        m_Anims = this.transform.GetComponentsInChildren<Animation>();
        foreach (var a in m_Anims)
        {
            a.playAutomatically = false;
            a.Play();
        }

        ZALDENEXApp.SharedInstance.LocalData.Achievement.Report_QuestClear_();
    }

    void Start()
    {
        
    }

    void Update()
    {
        switch (m_Step)
        {
            case 0:
                // Step 0 waits until all animations stop. Reward quests move to step 1, and the
                // rest end here.
                if (!IsPlay())
                {
                    if (m_QuestInfo.IsRandomRewardQuest)
                    {
                        m_UIRewardGet = UIRewardGet.Play(m_QuestInfo);
                        m_Step = 1;
                    }
                    else
                    {
                        End();
                    }
                }
                break;
            case 1:
                // A null reward UI is also treated as finished.
                if (m_UIRewardGet == null || m_UIRewardGet.IsEnd)
                {
                    End();
                }
                break;
        }
    }

    Animation[] m_Anims;

    bool IsPlay()
    {
        bool result = false;
        foreach (var a in m_Anims) result |= a.isPlaying;
        return result;
    }
    
    void End()
    {
        if (DidEnd != null) DidEnd();
        Dispose();
        // Destroy runs only at the end of the frame, so step -1, which matches no case, stops
        // Update from calling End again.
        m_Step = -1;
        m_QuestInfo = null;
        m_UIRewardGet = null;
    }
}
