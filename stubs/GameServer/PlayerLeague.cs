// Game server stand-in: a player's standing in one league of the running colosseum (what the client's RocColosseumLeague tells of it).
using System.Collections.Generic;

namespace GameServer
{
	/// <summary>
	/// The league a player has joined: the points gained in it, and the set of battles (a session) that a join starts: the
	/// battles left, the session's wins and losses, its points by bonus type and its rivals with how each battle went.
	/// </summary>
	public class PlayerLeague
	{
		/// <summary>The Tm_colosseum_league league_index.</summary>
		public int Index { get; set; }

		/// <summary>The points gained in the league over all its sessions.</summary>
		public int Point { get; set; }

		/// <summary>The session's wins and losses, and the wins in a row (over sessions, until a loss).</summary>
		public int Win { get; set; }
		public int Lose { get; set; }
		public int Chain { get; set; }

		/// <summary>The battles left in the session (0: the session is over; a new join starts another).</summary>
		public int Least { get; set; }

		/// <summary>The points the session gained, by bonus type (ServerDefine.COLOSSEUM_BONUSTYPE_*).</summary>
		public SortedDictionary<int, int> SessionPoints { get; } = new SortedDictionary<int, int>();

		/// <summary>The wins behind each bonus type's points (RocColosseumPoint.Value).</summary>
		public SortedDictionary<int, int> SessionValues { get; } = new SortedDictionary<int, int>();

		/// <summary>The session's rivals (Tm_colosseum_rival rival_index) by session index, and how the battle with each went.</summary>
		public List<int> Rivals { get; } = new List<int>();
		public List<int> RivalStates { get; } = new List<int>();
	}
}
