using UnityEngine;
using ZALDENEX.Net;

/// <summary>
/// What stands on one hex of the mission map, read from the server's hex record (RocMissionHex)
/// and the master tables of the mission's floor. The hex carries the kind of event (Event), its
/// value (EventValue: the kind's sub-type, or the index into the floor's battle/treasure table) and
/// how often it has been done (EventCount); rooms carry their own record (RocMissionRoom).
/// A value of EventValue that packs two numbers holds the sub-type in its last two decimal digits
/// and the parameter above them (e.g. 102 = sub-type 2, parameter 1).
/// </summary>
public class MissionFloorArea
{
	/// <summary>Kind of event on the hex (RocMissionHex.Event).</summary>
	public enum EType
	{
		eNone,
		eLastRoom,
		eStairs,
		eRoom,
		eBranch,
		eEnemy,
		eTreasure,
		eNormalEvent,
	}

	/// <summary>Kind of a room (EventValue of a room hex).</summary>
	public enum ERoomType
	{
		eBattle,
		eEvent,
		eEventBattle,
		eClearEvent,
		eCamp,
		eShortCut,
		eFind,
	}

	/// <summary>Side and door style of a room (the room table's position).</summary>
	public enum ERoomDir
	{
		eLeft,
		eRight,
		eLeftMark1,
		eRightMark1,
		eLeftMark2,
		eRightMark2,
	}

	/// <summary>Event shown around a room battle.</summary>
	public enum ERoomEnemyEvent
	{
		eNone,
		eAfterBattle,
		eAfterBattleWin,
		eAfterBattleLose,
	}

	/// <summary>What a clear-condition room asks for.</summary>
	public enum ERoomClearEventType
	{
		eBattle,
		eEvent,
		eEventBattle,
		eShopOpen,
	}

	/// <summary>Kind of the last room (EventValue of a last-room hex).</summary>
	public enum ELastRoomType
	{
		eEvent,
		eBattle,
		eEventBattle,
		eEventBattleEvent,
		eEventBattleWinEvent,
		eEventBattleLoseEvent,
	}

	/// <summary>Event shown around a corridor enemy battle.</summary>
	public enum EEnemyEvent
	{
		eNone,
		eAfterBattle,
		eAfterBattleWin,
		eAfterBattleLose,
	}

	/// <summary>Kind of a corridor event (sub-type of EventValue).</summary>
	public enum ENormalEventType
	{
		eNone,
		eHole,
		eSensor,
		eShortCut,
		eRubble,
		eBomb,
		eFood,
		eChara,
	}

	/// <summary>The side that defuses a bomb.</summary>
	public enum ENormalEventBombCorrect
	{
		eLeft,
		eRight,
	}

	/// <summary>Direction of stairs (also QuestInfo.Mission_LevelDirection).</summary>
	public enum EStairsType
	{
		eDown,
		eUp,
		eHorizon,
	}

	/// <summary>The correct way at a branch (sub-type of EventValue).</summary>
	public enum EBranchDir
	{
		eLeft,
		eRight,
	}

	/// <summary>Kind of a branch (parameter of EventValue).</summary>
	public enum EBranchType
	{
		eNormal,
		eCoin,
		eBonusRoot,
	}

	/// <summary>Number of corridor looks a hex can take.</summary>
	private const int PASSAGE_VARIATION_MAX = 3;

	/// <summary>Room record state of a room whose battle is won.</summary>
	private const int ROOM_STATE_DONE = 2;

	private int m_CallType;
	private int m_ScenarioId;
	private int m_FloorNo;
	private int m_EventValue;

	public EType Type { get; private set; }
	public int HexIndex { get; private set; }
	public int EventCount { get; private set; }
	public RocMissionRoom[] RoomList { get; private set; }

	public ERoomType Room_Type { get; private set; }
	public ERoomDir Room_Dir { get; private set; }
	public int Room_Event_EventID { get; private set; }
	public ERoomEnemyEvent Room_Battle_EnemyEventType { get; private set; }
	public int Room_Battle_EnemyEventID { get; private set; }
	public int Room_Battle_EnemySilhouette { get; private set; }
	public ERoomClearEventType Room_ClearEvent_Type { get; private set; }
	public int Room_ClearEvent_EventID { get; private set; }
	public int Room_ClearEvent_EnemySilhouette { get; private set; }

	public ELastRoomType LastRoom_Type { get; private set; }
	public int LastRoom_Event_EventID { get; private set; }
	public int LastRoom_Event_AfterEventID { get; private set; }
	public int LastRoom_Battle_EnemyGroupID { get; private set; }
	public int LastRoom_Battle_EnemySilhouette { get; private set; }

	public EEnemyEvent Enemy_EnemyEvent { get; private set; }
	public int Enemy_EnemyEventID { get; private set; }
	public int Enemy_EnemySilhouette { get; private set; }

