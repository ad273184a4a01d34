/*
 * Runs the tutorial room door event: the player picks a door or walk with the 3D buttons. A door
 * choice turns the camera and fades out; for event or clear-event rooms it then opens the room's
 * event stage before fading back and ending the phase. While the dungeon-clear tutorial is not
 * done, Init first queues the next tutorial event, an OK dialog and a tutorial increment request,
 * and only then returns to waiting for a button. m_Step, set through SetStep, is the state
 * UpdateEvent dispatches on each frame.
 */
using UnityEngine;

/*************************************************************************//*！
        @brief    チュートリアル玉座の間
*//**************************************************************************/
public class MEventTutorialDoor : MEventBase
{
	private enum EStep
	{
		eWait,          //!< 待機
		eWaitRot,       //!< 回転演出
		eTutorialEvent,
		eTutorialEvent_Wait,
		eCheckEvent,    //!< 各種イベント
		eRoom_Event,    //!< 部屋毎にイベント実行
		eRoom_Event_Close,
		eEnd,           //!< 終了
	}
	EStep m_Step;

    /*************************************************************************//*！
        @brief    コンストラクタ
    *//**************************************************************************/
	public MEventTutorialDoor(MissionFloorArea area, MissionFieldMng fieldMng)
        : base(area)
	{
		FieldMng = fieldMng;
	}
    private MissionFieldMng FieldMng { get; set; }

    /*************************************************************************//*！
        @brief    初期化
    *//**************************************************************************/
	protected override void Init()
	{
		// A finished room only clears the 3D buttons and returns without changing the step.
		if (Floor.IsRoomDone)
		{
			UIMng.Btn3DMng.SetBtnMode(MissionDefine.EMissionEvent.eNone, MUI3DBtnMng.EDir.eNone);
			return;
		}

		// The three left room directions put the door icon on the left; any other direction uses
		// the right.
		bool isLeft = false;
		switch (Floor.Room_Dir)
		{
			case MissionFloorArea.ERoomDir.eLeft:
			case MissionFloorArea.ERoomDir.eLeftMark1:
			case MissionFloorArea.ERoomDir.eLeftMark2:
				isLeft = true;
				break;
		}

		UIMng.Btn3DMng.SetBtnMode(MissionDefine.EMissionEvent.eTutorial, (isLeft) ? MUI3DBtnMng.EDir.eIconLeft : MUI3DBtnMng.EDir.eIconRight);


		// If the dungeon-clear tutorial is not done, the tutorial sequence runs first; otherwise
		// m_Step keeps its value, which on first use is eWait, the enum's default.
		if (!GameMng.Inst.TutorialMng.IsDone(TutorialDefine.ETutorialRivision.eDungeonClear))
		{
			SetStep(EStep.eTutorialEvent);
		}
	}

    /*************************************************************************//*！
        @brief    更新
    *//**************************************************************************/
	protected override void UpdateEvent()
	{
		switch (m_Step)
		{
			case EStep.eWait:                   Wait(); break; // ボタンによって分岐
            
			case EStep.eWaitRot:                  // 回転演出
				// EventMng.isError is checked each frame in eWaitRot; an error clears and resets
				// the buttons and returns to eWait.
				if (EventMng.isError)
				{
					UIMng.Btn3DMng.SetBtnMode(MissionDefine.EMissionEvent.eNone, MUI3DBtnMng.EDir.eNone);
					UIMng.Btn3DMng.ResetSelect();
					SetStep(EStep.eWait);
				}
				else
				{
					WaitRotationAnim();
				}
				break;
			case EStep.eTutorialEvent:          TutorialEvent(); break;
			case EStep.eTutorialEvent_Wait:		break;

			case EStep.eCheckEvent:             CheckEvent(); break;        // どこの部屋に行ったのかを調べる
			case EStep.eRoom_Event:             RoomEvent(); break;         // ランダムイベント等の実行
			case EStep.eRoom_Event_Close:       RoomEventClose(); break;    // ランダムイベントの終了
			case EStep.eEnd: default:           SetFaseEnd(); break;        // スタート地点へ
		}
	}

