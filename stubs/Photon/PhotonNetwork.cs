// Stand-in for PUN's PhotonNetwork: connects the local client to rooms run on this machine (PhotonLocalServer)
// and sends PUN's callbacks (OnJoinedRoom, OnPhotonPlayerConnected, ...) to the scene's MonoBehaviours, one frame later as PUN does.
using System;
using System.Collections.Generic;
using System.Reflection;
using ExitGames.Client.Photon;
using UnityEngine;

/// <summary>
/// The local client's connection, lobby and room.
/// </summary>
public static class PhotonNetwork
{
	private static Queue<KeyValuePair<string, object[]>> s_Messages = new Queue<KeyValuePair<string, object[]>>();

	private static PhotonHandler s_Handler;

	private static bool s_InLobby;

	private static int s_LastViewID;

	/// <summary>The objects the local player instantiated in its room; leaving the room destroys them, as PUN cleans up.</summary>
	private static List<GameObject> s_Instantiated = new List<GameObject>();

	static PhotonNetwork()
	{
		Clear();
		EngineRuntime.Resetting += Clear;
	}

	/// <summary>
	/// Starts afresh, disconnected with no rooms, as at application start (also when the engine is reset).
	/// </summary>
	static void Clear()
	{
		s_Messages.Clear();
		s_Instantiated.Clear();
		s_Handler = null;
		s_InLobby = false;
		PhotonLocalServer.Rooms.Clear();
		player = new PhotonPlayer(true, -1);
		room = null;
		connected = false;
		AuthValues = null;
		offlineMode = false;
		autoJoinLobby = true;
		isMessageQueueRunning = true;
	}

	/// <summary>Authentication sent with the next connection.</summary>
	public static AuthenticationValues AuthValues { get; set; }

	/// <summary>Whether connecting to the master server also joins the lobby.</summary>
	public static bool autoJoinLobby { get; set; }

	/// <summary>Whether the client plays without a server.</summary>
	public static bool offlineMode { get; set; }

	/// <summary>While false, callbacks wait in the queue (e.g. during a scene load).</summary>
	public static bool isMessageQueueRunning { get; set; }

	/// <summary>Whether the client is connected.</summary>
	public static bool connected { get; private set; }

	/// <summary>The local player.</summary>
	public static PhotonPlayer player { get; private set; }

	/// <summary>The room the client is in, or null.</summary>
	public static Room room { get; private set; }

	/// <summary>The master client of the current room, or null outside a room.</summary>
	public static PhotonPlayer masterClient
	{
		get { return room == null ? null : room.m_MasterClient; }
	}

	/// <summary>Whether the local player is the master client of its room.</summary>
	public static bool isMasterClient
	{
		get { return room != null && room.m_MasterClient == player; }
	}

	/// <summary>The players of the current room; empty outside a room.</summary>
	public static PhotonPlayer[] playerList
	{
		get { return room == null ? new PhotonPlayer[0] : room.m_Players.ToArray(); }
	}

	/// <summary>How many rooms the server has.</summary>
	public static int countOfRooms
	{
		get { return connected ? PhotonLocalServer.Rooms.Count : 0; }
	}

	/// <summary>
	/// Connects to the server on this machine; the address, port and application ID name the server a real client would use.
	/// With custom authentication (AuthValues) the server first asks the authentication service at that address; a refusal
	/// is reported by OnCustomAuthenticationFailed, followed by the disconnect.
	/// </summary>
	public static bool ConnectToMaster(string masterServerAddress, int port, string appID, string gameVersion)
	{
		if (connected)
		{
			Debug.LogWarning("ConnectToMaster: already connected");
			return false;
		}
		SendMonoMessage("OnConnectedToPhoton");
		if (AuthValues != null && AuthValues.AuthType == CustomAuthenticationType.Custom
			&& !PhotonCustomAuthentication.Authenticate(masterServerAddress, port, AuthValues))
		{
			SendMonoMessage("OnCustomAuthenticationFailed", "custom authentication failed");
			SendMonoMessage("OnDisconnectedFromPhoton");
			return true;
		}
		connected = true;
		EnterMaster();
		return true;
	}

