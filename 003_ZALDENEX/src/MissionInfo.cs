using System;
using ZALDENEX.Net;

/// <summary>
/// The dungeon (mission) the player is in: which quest it belongs to, whether it is running,
/// the battle and event state inside it, and the server requests that move through it. The
/// replies land in FloorMng through NetCaches. That a mission runs is saved locally (quest data),
/// so the title can resume it after a restart.
/// </summary>
public class MissionInfo
{
	/// <summary>
	/// Floors, rooms and the server's mission records.
	/// </summary>
	public MissionFloorMng FloorMng { get; private set; }

	/// <summary>
	/// The quest of the mission running (or run last).
	/// </summary>
	public QuestInfo QuestInfo { get; private set; }

	/// <summary>
	/// True while a mission runs; Home is then redirected to the mission scene.
	/// </summary>
	public bool ExecMission { get; set; }

	/// <summary>
	/// True until the mission scene has shown the start of the mission.
	/// </summary>
	public bool MissionStart { get; set; }

	public bool IsCampaignQuest { get; set; }
	public bool isBattle { get; set; }
	public bool isEvent { get; set; }
	public bool isBattleSkip { get; set; }

	/// <summary>
	/// Enemy group (battle deck) of the battle being fought.
	/// </summary>
	public int BattleDeckID { get; set; }

	/// <summary>
	/// The branch the player chose at a junction.
	/// </summary>
	public MissionFloorArea.EBranchDir selectBrunchDir { get; set; }

	/// <summary>
	/// True once the last stairs of the floor were reached.
	/// </summary>
	public bool isEndStairs { get; private set; }

	/// <summary>
	/// The quest (ID and start date) the mission scene last ran, to tell a resumed quest from a new
	/// one.
	/// </summary>
	public int ExecedQuestID { get; set; }
	public ulong ExecedQuestStartDate { get; set; }

	public void Init()
	{
		FloorMng = new MissionFloorMng();
		FloorMng.Init();
		QuestInfo = null;
		ExecMission = false;
		MissionStart = false;
		IsCampaignQuest = false;
		FinishMissionBattle();
		isEvent = false;
		isEndStairs = false;
	}

	public void Dispose()
	{
		if (FloorMng != null)
		{
			FloorMng.Dispose();
			FloorMng = null;
		}
		QuestInfo = null;
	}

	#region start and end

	/// <summary>
	/// Starts (or resumes) the quest's mission from the title.
	/// </summary>
	public void StartQuestFromTitle(QuestInfo questInfo, Action<bool> didEnd)
	{
		StartQuest(questInfo, didEnd);
	}

	/// <summary>
	/// Starts (or resumes) the quest's mission from home.
	/// </summary>
	public void StartQuestFromHome(QuestInfo questInfo, Action<bool> didEnd)
	{
		StartQuest(questInfo, didEnd);
	}

	/// <summary>
	/// Makes the quest the running mission and saves that it runs. Only mission quests can run.
	/// </summary>
	void StartQuest(QuestInfo questInfo, Action<bool> didEnd)
	{
		if (questInfo == null || questInfo.Type != QuestDefine.EType.eMission)
		{
			didEnd(false);
			return;
		}
		QuestInfo = questInfo;
		IsCampaignQuest = questInfo.IsCampaign;
		ExecMission = true;
		MissionStart = true;
		isEvent = false;
		isEndStairs = false;
		FinishMissionBattle();
		// The floor kept by the mission scene (LastFloor) stays, so a resumed mission goes on
		// where it was left.
		SaveExecMission();
		didEnd(true);
	}

	/// <summary>
	/// Fetches where the player stands in the mission, to start playing it.
	/// </summary>
	public void StartMission(Action<bool> didLoad)
	{
		if (IsCampaignQuest)
		{
			ZALDENEXNetManager.SharedInstance.NetAPI.Campaign.RequestCampaignStartQuest(QuestInfo.ID, didLoad);
		}
		else
		{
			ZALDENEXNetManager.SharedInstance.NetAPI.Mission.RequestMissionGetLastInfo(QuestInfo.SeanarioID, didLoad);
		}
	}

	/// <summary>
	/// Leaves the mission scene for Home (retreat, or the end of a timed-out quest): the mission no
	/// longer runs here, so Home is not sent back to it, while the floor kept by the mission scene
	/// stays for entering the quest again.
	/// </summary>
	public void Pause()
	{
		ExecMission = false;
		FinishMissionBattle();
		isEvent = false;
		SaveExecMission();
	}

