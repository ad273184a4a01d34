/*
 * Runs a timing event in which three laser bars blink on their own cycles and the player taps once
 * to stop them. Init does one of three things: it resumes after a returned battle, it resumes from
 * a stored connected result, or it opens an intro window whose confirmation opens a tap layer and
 * starts the main state. UpdateEvent then walks E_SceneState. The tap decides isSuccess from the
 * bar states, then the event fades, plays a result effect, sends the result through
 * EventMng.PushProcess and shows a result window. It ends by either branching to the reward or
 * playing an enemy encounter. The state field, isSuccess and _Data are shared by all these steps.
 */
using UnityEngine;

/*************************************************************************//*!
		@brief	探知センサーイベント
*//**************************************************************************/
public class MEventSensor : MEventBase
{
    /// <summary>
    /// Display type picked at random for each bar; it only chooses the bar's interval in the
    /// _SensorBar constructor.
    /// </summary>
    private enum ESensorType
    {
        eMin = 0,
        eMid,
        eMax,
        eTypeNum,
    };
    
    /// <summary>
    /// Drives one bar of the laser manager through a four-state loop, where the timer is reloaded
    /// with the next state's length each time a state ends. Begin lasts 0.5 s, Showing lasts
    /// m_Interval, End lasts 1.0 s and Wait lasts m_Interval + 0.5 s. So a bar with interval 0.5
    /// cycles in 0.5 + 0.5 + 1.0 + 1.0 = 3.0 s, and one with interval 1.5 cycles in 5.0 s.
    /// </summary>
    private class _SensorBar
    {
        public enum E_SensorBarState
        {
            eState_Begin = 0,
            eState_Showing,
            eState_End,
            eState_Wait,

            eState_Max,
        };

        public MUIDirectionLaserMng mng { get; set; }
        private int id;
        private Timer m_Timer = new Timer(false);
        private float m_Interval = 1.0f;

        /// <summary>
        /// Bars start in Showing with the timer already loaded with m_Interval, so Init shows them
        /// idle and their first change is to End.
        /// </summary>
        public E_SensorBarState state = E_SensorBarState.eState_Showing;

        /// <summary>
        /// Display type 0 gives 0.5 s, 1 gives 1.0 s, 2 gives 1.5 s, and any other value falls back
        /// to 1.0 s.
        /// </summary>
        public _SensorBar(int _id, float next, int disp)
        {
            id = _id;

            switch((ESensorType)disp)
            {
            case ESensorType.eMin: m_Interval = 0.5f; break;
            case ESensorType.eMid: m_Interval = 1.0f; break;
            case ESensorType.eMax: m_Interval = 1.5f; break;
            default: m_Interval = 1.0f; break;
            }
            m_Timer.Set(m_Interval);
        }

        /// <summary>
        /// mng must be set before this call; only Begin and Showing set a look here, so a bar in
        /// End or Wait keeps whatever the manager already shows.
        /// </summary>
        public void Init()
        {
            switch(state)
            {
            case E_SensorBarState.eState_Begin:
                mng.SetAwake(id);
                break;
            case E_SensorBarState.eState_Showing:
                mng.SetIdle(id);
                break;
            }
        }

        /// <summary>
        /// Does nothing until m_Timer.Update returns true; then it moves to the next state, reloads
        /// the timer with that state's length and tells the manager the bar's new look.
        /// </summary>
        public void Update()
        {
            if(!m_Timer.Update())
                return;

            switch(state)
            {
            case E_SensorBarState.eState_Begin:
                m_Timer.Set(m_Interval);
                state = E_SensorBarState.eState_Showing;
                mng.SetIdle(id);
                break;
            case E_SensorBarState.eState_Showing:
                m_Timer.Set(1.0f);
                state = E_SensorBarState.eState_End;
                mng.SetDead(id);
                break;
            case E_SensorBarState.eState_End:
                m_Timer.Set(m_Interval + 0.5f);
                state = E_SensorBarState.eState_Wait;
                mng.SetWait(id);
                break;
            case E_SensorBarState.eState_Wait:
                m_Timer.Set(0.5f);
                state = E_SensorBarState.eState_Begin;
                mng.SetAwake(id);
                break;
            default:
                break;
            }
        }
    };