	/// <summary>
	/// Connects with the application's own settings.
	/// </summary>
	public static bool ConnectUsingSettings(string gameVersion)
	{
		return ConnectToMaster(null, 0, null, gameVersion);
	}

	/// <summary>
	/// Leaves the room, if in one, and ends the connection.
	/// </summary>
	public static void Disconnect()
	{
		if (!connected)
		{
			return;
		}
		if (room != null)
		{
			ExitRoom();
		}
		s_InLobby = false;
		connected = false;
		SendMonoMessage("OnDisconnectedFromPhoton");
	}

	/// <summary>
	/// Creates a room and joins it as master client; a null or empty name gets a generated one.
	/// </summary>
	public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
	{
		if (!connected || room != null)
		{
			Debug.LogError("CreateRoom: not connected to the master server or already in a room");
			return false;
		}
		if (string.IsNullOrEmpty(roomName))
		{
			roomName = Guid.NewGuid().ToString();
		}
		if (PhotonLocalServer.Rooms.ContainsKey(roomName))
		{
			SendMonoMessage("OnPhotonCreateRoomFailed");
			return true;
		}
		Room newRoom = new Room(roomName, roomOptions == null ? 0 : roomOptions.maxPlayers);
		PhotonLocalServer.Rooms.Add(roomName, newRoom);
		EnterRoom(newRoom);
		SendMonoMessage("OnCreatedRoom");
		SendMonoMessage("OnJoinedRoom");
		LeaveLobbyForRoom();
		return true;
	}

	/// <summary>
	/// Joins an existing room; a room that does not exist or is full fails with OnPhotonJoinRoomFailed.
	/// </summary>
	public static bool JoinRoom(string roomName)
	{
		if (!connected || room != null)
		{
			Debug.LogError("JoinRoom: not connected to the master server or already in a room");
			return false;
		}
		Room found;
		if (!PhotonLocalServer.Rooms.TryGetValue(roomName, out found) || found.IsFull)
		{
			SendMonoMessage("OnPhotonJoinRoomFailed");
			return true;
		}
		EnterRoom(found);
		SendMonoMessage("OnJoinedRoom");
		LeaveLobbyForRoom();
		return true;
	}

	/// <summary>
	/// Leaves the current room and goes back to the master server (and the lobby, with autoJoinLobby).
	/// </summary>
	public static bool LeaveRoom()
	{
		if (room == null)
		{
			Debug.LogWarning("LeaveRoom: not in a room");
			return false;
		}
		ExitRoom();
		EnterMaster();
		return true;
	}

	/// <summary>
	/// Leaves the lobby.
	/// </summary>
	public static bool LeaveLobby()
	{
		if (!s_InLobby)
		{
			return false;
		}
		s_InLobby = false;
		SendMonoMessage("OnLeftLobby");
		return true;
	}

	/// <summary>
	/// Sets properties of the local player (a null value removes the key).
	/// </summary>
	public static void SetPlayerCustomProperties(Hashtable customProperties)
	{
		player.customProperties.Merge(customProperties);
	}

	/// <summary>
	/// Removes another player from the room; only the master client may.
	/// </summary>
	public static bool CloseConnection(PhotonPlayer kickPlayer)
	{
		if (!isMasterClient || kickPlayer == player || !room.m_Players.Contains(kickPlayer))
		{
			Debug.LogError("CloseConnection: only the master client can remove another player of its room");
			return false;
		}
		PhotonLocalServer.RemovePlayer(kickPlayer);
		return true;
	}

	/// <summary>
	/// Round trip to the server in milliseconds: the server runs in this process.
	/// </summary>
	public static int GetPing()
	{
		return 0;
	}

