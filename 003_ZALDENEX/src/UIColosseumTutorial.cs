/*
 * Runs the colosseum tutorial steps. Create instantiates the prefab and stores the static
 * instance, and Init caches the arrow icons, hides ColiPanel and creates the EventStage.
 * Display(true) reads the current step from TutorialMng and opens that step's event. When the
 * event closes, the step's callback changes the UI, marks the step done, sets m_IsEnd and notifies
 * OnCloseMessageWindowDelegate, and callers poll IsNext and IsEnd.
 */
using System;
using UnityEngine;

public class UIColosseumTutorial : MonoBehaviour
{
	private enum ETimer
	{
		eWait,
		eTimer,
	}

	private TutorialDefine.ETutorialEvent m_TutorialStep = TutorialDefine.ETutorialEvent.eInColiseum;

	public Action<TutorialDefine.ETutorialEvent> OnCloseMessageWindowDelegate;

	private static UIColosseumTutorial ms_Inst = null;
	/// <summary>
	/// The setter is empty, so only Create assigns ms_Inst. An instance set up only through Start
	/// leaves Inst unchanged.
	/// </summary>
	public static   UIColosseumTutorial Inst
	{
		get
		{
			return  ms_Inst;
		}

		private set
		{
		}
	}

	public static UIColosseumTutorial Create()
	{
		GameObject tutorial = Instantiate(MCSceneAssets.Load("Colosseum/UI_Tutorial_Coliseum")) as GameObject;
			
		ms_Inst = tutorial.AddComponent<UIColosseumTutorial>();
		ms_Inst.Init();

		return ms_Inst;
	}

	public static GameObject CreateIconBattle(GameObject parent)
	{
		GameObject icon = Instantiate(MCSceneAssets.Load("Colosseum/Icon_Triangle_Nyuujou")) as GameObject;

		ParentChild.MakeParentChild(parent, icon);

		return icon;
	}

	private bool		m_Init;
	private bool		m_Disp;
	private bool		m_IsNext;
	private bool		m_IsEnd;
	private int			m_Step;
	private SceneColosseum	m_Scene;
	private GameObject	m_IconDeckCol;
	private GameObject	m_IconChara;
	private GameObject	m_ColiPanel;

	public void Init()
	{
		if(m_Init)
		{
			return;
		}

		m_Scene = GameMng.Inst.ThisScene<SceneColosseum>();
		m_Disp  = false;
		m_IsNext  = false;
		m_IsEnd   = false;
		m_Step   = 0;
		m_TutorialStep = TutorialDefine.ETutorialEvent.eInColiseum;

		m_IconDeckCol = transform.FindChild("Panel/Anchor/Icon/Icon_Triangle_Party").gameObject;
		m_IconChara = transform.FindChild("Panel/Anchor/Icon/Icon_Triangle_Chara").gameObject;
		// An object named ColiPanel must exist in the scene, because SetActive is called on the
		// result at once. It stays hidden until SetColiPanel is called.
		m_ColiPanel = GameObject.Find("ColiPanel");
		m_ColiPanel.SetActive(false);

		GameObject adv	= GameObject.Find("UI Colosseum/Camera/Anchor/Panel");
		EventStage.Create(m_Scene.EVENT_STAGE, adv);

		Invalid();

		m_Init = true;
	}

	public void Invalid()
	{
		m_IconDeckCol.SetActive(false);
		m_IconChara.SetActive(false);
	}

	public void Display(bool disp)
	{
		m_Disp    = disp;
		if(disp)
		{
			// eEndColiseum and eBeforeMerge share one handler. Any other step opens nothing, so
			// IsEnd stays false.
			m_TutorialStep	= (TutorialDefine.ETutorialEvent)TutorialMng.Inst.Colosseum.TutorialStep;
			{
				// Both flags are cleared before the event opens, so polling reports only the step
				// that is now running.
				m_IsNext   = false;
				m_IsEnd    = false;
				switch(m_TutorialStep)
				{
				case TutorialDefine.ETutorialEvent.eInColiseum:			 InColiseum(); break;
				case TutorialDefine.ETutorialEvent.eSelectColiseum:		 SelectColiseum(); break;
				case TutorialDefine.ETutorialEvent.eInLeaguePoint1:		 InLeaguePoint1();	break;
				case TutorialDefine.ETutorialEvent.eInLeaguePoint2:		 InLeaguePoint2();	break;
				case TutorialDefine.ETutorialEvent.eEndColiseum:
				case TutorialDefine.ETutorialEvent.eBeforeMerge:		 EndColiseum();	break;
				default: break;
				}
			}
		}
	}

