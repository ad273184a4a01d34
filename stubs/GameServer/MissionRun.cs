// Game server stand-in: where one player stands in one mission (dungeon) of a started mission quest, and what was done there.
using System.Collections.Generic;

namespace GameServer
{
	/// <summary>
	/// A mission being walked: its scenario and quest, the floor and hex the player stands on, the
	/// hexes whose event is done and the rooms fought in. Made by mission_get_lastinfo, dropped when
	/// the mission ends (clear, failure, give-up).
	/// </summary>
	public class MissionRun
	{
		/// <summary>RocMission.State while the mission runs.</summary>
		public const int STATE_RUNNING = 1;

		/// <summary>RocMission.State once the mission is cleared.</summary>
		public const int STATE_CLEAR = 2;

		/// <summary>RocMissionRoom.State of a room whose battle was won.</summary>
		public const int ROOM_WON = 2;

		public MissionRun(int scenarioId, int questId, int floor)
		{
			ScenarioId = scenarioId;
			QuestId = questId;
			Floor = floor;
			State = STATE_RUNNING;
		}

		public int ScenarioId { get; private set; }

		public int QuestId { get; private set; }

		public int Floor { get; private set; }

		/// <summary>The hex the player stands on (an index into the seed mission's hexes).</summary>
		public int HexIndex { get; set; }

		public int State { get; set; }

		/// <summary>The hexes whose event is done (EventCount 1).</summary>
		public HashSet<int> DoneHexes { get; } = new HashSet<int>();

		/// <summary>How often each room (by room index) was fought in.</summary>
		public Dictionary<int, int> RoomCounts { get; } = new Dictionary<int, int>();

		/// <summary>The rooms (by room index) whose battle was won.</summary>
		public HashSet<int> WonRooms { get; } = new HashSet<int>();
	}
}
