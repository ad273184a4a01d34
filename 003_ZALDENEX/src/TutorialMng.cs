using UnityEngine;
using System;

using TLogEvent = TutorialDefine.ETutorialEvent;
using TRivision = TutorialDefine.ETutorialRivision;
using TEventScene = TutorialDefine.EEventScene;

/// <summary>
/// The first-play tutorial. The server counts finished chapters (the player's tutorial count,
/// read as a revision); the client walks the events of the current chapter one step at a time
/// (GetDone / Done) and asks the server to count a chapter when it is played through. Once the
/// server has counted a chapter the step stands at least at the next chapter's first event, as
/// the scenes that have it counted move on by themselves. The per-scene parts (home, hunt,
/// mission, arena, merge, friend) follow the same step.
/// </summary>
public class TutorialMng
{
	/// <summary>
	/// First ID of the tutorial block in the event (story) table; event step n plays event
	/// TUTORIAL_EVENT_ID_BASE + n.
	/// </summary>
	public const int TUTORIAL_EVENT_ID_BASE = 0x1000;

	TutorialData[] m_EventList = null;
	int m_Step = 0;
	int m_FollowedRevision = -1;

	public static TutorialMng Inst { get { return GameMng.Inst.TutorialMng; } }

	public HomeTutorialMng Home { get; private set; }
	public HuntTutorialMng Hunt { get; private set; }
	public MissionTutorialMng Mission { get; private set; }
	public ColosseumTutorialMng Colosseum { get; private set; }
	public MergeTutorialMng Merge { get; private set; }
	public FriendTutorialMng Friend { get; private set; }

	/// <summary>
	/// Event ID of the step to play next, set by SetNextEvent.
	/// </summary>
	public int TutorialEventID { get; private set; }

	/// <summary>
	/// True once the server marked the whole tutorial finished.
	/// </summary>
	public bool IsEnd { get { return GameMng.Inst.PlayerInfo.IsTutorialEnd; } }

	public void Init()
	{
		int max = (int)TLogEvent.eMax;
		m_EventList = new TutorialData[max];
		for (int i = 0; i < max; i++)
		{
			TLogEvent ev = (TLogEvent)i;
			TRivision rivision = GetRivision(ev);
			// The last event of a chapter is the one whose end the server counts.
			bool isIncrement = (i + 1 == max) || GetRivision((TLogEvent)(i + 1)) != rivision;
			m_EventList[i] = new TutorialData(GetEventScene(ev), rivision, 0, CalcHexEventID(i), isIncrement);
		}
		m_Step = 0;
		m_FollowedRevision = -1;
		TutorialEventID = CalcHexEventID(0);

		Home = new HomeTutorialMng();
		Hunt = new HuntTutorialMng();
		Mission = new MissionTutorialMng();
		Colosseum = new ColosseumTutorialMng();
		Merge = new MergeTutorialMng();
		Friend = new FriendTutorialMng();
	}

	public void Dispose()
	{
		m_EventList = null;
		Home = null;
		Hunt = null;
		Mission = null;
		Colosseum = null;
		Merge = null;
		Friend = null;
	}

	/// <summary>
	/// True while the tutorial still has steps to play.
	/// </summary>
	public bool IsExec()
	{
		return !IsEnd && DoneStep < (int)TLogEvent.eMax;
	}

	/// <summary>
	/// Chapters the server has counted.
	/// </summary>
	public TRivision GetRevision()
	{
		return (TRivision)GameMng.Inst.PlayerInfo.TutorialCount;
	}

	/// <summary>
	/// True when the server's count is exactly rivision.
	/// </summary>
	public bool IsRevision(TRivision rivision)
	{
		return GetRevision() == rivision;
	}

	/// <summary>
	/// True once the chapter ending in rivision was counted (or the tutorial ended).
	/// </summary>
	public bool IsDone(TRivision rivision)
	{
		return IsEnd || (int)GetRevision() >= (int)rivision;
	}

	/// <summary>
	/// True once the step ev was played.
	/// </summary>
	public bool IsDone(TLogEvent ev)
	{
		return IsEnd || DoneStep > (int)ev;
	}

	/// <summary>
	/// True once the event ev was played through in this run or an earlier one.
	/// </summary>
	public bool IsFinished(TLogEvent ev)
	{
		return IsDone(ev) || m_EventList[(int)ev].IsDone;
	}

	/// <summary>
	/// The step to play next.
	/// </summary>
	public int GetDone()
	{
		return DoneStep;
	}

	/// <summary>
	/// The current step was played; moves on to the next.
	/// </summary>
	public void Done()
	{
		Done(DoneStep);
	}

	/// <summary>
	/// The given step was played; the next one follows it.
	/// </summary>
	public void Done(int step)
	{
		if (step < 0 || step >= (int)TLogEvent.eMax) return;
		m_EventList[step].DoneEvent();
		m_Step = step + 1;
	}