	public void SetColiPanel()
	{
		m_ColiPanel.SetActive(true);
	}

	public bool IsNext()
	{
		return  m_IsNext;
	}

	public bool IsEnd()
	{
		return m_IsEnd;
	}

	// Mono
	// Use this for initialization
	private void Start()
	{
		// Createで初期化済みの場合は何もしない
		Init();
	}

	// Check
	private void OnCloseMessageWindow()
	{
		if (OnCloseMessageWindowDelegate !=  null)
		{
			OnCloseMessageWindowDelegate(m_TutorialStep);
		}
	}

	// Event
	private void StartEvent(Action didEnd)
	{
		//　成功した時に呼ばれる処理をセット
		if(didEnd != null)
		{
			// didEnd is added to DidClose with +=, and nothing here removes it again.
			EventStage.Inst.DidClose += didEnd;
		}
		// この関数の中で、統合演出用のイベントか通常のメッセージかを判定してくれる
		EventStage.Inst.Open(GameMng.Inst.TutorialMng.GetTutorialEventId(0), EventStage.ECloseMode.eAuto);

		// The tutorial moves to its next event right after Open, before this one has closed. The
		// id passed to Open was read before this call.
		GameMng.Inst.TutorialMng.SetNextEvent();
	}

	private void SetValidTutorialIcon()
	{
		UIColosseumLeaguePnl[] panels = FindObjectsOfType(typeof(UIColosseumLeaguePnl)) as UIColosseumLeaguePnl[];
		
		foreach(UIColosseumLeaguePnl panel in panels)
		{
			// Only the panel with Index 0 gets the tutorial icon.
			if(panel.Index == 0)
			{
				panel.SetDispIcon(true);
			}
		}
	}

	private void SetValidTutorialFrame()
	{
		// Turns on the sprite of every BlinkAnim in the scene. SetInValidTutorialFrame turns the
		// same sprites off in the eInLeaguePoint2 step.
		BlinkAnim[] anims = FindObjectsOfType(typeof(BlinkAnim)) as BlinkAnim[];
		
		foreach(BlinkAnim anim in anims)
		{
			anim.gameObject.GetComponent<UISprite>().enabled = true;
		}
	}

	private void SetInValidTutorialFrame()
	{
		BlinkAnim[] anims = FindObjectsOfType(typeof(BlinkAnim)) as BlinkAnim[];
		
		foreach(BlinkAnim anim in anims)
		{
			anim.gameObject.GetComponent<UISprite>().enabled = false;
		}
	}

	private void InColiseum()
	{
		StartEvent(() =>
		{
			m_IconDeckCol.SetActive(true);
			GameMng.Inst.TutorialMng.Colosseum.Done();
			m_IsEnd = true;

			OnCloseMessageWindow();
		});
	}
	
	private void SelectColiseum()
	{
		StartEvent(() =>
		{
			SetValidTutorialIcon();
			GameMng.Inst.TutorialMng.Colosseum.Done();
			m_IsEnd = true;

			OnCloseMessageWindow();
		});
	}

	private void  InLeaguePoint1()
	{
		StartEvent(() =>
		{
			SetValidTutorialFrame();
			// This is the only step that sets m_IsNext.
			m_IsNext = true;
			GameMng.Inst.TutorialMng.Colosseum.Done();
			m_IsEnd  = true;

			OnCloseMessageWindow();
		});
	}

	private void InLeaguePoint2()
	{
		StartEvent(() =>
		{
			SetInValidTutorialFrame();
			m_ColiPanel.SetActive(false);
			GameMng.Inst.TutorialMng.Colosseum.Done();
			m_IsEnd  = true;

			OnCloseMessageWindow();
		});
	}

	private void EndColiseum()
	{
		StartEvent(() =>
		{
			UITutorialReturnIcon.Create();

			// Expects a UIInfobar in the scene and calls BtnValid on the one it finds.
			UIInfobar	infobar	= FindObjectOfType(typeof(UIInfobar)) as UIInfobar;
			infobar.BtnValid();


			GameMng.Inst.TutorialMng.Colosseum.Done();
			m_IsEnd = true;
			
			OnCloseMessageWindow();
		});
	}

}