	public override void MissionSuccess(SceneMission scene)
	{
		// A clear-event room that is not a shop opening and that EventMng.IsClearRoomEvent accepts
		// sends RewardLastEventSuccess; every other case sends RewardRoomEventEnd.
		switch (Floor.Room_Type)
		{
			case MissionFloorArea.ERoomType.eClearEvent:
				{
					if (Floor.Room_ClearEvent_Type == MissionFloorArea.ERoomClearEventType.eShopOpen)
						break;
					if (EventMng.IsClearRoomEvent(Floor))
					{
						scene.SendMessage("RewardLastEventSuccess");
						return;
					}
				}
				break;

			case MissionFloorArea.ERoomType.eEvent:
			case MissionFloorArea.ERoomType.eCamp:
			case MissionFloorArea.ERoomType.eShortCut:
				break;
		}

		scene.SendMessage("RewardRoomEventEnd");
	}

	public override void MissionFailed(SceneMission scene)
	{
		scene.SendMessage("RewardRoomThrough");
	}

	/*************************************************************************//*！
        @brief    移動するか戻るか何もしないか
    *//**************************************************************************/
	void Wait()
	{
        UIMng.SetEnableFooter(true);
        // PressBtn equal to eMax means no button has been pressed yet.
        if(UIMng.Btn3DMng.PressBtn == MUI3DBtnMng.EBtnType.eMax)
            return;

		// Any button other than walk counts as success: the room is pushed and the rotation
		// starts.
		isSuccess = (UIMng.Btn3DMng.PressBtn != MUI3DBtnMng.EBtnType.eWalk);

		if (isSuccess)
		{
			EventMng.PushRoom();
			SetStep(EStep.eWaitRot);
			return;
		}

		// Walking needs IsWalkHP. Without it, the header's recovery handler runs, the buttons are
		// disabled and Init runs again to rebuild them. With it, the buttons and footer are
		// disabled and the phase ends.
		if (!IsWalkHP())
		{
			UIHeader.SharedInstance.DidTapRecover();

			UIMng.Btn3DMng.SetEnable(false);
			Init();
		}
		else
		{
			UIMng.Btn3DMng.SetBtnMode(MissionDefine.EMissionEvent.eNone, MUI3DBtnMng.EDir.eNone);
			UIMng.Btn3DMng.SetEnable(false);

            UIMng.SetEnableFooter(false);

			SetStep(EStep.eEnd);
		}
	}

    /*************************************************************************//*！
        @brief    回転演出
    *//**************************************************************************/
	void WaitRotationAnim()
	{
		// Only the left and right door buttons turn the camera; CheckEvent then waits for the 1.0
		// s fade-out started here.
		switch (UIMng.Btn3DMng.PressBtn)
		{
			case MUI3DBtnMng.EBtnType.eDoorL: FieldMng.CameraCtrl.SetAngleL(1.0f); break;
			case MUI3DBtnMng.EBtnType.eDoorR: FieldMng.CameraCtrl.SetAngleR(1.0f); break;
		}
		UIMng.Btn3DMng.SetBtnMode(MissionDefine.EMissionEvent.eNone, MUI3DBtnMng.EDir.eNone);
		UIMng.Btn3DMng.SetEnable(false);
        UIMng.SetEnableFooter(false);
		FadeOut(1.0f);
		SetStep(EStep.eCheckEvent);
	}

	/// <summary>
	/// Runs once, because the step moves to eTutorialEvent_Wait right away. The chain of callbacks
	/// (stage close, OK dialog, tutorial increment) later sets it back to eWait.
	/// </summary>
	void TutorialEvent()
	{
		StartEvent(() =>
		{
			Dialog_SystemOk dialog = Dialog_SystemOk.Open("SYSTEMPOP_TUTORIAL_DUNGEON_002", true);
            dialog.DidOk += () =>
            {
                dialog.Dispose();
                IncrementTutorial((success) =>
                {
                    SetStep(EStep.eWait);
                });
            };
		});
		SetStep(EStep.eTutorialEvent_Wait);
	}

