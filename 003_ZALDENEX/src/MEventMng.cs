using UnityEngine;
using System.Collections;
using static MissionFieldDefine;
using System.Collections.Generic;

/// <summary>
/// Owns the current floor area, the event running on it and the queue of server requests that must
/// finish before that event may update.
/// </summary>
public class MEventMng
{
	// 現在の階 vs 移動予定のエリア
	public MissionFloorArea m_Floor = null;
	public MissionFloorArea m_Next = null;

	// イベント
	private MEventBase m_Event = null;
	private IMEDirection m_EDirection = null;
	private bool m_bInit = false;
	private bool m_isError = false;
	private bool m_isTimeOut = false;

	// スタックの物をさばいていく
	private Stack<EConnectWait> m_ConnectingStack = new Stack<EConnectWait>();
	private EConnectWait m_ConnectWait = EConnectWait.eNone;
	private bool m_isRight = false;
	private bool m_isClear = false;
	private enum EConnectWait : int {
		eNone = 0,
		eRoom,
		eTutorial,
		eProcess,
	}

	private bool m_tutrialStartEventDone = false;

	public MEventMng()
	{
	}

	public MissionFloorArea Floor
	{
		get
		{
			// Never returns null, so the Type checks in isNext, isLast and IsEventStart are safe
			// before Init.
			return m_Floor == null ? new MissionFloorArea() : m_Floor;
		}
		private set
		{
			m_Floor = value;
		}
	}

	public MissionFloorArea Next
	{
		get
		{
			return m_Next;
		}
		private set
		{
			m_Next = value;
		}
	}

	public MissionFloorArea EvFloor
	{
		get
		{
		    return m_Event == null ? new MissionFloorArea() : m_Event.Floor;
		}
	}

	public bool isNext
	{
		get
		{
		    return Floor.Type == MissionFloorArea.EType.eStairs;
		}
	}

	public bool isLast
	{
		get
		{
			return Floor.Type == MissionFloorArea.EType.eLastRoom;
		}
	}

	public bool isMoveDirection
	{
		get
		{
			return m_EDirection != null;
		}
	}

	public MissionFloorArea.EStairsType LevelDir { get; private set; }

	public bool isError { get { return m_isError; } }

	/// <summary>
	/// ミッションタイマーが0になったことを通知する
	/// タイマーがUpdateを回しているので、MEventManagerからReset処理が呼ばれると0になったままタイマーが止まる
	/// 次にUpdateが回ったタイミングでtimeOutフラグが消えるので、処理される前に false ならないようにする
	/// </summary>
	public bool isTimeOut
	{
		get { return m_isTimeOut; }
		// Only ever sets the flag; assigning false leaves a raised time-out in place, so it cannot
		// be lost before it is handled.
		set { m_isTimeOut |= value; }
	}

	/// <summary>
	/// 初期化する
	/// </summary>
	public void Init()
	{
		// Nothing in this class sets m_bInit, so this guard does not stop a second mission-start
		// request.
		if( m_bInit )
		{
			return;
		}
		GameMng.Inst.MissionInfo.FloorMng.RequestMissionStart( ref m_Floor );
		m_Floor.Dump();
		m_Next = GameMng.Inst.MissionInfo.FloorMng.GetNextFloorArea();

		LevelDir = (MissionFloorArea.EStairsType)GameMng.Inst.MissionInfo.QuestInfo.Mission_LevelDirection;
	}

	public bool UpdateFloor()
	{
		MissionFloorArea tmp = null;
		// The step request's result replaces the current floor; m_Next is read afterwards so it
		// follows the new floor.
		GameMng.Inst.MissionInfo.FloorMng.AfterRequestMissionStep( ref tmp );
		m_Floor = tmp;
		m_Next = GameMng.Inst.MissionInfo.FloorMng.GetNextFloorArea();
		Memory.GCCollect();

		m_Floor.Dump();
		return true;
	}

