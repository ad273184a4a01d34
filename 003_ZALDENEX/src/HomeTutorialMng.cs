/*
 * Drives the home screen while the tutorial runs. TutorialStep is copied from TutorialMng in Init;
 * Done advances it and tells TutorialMng to finish the step and move to its next event.
 * CheckTutorial picks a fade-in and a BGM action by step, and IsScorllLock names the steps that
 * lock scrolling. UpdateTutorialBtn caches, for each of seven button slots, what the static
 * checkFooterButtonActiveAtTutorial allows. That static check reads TutorialMng's progress
 * directly, not TutorialStep.
 */
using UnityEngine;

using EBtn = TutorialDefine.EBtn;

public class HomeTutorialMng
{
	// ----------------------------- Define
	private const int BTN_MAX = 7;

	// ----------------------------- Proerty
	public int TutorialStep { get; private set; }

	// ----------------------------- Field
	private bool m_IsUpdateCoin = false;
	/// <summary>
	/// Indexed by EBtn value cast to int. All entries stay false until UpdateTutorialBtn runs.
	/// </summary>
	private bool[] m_BtnEnable = new bool[BTN_MAX];

	// ----------------------------- Init

	public HomeTutorialMng()
	{
		BootInit();
	}

	public void BootInit()
	{
		for( int i = 0; i < BTN_MAX; i++ )
		{
			m_BtnEnable[i] = false;
		}
		TutorialStep = 0;
	}

	public void Init()
	{
		TutorialStep = TutorialMng.Inst.GetDone();
	}

	// ----------------------------- Execute Method

	public void Done()
	{
		TutorialStep++;

		// TutorialMng is told the step is done before it is asked to set up the next event.
		TutorialMng.Inst.Done();
		TutorialMng.Inst.SetNextEvent();

		string strl =
			"[HomeTutorialMng] DoneStep : " + ((TutorialDefine.ETutorialEvent)(TutorialStep - 1)).ToString() +
				"\n[HomeTutorialMng] NextStep : " + ((TutorialDefine.ETutorialEvent)(TutorialStep)).ToString();
	}

	/// <summary>
	/// Returns true when the current step has a scripted screen entry. The two opening steps fade
	/// in over 1 second and stop the BGM when the fade ends. The listed story and pre-feature steps
	/// fade in over 0.3 seconds and then play the City BGM.
	/// </summary>
	public bool CheckTutorial()
	{
		bool executed = false;

		switch((TutorialDefine.ETutorialEvent)TutorialStep)
		{
		case TutorialDefine.ETutorialEvent.eOpening1:
		case TutorialDefine.ETutorialEvent.eOpening2:
			GraphicsMng.Inst.Fade.In(1.0f);
			GraphicsMng.Inst.Fade.DidEnd += delegate {
				SoundMng.Inst.BGM.Stop();
			};
			executed = true;
			break;
		case TutorialDefine.ETutorialEvent.eBeforeMerge:
		case TutorialDefine.ETutorialEvent.eBeforeCocktail:
		case TutorialDefine.ETutorialEvent.eBeforePrologue:
		case TutorialDefine.ETutorialEvent.ePrologue1:
		case TutorialDefine.ETutorialEvent.ePrologue2:
		case TutorialDefine.ETutorialEvent.ePrologue3:
		case TutorialDefine.ETutorialEvent.Hunt2Prologue:
		case TutorialDefine.ETutorialEvent.eBeforeFieldDeck:
		case TutorialDefine.ETutorialEvent.eCardbattle:
		case TutorialDefine.ETutorialEvent.eBeforeMission:
			GraphicsMng.Inst.Fade.In(0.3f);
			GraphicsMng.Inst.Fade.DidEnd += delegate {
				SoundMng.Inst.BGM.Play(SoundDefine.BGM.City);
			};
			executed = true;
			break;
		}
	 
		// For any step not listed above this stays false, and no fade is started.
		return executed;
	}

	/// <summary>
	/// Returns true only for eBeforeFieldDeck and eBeforePrologue.
	/// </summary>
	public bool IsScorllLock()
	{
		switch((TutorialDefine.ETutorialEvent)TutorialStep)
		{
		case TutorialDefine.ETutorialEvent.eBeforeFieldDeck:
		case TutorialDefine.ETutorialEvent.eBeforePrologue:
			return true;
		}
		return false;
	}

