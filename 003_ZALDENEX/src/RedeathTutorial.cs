/*
 * Runs a one-time tutorial step for the redeath screen. Open attaches the component to a fixed UI
 * object and calls Init, which reads the saved tutorial flag. Update then does nothing, calls
 * DidEnd at once if the flag is already set, or opens an event stage and calls DidEnd once that
 * stage reports closed. Writing the flag is left to the static SaveRedeathTutorialFlag.
 */
using System;
using UnityEngine;
using ZALDENEX;

public class RedeathTutorial : MonoBehaviour {
    public Action DidEnd;
    public bool IsEndTutorial { get; private set; }
    private bool m_Init;


    private EStep m_Step = EStep.eTutorial;

    static public void SaveRedeathTutorialFlag() {
        ZALDENEXApp.SharedInstance.LocalData.Tutorial.SetFlag(ETutorial.eRedeath);
        ZALDENEXApp.SharedInstance.LocalData.WriteToTutorialData();
    }

    public static RedeathTutorial Open() {
        // The component is added to an existing scene object found by path, so that path must
        // exist when Open is called.
        RedeathTutorial dlg = GameObject.Find("UI_ZombieMergeEmpower/Camera/Anchor/ZMEtutorial").AddComponent<RedeathTutorial>();
        dlg.Init();
        return dlg;
    }

    public void Dispose() {
        DidEnd = null;
        // FindObjectOfType returns the first live RedeathTutorial, and Destroy removes only that
        // component, not its GameObject.
        RedeathTutorial dlg = FindObjectOfType(typeof(RedeathTutorial)) as RedeathTutorial;
        Destroy(dlg);
    }

    void Start() {
        Init();
    }

    void Update() {
        // Until Init runs, IsEndTutorial is unread, so Update waits rather than acting on its
        // default false.
        if (!m_Init) return;
        switch (m_Step) {
            case EStep.eWait:
                break;
            case EStep.eTutorial:
                // DidEnd is invoked without a null check, so a handler must be assigned before the
                // first Update after Init.
                if (IsEndTutorial) {
                    m_Step = EStep.eWait;
                    DidEnd();
                    return;
                }
                EventStage.Inst.Open(41216, EventStage.ECloseMode.eAuto, UILabel.Effect.None);
                // After opening, the step moves on at once so the stage is opened only once.
                m_Step = EStep.eEnd;
                break;
            case EStep.eEnd:
                if (EventStage.Inst.IsClose()) {
                    DidEnd();
                    m_Step = EStep.eWait;
                }
                break;
        }
    }

    void Init() {
        // Open and Start both call Init, and this guard keeps the flag from being read twice.
        if (m_Init) return;
        IsEndTutorial = ZALDENEXApp.SharedInstance.LocalData.Tutorial.GetFlag(ETutorial.eRedeath);
        m_Init = true;
    }

    private enum EStep {
        eWait,
        eTutorial,
        eEnd,
    }
}