    public bool IsStepDirection()
    {
        return GameMng.Inst.MissionInfo.FloorMng.StepCounter.isEvent;
    }

	public EFieldType GetDirectionFieldType()
	{
		var s = GameMng.Inst.MissionInfo.FloorMng.StepCounter;
		if( s.isEvent == false )
		{
			return EFieldType.ePassage;
		}
		// A branch step or branch start counts as a dead end even though the step is an event.
		if( s.isBrunchStep || s.isBrunchStart )
		{
			return EFieldType.eDeadEnd;
		}
		if( s.isHiddenRoot )
		{
			return EFieldType.eDeadEnd;
		}

		return EFieldType.ePassage;
	}

	public EFieldType GetFieldType(MissionFloorArea floor)
	{
		if( floor == null )
		{
			return EFieldType.eMax;
		}
		return floor.GetFieldType();
	}

	public EFieldType GetFieldType()
	{
		return GetFieldType(Floor);
	}

	/// <summary>
	/// 回線接続
	/// </summary>
	public bool EventConnectWait()
	{
		// Returns true while a request is pending or was just popped, so UpdateEvent holds the
		// event until the stack is empty.
		switch( m_ConnectWait )
		{
		case EConnectWait.eProcess:
			{
				if( GameMng.Inst.MissionInfo.FloorMng.RequestMissionProcess(m_isRight, m_isClear, ref m_isError) )
				{
					// The wait clears only once the request reports done; m_isError carries any
					// failure for the event to check.
					m_ConnectWait = EConnectWait.eNone;
					isTimeOut = GameMng.Inst.MissionInfo.QuestInfo.isTimeOver;
				}
			}
			return true;
		case EConnectWait.eRoom:
			{
				if( GameMng.Inst.MissionInfo.FloorMng.RequestMissionEnter(ref m_isError) )
				{
					m_ConnectWait = EConnectWait.eNone;
					isTimeOut = GameMng.Inst.MissionInfo.QuestInfo.isTimeOver;
				}
			}
			return true;
		case EConnectWait.eTutorial:
			{
				if( GameMng.Inst.MissionInfo.FloorMng.RequestTutorialIncrement(ref m_isError) )
				{
					m_ConnectWait = EConnectWait.eNone;
				}
			}
			return true;
		case EConnectWait.eNone:
		default:
		{
			if( m_ConnectingStack.Count > 0 )
			{
				// Popping costs one frame: the request is sent on the next call, not this one.
				m_ConnectWait = m_ConnectingStack.Pop();
				return true;
			}
		}
		break;
		}
		return false;
	}

	/// <summary>
	/// 現在のエリアで、戦闘に成功したかどうか
	/// </summary>
	public bool IsClearBattle( MissionFloorArea area )
	{
		// The area argument is ignored here and in the next two methods; all three read the same
		// server-side state.
		return GameMng.Inst.MissionInfo.FloorMng.IsMissionStateClear();
	}

	/// <summary>
	/// 現在のエリアで、戦闘に成功したかどうか
	/// </summary>
	public bool IsClearBattleInRoom( MissionFloorArea area )
	{
		return GameMng.Inst.MissionInfo.FloorMng.IsMissionStateClear();
	}

	/// <summary>
	/// 現在のエリアで、イベントリストに成功したかどうか
	/// </summary>
	public bool IsClearRoomEvent( MissionFloorArea area )
	{
		return GameMng.Inst.MissionInfo.FloorMng.IsMissionStateClear();
	}

	/// <summary>
	/// 現在のエリアにいるエネミー情報を保存する（戦闘に移る前に呼ぶ）
	/// </summary>
	public bool SetMissionBattle( MissionFloorArea area )
	{
		int iEnemyId = 0;
		iEnemyId = area.GetEnemyId();
		// An enemy id of zero means no battle, and nothing is stored for the battle scene.
		if( iEnemyId == 0 )
		{
			return false;
		}

		if( area.Type == MissionFloorArea.EType.eLastRoom )
		{
			TutorialMng.Inst.Mission.SetMissionState();
		}

		GameMng.Inst.MissionInfo.BattleDeckID = iEnemyId;
		GameMng.Inst.MissionInfo.isBattle = true;
		return true;
	}