	public QuestDefine.EReward Treasure_Reware1 { get; private set; }
	public QuestDefine.EReward Treasure_Reware2 { get; private set; }
	public QuestDefine.EReward Treasure_Reware3 { get; private set; }
	public QuestDefine.EReward Treasure_Reware4 { get; private set; }
	public int Treasure_Reware1TemplateID { get; private set; }
	public int Treasure_Reware2TemplateID { get; private set; }
	public int Treasure_Reware3TemplateID { get; private set; }
	public int Treasure_Reware4TemplateID { get; private set; }

	public ENormalEventType NormalEvent_Type { get; private set; }
	public ENormalEventBombCorrect NormalEvent_Bomb_Correct { get; private set; }
	public bool NormalEvent_ShortCut_Correct { get; private set; }
	public int NormalEvent_Chara_EventID { get; private set; }

	/// <summary>Parameter of a corridor event (e.g. the rubble's material).</summary>
	public int NormalEvent_Param { get { return SubParam; } }

	public EBranchDir Branch_Correct { get; private set; }
	public EBranchType Branch_Type { get; private set; }

	/// <summary>
	/// An empty hex (no event, no rooms).
	/// </summary>
	public MissionFloorArea()
	{
		Type		= EType.eNone;
		RoomList	= new RocMissionRoom[0];
	}

	/// <summary>
	/// The hex of the mission's current floor. callType tells which request brought the mission
	/// (kept for Dump).
	/// </summary>
	public MissionFloorArea( int callType, RocMission mission, RocMissionHex hex ) : this()
	{
		m_CallType		= callType;
		m_ScenarioId	= mission.MissionScenarioId;
		m_FloorNo		= mission.Floor;
		m_EventValue	= hex.EventValue;
		HexIndex		= hex.HexIndex;
		EventCount		= hex.EventCount;
		RoomList		= ( hex.RoomList != null ) ? hex.RoomList : new RocMissionRoom[0];
		Type			= System.Enum.IsDefined( typeof(EType), hex.Event ) ? (EType)hex.Event : EType.eNone;

		switch( Type )
		{
		case EType.eRoom:			SetRoom();			break;
		case EType.eLastRoom:		SetLastRoom();		break;
		case EType.eEnemy:			SetEnemy();			break;
		case EType.eTreasure:		SetTreasure();		break;
		case EType.eNormalEvent:	SetNormalEvent();	break;
		case EType.eBranch:			SetBranch();		break;
		}
	}

	private int SubType		{ get { return m_EventValue % 100; } }
	private int SubParam	{ get { return m_EventValue / 100; } }

	private bool IsCampaign
	{
		get
		{
			QuestInfo quest = GameMng.Inst.MissionInfo.QuestInfo;
			return quest != null && quest.IsCampaign;
		}
	}

	public int RoomIndex
	{
		get { return ( RoomList.Length > 0 ) ? RoomList[0].RoomIndex : -1; }
	}

	/// <summary>
	/// The room's battle is won (room record state 2).
	/// </summary>
	public bool IsRoomDone
	{
		get { return RoomList.Length > 0 && RoomList[0].State == ROOM_STATE_DONE; }
	}

	/// <summary>
	/// The room's enemies were already fought (and not beaten) at least once.
	/// </summary>
	public bool IsWeakRoom
	{
		get { return RoomList.Length > 0 && RoomList[0].Count > 0 && RoomList[0].State != ROOM_STATE_DONE; }
	}

	public bool IsEventDone
	{
		get { return EventCount > 0; }
	}

	/// <summary>
	/// The hex may be walked past without taking part: its event is done or there is none.
	/// </summary>
	public bool IsDispensable
	{
		get { return Type == EType.eNone || IsEventDone; }
	}

	/// <summary>
	/// Corridor look of the hex, spread over the hexes of the floor.
	/// </summary>
	public int PassageVariation
	{
		get { return HexIndex % PASSAGE_VARIATION_MAX; }
	}

	public bool Branch_IsCoin
	{
		get { return Branch_Type == EBranchType.eCoin; }
	}

	/// <summary>
	/// Enemy group fought on this hex, or 0 when the hex has no battle.
	/// </summary>
	public int GetEnemyId()
	{
		switch( Type )
		{
		case EType.eEnemy:
			return m_EnemyId;
		case EType.eNormalEvent:
			return ( NormalEvent_Type == ENormalEventType.eSensor ) ? m_EnemyId : 0;
		case EType.eLastRoom:
			return LastRoom_Type == ELastRoomType.eEvent ? 0 : LastRoom_Battle_EnemyGroupID;
		case EType.eRoom:
			if( Room_Type == ERoomType.eBattle || Room_Type == ERoomType.eEventBattle )
			{
				return m_EnemyId;
			}
			if( Room_Type == ERoomType.eClearEvent && Room_ClearEvent_Type != ERoomClearEventType.eEvent )
			{
				return m_EnemyId;
			}
			return 0;
		}
		return 0;
	}

