/*
 * Runs the home scene. Start loads the home map prefab when the opening tutorial is finished, then
 * starts the Init coroutine, which opens the shortcuts, footer and UI, checks the tutorial state
 * and fades in. Update is a step machine that does nothing until the map load flag is set. It then
 * moves through tutorial, movie, quest event, camera move and present box steps, each of which
 * usually waits on a fade, an event or a tutorial flag. SetNextScene acts only while the fade
 * reports IsOpen, and then parks the machine at eEnd.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SceneHome : SceneHomeBase
{
	public GameObject[] BUILDING;

	public GameObject MISSION_ARROW;

	public GameObject MISSION_ARROW_EN;

	public GameObject AnalogStickIconObj;

	/// <summary>
	/// Starts at eWait. Start then sets eLoadWait_QuestInfo, which Update leaves alone until Init
	/// sets the next step.
	/// </summary>
	private Step m_Step = Step.eWait;

	private HomeUIMng m_UIMng = new HomeUIMng();

	private bool m_isLoadMap;

	private enum Step
	{
		eLoadWait_QuestInfo,
		eLoadWait_Tutorial,
		eLoadWait_Deck,
		eLoadWait_QuestList,
		eLoadWait_Movie,
		eUpdateRecentWait,
		eWait,
		eQuestTimeover,
		eTimeOutEvent,
		eTutorialEvent,
		eQuestStartEvent,
		eQuestEndEvent,
		eMovie,
		eMapMove,
		eQuestDirection,
		ePresentBoxIn,
		ePresentBoxWait,
		ePresentBoxOut,
		ePopupRecovryMenu,
		ePopupRecovryConnectWait,
		eEnd
	}

	public static SceneHome SharedInstance
	{
		get;
		private set;
	}

	public void StartMission(QuestBuildingInfo buildingInfo)
	{
		// Keeps the loading view visible until the quest start reply arrives, and releases it on
		// both success and failure.
		View_NowLoading.SharedInstance.IsVisibleLock = true;
		GameMng.Inst.MissionInfo.StartQuestFromHome(buildingInfo.QstInfo, delegate(bool success)
		{
			if (success)
			{
				SetNextScene(Define.EScene.eMission);
			}
			View_NowLoading.SharedInstance.IsVisibleLock = false;
		});
	}

	public void HideAnalogStickIcon()
	{
	}

	private void Start()
	{
		m_Step = Step.eLoadWait_QuestInfo;
		if (TutorialMng.Inst.IsFinished(TutorialDefine.ETutorialEvent.eOpening1))
		{
			string buildingID = "Home000";
			ZALDENEXApp.SharedInstance.MapAssets.LoadMapPrefab(buildingID, delegate(GameObject mapObj)
			{
				if (mapObj != null)
				{
					GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(mapObj);
					ParentChild.MakeParentChild(GameObject.Find("Home_3DMap/Map"), gameObject);
					mapObj = null;
					HuntMapMng.SetShaderForUnity5(gameObject);
					// Init runs only after the map instance is parented, and m_isLoadMap is set
					// just after it, so Update skips every frame until then.
					StartCoroutine(Init());
					m_isLoadMap = true;
				}
				else
				{
					// A failed map load is reported as a fatal app error, and m_isLoadMap stays
					// false, so Update never runs the step machine.
					ZALDENEXApp.SharedInstance.SetError(ZALDENEXApp.ErrorStateType.Fatal);
				}
			});
		}
		else
		{
			StartCoroutine(Init());
			m_isLoadMap = true;
		}
		base.gameObject.AddComponent<AndroidHardButton>();
		// SharedInstance is set only at the end of Start, so it holds nothing from this scene
		// before Start has run.
		SharedInstance = this;
	}

	private void Update()
	{
		if (!m_isLoadMap)
		{
			return;
		}
		m_UIMng.Update();
		switch (m_Step)
		{
		case Step.eLoadWait_QuestInfo:
			break;
		case Step.eLoadWait_Tutorial:
			// The tutorial is shown only when no hunt retry is pending. Otherwise this step waits
			// here each frame. It waits for the fade-in too: a step may change scene (the practice
			// battle), which AppMng refuses until Home's own arrival has ended.
			if (GameMng.Inst.PlayerInfo.HuntRetryTemplateID == 0 && AppMng.Inst.GraphicsMng.Fade.End)
			{
				m_UIMng.Tutorial.Display(true);
				m_UIMng.Lock(true);
				m_Step = Step.eTutorialEvent;
			}
			break;
		case Step.eLoadWait_Deck:
		case Step.eLoadWait_QuestList:
			break;
		case Step.eLoadWait_Movie:
			if (AppMng.Inst.GraphicsMng.Fade.End)
			{
				m_Step = Step.eMovie;
			}
			break;
		case Step.eUpdateRecentWait:
			m_Step = Step.eWait;
			break;
		case Step.eWait:
		case Step.eQuestTimeover:
			break;
		case Step.eTimeOutEvent:
			if (m_UIMng.IsEventEnd())
			{
				m_Step = Step.eWait;
			}
			break;
		case Step.eTutorialEvent:
			// Waits until the tutorial layer reports its end, then marks the home tutorial step
			// done before choosing the next step.
			if (!m_UIMng.Tutorial.IsEnd())
			{
				break;
			}
			TutorialMng.Inst.Home.Done();
			if (m_UIMng.Tutorial.IsNext())
			{
				// Another tutorial step follows. Once ePrologue2 is done, the prologue movie plays
				// first after the fade ends; otherwise the next tutorial step shows directly.
				if (TutorialMng.Inst.IsDone(TutorialDefine.ETutorialEvent.ePrologue2))
				{
					m_Step = Step.eLoadWait_Movie;
				}
				else
				{
					m_Step = Step.eLoadWait_Tutorial;
				}
			}
			else
			{
				m_UIMng.Tutorial.Display(false);
				m_UIMng.Lock(false);
				PSP2KeyInput.SetCurrentLayerID(0);
				m_Step = Step.eWait;
			}
			break;
		case Step.eQuestStartEvent:
			if (m_UIMng.IsEventEnd())
			{
				QuestInfo lastRecieveQuestInfo = QuestMng.Inst.GetLastRecieveQuestInfo();
				// A mission quest first moves the camera to the active building and waits in
				// eMapMove. Any other quest goes straight to eQuestDirection, which requests the
				// quest scene.
				if (lastRecieveQuestInfo.Type == QuestDefine.EType.eMission)
				{
					m_UIMng.Map3D.MoveCameraActiveBuilding();
					m_Step = Step.eMapMove;
				}
				else
				{
					QuestStartDirection();
				}
			}
			break;
		case Step.eQuestEndEvent:
			if (m_UIMng.IsEventEnd())
			{
				QuestEndDirection();
			}
			break;
		case Step.eMovie:
			// Tries again each frame until PlayPrologueMovie returns true, then goes back to the
			// tutorial wait.
			if (MoviePlayer.PlayPrologueMovie(Color.black))
			{
				m_Step = Step.eLoadWait_Tutorial;
			}
			break;
		case Step.eMapMove:
			if (!m_UIMng.Map3D.IsMove())
			{
				m_UIMng.Lock(false);
				m_Step = Step.eWait;
			}
			break;
		case Step.eQuestDirection:
			// Called every frame in this step until SetNextScene succeeds and sets eEnd, which
			// stops further requests.
			SetNextScene(Define.EScene.eQuest);
			break;
		case Step.ePresentBoxIn:
			if (AppMng.Inst.GraphicsMng.Fade.End)
			{
				m_Step = Step.ePresentBoxWait;
				// The step is set to ePresentBoxWait before the call, because OpenPresentBox may
				// run the callback at once, and that callback moves the step to eWait.
				m_UIMng.OpenPresentBox(delegate
				{
					AppMng.Inst.GraphicsMng.Fade.In(0.5f);
					m_Step = Step.eWait;
				});
			}
			break;
		case Step.ePresentBoxOut:
			if (AppMng.Inst.GraphicsMng.Fade.End)
			{
				m_UIMng.ClosePresentBox();
				AppMng.Inst.GraphicsMng.Fade.In(0.5f);
				UIFooter.TryUpdateTicket();
				m_Step = Step.eWait;
			}
			break;
		case Step.ePopupRecovryMenu:
		case Step.ePopupRecovryConnectWait:
		case Step.eEnd:
			break;
		}
	}

	private IEnumerator Init()
	{
		// While the opening tutorial is unfinished, only the UI manager is set up, in tutorial
		// mode, without the shortcut, footer or channel.
		if (TutorialMng.Inst.IsFinished(TutorialDefine.ETutorialEvent.eOpening1))
		{
			UIShortCutR shortcut = UIShortCutR.Open(GameObject.Find("UI_Home").transform.GetComponentInChildren<Camera>(), false);
			shortcut.DidMail += delegate
			{
				onToMail();
			};
			shortcut.DidPresent += delegate
			{
				onToPresent();
			};
			shortcut.DidTeam += delegate
			{
				onToTeam();
			};
			shortcut.Disp();
			InitFooter();
			m_UIMng.Init(this, !TutorialMng.Inst.IsEnd);
			UIChannel.Open(GameObject.Find("UI_Home").transform.GetComponentInChildren<Camera>());
		}
		else
		{
			m_UIMng.Init(this, true);
		}
		// eWait is the default resting step, and the tutorial branch below may replace it.
		m_Step = Step.eWait;
		if (!TutorialMng.Inst.IsEnd)
		{
			TutorialMng.Inst.Home.Init();
			// When a home tutorial is due, memory is prepared, the tutorial wait step is set, and
			// the coroutine stops here, so the general fade-in below never runs. The fade-in
			// inside this branch runs only once the opening tutorial is finished.
			if (TutorialMng.Inst.Home.CheckTutorial())
			{
				yield return StartCoroutine(ZALDENEXApp.PSP2MemBlockAlloc(null));
				yield return Resources.UnloadUnusedAssets();
				m_Step = Step.eLoadWait_Tutorial;
				if (TutorialMng.Inst.IsFinished(TutorialDefine.ETutorialEvent.eOpening1))
				{
					AppMng.Inst.ManualFadeInAndLoadingL().DidEnd += delegate
					{
						m_UIMng.Lock(true);
						UIHuntRetry.checkHuntRetry(delegate
						{
							UIDeckCheck.OpenCheck(delegate
							{
								// After the hunt retry and deck checks, the lock follows whether
								// the tutorial wants scrolling blocked.
								m_UIMng.Lock(TutorialMng.Inst.Home.IsScorllLock());
							});
						});
					};
				}
				yield break;
			}
			m_UIMng.Tutorial.DispGuidance();
			// For the mission tutorial states start, room and last room, the camera moves to the
			// active building and Update waits in eMapMove, which unlocks input when the move
			// ends.
			switch ((MissionTutorialMng.MissionState)TutorialMng.Inst.Mission.GetMissionState())
			{
			case MissionTutorialMng.MissionState.eStart:
			case MissionTutorialMng.MissionState.eRoom:
			case MissionTutorialMng.MissionState.eLastRoom:
				m_UIMng.Map3D.MoveCameraActiveBuilding();
				m_Step = Step.eMapMove;
				break;
			}
		}
		// Input stays locked through memory cleanup and the fade-in, and is unlocked only after
		// the hunt retry and deck checks finish.
		m_UIMng.Lock(true);
		yield return StartCoroutine(ZALDENEXApp.PSP2MemBlockAlloc(null));
		yield return Resources.UnloadUnusedAssets();
		AppMng.Inst.ManualFadeInAndLoadingL().DidEnd += delegate
		{
			// GC.Collect(1) collects generations 0 and 1 only.
			GC.Collect(1);
			UIHuntRetry.checkHuntRetry(delegate
			{
				UIDeckCheck.OpenCheck(delegate
				{
					m_UIMng.Lock(false);
				});
			});
			SoundMng.Inst.BGM.Play(SoundDefine.BGM.City);
			MCUIManager.SharedInstance.ForceUnlockInput();
		};
	}

	private void AllCameraEnable()
	{
		Camera[] array = UnityEngine.Object.FindObjectsOfType<Camera>();
		foreach (Camera camera in array)
		{
			camera.enabled = true;
		}
	}

	private void QuestStartDirection()
	{
		m_Step = Step.eQuestDirection;
	}

	private void QuestEndDirection()
	{
		m_Step = Step.eQuestDirection;
	}

	protected override void SetNextScene(Define.EScene scene)
	{
		// Does nothing unless the fade reports IsOpen. In that case the step is unchanged, so the
		// eQuestDirection step tries again on the next frame.
		if (GraphicsMng.Inst.Fade.IsOpen)
		{
			AppMng.Inst.SetNextScene(scene, 0.3f, 0.1f, 0.3f, null, false);
			m_Step = Step.eEnd;
		}
	}

	protected override void OpenPresentBox()
	{
	}

	private void BtnCardBattle()
	{
		SetNextScene(Define.EScene.eCardBattle);
	}

	private void BtnHuntPerfoemanceCheck()
	{
	}

	private void BtnBack()
	{
		// Fades out and moves to ePresentBoxOut, which waits for the fade to end before it closes
		// the box and fades back in.
		AppMng.Inst.GraphicsMng.Fade.Out(0.5f);
		m_Step = Step.ePresentBoxOut;
	}

	private void btntest()
	{
	}
}