	/// <summary>
	/// 戦闘から戻ってきたかどうか
	/// </summary>
	public bool IsReturnedBattle()
	{
		return GameMng.Inst.MissionInfo.isBattle;
	}

	/// <summary>
	/// 戦闘状態にする
	/// </summary>
	public void SetReturnedBattle()
	{
		GameMng.Inst.MissionInfo.isBattle = true;
	}

	/// <summary>
	/// 戦闘状態を解除する
	/// </summary>
	public void ResetMissionBattle()
	{
		GameMng.Inst.MissionInfo.FinishMissionBattle();
	}

	public void SetStairsEnd()
	{
		GameMng.Inst.MissionInfo.EndStairs();
	}

	/// <summary>
	/// 次の階にいく
	/// </summary>
	public void SetNextFloor()
	{
		GameMng.Inst.MissionInfo.SetNextFloor();
	}

	public bool IsEventStart()
	{
		if( Floor.Type == MissionFloorArea.EType.eStairs  ||
		    Floor.Type == MissionFloorArea.EType.eLastRoom  ||
		    Floor.Type == MissionFloorArea.EType.eBranch  ||
		    Floor.Type == MissionFloorArea.EType.eRoom  ||
		    Floor.Type == MissionFloorArea.EType.eEnemy  ||
		    Floor.Type == MissionFloorArea.EType.eNone )
		{
			return true;
		}

		// Other types, such as treasure and normal events, start only when their event count is
		// zero.
		return Floor.EventCount == 0;
	}

	public bool SetMissionEvent(SceneMission scene)
	{
		switch( m_Floor.Type )
		{
		case MissionFloorArea.EType.eBranch:
			{
				m_Event = new MEventBrunch(Floor, scene.FieldMng, scene.EffectMng, scene.DirectionMng, scene);
			}
			break;
		case MissionFloorArea.EType.eRoom:
			{
				m_Event = CreateRoom(scene);
			}
			break;
		case MissionFloorArea.EType.eTreasure:
			{
				m_Event = new MEventTreasureV2(Floor, scene);
			}
			break;
		case MissionFloorArea.EType.eEnemy:
			{
				m_Event = new MEventEnemy(Floor, scene.EffectMng);
			}
			break;
		case MissionFloorArea.EType.eLastRoom:
			{
				m_Event = CreateLastRoom(scene);
			}
			break;
		case MissionFloorArea.EType.eStairs:
			{
				m_Event = new MEventNextFloor(Floor, scene.FieldMng, scene.DirectionMng);
			}
			break;
		case MissionFloorArea.EType.eNormalEvent:
			{
				m_Event = CreateNormalEvent(scene);
			}
			break;
		default:
			m_Event = CreateNone(scene);
			break;
		}
		// Only CreateNormalEvent can return null, for an unlisted NormalEvent_Type; the floor then
		// has no event.
		if( m_Event == null )
		{
			return false;
		}
		m_Event.Init( this, scene.UIMng );
		return true;
	}

	public bool EventStart(MissionFloorArea.EType eventType)
	{
		if( m_Event == null )
		{
			return false;
		}
		return m_Event.Start(eventType);
	}

	public bool UpdateEvent()
	{
		if( m_Event == null )
		{
			return false;
		}
		if( EventConnectWait() )
		{
			return true;
		}
		return m_Event.Update();
	}

	public bool IsSuccess()
	{
		// Reports failure while the event is still running; the result counts only once it has
		// finished.
		if( m_Event == null || m_Event.isEvent )
		{
			return false;
		}
		return m_Event.isSuccess;
	}

	public void EventEnd()
	{
		m_Event = null;
	}

	public void MissionSuccess(SceneMission scene)
	{
		if( m_Event == null )
		{
			return;
		}
		m_Event.MissionSuccess(scene);
	}

