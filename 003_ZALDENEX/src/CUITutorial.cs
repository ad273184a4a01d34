/*
 * Shows the campaign tutorial once and reports the outcome through DidEnd. Open adds this
 * component to the campaign panel, and Init reads the saved completion flag into IsEndTutorial. On
 * the first Update, an already-finished tutorial calls DidEnd at once. Otherwise it opens the
 * tutorial event, waits for EventStage to close, saves the flag and then calls DidEnd. Dispose
 * clears the callback and destroys the component.
 */
using System;
using UnityEngine;
using ZALDENEX;

/// <summary>
/// チュートリアルを表示する。
/// </summary>
public class CUITutorial : MonoBehaviour
{
    public System.Action DidEnd;

    /// <summary>
    /// 初期化が完了しているか
    /// </summary>
    private bool m_Init = false;

    private EStep m_Step = EStep.eTutorial;

    private enum EStep
    {
        eWait,
        eTutorial,
        eEnd,
    }

    public static CUITutorial Open()
    {
        // The panel path must exist, or Find returns null and AddComponent throws.
        CUITutorial instance = GameObject.Find("UI_Campaign/Camera/Anchor/Panel").AddComponent<CUITutorial>();
        instance.Init();

        return instance;
    }

    public void Dispose()
    {
        DidEnd = null;

        // Destroys the CUITutorial that FindObjectOfType returns, not necessarily this one; only
        // the component is removed, the panel stays.
        CUITutorial instance = FindObjectOfType(typeof(CUITutorial)) as CUITutorial;
        Destroy(instance);
    }

    /// <summary>
    /// Read from saved data once in Init; it is not updated when WriteSaveData saves the flag.
    /// </summary>
    public bool IsEndTutorial { get; private set; }

    private void Start()
    {
        // A no-op when Open has already run Init, because of the m_Init guard.
        Init();
    }

    private void Update()
    {
        if (m_Init == false)
        {
            return;
        }

        switch (m_Step)
        {
            case EStep.eWait: /* なにもしない */ break;

            case EStep.eTutorial:
                if (IsEndTutorial)
                {
                    // Called without a null check, so DidEnd must be set before the first Update.
                    DidEnd();
                    m_Step = EStep.eWait;
                } else {
                    EventStage.Inst.Open(
                        40960,
                        EventStage.ECloseMode.eAuto,
                        UILabel.Effect.None);
                    m_Step = EStep.eEnd;
                }
                break;

            case EStep.eEnd:
                // Waits each frame until the tutorial event is closed.
                if (EventStage.Inst.IsClose())
                {
                    WriteSaveData();
                    m_Step = EStep.eWait;
                }
                break;
        }
    }

    private void WriteSaveData()
    {// チュートリアル完了
        ZALDENEXApp.SharedInstance.LocalData.Tutorial.SetFlag(ETutorial.eCampaign);
        ZALDENEXApp.SharedInstance.LocalData.WriteToTutorialData();

        DidEnd();
    }

    private void Init()
    {
        if (m_Init)
        {
            return;
        }

        // Saved flag read once; it decides which branch Update takes.
        IsEndTutorial = ZALDENEXApp.SharedInstance.LocalData.Tutorial.GetFlag(ETutorial.eCampaign);
        m_Init = true;
    }
}