    /// <summary>
    /// The initial eState_Wnd and eState_LoseWait have no work in UpdateEvent; the scene only
    /// leaves them through a window callback that sets the state.
    /// </summary>
    private enum E_SceneState
    {
        eState_Wnd = 0, //!< ウィンドウ表示
        eState_Main, //!< メイン処理
        eState_Result, //!< 結果
        eState_WndOpen, //!< 結果演出待ち
        eState_Wait, //!< 待機
        eState_ConnectEnd, //!< 通信後
        eState_Appear, //!< 敵出現
        eState_End, //!< 終了演出

        eState_LoseWait, // 負けてるので待つよ

        eState_Max,

        eState_Error, //!< エラー
    };
    private E_SceneState state;

    /// <summary>
    /// UnityEngine.Random.Range with int bounds excludes the upper bound, so each type is 0, 1 or 2
    /// and the constructor's default case is not reached from here.
    /// </summary>
    private _SensorBar[] sensorBar = new _SensorBar[]
        {
            new _SensorBar(0, 0, Random.Range(0, (int)ESensorType.eTypeNum)),
            new _SensorBar(1, 0, Random.Range(0, (int)ESensorType.eTypeNum)),
            new _SensorBar(2, 0, Random.Range(0, (int)ESensorType.eTypeNum)),
        };
    /// <summary>
    /// Set by the tap layer's callback; MainExec reads it to end the round.
    /// </summary>
    private bool m_isTap = false;
    private Timer m_EffTimer = new Timer(true, 0.5f);
    /// <summary>
    /// Splits ConnectEnd into a one-time window setup and a later waiting phase.
    /// </summary>
    private bool m_isWindOpen = false;

	/*************************************************************************//*!
		@brief
	*//**************************************************************************/
	public MEventSensor(MissionFloorArea area, SceneMission scene)
		: base(area)
	{
		Scene = scene;
	}
	private SceneMission Scene { get; set; }

	/*************************************************************************//*!
		@brief	初期化
	*//**************************************************************************/
	protected override void Init()
	{
		// After a battle started by this event, a win goes straight to the end state. A loss sends
		// an Energy value of 5 to the scene's RewardSubPlayerEnergy handler and waits in LoseWait
		// until the lose window calls back.
		if (EventMng.IsReturnedBattle())
		{
			if (GameMng.Inst.CurrentCardBattleWin)
			{
				state = E_SceneState.eState_End;
                UIMng.Btn3DMng.SetBtnMode(MissionDefine.EMissionEvent.eNone, MUI3DBtnMng.EDir.eNone);
			}
			else
			{
				state = E_SceneState.eState_LoseWait;

				SceneMission.MissionReward reward = new SceneMission.MissionReward();
				reward.Energy = 5;
				Scene.SendMessage("RewardSubPlayerEnergy", reward);
				MEWndLose.Open(Floor, () =>
					{
						state = E_SceneState.eState_End;
                        UIMng.Btn3DMng.SetBtnMode(MissionDefine.EMissionEvent.eNone, MUI3DBtnMng.EDir.eNone);						
					});
			}
			return;
		}

		if (Floor.IsEventDone)
		{
			state = E_SceneState.eState_End;
            UIMng.Btn3DMng.SetBtnMode(MissionDefine.EMissionEvent.eNone, MUI3DBtnMng.EDir.eNone);			
			return;
		}

        // A stored connected result resumes at the result window with the saved isSuccess instead
        // of replaying the tap round.
        if(_Data.isConnect)
        {
            isSuccess = _Data.isSuccess;
            EventMng.PushProcess(false, isSuccess);
            state = E_SceneState.eState_ConnectEnd;
            return;
        }

		UIMng.EventUIMng.Disp(MEventUIMng.EEvent.eSensor);
		MUIWnd wnd = MUIWnd.Open(Localization.Localize("MISSION_EVENTTYPE_SENSOR_MESSAGE_00"));

		// The tap layer opens only after the intro window is confirmed, in the same callback that
		// starts the main state, so m_isTap cannot be set before the bars run.
		wnd.DidEnter = () =>
		{
			wnd.Dispose();

			MUIScreenTouch tap = MUIScreenTouch.Open();
			tap.DidEnter = () =>
			{
				tap.Dispose();
				m_isTap = true;
			};

			state = E_SceneState.eState_Main;
		};

		// The laser UI is opened and wired to every bar at once, but the bar timers only advance
		// once MainExec starts calling Update.
		MUILaser laser = MUILaser.Open(Scene.UIMng.EventUIMng.Camera_2D);
        for(int i = 0;i < 3;i++)
        {
            sensorBar[i].mng = laser.Laser;
            sensorBar[i].Init();
        }
    }

