/*
 * Runs the tutorial's opening mission event as a step machine polled by UpdateEvent. Init sets the
 * 3D buttons to plain walk mode and goes to the tutorial step. That step opens the event stage and
 * parks in a waiting step. When the stage closes, two system dialogs are shown in turn, the
 * tutorial mission is marked done, and the step moves on to waiting for a 3D button press. A press
 * hides the buttons and the footer and ends the phase.
 */
using UnityEngine;

public class MEventTutorialStart : MEventBase
{
    private enum EStep
    {
        eWait,
        eTutorialEvent,
        eTutorialEvent_Wait,

        eEnd,
    }

    private EStep m_Step;

    public MEventTutorialStart(MissionFloorArea area, MissionFieldMng fieldMng)
        : base( area)
    {
        FieldMng = fieldMng;
    }

    private MissionFieldMng FieldMng { get; set; }

    protected override void Init()
    {
        UIMng.Btn3DMng.SetBtnMode(MissionDefine.EMissionEvent.eNone);
        SetStep(EStep.eTutorialEvent);
    }

    protected override void UpdateEvent()
    {
        switch (m_Step)
        {
        case EStep.eWait:
            Wait();
            break;

        case EStep.eTutorialEvent:
            TutorialEvent();
            break;

        case EStep.eTutorialEvent_Wait:
            break;
            
        case EStep.eEnd:
        // Any step outside the listed ones also ends the phase.
        default:
            SetFaseEnd();
            break;
        }
    }
    
    // 確定待ち.
    private void Wait()
    {
        UIMng.SetEnableFooter(true);

        // PressBtn is eMax while nothing is pressed, so this step repeats on every update until
        // the player taps a 3D button.
        if (UIMng.Btn3DMng.PressBtn == MUI3DBtnMng.EBtnType.eMax)
        {
            return;
        }

        UIMng.Btn3DMng.SetBtnMode(MissionDefine.EMissionEvent.eNone);
        UIMng.Btn3DMng.SetEnable(false);
        UIMng.SetEnableFooter(false);

        SetStep(EStep.eEnd);
    }

    private void TutorialEvent()
    {
        // The close callback is added to EventStage.DidClose, which the stage empties when it runs
        // its handlers, so it fires for this event's close only.
        StartEvent(GameMng.Inst.TutorialMng.GetTutorialEventId(0),
        () =>
        {
            MUITutorial.Open();

            Dialog_SystemOk dialog1 = Dialog_SystemOk.Open("SYSTEMPOP_TUTORIAL_DUNGEON_000", true, true, true);
            dialog1.DidOk += () => {
                dialog1.Dispose();
                Dialog_SystemOk dialog2 = Dialog_SystemOk.Open ("SYSTEMPOP_TUTORIAL_DUNGEON_001B", true, true, true );
                dialog2.DidOk += () => {
                    dialog2.Dispose ();
                    // IncrementTutorial calls back with true straight away, so the success branch
                    // always runs and the step moves to eWait.
                    IncrementTutorial ( (bool success) => {
                        if ( success )
                        {
                            MUITutorial.Close();

                            TutorialMng.Inst.Mission.SetMissionState();
                            TutorialMng.Inst.Mission.Done();

                            SetStep(EStep.eWait);
                        }
                    });
                };
            };
        });

        // Parks the update loop in a step that does nothing, so only the dialog chain in the close
        // callback moves it on to eWait.
        SetStep(EStep.eTutorialEvent_Wait);
    }

    private void SetStep(EStep step)
    {
        m_Step = step;
    }

    //================================================================================
    // 内部関数群

    // イベントの開始
    private void StartEvent( int eventID, System.Action didEnd)
    {
        if (didEnd != null)
        {
            EventStage.Inst.DidClose += didEnd;
        }

        EventStage.Inst.Open(eventID, EventStage.ECloseMode.eAuto, UILabel.Effect.None);
    }

    // チュートリアル進行.
    private void IncrementTutorial(System.Action<bool> didEnd)
    {
        didEnd(true);
    }
}
