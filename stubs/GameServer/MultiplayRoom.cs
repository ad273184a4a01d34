// Game server stand-in: a multiplay room a leader opened (multiplay_room_open), as searches and joins see it.
using System.Collections.Generic;

namespace GameServer
{
	/// <summary>
	/// A room on the server: its leader and operation, the conditions it was opened with, the Photon server and room it
	/// runs in, and its party (the leader first).
	/// </summary>
	public class MultiplayRoom
	{
		public int LeaderPlayerId;
		public int OperationTemplateId;
		public int Trend;
		public int Target;
		public string Password = string.Empty;
		/// <summary>The Photon server of multiplay_room_open_check's list the room runs on, and its room name there.</summary>
		public int PhotonIndex;
		public string PhotonRoomId = string.Empty;
		/// <summary>Unix time (seconds) the room opened; with the leader it names the room to join_check.</summary>
		public long OpenDatetime;
		/// <summary>True once room_open registered the Photon room (open_check only reserves it).</summary>
		public bool IsOpen;
		/// <summary>True once the hunt started: nobody may join any more.</summary>
		public bool IsStarted;
		public List<int> PartyPlayerIds = new List<int>();
		/// <summary>The hunt the leader's multiplay_start began; the members' starts get the same waves.</summary>
		public MultiplayHunt Hunt;
	}
}
