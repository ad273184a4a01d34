/*
 * Copies one room record from a server search result into read-only fields for listing. The leader
 * name is decoded from Base64 UTF-8. The Photon URL is passed by reference to PhotonInfo.Parse,
 * which fills the port and may rewrite the URL. SetLeaderCharaIcon maps the stored leader icon ID
 * to a character number.
 */
using UnityEngine;

using ZALDENEX.Net;
public class MultiPlaySearchRoomInfo  {

	public MultiPlaySearchRoomInfo(RocMultiplayRoom room){
		m_OperationTemplateID = room.OperationTemplateId;
		m_LeaderPlayerID =  room.LeaderPlayerId;
		m_OpenDateTime = room.OpenDatetime;
		m_LeaderPlayerIcon = room.LeaderPlayerIcon;
		m_LeaderPlayerName = ZALDENEXNetAPI.UTF8Base64ToString(room.LeaderPlayerName);
		m_Trend = room.Trend;
		m_Target = room.Target;
		// Only the exact value 1 means a password is needed; the same rule applies to custom auth
		// and the leader flag below.
		m_NeedPassword = room.NeedPassword == 1 ? true:false;
        m_PartyPlayerCount = room.PartyPlayerCount;
		m_PhotonUrl = room.PhotonUrl;
		// Runs after the URL field is assigned, so it parses the server's URL.
		MultiPlayRoomPhotonInfo.PhotonInfo.Parse(ref m_PhotonUrl ,out m_PhotonPort);
        m_PhotonIsValidCustomAuth = (room.IsValidCustomAuth == 1) ? true : false;
		m_PhotonRoomID = room.PhotonRoomId;
		m_DeathLank = room.LeaderIsColosseumLegend == 1 ? true:false;
	}
	
	private int m_OperationTemplateID;
	private int m_LeaderPlayerID;
	private int m_OpenDateTime;
	private int m_LeaderPlayerIcon;
	private string m_LeaderPlayerName;
	private int m_Trend;
	private int m_Target;
	private bool m_NeedPassword;
	private int m_PartyPlayerCount;
	private string m_PhotonUrl;
	private int m_PhotonPort;
	private bool m_PhotonIsValidCustomAuth;
	private string m_PhotonRoomID;
	private bool m_DeathLank;

	public int OperationTemplateID{ get{ return m_OperationTemplateID ; } }
	public int LeaderPlayerID{ get{ return m_LeaderPlayerID; } }
	public int OpenDateTime{ get{ return m_OpenDateTime; } }
	public int LeaderPlayerIcon{ get{ return m_LeaderPlayerIcon; } }
	public string LeaderPlayerName{ get{ return m_LeaderPlayerName ; } }
	public int Trend{ get{ return m_Trend ; } }
	public int Target{ get{ return m_Target ; } }
	public bool NeedPassword{ get{ return m_NeedPassword; } }
	public int PartyPlayerCount{ get{ return m_PartyPlayerCount; } }
	public string PhotonUrl{ get{ return m_PhotonUrl; } }
	public int PhotonPort{ get{ return m_PhotonPort; } }
    public bool IsValidCustomAuth{ get { return m_PhotonIsValidCustomAuth; } }
	public string PhotonRoomID{ get{ return m_PhotonRoomID ; } }
	public bool IsDeathLank{ get{ return m_DeathLank ; } }

	public void SetLeaderCharaIcon(CharaIconLoadApply chara){

		// Marks the icon as another player's character and takes the number from the avatar entry
		// whose ID matches the leader icon.
		chara.MY_CHARA = false;
		chara.CHARA_NO =  AvatarInfo.GetInfoByID(m_LeaderPlayerIcon).No;

	}
}
