/*
 * Runs the mission walk scene as a two-level state machine: Update dispatches on the main step,
 * and while that step is eExec, Exec dispatches on a sub-step. Start waits for two things before
 * Update does anything: a mission-start connection, made only when no last floor exists, and a
 * memory-allocation coroutine. Init wires the shortcut window and the UI, and Load polls the field
 * and background loaders. The exec loop then cycles through wait (walk request and HP check),
 * move, move end (animations and the reach timer) and event, and the public Reward methods reset
 * the sub-step. Leaving the scene goes through Exit, which switches to m_Next.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using static MissionDefine;

//ミッションのシーン
public class SceneMission : SceneHomeBase
{

	//ミッションの状態
	EMainStep m_Step = EMainStep.eInit;
	/// <summary>
	/// Read only while m_Step is eExec. eConnectWait has no case in Exec, so it idles the loop
	/// while a request or dialog is pending.
	/// </summary>
	EExecStep m_Exec = EExecStep.eWait;

	/// <summary>
	/// Scene that Exit switches to. ReturnHome and SetOtherScene overwrite it just before calling
	/// Exit.
	/// </summary>
	Define.EScene m_Next = Define.EScene.eMission;

	/// <summary>
	/// Holds the walk flag. BtnWalk and RewardRoomThrough set it, and ExecWait reads and clears it.
	/// </summary>
	private MissionBtnReciever m_Reciever = new MissionBtnReciever();

	MissionUIManager m_UI = new MissionUIManager();

	MissionFieldMng m_FieldMng;

	/// <summary>
	/// Frame counter for the approach before an event. Init gives it a limit of 10, and each walk
	/// restarts it with that same limit.
	/// </summary>
	ReachTimer m_ReachTimer = new ReachTimer();

	[SerializeField]
	MUIEffectMng m_EffectMng = new MUIEffectMng();
	public MUIEffectMng EffectMng
	{
		get { return m_EffectMng; }
		// The setter is empty, so assignments are ignored.
		private set { }
	}

	MissionPlayerMng m_PlayerMng = new MissionPlayerMng();

	IMSubEvent m_SubEvent;

	MEventMng m_EventMng = new MEventMng();

	public bool EVENT_DEBUG;

	public GameObject MISSION_SYS_WINDOW;

	public GameObject MISSION_ITEM_GET_WINDOW;

	public GameObject MISSION_BTN_WALK;

	public MUIDirectionMng DirectionMng
	{
		get { return m_EffectMng.DirMng; }
		set { }
	}


	public MissionFieldMng FieldMng
	{
		get { return m_FieldMng; }
		private set { }
	}

	public MissionUIManager UIMng
	{
		get { return m_UI; }
		private set { }
	}

	bool m_InitConnectEnd = false;
	/// <summary>
	/// Once true, a failed scene switch in Exit schedules eReturRetry instead of restoring the
	/// previous main step.
	/// </summary>
	bool m_isRetry = false;
	bool m_bInitEnd;
	/// <summary>
	/// HP after paying the move cost. For example, HP 30 with Mission_MoveHP 5 gives 25, which is
	/// shown as the header's temporary HP once the step request succeeds.
	/// </summary>
	int tmpHp;

	/// <summary>
	/// 初期化開始
	/// </summary>
	public IEnumerator Start()
	{
		// ExecInit later disables this object's BoxCollider.
		UIBase = GameObject.Find("UI_MissionVer2/Camera/Panel");

		m_InitConnectEnd = false;
		// The start connection is needed only when no last floor exists. If the callback reports
		// failure, m_InitConnectEnd stays false and Update never advances.
		if (GameMng.Inst.MissionInfo.FloorMng.LastFloor == null) {
			GameMng.Inst.MissionInfo.StartMission((bool success) => {
				if (success) {
					m_InitConnectEnd = true;
				}
			});
		}
		else {
			m_InitConnectEnd = true;
		}

		SoundMng.Inst.BGM.Play(SoundDefine.BGM.Dungeon);

		gameObject.AddComponent<AndroidHardButton>();

		AppMng.Inst.GraphicsMng.CameraEffect.TargetCamera = GameObject.Find("MBG01/Camera");

		// eWait has no case in Update, so nothing runs until the allocation callback below sets
		// eInit.
		SetStep(EMainStep.eWait);

		yield return StartCoroutine(ZALDENEXApp.PSP2MemBlockAlloc(() => {
			m_bInitEnd = true;
			SetStep(SceneMission.EMainStep.eInit);
		}));
	}

	/// <summary>
	/// 毎フレーム更新
	/// </summary>
	new public void Update()
	{

		// Both the allocation and the start connection must finish before any step runs.
		if (!m_bInitEnd || !m_InitConnectEnd)
		{
			return;
		}

		// ePresentBoxWait, ePopRecover and eWait have no case, so these steps do nothing until a
		// callback changes the step.
		switch (m_Step)
		{
			case EMainStep.eInit: Init(); break;
			case EMainStep.eLoad: Load(); break;
			case EMainStep.eExec: Exec(); break;
			case EMainStep.ePresentBoxIn: PresentBoxIn(); break;
			case EMainStep.ePresentBoxOut: PresentBoxOut(); break;
			case EMainStep.eEnd: break;
			case EMainStep.ePopQuit: break;
		}

		// Effects keep updating every frame once initialisation is done, whatever the step.
		m_EffectMng.Update();
	}

	/// <summary>
	/// 初期化
	/// </summary>
	protected void Init()
	{
		var w = UIShortCutR.Open(GameObject.Find("UI_MissionVer2").transform.GetComponentInChildren<Camera>(), true);
		// Retreat button: after pre-connecting to Home it forces eExec and pauses. The loop then
		// sits in eResult until directions end, and returns home from there.
		w.DidExit += () =>
		{
			AppMng.Inst.PreConnectNextScene(Define.EScene.eHome, (bool success) =>
			{
				if (success)
				{
					SetStep(EMainStep.eExec);
					ExecPause();
				}
			});
		};
		w.DidMail += () =>
		{
			onToMail();
		};
		w.DidPresent += () =>
		{
			onToPresent();
		};
		w.DidTeam += () =>
		{
			onToTeam();
		};
		w.Disp();

		InitFooter();

		GameMng.Inst.MissionInfo.FloorMng.InitMission();

		m_UI.SetWindowObj(MISSION_SYS_WINDOW, MISSION_ITEM_GET_WINDOW, POPUP_WND);
		m_UI.SetHeader();
		m_UI.SetEventStage(this);
		m_UI.Init(!TutorialMng.Inst.IsEnd);
		m_UI.SetEnableFooter(false);
		m_UI.Btn3DMng.SetBtnMode(MissionDefine.EMissionEvent.eNone, MUI3DBtnMng.EDir.eNone);
		m_UI.Btn3DMng.SetEnable(false);

		if (GameMng.Inst.MissionInfo.MissionStart)
		{
			var floor = FindObjectOfType<MUIFloorProgress>();
			floor.ResetQuestText();
		}

		//クエスト達成情報が更新されていたら
		if (QuestMng.Inst.QuestInfoMng.getResetProgressInfo())
		{
			QuestMng.Inst.QuestInfoMng.setResetProgressInfo(false);

			var floor = FindObjectOfType<MUIFloorProgress>();
			floor.ResetQuestText();
		}

		m_FieldMng = FindObjectOfType<MissionFieldMng>();
		// With a limit of 10, ReachTimer.Update first returns true on its 11th call.
		m_ReachTimer.Set(10);

		m_EffectMng.Init(m_UI);
		m_EventMng.Init();

		// The exec sub-step is preset to eInit, but Load also calls ExecInit directly once loading
		// finishes.
		SetStep(SceneMission.EMainStep.eLoad);
		SetExec(SceneMission.EExecStep.eInit);
	}


	/// <summary>
	/// 実行
	/// </summary>
	void Exec()
	{
		switch (m_Exec)
		{
			case EExecStep.eInit: ExecInit(); break;
			case EExecStep.eWait: ExecWait(); break;
			case EExecStep.eMove: ExecMove(); break;
			case EExecStep.eMoveEnd: ExecMoveEnd(); break;
			case EExecStep.eWaitNext: ExecWaitNext(); break;
			case EExecStep.eResult: ExecResult(); break;
			// eConnectWait is set first so that later frames idle while the home switch is in
			// flight.
			case EExecStep.eReturRetry:
				//通信しなおす
				m_Exec = EExecStep.eConnectWait;
				ReturnHome();
				break;
			case EExecStep.eME_Event: ExecNormalEvent(); break;
			case EExecStep.eME_EventWaitNext: WaitUpdateFloor_NextStep(); break;
		}
	}

	void PresentBoxIn()
	{
		// Waits for the fade-out started in OpenPresentBox. ePresentBoxWait then idles until
		// closing the box fades in and restores eExec.
		if (AppMng.Inst.GraphicsMng.Fade.End)
		{
			m_Step = EMainStep.ePresentBoxWait;

			m_UI.OpenPresentBox(() =>
			{
				AppMng.Inst.GraphicsMng.Fade.In(0.5f);
				m_Step = EMainStep.eExec;
			});
		}
	}

	void PresentBoxOut()
	{
	}

	/// <summary>
	/// 終了
	/// </summary>
	protected void Exit()
	{
		// Captured before the asynchronous switch so that a failure can restore it.
		EMainStep preStep = m_Step;

		AppMng.Inst.SetNextSceneEx(m_Next, (bool success) => {
			if (success)
			{
				SetStep(EMainStep.eEnd);
			}
			else
			{
				if (!m_isRetry)
				{
					m_Step = preStep;
				}
				else
				{
					m_Exec = EExecStep.eReturRetry;
				}
			}
		}, 0.3f, 0.1f, 0.3f);
	}

	void Load()
	{
		// Both loaders are polled each frame. A false result returns, and Load runs again on the
		// next Update.
		if (!m_FieldMng.InitField((MissionFieldDefine.EArea)GameMng.Inst.MissionInfo.FloorMng.GetQuestInfo().Mission_MapType))
		{
			return;
		}

		if (!m_UI.RoomBGMng.LoadBG(GameMng.Inst.MissionInfo.FloorMng.GetQuestInfo().Mission_MapType))
		{
			return;
		}


		UIHuntRetry.checkHuntRetry(() =>
		{
			UIDeckCheck.OpenCheck(null);
		});

		// ExecInit runs at once instead of on the next frame. It may itself move m_Exec on to
		// eWait or to an event.
		SetStep(EMainStep.eExec);
		ExecInit();

		AppMng.Inst.ManualFadeInAndLoadingL();
	}


	void ExecInit()
	{
		// While LastEvent is true, m_Exec stays eInit and this is retried every frame.
		if (m_EventMng.LastEvent())
		{
			return;
		}

		UIBase.GetComponent<BoxCollider>().enabled = false;


		// Builds the current block from the current floor, and the following block from the next
		// floor's field type.
		m_FieldMng.SetStartBlock(m_EventMng.GetFieldType(), m_EventMng.Floor);
		m_FieldMng.ReplaceNextBlock(m_EventMng.GetFieldType(m_EventMng.Next));

		m_UI.RoomBGMng.SetArea(GameMng.Inst.MissionInfo.FloorMng.GetQuestInfo().Mission_MapType);
		UpdateFloorLabel();

		if (GameMng.Inst.MissionInfo.MissionStart)
		{
			GameMng.Inst.MissionInfo.MissionStart = false;

		}

		TutorialMng.Inst.Mission.Init();

		//戦闘開始チュートリアルが終わった場合は、退却を有効にする
		m_UI.EnabledExit(TutorialMng.Inst.IsEnd);

		// A floor whose event is already pending goes straight into the event instead of waiting
		// for a walk.
		if (m_EventMng.IsEventStart())
		{
			SetEventStep(m_EventMng.Floor.Type);
			return;
		}

		SetExec(EExecStep.eWait);
	}

	void ExecWait()
	{
		//ステップ移動して、所定の位置に注視点を制御しておくと
		//演出中強制終了してしまった場合に注視点滑り収め演出ができる…
		if (!m_EffectMng.DirMng.IsEnd())
		{
			return;
		}

		if (m_EventMng.LastEvent())
		{
			return;
		}

		//戦闘ダイアログを閉じた時にチラ見えするので
		if (UIHeader.SharedInstance.temporaryHP > 0)
		{
			UIHeader.SharedInstance.temporaryHP = -1;
		}

		// With no walk request, the event ends and the footer and walk button are enabled. The
		// sub-step stays eWait, so this repeats every frame until BtnWalk sets the flag.
		if (!m_Reciever.isWalk)
		{
			//歩く処理をせずにここに来たら
			m_EventMng.EventEnd();
			m_UI.SetEnableFooter(true);
			SetEnableWalk(true);
		}
		else
		{
			// Clearing the flag makes one press equal one step.
			m_Reciever.SubFlag(MissionBtnReciever.EResFlag.eWalk);

			GameMng.Inst.MissionInfo.FloorMng.CleanBackupFloorBattleArea();

			QuestInfo quest_info = GameMng.Inst.MissionInfo.FloorMng.GetQuestInfo();
			// Not enough HP to move opens the recovery prompt. The flag is already cleared, so the
			// player must press walk again.
			if (GameMng.Inst.PlayerInfo.HP < quest_info.Mission_MoveHP)
			{
				//回復する
				UIHeader.SharedInstance.DidTapRecover();
				return;
			}

			m_FieldMng.StartAnim();
			m_ReachTimer.Set();
			m_UI.SetEnableFooter(false);

			tmpHp = GameMng.Inst.PlayerInfo.HP - quest_info.Mission_MoveHP;

			// eConnectWait keeps ExecWait from running again while the step request is
			// outstanding.
			SetExec(SceneMission.EExecStep.eConnectWait);

			UIHeader.SharedInstance.isUpdate = false;

			// If the step is refused, the current floor's event starts in place. If it is
			// accepted, the time limit is checked first, and only then is the result cached and
			// the move begun.
			GameMng.Inst.MissionInfo.FloorMng.PreRequestStepMission((bool success) =>
			{
				if (!success)
				{
					//移動できないので、通常イベント
					m_EventMng.UpdateFloor();
					SetEventStep(m_EventMng.Floor.Type);
					UIHeader.SharedInstance.isUpdate = true;
					return;
				}

				if (IsQuestTimeOver())
				{
					SetTimeOverEvent();
				}
				else
				{
					UIHeader.SharedInstance.temporaryHP = tmpHp;
					GameMng.Inst.MissionInfo.FloorMng.RequestProcessToCache(false, false, (bool obj) =>
					{
						if (obj)
						{
							System.GC.Collect(2);
							SetExec(SceneMission.EExecStep.eMove);
						}

					});
				}

			});
		}
	}

	void ExecMove()
	{
		m_UI.SetEnableFooter(false);
		// Polled every frame until the floor data is updated.
		if (!m_EventMng.UpdateFloor())
		{
			return;
		}

		CheckPlayerParamForDirection(false, m_EventMng.IsStepDirection());

		// Without a step direction, both blocks are set now and the move ends normally.
		if (!m_EventMng.IsStepDirection())
		{
			m_FieldMng.FieldCtrl.SetNextBlock(m_EventMng.GetFieldType(), m_EventMng.Floor.PassageVariation);
			m_FieldMng.SetNextBlock(m_EventMng.GetFieldType(m_EventMng.Next));
			SetExec(EExecStep.eMoveEnd);
			return;
		}

		m_FieldMng.FieldCtrl.SetNextBlock(m_EventMng.GetDirectionFieldType(), m_EventMng.Floor.PassageVariation);

		// With a direction, the blocks and the floor label are rebuilt only in the direction's
		// callback.
		m_EventMng.SetEventDirection(this, () =>
		{
			m_FieldMng.SetStartBlock(m_EventMng.GetFieldType(), m_EventMng.Floor);
			m_FieldMng.ReplaceNextBlock(m_EventMng.GetFieldType(m_EventMng.Next));
			UpdateFloorLabel();
		});

		SetExec(SceneMission.EExecStep.eMoveEnd);

	}

	void ExecMoveEnd()
	{
		if (!m_EventMng.isMoveDirection)
		{
			UpdateFloorLabel();
		}

		//歩いている間は無理
		if (m_FieldMng.isWalk)
		{
			return;
		}

		m_EffectMng.PlayLvupAnim();

		//歩数にかかわらず情報を更新する処理が来たので、一旦-1にしておく
		UIHeader.SharedInstance.temporaryHP = -1;

		if (m_EffectMng.isAnim)
		{
			return;
		}

		if (m_EventMng.UpdateEventDirection())
		{
			return;
		}

		// A sub-event keeps running while Exec returns true, and is dropped once it finishes.
		if (m_SubEvent != null)
		{
			if (m_SubEvent.Exec())
			{
				return;
			}
			m_SubEvent = null;
		}

		// When next to a next or last floor, the event starts only after the reach timer passes
		// its limit. With the limit of 10, that is the 11th frame here.
		if (m_EventMng.isNext || m_EventMng.isLast)
		{
			//近づいている時
			//ミッション終了イベントかどうか
			//近づく終了待ち
			if (m_ReachTimer.Update())
			{
				SetEventStep(m_EventMng.Floor.Type);
			}

			return;
		}

		GameMng.Inst.PlayerInfo.HoldOldLevel();

		SetEventStep(m_EventMng.Floor.Type);
	}

	void ExecWaitNext()
	{
		// Follows RewardStairs: once the next floor loads, the 3D buttons are reset and eInit
		// rebuilds the field.
		if (!m_EventMng.UpdateFloor())
		{
			return;
		}

		UIMng.Btn3DMng.SetBtnMode(EMissionEvent.eNone, MUI3DBtnMng.EDir.eNone);
		UIMng.Btn3DMng.SetEnable(false);

		SetExec(EExecStep.eInit);
	}

	void ExecPause()
	{
		GameMng.Inst.MissionInfo.Pause();

		SetExec(EExecStep.eResult);
	}

	void ExecResult()
	{
		if (!m_EffectMng.DirMng.IsEnd())
		{
			return;
		}

		ReturnHome();
	}

	void ExecNormalEvent()
	{
		// True while the event is still running. A timeout during the event switches to the
		// time-over flow.
		if (m_EventMng.UpdateEvent())
		{
			//イベント終了まで待機
			if (m_EventMng.isTimeOut)
			{
				//時間切れ
				SetTimeOverEvent();
			}
			return;
		}
		//敗北してもスルー
		SetExec(SceneMission.EExecStep.eWait);

		if (m_EventMng.IsSuccess())
		{
			m_EventMng.MissionSuccess(this);
		}
		else
		{
			m_EventMng.MissionFailed(this);
		}
		UIFooter.TryUpdateTicket();
		m_UI.UpdateQuestText();
	}

	void WaitUpdateFloor_NextStep()
	{
		// Follows NextStepBySuccess: the junction is finished once the floor update completes.
		if (m_EventMng.UpdateFloor())
		{
			JunctionSuccess();
		}
	}

	void SetStep(SceneMission.EMainStep step)
	{
		m_Step = step;
	}

	void SetExec(SceneMission.EExecStep step)
	{
		m_Exec = step;
	}

	public void UpdateFloorLabel()
	{
		MissionFloorMng floor_mng = GameMng.Inst.MissionInfo.FloorMng;

		m_UI.SetFloorLabel(floor_mng.RequestMissionFloorIdx(), m_EventMng.Floor);
	}

	//次の呼び出し
	void ReturnHome()
	{
		m_Next = Define.EScene.eHome;
		Exit();
	}

	//他のシーンへ移動
	void SetOtherScene(Define.EScene scene)
	{
		// Scene switches are accepted only in eExec, so none happen during loading or after eEnd.
		if (m_Step != SceneMission.EMainStep.eExec)
		{
			return;
		}

		m_Next = scene;
		Exit();
	}

	void SetCardBattle()
	{
		//戦闘データの取得
		if (!m_EventMng.SetMissionBattle(m_EventMng.EvFloor))
		{
			return;
		}

		GameMng.Inst.isColosseumBattle = false;

		SoundMng.Inst.BGM.Stop(false);
		SetOtherScene(Define.EScene.eCardBattle);
	}

	void SetEnableWalk(bool bEnable)
	{
		m_UI.Btn3DMng.SetEnable(bEnable);

		// Disabling also clears the walk flag, and enabling shows the branch event UI.
		if (!bEnable)
		{
			m_Reciever.SubFlag(MissionBtnReciever.EResFlag.eWalk);
		}
		else
		{
			m_UI.EventUIMng.Disp(MEventUIMng.EEvent.eBrunch, true);
		}
	}

	void SubPlayerEnergy(int sub, float delay = 0f)
	{
		UIHeader.SharedInstance.PlaySubEnergy(sub, delay);
	}

	bool IsQuestTimeOver()
	{
		//イベントクエストでは必要ない
		if (GameMng.Inst.MissionInfo.QuestInfo.IsCampaign)
		{
			return false;
		}

		if (GameMng.Inst.MissionInfo.QuestInfo.isDisposed)
		{
			return true;
		}

		QuestInfo quest_info = GameMng.Inst.QuestMng.QuestInfoMng.GetQuestInfo(GameMng.Inst.MissionInfo.QuestInfo.ID);
		if (quest_info == null)
		{
			return true;
		}
		//時間切れしていたらイベントを起こす
		if (quest_info.isTimeOver)
		{
			return true;
		}

		return false;
	}

	void SetTimeOverEvent()
	{
		// eEnd stops Update's dispatch. A failed pre-connect retries through ConnectRetryCheck,
		// and the callback calls this method again whatever value it receives.
		SetStep(SceneMission.EMainStep.eEnd);

		AppMng.Inst.PreConnectNextScene(Define.EScene.eHome, (bool success) => {

			if (!success)
			{
				ZALDENEXApp.SharedInstance.ConnectRetryCheck((bool obj) =>
				{
					SetTimeOverEvent();
				});
			}
			else
			{
				StartTimeOverEvent();
			}
		});
	}

	void EndToFailed()
	{
		//退却イベントに移行
		//敗北調のメッセージを吐いてから
		m_EffectMng.DirMng.MissionFailed(() =>
		{
			// Restores eExec after eEnd and pauses, so the loop reaches eResult and goes home.
			// m_isRetry makes a failed switch go to eReturRetry.
			m_isRetry = true;
			SetStep(EMainStep.eExec);
			ExecPause();
		});
	}
	void StartTimeOverEvent()
	{
		//時間切れしていたら、
		//強制的に退却イベントに移行させる
		if (GameMng.Inst.MissionInfo.QuestInfo == null)
		{
			EndToFailed();
		}
		else
		{
			System.GC.Collect(2);

			ZALDENEXNetManager.SharedInstance.NetAPI.Quest.RequestQuestGiveUp(GameMng.Inst.MissionInfo.QuestInfo.ID, (bool success2) =>
			{
				if (!success2)
				{
					ZALDENEXApp.SharedInstance.ConnectRetryCheck((bool obj) =>
					{
						StartTimeOverEvent();
					});
				}
				else
				{
					EventAccessor.Open(GameMng.Inst.MissionInfo.QuestInfo.TimeOutEventID, () =>
					{

						if (GameMng.Inst.MissionInfo.QuestInfo.isLimitedQuest)
						{
							QuestMng.Inst.DisposedMng.CheckDisposed(() =>
							{
								EndToFailed();
							});
						}
						else
						{
							EndToFailed();
						}
					});
				}
			});
		}
	}

	void SetEventStep(MissionFloorArea.EType eventType)
	{
		// Time over takes priority over any floor event.
		if (IsQuestTimeOver())
		{
			SetTimeOverEvent();
			return;
		}

		FieldMng.FieldCtrl.CancelAnim();

		bool bRes = false;

		GameMng.Inst.MissionInfo.isEvent = true;

		System.GC.Collect(2);

		// The listed floor types start the main event. Any other type, or a failure from
		// SetMissionEvent or EventStart (combined with &=), clears isEvent and returns to eWait.
		switch (eventType)
		{
			case MissionFloorArea.EType.eNone:
			case MissionFloorArea.EType.eLastRoom:
			case MissionFloorArea.EType.eStairs:
			case MissionFloorArea.EType.eRoom:
			case MissionFloorArea.EType.eBranch:
			case MissionFloorArea.EType.eEnemy:
			case MissionFloorArea.EType.eTreasure:
			case MissionFloorArea.EType.eNormalEvent:
				//	Main event.
				bRes = m_EventMng.SetMissionEvent(this);
				bRes &= m_EventMng.EventStart(eventType);

				SetExec(EExecStep.eME_Event);
				break;

			default:
				GameMng.Inst.MissionInfo.isEvent = false;
				SetExec(SceneMission.EExecStep.eWait);
				break;
		}
		if (!bRes)
		{
			GameMng.Inst.MissionInfo.isEvent = false;
			SetExec(SceneMission.EExecStep.eWait);
		}
	}

	void CheckPlayerParamForDirection(bool isReward = false, bool isDeadEnd = false, MissionReward reward = null)
	{
		// A positive HP difference plays as an energy drop in the header.
		int difHP = GameMng.Inst.MissionInfo.FloorMng.GetDifHP();
		if (difHP > 0)
		{
			SubPlayerEnergy(difHP, 0);
		}
		int difExp = GameMng.Inst.MissionInfo.FloorMng.GetDifExp();
		// A reward value other than -1 replaces the floor difference. For example, a reward with
		// Exp 50 shows 50; an Exp left at -1 shows GetDifExp.
		if (reward != null && !reward.IsRefRocData(reward.Exp))
		{
			difExp = reward.Exp;
		}
		m_EffectMng.SetExpAnim(difExp, isReward);

		if (m_PlayerMng.CheckLevel())
		{
			m_EffectMng.SetLvUpAnim(m_PlayerMng);
		}


		int difGp = GameMng.Inst.MissionInfo.FloorMng.GetDifGp(false);
		if (reward != null && !reward.IsRefRocData(reward.Money))
		{
			difGp = reward.Money;
		}
		if (difGp > 0)
		{
			m_EffectMng.AddMoneyAnim(difGp, isReward);
		}
		else
		{
			// With no money to animate, any pending sub-event is dropped.
			m_SubEvent = null;
		}

		UIHeader.SharedInstance.isHpUpdate = true;
		// Reward updates apply at once, and step updates wait for the field animation time.
		UIHeader.SharedInstance.ReserveUpdateState(isReward ? 0 : m_FieldMng.AnimTime);

		UIFooter.SharedInstance.isUpdate = true;
	}

	#region EVENT

	// シーン移動(プレゼント箱以外から).
	protected override void SetNextScene(Define.EScene scene)
	{
		SetOtherScene(scene);
	}

	/// <summary>
	/// プレゼントボックスを開くイベントの設定
	/// </summary>
	protected override void OpenPresentBox()
	{
		// The present box opens only while the footer is enabled.
		if (!m_UI.isFooter)
		{
			return;
		}

		AppMng.Inst.GraphicsMng.Fade.Out(0.5f);
		m_Step = EMainStep.ePresentBoxIn;
	}

	public void BtnFriend()
	{
	}

	void BtnBack()
	{
		AppMng.Inst.GraphicsMng.Fade.Out(0.5f);
		m_Step = EMainStep.ePresentBoxOut;
	}


	public void BtnWalk()
	{
		// The order matters: SetEnableWalk(false) clears the walk flag, so it must come before
		// SetFlag sets it again.
		if (!m_UI.isInit)
		{
			return;
		}
		if (!m_UI.checkFooterViaPushedTime())
		{
			return;
		}
		SetEnableWalk(false);
		m_Reciever.SetFlag(MissionBtnReciever.EResFlag.eWalk);
	}




	public void RewardBranch(MissionReward reward)
	{
		CheckPlayerParamForDirection(true, false, reward);
		m_EffectMng.PlayLvupAnim();
	}

	public void RewardSubPlayerEnergy(MissionReward reward)
	{
		SubPlayerEnergy(reward.Energy);
	}

	public void RewardLastEventSuccess()
	{
		// eConnectWait idles the loop while the clear dialog or event runs, and m_isRetry sends a
		// failed switch to eReturRetry.
		SetExec(SceneMission.EExecStep.eConnectWait);

		m_isRetry = true;
		if (GameMng.Inst.MissionInfo.QuestInfo.IsCampaign)
		{
			Dialog_SystemOk wnd = Dialog_SystemOk.Open("CAMPAIGN_QUEST_CLEAR_00", true, true, true);
			wnd.Format(LocalizeName.CampaignQuestTitle(GameMng.Inst.MissionInfo.QuestInfo.ID));
			wnd.DidOk += () =>
			{
				wnd.Dispose();

				//ミッション関係の情報をクリア
				GameMng.Inst.MissionInfo.Clear();
				GameMng.Inst.MissionInfo.FloorMng.CleanBackupFloorArea();
				ReturnHome();
			};
		}
		else
		{
			EventAccessor.Open(GameMng.Inst.MissionInfo.QuestInfo.Mission_CompleteEventID, () =>
			{
				//ミッション関係の情報をクリア
				GameMng.Inst.MissionInfo.Clear();
				GameMng.Inst.MissionInfo.FloorMng.CleanBackupFloorArea();
				ReturnHome();
			});
		}
	}

	public void RewardLastEventFailed()
	{
		SetExec(SceneMission.EExecStep.eConnectWait);
		//クエストのキャンセル
		QuestInfoMng.Inst.CancelQuest();
		//クエストの期限切れ
		GameMng.Inst.MissionInfo.Failed();

		GameMng.Inst.MissionInfo.FloorMng.CleanBackupFloorArea();

		m_isRetry = true;

		// Non-campaign quests show the failure direction before returning home.
		if (!GameMng.Inst.MissionInfo.QuestInfo.IsCampaign)
		{
			RequestFailed();
		}
		else
		{
			ReturnHome();
		}
	}

	void RequestFailed()
	{
		//敗北調のメッセージを吐いてから
		m_EffectMng.DirMng.MissionFailed(() =>
		{
			ReturnHome();
		});
	}

	public void RewardJumpSceneBattle(MissionReward reward)
	{
		//仮でカード戦へ飛ばす
		SetCardBattle();
		m_UI.DisableUpdateQuestText();
	}

	public void RewardRoomEventEnd()
	{
		GameMng.Inst.MissionInfo.isEvent = false;
		SetExec(SceneMission.EExecStep.eWait);
	}

	public void RewardRoomThrough()
	{
		//歩いていないので、空白に移行した場合は歩く状態に戻しておく
		m_Reciever.SetFlag(MissionBtnReciever.EResFlag.eWalk);

		GameMng.Inst.MissionInfo.isEvent = false;
		SetExec(SceneMission.EExecStep.eWait);
	}

	public void RewardEventEnd()
	{
		GameMng.Inst.MissionInfo.isEvent = false;
		SetExec(SceneMission.EExecStep.eWait);
	}



	public void RewardStairs()
	{
		GameMng.Inst.MissionInfo.FinishMissionBattle();

		// The receiver is reset and the next floor is requested. ExecWaitNext then waits for it.
		m_Reciever.Reset();

		//次のイベントが完了するまで待機
		m_EventMng.SetNextFloor();

		SetExec(EExecStep.eWaitNext);

	}

	//ジャンクション状態に移行したときに終了する処理
	public void JunctionSuccess()
	{
		GameMng.Inst.MissionInfo.FinishMissionBattle();

		// Sets the blocks for the current floor and the next one, as the non-direction path of
		// ExecMove does.
		m_FieldMng.FieldCtrl.SetNextBlock(m_EventMng.GetFieldType(), m_EventMng.Floor.PassageVariation);
		m_FieldMng.SetNextBlock(m_EventMng.GetFieldType(m_EventMng.Next));
		SetExec(SceneMission.EExecStep.eMoveEnd);
	}

	public void RewardEventUpdateEnd()
	{
		GameMng.Inst.MissionInfo.FinishMissionBattle();
		SetExec(SceneMission.EExecStep.eMoveEnd);
	}

	public void NextStepBySuccess()
	{
		// The junction finishes in WaitUpdateFloor_NextStep once the floor update completes.
		SetExec(EExecStep.eME_EventWaitNext);
	}

	#endregion

	/// <summary>
	/// Counts Update calls against a limit. isLimit and Update both report true once the count
	/// exceeds the limit, and Set() restarts with the last limit.
	/// </summary>
	public class ReachTimer
	{
		int m_Limit;
		int m_Time;

		public ReachTimer()
		{
		}

		public bool isLimit
		{
			get { return m_Time > m_Limit; }
			set { }
		}

		public void Set()
		{
			Set(m_Limit);
		}

		public void Set(int limit)
		{
			m_Limit = limit;
			m_Time = 0;
		}

		//完了でTRUE
		public bool Update()
		{
			// Pre-increment, so with a limit of 10 the 11th call returns true.
			return ++m_Time > m_Limit;
		}
	}


	/// <summary>
	/// Two value slots, with -1 meaning unset. Exp and Energy share the first slot, so setting one
	/// changes the other.
	/// </summary>
	public class MissionReward
	{
		int m_val1 = -1;
		int m_val2 = -1;

		public MissionReward() { }

		public MissionReward(int exp)
		{
			Exp = exp;
		}

		public int Exp
		{
			get { return m_val1; }
			set { m_val1 = value; }
		}
		public int Energy
		{
			get { return m_val1; }
			set { m_val1 = value; }
		}
		public int Money
		{
			get { return m_val2; }
			set { m_val2 = value; }
		}

		public bool IsRefRocData(int data)
		{
			// True for the unset marker -1. CheckPlayerParamForDirection then keeps the floor
			// difference.
			return data == -1;
		}
	}

	private enum EExecStep
	{
		eInit,
		eWait,
		eMove,
		eMoveEnd,
		eWaitNext,
		eResult,
		eConnectWait,
		eReturRetry,
		eME_Event,
		eME_EventWaitNext
	}

	private enum EMainStep
	{
		eInit,
		eLoad,
		eExec,
		ePresentBoxIn,
		ePresentBoxWait,
		ePresentBoxOut,
		eEnd,
		ePopRecover,
		ePopQuit,
		eWait
	}
}
