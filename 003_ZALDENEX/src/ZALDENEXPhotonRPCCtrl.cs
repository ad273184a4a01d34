using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The multi hunt's RPC channel: one networked object in the room (made by the master client,
/// found by the others) whose PhotonView carries every RPC of the room and the hunt. Received RPCs
/// go to the receiver entered for them; an RPC that arrives before its receiver is entered is kept
/// and handed over by CacheUpdate. The master client also waits here until every player has sent
/// a sync RPC, and a guest times out when the awaited RPC does not come.
/// </summary>
public class ZALDENEXPhotonRPCCtrl : Photon.MonoBehaviour
{
	/// <summary>Resources path of the networked prefab that carries this component and its PhotonView.</summary>
	private const string PREFAB_PATH = "MultiPlay/ZALDENEXPhotonRPCCtrl";

	/// <summary>Seconds a guest waits for the awaited RPC before it times out.</summary>
	private const float TIME_OUT_SEC = 10.0f;

	/// <summary>Error cause reported to the time-out receiver.</summary>
	public const int ERROR_CAUSE_TIME_OUT = 9998;

	/// <summary>Custom property key of a player's game ID.</summary>
	private const string KEY_GAME_PLAYER_ID = "GamePlayerID";

	/// <summary>RPCs of the matching room; they go to the receiver of EntryRpcReceiver.</summary>
	private static readonly string[] ROOM_RPC = { "RPCSymbolChat", "RPCStartOperation", "RPCRoomDissolution" };

	private MultiPlayQualityMng m_QualityMng;
	private List<string> m_StatesList = new List<string>();
	private bool m_IsConnectionError;

	private Action<object[]> m_DidRpcRecv;
	private Action<object[]> m_DidHitEnemy;
	private Action<object[]> m_DidKnockDownEnemy;
	private Action<object[]> m_DidChat;
	private Action<object[]> m_DidPopEnemy;
	private Action<object[]> m_DidPlayerDamage;
	private Action<object[]> m_DidWaveStart;
	private Action<int> m_DidHuntEnd;
	private Action<int, int[]> m_DidForceDisconnect;

	private Action<int> m_DidTimeOut;
	private float m_TimeOutTime;

	private List<KeyValuePair<string, object[]>> m_Cache = new List<KeyValuePair<string, object[]>>();

	private string m_SyncName;
	private Action m_DidSync;
	private List<int> m_SyncPlayerIds;
	private Dictionary<string, HashSet<int>> m_SyncReceived = new Dictionary<string, HashSet<int>>();
	private HashSet<int> m_IgnoreList = new HashSet<int>();

	/// <summary>Communication quality measurement of this room.</summary>
	public MultiPlayQualityMng QualityMng { get { return m_QualityMng; } }

	/// <summary>The steps the hunt went through (kept to trace where a connection broke).</summary>
	public List<string> StatesList { get { return m_StatesList; } }

	/// <summary>True once the connection was given up.</summary>
	public bool IsConnectionError { get { return m_IsConnectionError; } }

	/// <summary>How many enemies the last pop brought out.</summary>
	public int PopedEnemy { get; set; }

	/// <summary>
	/// Makes the room's RPC object (master client); null when it cannot be made.
	/// </summary>
	public static ZALDENEXPhotonRPCCtrl CreateInstance()
	{
		GameObject obj = PhotonNetwork.Instantiate(PREFAB_PATH, Vector3.zero, Quaternion.identity, 0);
		if (obj == null)
		{
			return null;
		}
		return obj.GetComponent<ZALDENEXPhotonRPCCtrl>();
	}

	/// <summary>
	/// The room's RPC object made by the master client; null while there is none.
	/// </summary>
	public static ZALDENEXPhotonRPCCtrl GetInstance()
	{
		return FindObjectOfType<ZALDENEXPhotonRPCCtrl>();
	}

	private void Awake()
	{
		DontDestroyOnLoad(gameObject);
		m_QualityMng = MultiPlayQualityMng.Create(PhotonNetwork.isMasterClient);
	}

	/// <summary>
	/// Sends an RPC with its data (one value or an object array) to the targets. An RPC to the
	/// master client is a sync RPC: the master client's next WaitSyncReceiveForMaster waits for it.
	/// </summary>
	public void SendRPC(string rpcName, object data, PhotonTargets target)
	{
		if (target == PhotonTargets.MasterClient)
		{
			m_SyncName = rpcName;
		}
		photonView.RPC(rpcName, target, data);
	}

