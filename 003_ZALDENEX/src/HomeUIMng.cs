/*
 * Sets up and controls the home screen's UI: the event stage, info bar, header hooks, 3D map,
 * input cover, mission markers and tutorial layer. Lock switches the cover collider and the map's
 * input together, and header recovery dialogs call it while they are open. Quest and event calls
 * pass through to the shared event stage.
 */
using System;
using UnityEngine;

public class HomeUIMng
{
	private GameObject m_Parent;

	private Collider m_Cover;

	private HomeMapMng m_Map3D;

	private GameObject m_BtnPresentBox;

	private UIInfobar m_InfoBar;

	public HomeMapMng Map3D
	{
		get
		{
			return m_Map3D;
		}
		private set
		{
		}
	}

	public HomeUITutorial Tutorial
	{
		get;
		private set;
	}

	public void Init(SceneHome sceneHome, bool isTutorial)
	{
		m_Parent = GameObject.Find("UI_Home/Camera/Panel");
		EventStage.Create(m_Parent);
		EventStage.Inst.SetShakeObject(sceneHome.EVENT_SHAKE_OBJECT, 50f);
		// Before the first opening tutorial finishes, only the video object is hidden. The info
		// bar, header and 3D map are not created, so m_InfoBar and m_Map3D stay null in that case.
		if (!TutorialMng.Inst.IsFinished(TutorialDefine.ETutorialEvent.eOpening1))
		{
			m_Parent.transform.FindChild("Video_Noizu").gameObject.SetActive(false);
		}
		else
		{
			m_InfoBar = UIInfobar.Attach(sceneHome.INFO_BAR, m_Parent);
			m_InfoBar.Init(false);
			GraphicsMng.Inst.Fade.DidEnd += delegate
			{
				if (!isTutorial)
				{
					m_InfoBar.SetRecent();
				}
			};
			UIHeader header = UIHeader.Open();
			header.DidOpenRecover += delegate
			{
				Lock(true);
			};
			header.DidCloseRecover += delegate
			{
				Lock(false);
			};
			m_Map3D = GameObject.Find("Home_3DMap").AddComponent<HomeMapMng>();
			m_Map3D.Init(sceneHome);
		}
		m_Cover = GameObject.Find("UI_Home/Camera/Panel/Cover").GetComponent<Collider>();
		HUIMissionMarkerMng.Create();
		GameObject parent = GameObject.Find("UI_Home/Camera/Panel");
		Tutorial = HomeUITutorial.Create(isTutorial, parent);
		// Init always leaves input unlocked, and the scene locks it again as its own steps
		// require.
		Lock(false);
	}

	public void Update()
	{
	}

	public void Lock(bool on)
	{
		if (m_Cover != null)
		{
			m_Cover.enabled = on;
		}
		if (m_Map3D != null)
		{
			Map3D.Map.Lock(on);
		}
	}

	public void StartQuestEvent(int questID, bool clearFlg)
	{
		QuestInfo questInfo = QuestInfoMng.Inst.GetQuestInfo(questID);
		// When clearFlg is true the quest's end event plays, and otherwise its start event plays.
		if (clearFlg)
		{
			StartEvent(questInfo.EndEventID);
		}
		else
		{
			StartEvent(questInfo.StartEventID);
		}
	}

	public bool StartEvent(int eventID)
	{
		bool result = EventStage.Inst.Open(eventID, EventStage.ECloseMode.eAuto, UILabel.Effect.None);
		return result;
	}

	public bool IsEventEnd()
	{
		bool result = EventStage.Inst.IsClose();
		return result;
	}

	public void OpenPresentBox(Action didLoad)
	{
		if (didLoad != null)
		{
			didLoad();
		}
	}

	public void ClosePresentBox()
	{
		if (m_BtnPresentBox != null)
		{
			m_BtnPresentBox.SetActive(value: true);
		}
		m_InfoBar.BtnDisable();
		m_Map3D.Map.Lock(false);
	}
}