	public void MissionFailed(SceneMission scene)
	{
		if( m_Event == null )
		{
			return;
		}
		m_Event.MissionFailed(scene);
	}

	public bool LastEvent()
	{
		if( m_Event == null )
		{
			return false;
		}
		// LastUpdate returning false ends the event and drops it, so later calls return false.
		if( m_Event.LastUpdate() )
		{
			return true;
		}
		EventEnd();
		return false;
	}

	public void PushProcess(bool isRight, bool isClear)
	{
		m_isRight = isRight;
		m_isClear = isClear;
		m_ConnectingStack.Push(EConnectWait.eProcess);
		// Cleared when queued so an error from an earlier request does not fail the new one.
		m_isError = false;
	}

	public void PushRoom()
	{
		// The door sound depends on the map, and in the park and station also on whether this is
		// the last room; unknown areas use the hospital sound.
		switch(GetMissionArea())
		{
		default:
		case EArea.eHospital:
			AppMng.Inst.SoundMng.SE.Play(SoundDefine.SE.SND1001, false, false);
			break;
		case EArea.eStreet:
		case EArea.eJail:
			AppMng.Inst.SoundMng.SE.Play(SoundDefine.SE.SND1002, false, false);
			break;
		case EArea.ePark:
			if(isLast == false)
			{
				AppMng.Inst.SoundMng.SE.Play(SoundDefine.SE.SND1004, false, false);
			}
			else
			{
				AppMng.Inst.SoundMng.SE.Play(SoundDefine.SE.SND1002, false, false);
			}
			break;
		case EArea.eStation:
			if(isLast == false)
			{
				AppMng.Inst.SoundMng.SE.Play(SoundDefine.SE.SND1003, false, false);
			}
			else
			{
				AppMng.Inst.SoundMng.SE.Play(SoundDefine.SE.SND1001, false, false);
			}
			break;
		}
		m_ConnectingStack.Push(EConnectWait.eRoom);
		m_isError = false;
	}

	public void PushTutorial()
	{
		m_ConnectingStack.Push(EConnectWait.eTutorial);
		m_isError = false;
	}

	public bool UpdateEventDirection()
	{
		if( m_EDirection == null )
		{
			return false;
		}
		if( m_EDirection.Update() )
		{
			return true;
		}
		m_EDirection = null;
		return false;
	}

	public void SetEventDirection(SceneMission scene, System.Action didEnd)
	{
		MStepCounter counter = GameMng.Inst.MissionInfo.FloorMng.StepCounter;

		if( counter.isEvent == false )
		{
			m_EDirection = new IMEDirection(scene.UIMng);
			m_EDirection.DidEnd = didEnd;
			return;
		}
		if( counter.isBrunchStep || counter.isBrunchStart  )
		{
			m_EDirection = new MEDirBrunch(counter.isBrunchStart, scene.UIMng);
			m_EDirection.DidEnd = didEnd;
			return;
		}
		if( counter.isHiddenRoot )
		{
			m_EDirection = new MEDirHiddenEnd(scene.UIMng);
			m_EDirection.DidEnd = didEnd;
			return;
		}

		m_EDirection = new IMEDirection(scene.UIMng);
		m_EDirection.DidEnd = didEnd;
	}

	public EArea GetMissionArea()
	{
		return (EArea)GameMng.Inst.MissionInfo.FloorMng.GetQuestInfo().Mission_MapType;
	}