	/// <summary>
	/// Event (story) ID of the hex's room, or 0.
	/// </summary>
	public int GetEventId()
	{
		switch( Type )
		{
		case EType.eLastRoom:	return LastRoom_Event_EventID;
		case EType.eRoom:		return ( Room_Type == ERoomType.eClearEvent ) ? Room_ClearEvent_EventID : Room_Event_EventID;
		case EType.eEnemy:		return Enemy_EnemyEventID;
		}
		return 0;
	}

	/// <summary>
	/// Silhouette (3D enemy type) of an enemy group, or 0 when the group is unknown.
	/// </summary>
	public int GetEnemySilhouetteID( int enemyGroupId )
	{
		if( enemyGroupId == 0 )
		{
			return 0;
		}
		Tm_mission_enemy_list enemy = ZALDENEXApp.SharedInstance.ParamManager.GetTmMissionEnemy( enemyGroupId );
		return ( enemy != null ) ? enemy.silhouette : 0;
	}

	/// <summary>
	/// Corridor block that stands on this hex.
	/// </summary>
	public MissionFieldDefine.EFieldType GetFieldType()
	{
		switch( Type )
		{
		case EType.eBranch:
			return MissionFieldDefine.EFieldType.eJunction;
		case EType.eLastRoom:
			return MissionFieldDefine.EFieldType.eGoal;
		case EType.eStairs:
			return ( (EStairsType)GameMng.Inst.MissionInfo.QuestInfo.Mission_LevelDirection == EStairsType.eUp )
				? MissionFieldDefine.EFieldType.eStairUp : MissionFieldDefine.EFieldType.eStairDown;
		case EType.eNormalEvent:
			return ( NormalEvent_Type == ENormalEventType.eHole ) ? MissionFieldDefine.EFieldType.eHole : MissionFieldDefine.EFieldType.ePassage;
		case EType.eRoom:
			switch( Room_Dir )
			{
			case ERoomDir.eLeft:		return MissionFieldDefine.EFieldType.eDoorL;
			case ERoomDir.eRight:		return MissionFieldDefine.EFieldType.eDoorR;
			case ERoomDir.eLeftMark1:	return MissionFieldDefine.EFieldType.eDoorL_Mk1;
			case ERoomDir.eRightMark1:	return MissionFieldDefine.EFieldType.eDoorR_Mk1;
			case ERoomDir.eLeftMark2:	return MissionFieldDefine.EFieldType.eDoorL_Mk2;
			case ERoomDir.eRightMark2:	return MissionFieldDefine.EFieldType.eDoorR_Mk2;
			}
			break;
		}
		return MissionFieldDefine.EFieldType.ePassage;
	}

	public void Dump()
	{
		Debug.Log( "[MissionFloorArea] call:" + m_CallType + " scenario:" + m_ScenarioId + " floor:" + m_FloorNo
			+ " hex:" + HexIndex + " type:" + Type + " value:" + m_EventValue + " count:" + EventCount
			+ " room:" + RoomIndex + " enemy:" + GetEnemyId() + " event:" + GetEventId() );
	}

	//------------------------------------------------------------ decoding

	private int m_EnemyId;

	/// <summary>
	/// Room table row of the hex's first room, from the campaign or the normal table.
	/// </summary>
	private bool GetRoomRow( out int eventId, out int enemyId, out int afterEventId, out int position )
	{
		eventId = enemyId = afterEventId = position = 0;
		if( RoomList.Length == 0 )
		{
			return false;
		}
		ParamManager param = ZALDENEXApp.SharedInstance.ParamManager;
		if( IsCampaign )
		{
			Tm_campaign_mission_event_room_list row = param.GetTmCampaignMissionEventRoomList( m_ScenarioId, m_FloorNo, RoomIndex );
			if( row == null )
			{
				return false;
			}
			eventId = row.event_id; enemyId = row.enemy_id; afterEventId = row.after_event_id; position = row.position;
			return true;
		}
		Tm_mission_event_room_list room = param.GetTmMissionEventRoomList( m_ScenarioId, m_FloorNo, RoomIndex );
		if( room == null )
		{
			return false;
		}
		eventId = room.event_id; enemyId = room.enemy_id; afterEventId = room.after_event_id; position = room.position;
		return true;
	}

