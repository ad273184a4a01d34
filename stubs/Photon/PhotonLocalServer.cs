// Part of the Photon stand-in (no PUN counterpart): the rooms of the in-process server, and the other clients
// that a test or host puts into them, so that joins, player arrivals and departures can happen on one machine.
using System.Collections.Generic;
using ExitGames.Client.Photon;

/// <summary>
/// The server's rooms and the players of other clients.
/// </summary>
public static class PhotonLocalServer
{
	/// <summary>Open rooms by name.</summary>
	internal static Dictionary<string, Room> Rooms = new Dictionary<string, Room>();

	/// <summary>
	/// Another client creates a room (and is its master client); returns that client's player.
	/// </summary>
	public static PhotonPlayer CreateRoom(string roomName, int maxPlayers, Hashtable playerProperties)
	{
		Room created = new Room(roomName, maxPlayers);
		Rooms.Add(roomName, created);
		return AddPlayer(roomName, playerProperties);
	}

	/// <summary>
	/// Another client joins a room; the local client, if in that room, gets OnPhotonPlayerConnected.
	/// Returns null when the room does not exist or is full.
	/// </summary>
	public static PhotonPlayer AddPlayer(string roomName, Hashtable playerProperties)
	{
		Room target;
		if (!Rooms.TryGetValue(roomName, out target) || target.IsFull)
		{
			return null;
		}
		PhotonPlayer other = new PhotonPlayer(false, -1);
		if (playerProperties != null)
		{
			other.customProperties.Merge(playerProperties);
		}
		target.AddPlayer(other);
		if (PhotonNetwork.room == target)
		{
			PhotonNetwork.SendMonoMessage("OnPhotonPlayerConnected", other);
		}
		return other;
	}

	/// <summary>
	/// Another client leaves its room; the local client, if in that room, gets OnPhotonPlayerDisconnected
	/// (and OnMasterClientSwitched when the master client left). An empty room is closed.
	/// </summary>
	public static void RemovePlayer(PhotonPlayer other)
	{
		foreach (Room room in Rooms.Values)
		{
			if (!room.m_Players.Contains(other))
			{
				continue;
			}
			bool masterSwitched = room.RemovePlayer(other);
			if (room.m_Players.Count == 0)
			{
				Rooms.Remove(room.name);
			}
			else if (PhotonNetwork.room == room)
			{
				PhotonNetwork.SendMonoMessage("OnPhotonPlayerDisconnected", other);
				if (masterSwitched)
				{
					PhotonNetwork.SendMonoMessage("OnMasterClientSwitched", room.m_MasterClient);
				}
			}
			return;
		}
	}
}