	/// <summary>
	/// ラストルーム
	/// </summary>
	private MEventBase CreateLastRoom(SceneMission scene)
	{
		QuestInfo questInfo = GameMng.Inst.MissionInfo.QuestInfo;

		bool isLst = questInfo.IsLastEvent(Floor);
		if( isLst  )
		{
			// イベント戦闘
			if( Floor.LastRoom_Type == MissionFloorArea.ELastRoomType.eEventBattle )
			{
				return new MEventLastEventBattle(Floor, scene);
			}
			// ボスとの戦闘
			if( Floor.LastRoom_Type == MissionFloorArea.ELastRoomType.eBattle  ||
			    Floor.LastRoom_Type == MissionFloorArea.ELastRoomType.eEventBattleLoseEvent  ||
			    Floor.LastRoom_Type == MissionFloorArea.ELastRoomType.eEventBattleWinEvent ||
			    Floor.LastRoom_Type == MissionFloorArea.ELastRoomType.eEventBattleEvent )
			{
				return new MEventLastBattle(Floor, scene);
			}
		}

		return new MEventLastEvent(Floor, true);
	}

	/// <summary>
	/// ノーマルルーム
	/// </summary>
	private MEventBase CreateRoom(SceneMission scene)
	{
		if( Floor.Room_Type == MissionFloorArea.ERoomType.eBattle )
		{
			return new MEventDoorBattle(Floor, scene.EffectMng, scene);
		}

		if( (Floor.Room_Type == MissionFloorArea.ERoomType.eClearEvent) && (Floor.Room_ClearEvent_Type == MissionFloorArea.ERoomClearEventType.eBattle) )
		{
			return new MEventDoorBattle(Floor, scene.EffectMng, scene);
		}

		if( Floor.Room_Type == MissionFloorArea.ERoomType.eEventBattle )
		{
			return new MEventDoorEventBattle(Floor, scene.EffectMng, scene);
		}

		if( (Floor.Room_Type == MissionFloorArea.ERoomType.eClearEvent) && (Floor.Room_ClearEvent_Type == MissionFloorArea.ERoomClearEventType.eEventBattle) )
		{
			return new MEventDoorEventBattle(Floor, scene.EffectMng, scene);
		}

		if( Floor.Room_Type == MissionFloorArea.ERoomType.eCamp )
		{
			return new MEventDoorCamp(Floor, scene.FieldMng);
		}

		if( Floor.Room_Type == MissionFloorArea.ERoomType.eShortCut )
		{
			return new MEventDoorHidden(Floor, scene.FieldMng);
		}

		if( TutorialMng.Inst.IsExec() && Floor.RoomIndex == 0 )
		{
			return new MEventTutorialDoor(Floor, scene.FieldMng);
		}

		return new MEventDoor(Floor, scene.FieldMng);
	}

	/// <summary>
	/// ノーマルイベント（通常ルートにあるイベント）
	/// </summary>
	private MEventBase CreateNormalEvent(SceneMission scene)
	{
		switch( Floor.NormalEvent_Type )
		{
		case MissionFloorArea.ENormalEventType.eHole:
			{
				return new MEventNHole(Floor, scene);
			}
		case MissionFloorArea.ENormalEventType.eSensor:
			{
				return new MEventSensor(Floor, scene);
			}
		case MissionFloorArea.ENormalEventType.eShortCut:
			{
				return new MEventNShortCut(Floor, scene);
			}
		case MissionFloorArea.ENormalEventType.eRubble:
			{
				return new MEventNRubble(Floor, scene.DirectionMng);
			}
		case MissionFloorArea.ENormalEventType.eBomb:
			{
				return new MEventNBomb(Floor, scene);
			}
		case MissionFloorArea.ENormalEventType.eFood:
			{
				return new MEventNFood(Floor);
			}
		case MissionFloorArea.ENormalEventType.eChara:
			{
				return new MEventTalk(Floor);
			}
		}
		return null;
	}

	/// <summary>
	/// イベントなしのエリア用
	/// </summary>
	private MEventBase CreateNone(SceneMission scene)
	{
		// The tutorial start event is shown only once per manager, on the first hex, while the
		// tutorial runs.
		if( TutorialMng.Inst.IsExec() && Floor.HexIndex == 0 && m_tutrialStartEventDone == false )
		{
			m_tutrialStartEventDone = true;
			return new MEventTutorialStart(Floor, scene.FieldMng);
		}
		return new MEventNone(Floor, scene.FieldMng);
	}
}