    /*************************************************************************//*！
        @brief    各種イベントチェック
    *//**************************************************************************/
    void CheckEvent()
    {
        if (!IsFadeEnd())
        {
            return;
        }
        
        FieldMng.CameraCtrl.SetDefaultAngle();

        // Event and clear-event rooms show the room background and go to the room event; camp and
        // all other types end the phase. The fade-in starts in every case.
        switch (Floor.Room_Type)
        {
        default:
            SetStep(EStep.eEnd);
            break;
        case MissionFloorArea.ERoomType.eEvent:
            InitRoomEvent();
            SetStep(EStep.eRoom_Event);
            break;
        case MissionFloorArea.ERoomType.eCamp:
            SetStep(EStep.eEnd);
            break;
        case MissionFloorArea.ERoomType.eClearEvent:
            InitRoomEvent();
            SetStep(EStep.eRoom_Event);
            break;
        }
        
        FadeIn(1.0f);
    }

	bool m_bEvent;
	void InitRoomEvent()
	{
		UIMng.RoomBGMng.DispArea();
		m_bEvent = true;
	}

    /*************************************************************************//*！
        @brief    部屋毎のイベント
    *//**************************************************************************/
	void RoomEvent()
	{
		// On the first pass after the fade, opens the stage with the clear-event ID or the normal
		// event ID, shows the fever message and clears m_bEvent. Later frames wait for the stage
		// to close, then close the event and fade out into eRoom_Event_Close.
		if (!IsFadeEnd())
			return;
		if (m_bEvent)
		{
			// だんじょんイベントステージのオープン
			if (Floor.Room_Type == MissionFloorArea.ERoomType.eClearEvent)
			{
                UIMng.EventStage.Open(Floor.Room_ClearEvent_EventID, EventStage.ECloseMode.eAuto);
			}
			else
			{
                UIMng.EventStage.Open(Floor.Room_Event_EventID, EventStage.ECloseMode.eAuto);
			}

			// フィーバー突入メッセージ表示
			SetFormatTextHuntFever();
			m_bEvent = false;
			return;
		}
		if (UIMng.EventStage.IsClose())
		{
			EventClose(() =>
			{
				FadeOut(1.0f);
				SetStep(EStep.eRoom_Event_Close);
			});
		}
	}
    /*************************************************************************//*！
        @brief    各種イベントのクローズ演出
    *//**************************************************************************/
	void RoomEventClose()
	{
		if (!IsFadeEnd())
			return;
        UIMng.RoomBGMng.Undisp();
		FadeIn(1.0f);
		SetStep(EStep.eEnd);
	}

    /*************************************************************************//*！
        @brief    ステップをセット
    *//**************************************************************************/
	void SetStep(EStep step)
	{
		m_Step = step;
	}

	/// <summary>
	/// Adds didEnd to EventStage.Inst.DidClose before opening the stage, then advances the tutorial
	/// manager and opens its current tutorial event ID.
	/// </summary>
	void StartEvent(System.Action didEnd)
	{
		if (didEnd != null)
			EventStage.Inst.DidClose += didEnd;

		GameMng.Inst.TutorialMng.SetNextEvent();
		EventStage.Inst.Open(GameMng.Inst.TutorialMng.GetTutorialEventId(), EventStage.ECloseMode.eAuto);

	}

	void IncrementTutorial(System.Action<bool> didEnd)
	{
		// didEnd receives true when the increment request's completion callback runs; no other
		// value is passed.
		GameMng.Inst.TutorialMng.RequestPlayerIncrementTutorial(TutorialDefine.ETutorialRivision.eDungeonClear,
			() => 
			{ 
				if (didEnd != null)
					didEnd(true);
			}
		);
	}
}