	private void SetRoom()
	{
		int eventId, enemyId, afterEventId, position;
		GetRoomRow( out eventId, out enemyId, out afterEventId, out position );
		Room_Type	= (ERoomType)SubType;
		Room_Dir	= System.Enum.IsDefined( typeof(ERoomDir), position ) ? (ERoomDir)position : ERoomDir.eLeft;
		m_EnemyId	= enemyId;
		Room_Event_EventID				= eventId;
		Room_Battle_EnemyEventID		= afterEventId;
		Room_Battle_EnemyEventType		= ( afterEventId == 0 ) ? ERoomEnemyEvent.eNone : (ERoomEnemyEvent)Mathf.Clamp( SubParam, (int)ERoomEnemyEvent.eAfterBattle, (int)ERoomEnemyEvent.eAfterBattleLose );
		Room_Battle_EnemySilhouette		= GetEnemySilhouetteID( enemyId );
		Room_ClearEvent_EventID			= eventId;
		Room_ClearEvent_EnemySilhouette	= Room_Battle_EnemySilhouette;
		if( enemyId != 0 && eventId != 0 )
		{
			Room_ClearEvent_Type = ERoomClearEventType.eEventBattle;
		}
		else if( enemyId != 0 )
		{
			Room_ClearEvent_Type = ERoomClearEventType.eBattle;
		}
		else
		{
			Room_ClearEvent_Type = ERoomClearEventType.eEvent;
		}
	}

	private void SetLastRoom()
	{
		int eventId, enemyId, afterEventId, position;
		GetRoomRow( out eventId, out enemyId, out afterEventId, out position );
		LastRoom_Type					= (ELastRoomType)SubType;
		LastRoom_Event_EventID			= eventId;
		LastRoom_Event_AfterEventID		= afterEventId;
		LastRoom_Battle_EnemyGroupID	= enemyId;
		LastRoom_Battle_EnemySilhouette	= GetEnemySilhouetteID( enemyId );
	}

	/// <summary>
	/// Corridor enemy, and the enemy a failed sensor calls: EventValue is the index into the floor's battle table.
	/// </summary>
	private void SetEnemy()
	{
		ParamManager param = ZALDENEXApp.SharedInstance.ParamManager;
		int battleId = IsCampaign
			? param.GetTmCampaignMissionFloorList( m_ScenarioId, m_FloorNo ).event_battle_id
			: param.GetTmMissionFloorList( m_ScenarioId, m_FloorNo ).event_battle_id;
		Tm_mission_event_battle_list battle = param.GetTmMissionEventBattleList( battleId, m_EventValue );
		if( battle == null )
		{
			return;
		}
		m_EnemyId				= battle.enemy_id;
		Enemy_EnemyEventID		= battle.event_id;
		Enemy_EnemyEvent		= ( battle.event_id == 0 ) ? EEnemyEvent.eNone : (EEnemyEvent)battle.event_type;
		Enemy_EnemySilhouette	= GetEnemySilhouetteID( battle.enemy_id );
	}

	/// <summary>
	/// Treasure: EventValue is the index into the floor's treasure table.
	/// </summary>
	private void SetTreasure()
	{
		ParamManager param = ZALDENEXApp.SharedInstance.ParamManager;
		int treasureId = IsCampaign
			? param.GetTmCampaignMissionFloorList( m_ScenarioId, m_FloorNo ).event_treasure_id
			: param.GetTmMissionFloorList( m_ScenarioId, m_FloorNo ).event_treasure_id;
		Tm_mission_event_treasure_list treasure = param.GetTmMissionEventTreasure( treasureId, m_EventValue );
		if( treasure == null )
		{
			return;
		}
		Treasure_Reware1 = (QuestDefine.EReward)treasure.reward_type_1;	Treasure_Reware1TemplateID = treasure.reward_id_1;
		Treasure_Reware2 = (QuestDefine.EReward)treasure.reward_type_2;	Treasure_Reware2TemplateID = treasure.reward_id_2;
		Treasure_Reware3 = (QuestDefine.EReward)treasure.reward_type_3;	Treasure_Reware3TemplateID = treasure.reward_id_3;
		Treasure_Reware4 = (QuestDefine.EReward)treasure.reward_type_4;	Treasure_Reware4TemplateID = treasure.reward_id_4;
	}

	private void SetNormalEvent()
	{
		NormalEvent_Type				= (ENormalEventType)SubType;
		NormalEvent_Bomb_Correct		= ( SubParam % 2 == 0 ) ? ENormalEventBombCorrect.eLeft : ENormalEventBombCorrect.eRight;
		NormalEvent_ShortCut_Correct	= SubParam != 0;
		NormalEvent_Chara_EventID		= SubParam;
		if( NormalEvent_Type == ENormalEventType.eSensor )
		{
			SetEnemy();
		}
	}

	private void SetBranch()
	{
		Branch_Correct	= ( SubType == 0 ) ? EBranchDir.eLeft : EBranchDir.eRight;
		Branch_Type		= System.Enum.IsDefined( typeof(EBranchType), SubParam ) ? (EBranchType)SubParam : EBranchType.eNormal;
	}
}