	/*************************************************************************//*!
		@brief	更新
	*//**************************************************************************/
	protected override void UpdateEvent()
	{
        switch(state)
        {
        case E_SceneState.eState_Wnd: break;
        case E_SceneState.eState_Main: MainExec(); break;
        case E_SceneState.eState_Result: ResultExec(); break; //!< 結果
        case E_SceneState.eState_WndOpen: ResultWndOpen(); break; //!< 結果演出待ち
        case E_SceneState.eState_Wait: WaitExec(); break; //!< 待機
        // A communication error moves to eState_Error, closes the lasers and re-enables the
        // footer; eState_Error does nothing afterwards.
        case E_SceneState.eState_ConnectEnd: if(EventMng.isError) { state = E_SceneState.eState_Error; MUILaser.Close(); UIMng.SetEnableFooter(true); return; } else { ConnectEnd(); } break; //!< 通信後
        case E_SceneState.eState_Appear: AppearExec(); break; //!< 敵出現
        case E_SceneState.eState_End: SetFaseEnd(); break; //!< 終了演出
        case E_SceneState.eState_Error: break;
        default: break;
    }
	}

    /*************************************************************************//*!
        @brief
    *//**************************************************************************/
    public override void MissionSuccess(SceneMission scene)
    {
		MUILaser.Close();
        scene.SendMessage("RewardEventEnd");
        PSP2KeyInput.PopCurrentCursor();
    }

    /*************************************************************************//*!
        @brief
    *//**************************************************************************/
    public override void MissionFailed(SceneMission scene)
    {
		// Outside a returned battle, failure jumps to the battle scene. After a returned battle it
		// clears the backed-up battle floor, resets the mission battle and then ends the event the
		// same way MissionSuccess does.
		MUILaser.Close();
		if (!EventMng.IsReturnedBattle())
		{
            scene.SendMessage("RewardJumpSceneBattle", new SceneMission.MissionReward());
			return;
		}

        ClearnBackupBattleFloor();
        
        EventMng.ResetMissionBattle();
        scene.SendMessage("RewardEventEnd");
        PSP2KeyInput.PopCurrentCursor();
	}