	/// <summary>
	/// The mission was cleared.
	/// </summary>
	public void Clear()
	{
		EndMission();
	}

	/// <summary>
	/// The mission failed (time over or lost).
	/// </summary>
	public void Failed()
	{
		EndMission();
	}

	/// <summary>
	/// The mission's quest was cancelled.
	/// </summary>
	public void Cancel()
	{
		EndMission();
	}

	void EndMission()
	{
		ExecMission = false;
		MissionStart = false;
		FinishMissionBattle();
		isEvent = false;
		isEndStairs = false;
		SaveExecMission();
	}

	/// <summary>
	/// Saves whether (and which) mission runs.
	/// </summary>
	void SaveExecMission()
	{
		ZALDENEX.LocalData localData = ZALDENEXApp.SharedInstance.LocalData;
		localData.Quest.Update();
		localData.WriteToQuestData();
	}

	/// <summary>
	/// Takes the quest's newest state after the quest list was fetched again.
	/// </summary>
	public void UpdateQuestInfo()
	{
		if (QuestInfo == null) return;
		QuestInfo latest = IsCampaignQuest
			? GameMng.Inst.PlayerInfo.Campaign.GetQuestInfo(QuestInfo.ID)
			: GameMng.Inst.QuestMng.QuestInfoMng.GetQuestInfo(QuestInfo.ID);
		if (latest == null) return;
		QuestInfo = latest;
		// The floors hold the quest only once the mission scene has set the mission up (InitMission).
		if (FloorMng.GetQuestInfo() != null)
		{
			FloorMng.UpdateQuestInfo();
		}
	}

	#endregion

	#region inside the mission

	public void FinishMissionBattle()
	{
		isBattle = false;
		isBattleSkip = false;
	}

	/// <summary>
	/// The last stairs of the floor were reached.
	/// </summary>
	public void EndStairs()
	{
		isEndStairs = true;
	}

	/// <summary>
	/// The player went down to the next floor.
	/// </summary>
	public void SetNextFloor()
	{
		isEndStairs = false;
	}

	/// <summary>
	/// Moves on to the next area, taking the chosen branch.
	/// </summary>
	public void StepMission(Action<bool> didLoad)
	{
		Action<bool, bool> didEnd = (bool success, bool isOutOfDate) => didLoad(success);
		if (IsCampaignQuest)
		{
			ZALDENEXNetManager.SharedInstance.NetAPI.Campaign.RequestCampaignMissionStep(QuestInfo.ID, QuestInfo.SeanarioID, selectBrunchDir, didEnd);
		}
		else
		{
			ZALDENEXNetManager.SharedInstance.NetAPI.Mission.RequestMissionStep(QuestInfo.SeanarioID, selectBrunchDir, didEnd);
		}
	}

	/// <summary>
	/// Sends the outcome of the area's event (side taken, success).
	/// </summary>
	public void ProceedMission(bool isRight, bool isSuccess, Action<bool> didLoad)
	{
		Action<bool, bool> didEnd = (bool success, bool isOutOfDate) => didLoad(success);
		if (IsCampaignQuest)
		{
			ZALDENEXNetManager.SharedInstance.NetAPI.Campaign.RequestCampaignMissionProcess(QuestInfo.ID, QuestInfo.SeanarioID, isRight, isSuccess, false, didEnd);
		}
		else
		{
			ZALDENEXNetManager.SharedInstance.NetAPI.Mission.RequestMissionProcess(QuestInfo.SeanarioID, isRight, isSuccess, didEnd);
		}
	}

	/// <summary>
	/// Enters a room of the area.
	/// </summary>
	public void EnterRoom(int roomIndex, Action<bool> didLoad)
	{
		Action<bool, bool> didEnd = (bool success, bool isOutOfDate) => didLoad(success);
		if (IsCampaignQuest)
		{
			ZALDENEXNetManager.SharedInstance.NetAPI.Campaign.RequestCampaignMissionEnter(QuestInfo.ID, QuestInfo.SeanarioID, roomIndex, didEnd);
		}
		else
		{
			ZALDENEXNetManager.SharedInstance.NetAPI.Mission.RequestMissionEnter(QuestInfo.SeanarioID, roomIndex, didEnd);
		}
	}

	#endregion
}