	public void EntryRpcReceiver(Action<object[]> didRecv) { m_DidRpcRecv = didRecv; }
	public void EntryHitEnemyReceiver(Action<object[]> didRecv) { m_DidHitEnemy = didRecv; }
	public void EntryKnockDownEnemyReceiver(Action<object[]> didRecv) { m_DidKnockDownEnemy = didRecv; }
	public void EntryChatReceiver(Action<object[]> didRecv) { m_DidChat = didRecv; }
	public void EntryPopEnemyReceiver(Action<object[]> didRecv) { m_DidPopEnemy = didRecv; }
	public void EntryPlayerDamageReceiver(Action<object[]> didRecv) { m_DidPlayerDamage = didRecv; }
	public void EntryWaveStartReceiver(Action<object[]> didRecv) { m_DidWaveStart = didRecv; }
	public void EntryHuntEndReceiver(Action<int> didRecv) { m_DidHuntEnd = didRecv; }
	public void EntryForceDisconnectReceiver(Action<int, int[]> didRecv) { m_DidForceDisconnect = didRecv; }

	/// <summary>
	/// From now on waits TIME_OUT_SEC for the next RPC; didTimeOut gets ERROR_CAUSE_TIME_OUT when none comes.
	/// </summary>
	public void EntryTimeOut(Action<int> didTimeOut)
	{
		m_DidTimeOut = didTimeOut;
		m_TimeOutTime = 0.0f;
	}

	/// <summary>
	/// Master client: calls didEnd once every player of players (custom properties with the game
	/// player ID) has sent the sync RPC last sent to the master client; players on the ignore list
	/// are not waited for.
	/// </summary>
	public void WaitSyncReceiveForMaster(Action didEnd, Dictionary<string, object>[] players)
	{
		m_SyncPlayerIds = new List<int>();
		if (players != null)
		{
			foreach (Dictionary<string, object> player in players)
			{
				if (player != null)
				{
					m_SyncPlayerIds.Add((int)player[KEY_GAME_PLAYER_ID]);
				}
			}
		}
		m_DidSync = didEnd;
		CheckSync();
	}

	/// <summary>
	/// Stops waiting for sync RPCs and forgets those received.
	/// </summary>
	public void RemoveSyncReceiver()
	{
		m_DidSync = null;
		m_SyncPlayerIds = null;
		m_SyncReceived.Clear();
	}

	/// <summary>
	/// Ignores the player from now on: its RPCs are dropped and it is not waited for.
	/// </summary>
	public void addIgnoreList(int gamePlayerID)
	{
		m_IgnoreList.Add(gamePlayerID);
		CheckSync();
	}

	/// <summary>
	/// Gives the connection up: no more time-out is reported.
	/// </summary>
	public void SetConnectionError()
	{
		m_IsConnectionError = true;
		m_DidTimeOut = null;
	}

	/// <summary>
	/// Called every frame: hands kept RPCs to receivers entered since, and counts the time-out.
	/// </summary>
	public void CacheUpdate()
	{
		for (int i = 0; i < m_Cache.Count; )
		{
			if (Deliver(m_Cache[i].Key, m_Cache[i].Value))
			{
				m_Cache.RemoveAt(i);
				continue;
			}
			i++;
		}

		if (m_DidTimeOut != null)
		{
			m_TimeOutTime += Time.deltaTime;
			if (m_TimeOutTime >= TIME_OUT_SEC)
			{
				Action<int> didTimeOut = m_DidTimeOut;
				m_DidTimeOut = null;
				didTimeOut(ERROR_CAUSE_TIME_OUT);
			}
		}
	}

	/// <summary>
	/// Forgets every receiver, kept RPC and wait.
	/// </summary>
	public void Dispose()
	{
		m_DidRpcRecv = null;
		m_DidHitEnemy = null;
		m_DidKnockDownEnemy = null;
		m_DidChat = null;
		m_DidPopEnemy = null;
		m_DidPlayerDamage = null;
		m_DidWaveStart = null;
		m_DidHuntEnd = null;
		m_DidForceDisconnect = null;
		m_DidTimeOut = null;
		m_Cache.Clear();
		RemoveSyncReceiver();
		m_IgnoreList.Clear();
		m_StatesList.Clear();
	}

