// Game server stand-in: the player's missions in progress (the Mission area's part of the player's state).
using System.Collections.Generic;

namespace GameServer
{
	public partial class Player
	{
		/// <summary>
		/// The missions the player is walking, by mission scenario id.
		/// </summary>
		public Dictionary<int, MissionRun> Missions { get; } = new Dictionary<int, MissionRun>();
	}
}