	private void MainExec()
	{
        // On the frame m_isTap is true, the bars are updated first and then judged.
        for(int i = 0; i < 3; i++)
        {
            sensorBar[i].Update();
        }

        if (m_isTap)
        {
            // Success needs every bar to be in Begin or Wait; the first bar found in Showing or
            // End fails the tap and stops the loop. For example, states Wait, Begin, Showing fail
            // at the third bar.
            bool all_done = true;
            for(int i = 0; i < 3; ++i)
            {
                if(sensorBar[i].state == _SensorBar.E_SensorBarState.eState_Showing
                || sensorBar[i].state == _SensorBar.E_SensorBarState.eState_End)
                {
                    all_done = false;
                }

                if(!all_done)
                    break;
            }
            isSuccess = all_done;

            // Header and footer updates are re-enabled only on success.
            UIHeader.SharedInstance.isUpdate = isSuccess;
            UIFooter.SharedInstance.isUpdate = isSuccess;

            _Data.SetEventResult(isSuccess);
            SaveEvent();

            Scene.FieldMng.FieldCtrl.CameraCtrl.SetWalkSlow(1.0f);

            FadeOut(1.0f);
            state = E_SceneState.eState_Result;

			if (!isSuccess)
			{
				ZALDENEXApp.SharedInstance.LocalData.Achievement.Update_Mission_TrapFalse_();
			}
        }
	}
	private void ResultExec()
	{
		// Waits for both the fade-out and m_EffTimer before restoring the camera, fading in and
		// starting the success effect or the failure sound.
		if (IsFadeEnd() == false)
			return;

        if (!m_EffTimer.Update())
            return;

		Scene.FieldMng.FieldCtrl.CameraCtrl.SetDefaultAngle();
		FadeIn(FADE_TIME_FAST);

        if (isSuccess)
        {
            Scene.DirectionMng.EventClear();
        }
        else
        {
            AppMng.Inst.SoundMng.SE.Play(SoundDefine.SE.SND1010);
        }

		state = E_SceneState.eState_WndOpen;
	}
	private void ResultWndOpen()
	{
		if (Scene.DirectionMng.IsEnd() == false)
			return;
		state = E_SceneState.eState_Wait;
	}
	private void WaitExec()
	{
		// Proceeds only once the fade has ended, SysWnd.IsDisp returns true and EffectMng.isAnim
		// is false; it then sends the result and moves to ConnectEnd.
		if (IsFadeEnd() == false)
			return;

        if (UIMng.WndMng.SysWnd.IsDisp() == false || Scene.EffectMng.isAnim != false)
			return;

        EventMng.PushProcess(false, isSuccess);
        state = E_SceneState.eState_ConnectEnd;
	}
	private void ConnectEnd()
	{
        // The first call opens the result window, filled with experience and GP differences on
        // success, then resets _Data and saves. Later calls wait for the same window and effect
        // condition as WaitExec. Success then branches to a zero-money reward and ends. Failure
        // restores the backup floor, closes the lasers, plays the encounter for the sensor enemy's
        // silhouette type and waits in Appear.
        if(!m_isWindOpen)
        {
            if(isSuccess)
            {
                UIMng.WndMng.SysWnd.Disp("MISSION_EVENTTYPE_SENSOR_MESSAGE_01", true);
                UIMng.WndMng.SysWnd.Format(GameMng.Inst.MissionInfo.FloorMng.GetDifExp().ToString(), GameMng.Inst.MissionInfo.FloorMng.GetDifGp(false).ToString(), string.Empty, string.Empty);
            }
            else
            {
                UIMng.WndMng.SysWnd.Disp("MISSION_EVENTTYPE_SENSOR_MESSAGE_02", true);
            }
            m_isWindOpen = true;
            _Data.Reset();
            SaveEvent();
        }
        else
        {
            if(UIMng.WndMng.SysWnd.IsDisp() == false || Scene.EffectMng.isAnim != false)
                return;

            if(isSuccess)
            {
                SceneMission.MissionReward reward = new SceneMission.MissionReward(0);
                reward.Money = 0;
                Scene.RewardBranch(reward);

                state = E_SceneState.eState_End;
            }
            else
            {
                SetBackupFloor();
                MUILaser.Close();
                M3DEnemyDefine.EEnemyType type = (M3DEnemyDefine.EEnemyType)Floor.GetEnemySilhouetteID(GameMng.Inst.MissionInfo.FloorMng.GetSensorEnemyID());
                Scene.EffectMng.Dir3DMng.EnmAnimMng.PlayEncount(type);
                PlayEnemySe(type);

                state = E_SceneState.eState_Appear;
            }
        }
	}
	private void AppearExec()
	{
        // Leaves the encounter when the animation manager flags a scene jump, when a press is
        // down, or when Triangle is triggered.
        if (Scene.EffectMng.Dir3DMng.EnmAnimMng.isSceneJump == false &&
            AppMng.Inst.InputMng.IsDown() == false && PSP2KeyInput.GetKeyButtonTrigger(PSP2KeyInput.ButtonName.Triangle) == false)
            return;

        state = E_SceneState.eState_End;
	}
}