	/// <summary>
	/// Puts the step (back) at the first event of the first chapter the server has not counted
	/// yet, e.g. after login or registration.
	/// </summary>
	public void EditDone()
	{
		m_Step = 0;
		m_FollowedRevision = -1;
		SetNextEvent();
	}

	/// <summary>
	/// The step to play, moved on (never back) past the events of the chapters the server has
	/// counted since it last looked.
	/// </summary>
	int DoneStep
	{
		get
		{
			int revision = (int)GetRevision();
			if (revision != m_FollowedRevision)
			{
				m_FollowedRevision = revision;
				int step = m_Step;
				while (m_Step < (int)TLogEvent.eMax && (int)m_EventList[m_Step].Rivision <= revision)
				{
					m_EventList[m_Step].DoneEvent();
					m_Step++;
				}
				if (m_Step != step)
				{
					TutorialEventID = CalcHexEventID(m_Step);
				}
			}
			return m_Step;
		}
	}

	/// <summary>
	/// Makes the current step's event the one to play.
	/// </summary>
	public void SetNextEvent()
	{
		TutorialEventID = CalcHexEventID(DoneStep);
	}

	/// <summary>
	/// The event ID offset steps after the current one.
	/// </summary>
	public int GetTutorialEventId(uint offset = 0)
	{
		return CalcHexEventID(DoneStep + (int)offset);
	}

	public int CalcHexEventID(int step)
	{
		return TUTORIAL_EVENT_ID_BASE + step;
	}

	/// <summary>
	/// Refreshes which footer buttons the current step allows.
	/// </summary>
	public void TutorialValidButton()
	{
		Home.UpdateTutorialBtn();
	}

	/// <summary>
	/// Has the server count the current chapter; didEnd runs once it answered successfully.
	/// </summary>
	public void RequestPlayerIncrementTutorial(Action didEnd)
	{
		ZALDENEXNetManager.SharedInstance.NetAPI.Player.RequestPlayerIncrementTutorial((bool success) =>
		{
			if (success && didEnd != null) didEnd();
		});
	}

	/// <summary>
	/// Has the server count the chapter ending in rivision unless it already is; didEnd runs once
	/// it is counted.
	/// </summary>
	public void RequestPlayerIncrementTutorial(TRivision rivision, Action didEnd)
	{
		RequestPlayerIncrementTutorial(rivision, (bool success) =>
		{
			if (success && didEnd != null) didEnd();
		});
	}

	public void RequestPlayerIncrementTutorial(TRivision rivision, Action<bool> didLoad)
	{
		if (IsDone(rivision))
		{
			didLoad(true);
			return;
		}
		ZALDENEXNetManager.SharedInstance.NetAPI.Player.RequestPlayerIncrementTutorial(didLoad);
	}

	/// <summary>
	/// Counts the current chapter and moves the step to the next chapter's first event.
	/// </summary>
	public void RequestPlayerIncrementTutorialEx(Action didEnd)
	{
		RequestPlayerIncrementTutorial(() =>
		{
			EditDone();
			if (didEnd != null) didEnd();
		});
	}

	/// <summary>
	/// The chapter of an event: the count the server has once it is played through (the
	/// chapters between the named revisions are one below the next name).
	/// </summary>
	static TRivision GetRivision(TLogEvent ev)
	{
		if (ev <= TLogEvent.eHuntResult) return TRivision.eHunt1Complete;
		if (ev <= TLogEvent.eDescriptionHunt2) return TRivision.eHunt2Complete;
		if (ev <= TLogEvent.eDeckFieldEdit) return TRivision.eDeckFieldComplete;
		if (ev <= TLogEvent.eCardbattle) return TRivision.eVsOliverComplete;
		if (ev <= TLogEvent.eStartMission) return TRivision.eDungeonClear - 1;
		if (ev <= TLogEvent.eFindDoor) return TRivision.eDungeonClear;
		if (ev <= TLogEvent.eDeckColEdit) return TRivision.eAreanaComplete - 1;
		if (ev <= TLogEvent.eEndColiseum) return TRivision.eAreanaComplete;
		if (ev <= TLogEvent.eMergeExec) return TRivision.eBoostComplete - 1;
		return TRivision.eBoostComplete;
	}

	static TEventScene GetEventScene(TLogEvent ev)
	{
		switch (ev)
		{
		case TLogEvent.eDescriptionHunt1:
		case TLogEvent.eHuntResult:
		case TLogEvent.eDescriptionHunt2:
			return TEventScene.eHunt;
		case TLogEvent.eCardbattle:
			return TEventScene.eCardBattle;
		case TLogEvent.eStartMission:
		case TLogEvent.eTouchPanel:
		case TLogEvent.eFindDoor:
			return TEventScene.eMission;
		}
		if (ev >= TLogEvent.eInColiseum && ev <= TLogEvent.eEndColiseum) return TEventScene.eColosseum;
		if (ev >= TLogEvent.eBeforeMerge) return TEventScene.eMerge;
		return TEventScene.eHome;
	}
}
