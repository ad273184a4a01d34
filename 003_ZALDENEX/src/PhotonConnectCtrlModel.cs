using System.Collections.Generic;
using ExitGames.Client.Photon;

/// <summary>
/// State of the Photon connection as PhotonConnectCtrl sees it: connected, lobby, room, created
/// room, master client, the players in the room and the room's RPC object.
/// </summary>
public class PhotonConnectCtrlModel
{
	private bool m_IsConnected;
	private bool m_IsConnectionError;
	private bool m_IsOfflineMode;
	private bool m_IsLobby;
	private bool m_IsJoinRoom;
	private bool m_IsCreatedRoom;
	private bool m_IsMasterClient;
	private string m_JoinRoomName;
	private string m_CreatedRoomName;
	private byte m_MaxPlayers;
	private List<int> m_PlayerIds = new List<int>();
	private ZALDENEXPhotonRPCCtrl m_RPCCtrl;

	public bool IsCoonected { get { return m_IsConnected; } }
	/// <summary>True after a lost connection, until the disconnect that follows it.</summary>
	public bool IsConnectionError { get { return m_IsConnectionError; } }
	public bool IsOfflineMode { get { return m_IsOfflineMode; } }
	public bool IsLobby { get { return m_IsLobby; } }
	public bool IsJoinRoom { get { return m_IsJoinRoom; } }
	public bool IsCreatedRoom { get { return m_IsCreatedRoom; } }
	public bool IsMasterClient { get { return m_IsMasterClient; } }
	public byte MaxPlayers { get { return m_MaxPlayers; } }
	public ZALDENEXPhotonRPCCtrl RPCCtrl { get { return m_RPCCtrl; } }

	/// <summary>Name of the room joined (or created); null outside a room.</summary>
	public string JoinRoomName { get { return (m_JoinRoomName != null) ? m_JoinRoomName : m_CreatedRoomName; } }

	/// <summary>Number of players registered in the room.</summary>
	public int JoinRoomPlayerCount { get { return m_PlayerIds.Count; } }

	public void SetConnectionState(bool isConnected) { m_IsConnected = isConnected; }
	public void SetConnectionError(bool isError) { m_IsConnectionError = isError; }
	public void SetOfflineMode(bool isOffline) { m_IsOfflineMode = isOffline; }
	public void SetLobbyState(bool isLobby) { m_IsLobby = isLobby; }
	public void SetMasterClient(bool isMasterClient) { m_IsMasterClient = isMasterClient; }
	public void SetMaxPlayers(byte maxPlayers) { m_MaxPlayers = maxPlayers; }
	public void SetRPCCtrl(ZALDENEXPhotonRPCCtrl rpcCtrl) { m_RPCCtrl = rpcCtrl; }

	/// <summary>
	/// Enters or leaves the room; entering takes the room's name, leaving forgets it and the players.
	/// </summary>
	public void SetRoomState(bool isJoin)
	{
		m_IsJoinRoom = isJoin;
		if (isJoin)
		{
			m_JoinRoomName = (PhotonNetwork.room != null) ? PhotonNetwork.room.name : null;
		}
		else
		{
			m_JoinRoomName = null;
			m_PlayerIds.Clear();
		}
	}

	/// <summary>
	/// Marks the room as created by this client (false forgets its name).
	/// </summary>
	public void SetCreatedRoomState(bool isCreated)
	{
		m_IsCreatedRoom = isCreated;
		if (!isCreated)
		{
			m_CreatedRoomName = null;
		}
	}

	public void SetCreatedRoomName(string roomName) { m_CreatedRoomName = roomName; }

	/// <summary>
	/// Registers a player of the room by its Photon ID (once).
	/// </summary>
	public void RegisterPlayerInfo(int photonId)
	{
		if (!m_PlayerIds.Contains(photonId))
		{
			m_PlayerIds.Add(photonId);
		}
	}

	public void RemovePlayerInfo(int photonId)
	{
		m_PlayerIds.Remove(photonId);
	}

	/// <summary>
	/// Photon's property table from the game's dictionary.
	/// </summary>
	public Hashtable ConvertCustomProperties(Dictionary<string, object> properties)
	{
		Hashtable table = new Hashtable();
		foreach (KeyValuePair<string, object> pair in properties)
		{
			table[pair.Key] = pair.Value;
		}
		return table;
	}

	/// <summary>
	/// The game's dictionary from Photon's property table (keys as strings).
	/// </summary>
	public Dictionary<string, object> ConvertCustomProperties(Hashtable table)
	{
		Dictionary<string, object> properties = new Dictionary<string, object>();
		foreach (KeyValuePair<object, object> pair in table)
		{
			properties[pair.Key.ToString()] = pair.Value;
		}
		return properties;
	}

	/// <summary>
	/// Forgets the whole state.
	/// </summary>
	public void Dispose()
	{
		m_IsConnected = false;
		m_IsConnectionError = false;
		m_IsOfflineMode = false;
		m_IsLobby = false;
		m_IsJoinRoom = false;
		m_IsCreatedRoom = false;
		m_IsMasterClient = false;
		m_JoinRoomName = null;
		m_CreatedRoomName = null;
		m_PlayerIds.Clear();
		m_RPCCtrl = null;
	}
}
