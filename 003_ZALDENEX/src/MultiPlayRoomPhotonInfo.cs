using System.Collections.Generic;
using ZALDENEX.Net;

/// <summary>
/// The Photon servers the game server offers for a room: the one in use (MasterPhotonInfo) and
/// the ones left to try when it has no room to spare.
/// </summary>
public class MultiPlayRoomPhotonInfo
{
	/// <summary>
	/// One Photon server: its index on the game server, address, port, room limit and whether it
	/// wants custom authentication.
	/// </summary>
	public class PhotonInfo
	{
		public PhotonInfo(int photonIndex, string photonUrl, int photonPort, int roomMax, bool isValidCustomAuth)
		{
			m_PhotonIndex = photonIndex;
			m_PhotonUrl = photonUrl;
			m_PhotonPort = photonPort;
			m_RoomMax = roomMax;
			m_IsValidCustomAuth = isValidCustomAuth;
		}

		/// <summary>
		/// From the server's record, whose address carries the port ("host:port").
		/// </summary>
		public PhotonInfo(RocMultiplayRoomPhoton roc)
		{
			m_PhotonIndex = roc.PhotonIndex;
			m_PhotonUrl = roc.PhotonUrl;
			Parse(ref m_PhotonUrl, out m_PhotonPort);
			m_RoomMax = roc.RoomMax;
			m_IsValidCustomAuth = (roc.IsValidCustomAuth == 1);
		}

		private int m_PhotonIndex;
		private string m_PhotonUrl;
		private int m_PhotonPort;
		private int m_RoomMax;
		private bool m_IsValidCustomAuth;

		public int PhotonIndex { get { return m_PhotonIndex; } }
		public string PhotonUrl { get { return m_PhotonUrl; } }
		public int PhotonPort { get { return m_PhotonPort; } }
		public int RoomMax { get { return m_RoomMax; } }
		public bool IsValidCustomAuth { get { return m_IsValidCustomAuth; } }

		/// <summary>
		/// Splits "host:port" into the host (left in url) and the port. A url without a port keeps
		/// its text and gives port 0.
		/// </summary>
		public static void Parse(ref string url, out int port)
		{
			port = 0;
			if (string.IsNullOrEmpty(url))
			{
				return;
			}
			int colon = url.LastIndexOf(':');
			if (colon < 0 || !int.TryParse(url.Substring(colon + 1), out port))
			{
				port = 0;
				return;
			}
			url = url.Substring(0, colon);
		}
	}

	private List<PhotonInfo> m_List = new List<PhotonInfo>();
	private int m_Index;

	/// <summary>
	/// The server in use; null when the list is empty or every server was tried.
	/// </summary>
	public PhotonInfo MasterPhotonInfo
	{
		get { return (m_Index < m_List.Count) ? m_List[m_Index] : null; }
	}

	/// <summary>
	/// Replaces the list with the servers the game server sent and starts again from the first.
	/// </summary>
	public void Set(RocMultiplayRoomPhoton[] list)
	{
		m_List.Clear();
		m_Index = 0;
		if (list == null)
		{
			return;
		}
		foreach (RocMultiplayRoomPhoton roc in list)
		{
			m_List.Add(new PhotonInfo(roc));
		}
	}

	/// <summary>
	/// Replaces the list with the one given server.
	/// </summary>
	public void Set(PhotonInfo info)
	{
		m_List.Clear();
		m_Index = 0;
		m_List.Add(info);
	}

	/// <summary>
	/// Moves on to the next server and returns it; null once none is left.
	/// </summary>
	public PhotonInfo NextInfo()
	{
		if (m_Index < m_List.Count)
		{
			m_Index++;
		}
		return MasterPhotonInfo;
	}
}