	public void UpdateTutorialBtn()
	{
		for( int i = 0; i < BTN_MAX; i++ )
		{
			m_BtnEnable[i] = checkFooterButtonActiveAtTutorial((EBtn)i);
		}
	}
	
	/// <summary>
	/// No range check is made, so index must lie within 0 to BTN_MAX - 1.
	/// </summary>
	public bool GetEnableBtn(int index)
	{
		return m_BtnEnable[index];
	}

	/// <summary>
	/// Once set, this flag stays true; BootInit does not clear it.
	/// </summary>
	public void SetEndUpdateCoin()
	{
		m_IsUpdateCoin = true;
	}

	public bool GetEndUpdateCoin()
	{
		return m_IsUpdateCoin;
	}

	/// <summary>
	/// When no tutorial is running, every button is enabled. Otherwise the choice depends on
	/// TutorialMng's done step: most listed steps disable every button or enable only the one
	/// button the step leads to, while eMax and any step not listed enable every button.
	/// </summary>
	public static bool checkFooterButtonActiveAtTutorial(EBtn button)
	{
		if( !TutorialMng.Inst.IsExec() ) { return true; }

		switch((TutorialDefine.ETutorialEvent)TutorialMng.Inst.GetDone())
		{
		case TutorialDefine.ETutorialEvent.eOpening1:
		case TutorialDefine.ETutorialEvent.eOpening2:
			return false;
		case TutorialDefine.ETutorialEvent.Hunt2Prologue:
			return false;
		case TutorialDefine.ETutorialEvent.Hunt2Start:
			if( button == EBtn.eHunter ){ return true; }
			return false;
		case TutorialDefine.ETutorialEvent.eBeforeFieldDeck:
			return false;
		case TutorialDefine.ETutorialEvent.eDeckFieldEdit:
			if( button == EBtn.eCard ){ return true; }
			return false;
		case TutorialDefine.ETutorialEvent.eBeforeMission:
			return false;
		case TutorialDefine.ETutorialEvent.eStartMission:
		case TutorialDefine.ETutorialEvent.eFindDoor:
			// During these mission steps only Quest is enabled, and only while no mission quest is
			// in progress.
			if( GameMng.Inst.QuestMng.QuestInfoMng.GetExecQuestByType(QuestDefine.EType.eMission) == null && button == EBtn.eQuest ){ return true; }
			return false;
		// Every button is disabled while in the mission scene or while a mission quest runs.
		// Otherwise Quest is enabled if a cleared mission quest exists, and Colosseum if not.
		case TutorialDefine.ETutorialEvent.eInColiseum:
			if( AppMng.Inst.NowScene == Define.EScene.eMission )
			{
				return false;
			}
			if( GameMng.Inst.QuestMng.QuestInfoMng.GetExecQuestByType(QuestDefine.EType.eMission) != null )
			{
				return false;
			}
			if( GameMng.Inst.QuestMng.QuestInfoMng.IsExistClearMissionQuest() )
			{
				if( button == EBtn.eQuest ){ return true; }
			}
			else
			{
				if( button == EBtn.eColosseum ){ return true; }
			}
			return false;
		case TutorialDefine.ETutorialEvent.eDeckColEdit:
		case TutorialDefine.ETutorialEvent.eSelectColiseum:
			if( button == EBtn.eColosseum ){ return true; }
			return false;
		case TutorialDefine.ETutorialEvent.eBeforeMerge:
			return false;
		case TutorialDefine.ETutorialEvent.eMergeButton:
		case TutorialDefine.ETutorialEvent.eSacrificeSelect:
		case TutorialDefine.ETutorialEvent.eMergeExec:
			if( button == EBtn.eCard ){ return true; }
			return false;
		case TutorialDefine.ETutorialEvent.eBeforeCocktail:
			return false;
		case TutorialDefine.ETutorialEvent.eCocktailButton:
		case TutorialDefine.ETutorialEvent.eCocktailExec:
			if( button == EBtn.eCard ){ return true; }
			return false;
		case TutorialDefine.ETutorialEvent.eBeforePrologue:
		case TutorialDefine.ETutorialEvent.ePrologue1:
		case TutorialDefine.ETutorialEvent.ePrologue2:
			return false;
		case TutorialDefine.ETutorialEvent.eMax:
			return true;
		}

		return true;
	}
}
