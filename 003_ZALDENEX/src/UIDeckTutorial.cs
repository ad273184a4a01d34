/*
 * Runs the deck-edit tutorial overlay. Create instantiates the prefab and attaches this component
 * to its panel; Init then finds the sort pointer and builds an event stage under the main UI
 * panel. Display(true) reads the colosseum tutorial step and, for the two deck-edit steps, opens
 * the current tutorial event. When that event closes, the sort pointer is shown, IsEnd turns true
 * and the PSP2 cursor moves to the auto-edit button.
 */
using UnityEngine;
using System;

public class UIDeckTutorial : MonoBehaviour
{
	bool	 m_Init					  = false;
	bool	 m_Disp					  = false;
	bool	 m_IsEnd				  = false;
	
	int		 m_Step					  = 0;
	TutorialDefine.ETutorialEvent m_TutorialStep= TutorialDefine.ETutorialEvent.eInColiseum;
	
	SceneDeckEdit m_Scene				= null;
	
	GameObject m_IconSort	= null;
	
	EventStage m_EventStage = null;
	
	public static UIDeckTutorial Create()
	{
		GameObject tutorialUI = Instantiate(MCSceneAssets.Load("DeckEdit/UI_Tutorial_DeckEdit")) as GameObject;
		
		UIDeckTutorial instance = tutorialUI.transform.FindChild("Anchor/Panel").gameObject.AddComponent<UIDeckTutorial>();
		instance.Init();
		
		return instance;
	}
	
	public void Init()
	{
		// Create calls Init, and Start calls it again; the flag keeps the second call from
		// building a second event stage.
		if(m_Init == true) return;
		
		m_Scene		  = GameMng.Inst.ThisScene<SceneDeckEdit>();
		
		m_Disp		  = false;
		m_IsEnd 	  = false;
		m_Step		  = 0;
		
		m_TutorialStep= TutorialDefine.ETutorialEvent.eOpening1;
		
		m_IconSort		 = transform.FindChild ("Icon_Triangle_Osusume").gameObject;
		
		GameObject panelObj = GameObject.Find("MainUI/Camera/Anchor/Panel");
		m_EventStage   = EventStage.Create(m_Scene.EVENT_STAGE, panelObj);
		ParentChild.MakeParentChild(panelObj, m_EventStage.gameObject);
			
		Invalid();
		
		m_Init = true;
	}

	public void Invalid()
	{
		m_IconSort		.SetActive (false);
	}

	// 表示開始
	public void Display(bool disp)
	{
		// Display(false) leaves all state as it is.
		if(disp == true)
		{
			m_TutorialStep = (TutorialDefine.ETutorialEvent)(TutorialMng.Inst.Colosseum.TutorialStep);
			m_IsEnd 	   = false;
			
			// For any other step, IsEnd stays false and no event opens.
			switch(m_TutorialStep)
			{
			case TutorialDefine.ETutorialEvent.eDeckFieldEdit:
			case TutorialDefine.ETutorialEvent.eDeckColEdit:
				ExecDeckEdit();
				break;
			}
		}
	}

	public void SetDispSortIcon(bool disp)
	{
		m_IconSort.SetActive(disp);
	}
	
	public bool IsEnd()
	{
		return m_IsEnd;
	}
	
	void Start()
	{
		Init();
	}
	
	// 自動編成終了
	void ExecDeckEdit()
	{
		StartEvent(() => {
			m_IconSort.SetActive(true);
			m_IsEnd	= true;
			
			// カーソル変更(Auto Edit)
			PSP2CursorBase cursorAutoEdit = ((SceneDeckEdit)(GameMng.Inst.Scene)).DeckEditMenu.CursorAutoEdit;
			// The layer is set to 0 before the cursor is placed on the auto-edit entry.
			PSP2KeyInput.SetCurrentLayerID(0);
			PSP2KeyInput.SetCurrentCursor(cursorAutoEdit);
		});
	}

	void StartEvent(Action didEnd)
	{
		if(didEnd != null)
		{
			// The handler is added before Open, so it is in place when the event closes.
			EventStage.Inst.DidClose += didEnd;
		}
		
		EventStage.Inst.Open(GameMng.Inst.TutorialMng.GetTutorialEventId(0), EventStage.ECloseMode.eAuto);
		// 次のイベントを読む
		GameMng.Inst.TutorialMng.SetNextEvent();
	}

	// ダンプ
	void Dump()
	{
		string buf = string.Empty;
		
		buf +=  "Disp         : " + m_Disp.ToString() +
				"\nEndSection   : " + m_IsEnd.ToString() +
				"\nStep         : " + m_Step.ToString() +
				"\nEventID      : " + GameMng.Inst.TutorialMng.GetTutorialEventId(0).ToString("x8") +
				"\nTutorialStep : " + m_TutorialStep.ToString();
	}
}
