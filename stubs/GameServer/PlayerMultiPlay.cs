// Game server stand-in: a player's multiplay (co-op hunt) state: the Photon token, the operations cleared and the hunt under way.
using System.Collections.Generic;

namespace GameServer
{
	/// <summary>
	/// The multiplay part of a player. The ammunition (NowAmmunition, MaxAmmunition, HealingAmmunitionDate) is kept in
	/// Values with the other record fields.
	/// </summary>
	public partial class Player
	{
		/// <summary>The token multiplay_token_generate gave last; Photon's custom authentication checks it (null: none yet).</summary>
		public string MultiplayToken { get; set; }

		/// <summary>The operation template ids the player has cleared.</summary>
		public HashSet<int> ClearedOperations { get; } = new HashSet<int>();

		/// <summary>The hunt multiplay_start began and multiplay_result has not ended yet; null when none.</summary>
		public MultiplayHunt MultiHunt { get; set; }

		/// <summary>The best clear time (milliseconds) of each operation the player has cleared.</summary>
		public Dictionary<int, int> BestClearTimes { get; } = new Dictionary<int, int>();
	}
}
