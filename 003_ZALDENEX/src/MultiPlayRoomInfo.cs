using System;
using System.Collections.Generic;
using ZALDENEX.Net;

/// <summary>
/// The room of a multi hunt: the rooms found by a search, the room chosen or opened (operation,
/// leader, conditions, password), the Photon servers for it and the members in its four slots.
/// </summary>
public class MultiPlayRoomInfo
{
	private MultiPlaySearchRoomInfo[] m_RoomList = new MultiPlaySearchRoomInfo[0];
	private MultiPlaySearchRoomInfo m_RoomJoinCheck;
	private MultiPlayRoomPhotonInfo m_PhotonInfo = new MultiPlayRoomPhotonInfo();
	private MultiPlayMemberInfo[] m_RoomPlayerInfo = new MultiPlayMemberInfo[MultiPlayPrepareNetwork.DMPP_MULTIMAX];

	private MultiPlayOperationInfo m_Operation;
	private int m_OperationID;
	private int m_RoomIndex = -1;
	private int m_RoomLeaderPlayerID;
	private bool m_IsRoomHost;
	private int m_RoomTargetID;
	private int m_RoomTrendID;
	private string m_RoomPassword = string.Empty;
	private bool m_IsRoomPassword;
	private int m_RecruitmentChangeRoomTargetID;
	private int m_RecruitmentChangeRoomTrendID;
	private string m_RecruitmentChangeRoomPassword = string.Empty;
	private int m_PlayerIndex;

	/// <summary>Rooms of the last search.</summary>
	public MultiPlaySearchRoomInfo[] RoomList { get { return m_RoomList; } }
	/// <summary>The room the join check accepted (its Photon server and room name).</summary>
	public MultiPlaySearchRoomInfo RoomJoinCheck { get { return m_RoomJoinCheck; } }
	public MultiPlayRoomPhotonInfo PhotonInfo { get { return m_PhotonInfo; } }
	/// <summary>Members by slot; an empty slot is null. Slot 0 is the leader.</summary>
	public MultiPlayMemberInfo[] RoomPlayerInfo { get { return m_RoomPlayerInfo; } }

	public MultiPlayOperationInfo Operation { get { return m_Operation; } }
	public int OperationID { get { return m_OperationID; } }
	/// <summary>Position of the chosen room in RoomList; -1 when none is chosen.</summary>
	public int RoomIndex { get { return m_RoomIndex; } }
	public int RoomLeaderPlayerID { get { return m_RoomLeaderPlayerID; } }
	/// <summary>True when the local player opened the room.</summary>
	public bool IsRoomHost { get { return m_IsRoomHost; } }
	public int RoomTargetID { get { return m_RoomTargetID; } }
	public int RoomTrendID { get { return m_RoomTrendID; } }
	public string RoomPassword { get { return m_RoomPassword; } }
	/// <summary>True when the room is entered or opened with a password.</summary>
	public bool IsRoomPassword { get { return m_IsRoomPassword; } }
	public int RecruitmentChangeRoomTargetID { get { return m_RecruitmentChangeRoomTargetID; } }
	public int RecruitmentChangeRoomTrendID { get { return m_RecruitmentChangeRoomTrendID; } }
	public string RecruitmentChangeRoomPassword { get { return m_RecruitmentChangeRoomPassword; } }
	/// <summary>The local player's slot in the room.</summary>
	public int PlayerIndex { get { return m_PlayerIndex; } }

	/// <summary>Number of filled slots.</summary>
	public int GetRoomPlayerCount
	{
		get
		{
			int count = 0;
			foreach (MultiPlayMemberInfo info in m_RoomPlayerInfo)
			{
				if (info != null)
				{
					count++;
				}
			}
			return count;
		}
	}

	/// <summary>Player IDs of the filled slots, in slot order.</summary>
	public int[] GetRoomPlayerArrId
	{
		get
		{
			List<int> list = new List<int>();
			foreach (MultiPlayMemberInfo info in m_RoomPlayerInfo)
			{
				if (info != null)
				{
					list.Add(info.PlayerId);
				}
			}
			return list.ToArray();
		}
	}

	/// <summary>
	/// Keeps the rooms a search found.
	/// </summary>
	public void SetRoomList(RocMultiplayRoom[] list)
	{
		m_RoomList = new MultiPlaySearchRoomInfo[(list == null) ? 0 : list.Length];
		for (int i = 0; i < m_RoomList.Length; i++)
		{
			m_RoomList[i] = new MultiPlaySearchRoomInfo(list[i]);
		}
	}

	/// <summary>
	/// Keeps the room the join check answered with.
	/// </summary>
	public void SetRoomJoinCheck(RocMultiplayRoom roc)
	{
		m_RoomJoinCheck = new MultiPlaySearchRoomInfo(roc);
	}