	//--- RPCs (run on the receiving clients) ---
	private void RPCSymbolChat(object data) { Receive("RPCSymbolChat", data); }
	private void RPCStartOperation(object data) { Receive("RPCStartOperation", data); }
	private void RPCRoomDissolution(object data) { Receive("RPCRoomDissolution", data); }
	private void RPCWaveStart(object data) { Receive("RPCWaveStart", data); }
	private void RPCPopEnemy(object data) { Receive("RPCPopEnemy", data); }
	private void RPCPlayerDamage(object data) { Receive("RPCPlayerDamage", data); }
	private void RPCEnemyHit(object data) { Receive("RPCEnemyHit", data); }
	private void RPCKnockDownEnemy(object data) { Receive("RPCKnockDownEnemy", data); }
	private void RPCHuntEnd(object data) { Receive("RPCHuntEnd", data); }
	private void RPCForceDisconnect(object data) { Receive("RPCForceDisconnect", data); }
	private void RPCCompleteGetHuntInformation(object data) { ReceiveSync("RPCCompleteGetHuntInformation", data); }
	private void RPCWaveStartReady(object data) { ReceiveSync("RPCWaveStartReady", data); }
	private void RPCWaveEnd(object data) { ReceiveSync("RPCWaveEnd", data); }
	private void RPCCompleteHuntEnd(object data) { ReceiveSync("RPCCompleteHuntEnd", data); }

	/// <summary>
	/// An RPC arrived: the awaited RPC came, so the time-out stops; it goes to its receiver or, on a
	/// guest, is kept (the master client enters its receivers before it sends, and the RPCs meant
	/// for guests only are none of its business).
	/// </summary>
	private void Receive(string rpcName, object data)
	{
		m_DidTimeOut = null;
		object[] args = (data as object[]) ?? new object[] { data };
		if (!Deliver(rpcName, args) && !PhotonNetwork.isMasterClient)
		{
			m_Cache.Add(new KeyValuePair<string, object[]>(rpcName, args));
		}
	}

	/// <summary>
	/// A sync RPC ({game player ID, 0}) arrived at the master client.
	/// </summary>
	private void ReceiveSync(string rpcName, object data)
	{
		int gamePlayerID = Convert.ToInt32(((object[])data)[0]);
		if (m_IgnoreList.Contains(gamePlayerID))
		{
			return;
		}
		HashSet<int> received;
		if (!m_SyncReceived.TryGetValue(rpcName, out received))
		{
			received = new HashSet<int>();
			m_SyncReceived.Add(rpcName, received);
		}
		received.Add(gamePlayerID);
		CheckSync();
	}

	/// <summary>
	/// Ends the master client's wait once every awaited player sent the sync RPC.
	/// </summary>
	private void CheckSync()
	{
		if (m_DidSync == null || m_SyncName == null)
		{
			return;
		}
		HashSet<int> received;
		if (!m_SyncReceived.TryGetValue(m_SyncName, out received))
		{
			received = new HashSet<int>();
		}
		foreach (int id in m_SyncPlayerIds)
		{
			if (!m_IgnoreList.Contains(id) && !received.Contains(id))
			{
				return;
			}
		}
		m_SyncReceived.Remove(m_SyncName);
		Action didSync = m_DidSync;
		m_DidSync = null;
		didSync();
	}

	/// <summary>
	/// Hands the RPC to its receiver; false when none is entered for it.
	/// </summary>
	private bool Deliver(string rpcName, object[] args)
	{
		Action<object[]> receiver = null;
		switch (rpcName)
		{
			case "RPCEnemyHit": receiver = m_DidHitEnemy; break;
			case "RPCKnockDownEnemy": receiver = m_DidKnockDownEnemy; break;
			case "RPCPopEnemy": receiver = m_DidPopEnemy; break;
			case "RPCPlayerDamage": receiver = m_DidPlayerDamage; break;
			case "RPCWaveStart": receiver = m_DidWaveStart; break;
			case "RPCSymbolChat": receiver = m_DidChat; break;
			case "RPCHuntEnd":
				if (m_DidHuntEnd == null)
				{
					return false;
				}
				m_DidHuntEnd(Convert.ToInt32(args[0]));
				return true;
			case "RPCForceDisconnect":
				if (m_DidForceDisconnect == null)
				{
					return false;
				}
				m_DidForceDisconnect(Convert.ToInt32(args[0]), args[1] as int[]);
				return true;
		}
		if (receiver != null)
		{
			receiver(args);
			return true;
		}
		if (m_DidRpcRecv != null && Array.IndexOf(ROOM_RPC, rpcName) >= 0)
		{
			object[] recv = new object[args.Length + 1];
			recv[0] = rpcName;
			args.CopyTo(recv, 1);
			m_DidRpcRecv(recv);
			return true;
		}
		return false;
	}
}