	/// <summary>
	/// Instantiates a prefab from Resources and gives its PhotonViews to the local player; the object is destroyed when the
	/// local player leaves the room.
	/// </summary>
	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
	{
		if (room == null && !offlineMode)
		{
			Debug.LogError("Instantiate: not in a room");
			return null;
		}
		GameObject prefab = Resources.Load(prefabName) as GameObject;
		if (prefab == null)
		{
			Debug.LogError("Instantiate: no prefab at Resources/" + prefabName);
			return null;
		}
		GameObject go = UnityEngine.Object.Instantiate(prefab, position, rotation) as GameObject;
		foreach (PhotonView view in go.GetComponentsInChildren<PhotonView>(true))
		{
			view.viewID = ++s_LastViewID;
			view.owner = player;
		}
		s_Instantiated.Add(go);
		return go;
	}

	/// <summary>
	/// Queues a PUN callback for every MonoBehaviour of the scene; it is sent on the next frame while the queue runs.
	/// </summary>
	internal static void SendMonoMessage(string methodName, params object[] args)
	{
		s_Messages.Enqueue(new KeyValuePair<string, object[]>(methodName, args));
		if (s_Handler == null)
		{
			GameObject go = new GameObject("PhotonMono");
			UnityEngine.Object.DontDestroyOnLoad(go);
			s_Handler = go.AddComponent<PhotonHandler>();
		}
	}

	/// <summary>
	/// Sends the queued callbacks while the queue runs.
	/// </summary>
	internal static void DispatchMessages()
	{
		while (isMessageQueueRunning && s_Messages.Count > 0)
		{
			KeyValuePair<string, object[]> message = s_Messages.Dequeue();
			foreach (MonoBehaviour behaviour in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>())
			{
				Call(behaviour, message.Key, message.Value, true);
			}
		}
	}

	/// <summary>
	/// Calls the target's method of that name whose parameters take the arguments (with mayDropArgs,
	/// also one without parameters); an exception in it is logged.
	/// </summary>
	internal static void Call(MonoBehaviour target, string methodName, object[] args, bool mayDropArgs)
	{
		for (Type type = target.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
		{
			foreach (MethodInfo method in type.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
			{
				if (method.Name != methodName)
				{
					continue;
				}
				ParameterInfo[] parameters = method.GetParameters();
				object[] callArgs = parameters.Length == 0 && mayDropArgs ? null : args;
				if (callArgs != null && !Fits(parameters, args))
				{
					continue;
				}
				try
				{
					method.Invoke(target, callArgs);
				}
				catch (TargetInvocationException e)
				{
					Debug.LogException(e.InnerException);
				}
				return;
			}
		}
	}

	static bool Fits(ParameterInfo[] parameters, object[] args)
	{
		if (parameters.Length != args.Length)
		{
			return false;
		}
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] != null && !parameters[i].ParameterType.IsInstanceOfType(args[i]))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Puts the local player into a room.
	/// </summary>
	static void EnterRoom(Room target)
	{
		target.AddPlayer(player);
		room = target;
	}

	/// <summary>
	/// Entering a room takes the client out of the lobby; the creator of a room hears of it after OnCreatedRoom.
	/// </summary>
	static void LeaveLobbyForRoom()
	{
		if (s_InLobby)
		{
			s_InLobby = false;
			SendMonoMessage("OnLeftLobby");
		}
	}

	/// <summary>
	/// Takes the local player out of its room, destroying the objects it instantiated there; an empty room is closed.
	/// </summary>
	static void ExitRoom()
	{
		foreach (GameObject go in s_Instantiated)
		{
			if (go != null)
			{
				UnityEngine.Object.Destroy(go);
			}
		}
		s_Instantiated.Clear();
		Room left = room;
		room = null;
		left.RemovePlayer(player);
		if (left.m_Players.Count == 0)
		{
			PhotonLocalServer.Rooms.Remove(left.name);
		}
		SendMonoMessage("OnLeftRoom");
		player.ID = -1;
	}

	/// <summary>
	/// On the master server: joins the lobby with autoJoinLobby, else reports the master connection.
	/// </summary>
	static void EnterMaster()
	{
		if (autoJoinLobby)
		{
			s_InLobby = true;
			SendMonoMessage("OnJoinedLobby");
		}
		else
		{
			SendMonoMessage("OnConnectedToMaster");
		}
	}
}