	/// <summary>
	/// Makes the joined room's Photon server the one to connect to.
	/// </summary>
	public void SetPhotonListInRoomJoinCheck()
	{
		m_PhotonInfo.Set(new MultiPlayRoomPhotonInfo.PhotonInfo(-1, m_RoomJoinCheck.PhotonUrl, m_RoomJoinCheck.PhotonPort, 0, m_RoomJoinCheck.IsValidCustomAuth));
	}

	/// <summary>
	/// Keeps the Photon servers offered for opening a room.
	/// </summary>
	public void SetRoomPhotonList(RocMultiplayRoomPhoton[] list)
	{
		m_PhotonInfo.Set(list);
	}

	/// <summary>
	/// Keeps the one Photon server given for the room.
	/// </summary>
	public void SetRoomMasterPhotonList(RocMultiplayRoomPhoton roc)
	{
		m_PhotonInfo.Set(new MultiPlayRoomPhotonInfo.PhotonInfo(roc));
	}

	/// <summary>
	/// Chooses the operation.
	/// </summary>
	public void SetOperation(MultiPlayOperationInfo info)
	{
		m_Operation = info;
		m_OperationID = info.TemplateID;
	}

	/// <summary>
	/// Opens a room as its host with the given operation and conditions.
	/// </summary>
	public void SetRoomHost(int operationID, int target, int trend, string password)
	{
		SetOperationByID(operationID);
		m_IsRoomHost = true;
		m_RoomIndex = -1;
		m_RoomLeaderPlayerID = GameMng.Inst.PlayerInfo.PlayerID;
		m_RoomTargetID = target;
		m_RoomTrendID = trend;
		m_RoomPassword = password;
	}

	/// <summary>
	/// Chooses a room of the search list (before joining it); a password is typed in afterwards.
	/// </summary>
	public void SetRoomIn(MultiPlaySearchRoomInfo info)
	{
		SetRoomFrom(info);
		m_RoomIndex = Array.IndexOf(m_RoomList, info);
		m_RoomPassword = string.Empty;
		m_IsRoomPassword = info.NeedPassword;
	}

	/// <summary>
	/// Enters the room at index of the search list, once the join check accepted it.
	/// </summary>
	public void SetRoomInJoin(int index)
	{
		SetRoomFrom(m_RoomList[index]);
		m_RoomIndex = index;
	}

	/// <summary>
	/// Sets the password typed in and whether the room has one.
	/// </summary>
	public void SetPassword(string password, bool isPassword)
	{
		m_RoomPassword = password;
		m_IsRoomPassword = isPassword;
	}

	/// <summary>
	/// Keeps the conditions shown in the recruitment dialog.
	/// </summary>
	public void ChangeRecruitmentRoomCondition(int target, int trend, string password)
	{
		m_RecruitmentChangeRoomTargetID = target;
		m_RecruitmentChangeRoomTrendID = trend;
		m_RecruitmentChangeRoomPassword = password;
	}

	/// <summary>
	/// Sets the password shown in the recruitment dialog and whether the room has one.
	/// </summary>
	public void SetRecruitmentChangePassword(string password, bool isPassword)
	{
		m_RecruitmentChangeRoomPassword = password;
		m_IsRoomPassword = isPassword;
	}

	/// <summary>
	/// Puts a member into a slot (null empties it).
	/// </summary>
	public void SetMultiPlayer(MultiPlayMemberInfo info, int index)
	{
		m_RoomPlayerInfo[index] = info;
	}

	/// <summary>
	/// Empties every slot.
	/// </summary>
	public void DelAllMultiPlayer()
	{
		for (int i = 0; i < m_RoomPlayerInfo.Length; i++)
		{
			m_RoomPlayerInfo[i] = null;
		}
	}

	/// <summary>
	/// Sets the local player's slot.
	/// </summary>
	public void SetPlayerIndex(int index)
	{
		m_PlayerIndex = index;
	}

	private void SetRoomFrom(MultiPlaySearchRoomInfo info)
	{
		SetOperationByID(info.OperationTemplateID);
		m_IsRoomHost = false;
		m_RoomLeaderPlayerID = info.LeaderPlayerID;
		m_RoomTargetID = info.Target;
		m_RoomTrendID = info.Trend;
	}

	private void SetOperationByID(int operationID)
	{
		m_OperationID = operationID;
		List<MultiPlayOperationInfo> list = GameMng.Inst.MultiPlayInfo.OperationInfo;
		m_Operation = (list == null) ? null : list.Find(p => p.TemplateID == operationID);
	}
}
