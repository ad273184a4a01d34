// Stand-in for PUN's Room: a room on the in-process server, with its players and custom properties.
using System.Collections.Generic;
using ExitGames.Client.Photon;

/// <summary>
/// A room and the players in it.
/// </summary>
public class Room
{
	private int m_LastActorID;

	internal List<PhotonPlayer> m_Players = new List<PhotonPlayer>();

	internal PhotonPlayer m_MasterClient;

	public Room(string name, int maxPlayers)
	{
		this.name = name;
		this.maxPlayers = maxPlayers;
		customProperties = new Hashtable();
	}

	/// <summary>The room's name.</summary>
	public string name { get; private set; }

	/// <summary>Most players the room takes; 0 is no limit.</summary>
	public int maxPlayers { get; private set; }

	/// <summary>The room's custom properties.</summary>
	public Hashtable customProperties { get; private set; }

	/// <summary>Whether no more players fit.</summary>
	internal bool IsFull
	{
		get { return maxPlayers > 0 && m_Players.Count >= maxPlayers; }
	}

	/// <summary>
	/// Sets room properties (a null value removes the key) and tells the clients in the room.
	/// The expected values and web forwarding need a Photon cloud and are not looked at.
	/// </summary>
	public void SetCustomProperties(Hashtable propertiesToSet, Hashtable expectedValues, bool webForward)
	{
		customProperties.Merge(propertiesToSet);
		if (PhotonNetwork.room == this)
		{
			PhotonNetwork.SendMonoMessage("OnPhotonCustomRoomPropertiesChanged", propertiesToSet);
		}
	}

	/// <summary>
	/// Adds a player with the next actor number; the first player becomes master client.
	/// </summary>
	internal void AddPlayer(PhotonPlayer player)
	{
		player.ID = ++m_LastActorID;
		m_Players.Add(player);
		if (m_MasterClient == null)
		{
			m_MasterClient = player;
		}
	}

	/// <summary>
	/// Removes a player; when the master client leaves, the player with the lowest actor number takes over.
	/// Returns true when the master client changed.
	/// </summary>
	internal bool RemovePlayer(PhotonPlayer player)
	{
		m_Players.Remove(player);
		if (m_MasterClient != player)
		{
			return false;
		}
		m_MasterClient = null;
		foreach (PhotonPlayer other in m_Players)
		{
			if (m_MasterClient == null || other.ID < m_MasterClient.ID)
			{
				m_MasterClient = other;
			}
		}
		return m_MasterClient != null;
	}
}
