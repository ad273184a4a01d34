 /*
  * Holds the display values of one multiplayer room listing. DummyInit fills it with values
  * derived from an index, or Init fills it from a room search result. Its properties are
  * read-only, and only ChangeRoomCondition overwrites target, trend and password afterwards.
  */
 using System;

public class MultiHuntRoomModel {
	public string RoomMasterName {
		get {
			return m_RoomMasterName;
		}
	}
	public int RoomMasterIconID {
		get {
			return m_RoomMasterIconID;
		}
	}
	public int RoomTarget {
		get {
			return m_RoomTarget;
		}
	}
	public int RoomTrend {
		get {
			return m_RoomTrend;
		}
	}
	
	public string Password {
		get {
			return m_RoomPassword;
		}
	}
	
	public bool FriendOnlyFlag {
		get {
			// Odd indexes count as friend-only: index 3 gives true, index 4 gives false.
			if((m_index&1) == 0) {
				return false;
			} else {
				return true;
			}
		}
	}
	
	public int MemberMax {
		get {
			return m_MemberMax;
		}
	}
	
	public int MemberNum {
		get {
			return m_MemberNum;
		}
	}

	public int OpenDatetime {
		get {
			return m_OpenDatetime;
		}
	}

	public MultiPlayOperationInfo RoomOperationInfo {
		get {
			return m_RoomOperationInfo;
		}
	}
	
	private int							m_index = 0;
	private int							m_RoomTarget	= 0;
	private int							m_RoomTrend 	= 0;
	private string						m_RoomPassword	= null;
	private int							m_MemberMax		= 0;
	private int							m_MemberNum		= 0;
	private MultiPlayOperationInfo 		m_RoomOperationInfo = null;
	private MultiPlaySearchRoomInfo     m_RoomInfo = null;
	private int 						m_OpenDatetime = 0;
	private string						m_RoomMasterName = null;
	private int							m_RoomMasterIconID = 0;

	/// <summary>
	/// Dummy values come from Index alone: index 5 gives 2 members out of 4 (5 % 4 + 1) and
	/// password 55555, while index 0 gets an empty password.
	/// </summary>
	public void DummyInit(int Index) {
		m_index = Index;
		m_RoomMasterName = "RoomMasterName" + Index;
		m_RoomMasterIconID = 251658272 + m_index;
		m_RoomTarget = m_index;
		m_RoomTrend = m_index;		
		if(Index == 0) {
			m_RoomPassword = string.Empty;
		} else {
			// Equals Index*11111 as text, padded by D5 to at least five digits, so index 12 gives
			// the six digits 133332.
			m_RoomPassword = ((Index*10000) + (Index*1000) + (Index*100)+ (Index*10)+Index).ToString("D5");
		}
		m_MemberMax = 4;
		m_MemberNum = m_index % 4 + 1;
		m_RoomOperationInfo = new MultiPlayOperationInfo();
	}
	public void ChangeRoomCondition(int Target, int Trend, string Password) {
		m_RoomTarget = Target;
		m_RoomTrend = Trend;
		m_RoomPassword = Password;
	}
	
	/// <summary>
	/// Copies listing fields from roomInfo, which must not be null; the stored Index drives
	/// FriendOnlyFlag and, when a password is needed, the same Index-based password as DummyInit.
	/// </summary>
	public void Init(int Index, MultiPlaySearchRoomInfo roomInfo, MultiPlayOperationInfo operationInfo) {
		m_RoomInfo = roomInfo;
		m_index = Index;
		m_RoomMasterName = m_RoomInfo.LeaderPlayerName;
		m_RoomMasterIconID = m_RoomInfo.LeaderPlayerIcon;
		m_RoomTarget = m_RoomInfo.Target;
		m_RoomTrend = m_RoomInfo.Trend;
		if(m_RoomInfo.NeedPassword == false) {
			m_RoomPassword = string.Empty;
		} else {
			m_RoomPassword = ((Index*10000) + (Index*1000) + (Index*100)+ (Index*10)+Index).ToString("D5");	// MEMO ここはもとはダミー
		}
		m_MemberMax = 4;
		m_MemberNum = m_RoomInfo.PartyPlayerCount;
		m_OpenDatetime = m_RoomInfo.OpenDateTime;
		m_RoomOperationInfo = new MultiPlayOperationInfo();
		m_RoomOperationInfo = operationInfo;
	}
}
