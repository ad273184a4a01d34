// Game server stand-in: a player's hunt state (the hunt started and not yet ended, the last one ended, the cards won in each
// hunt, the grounds' fever gauges and movies watched).
using System.Collections.Generic;
using System.Text.Json;

namespace GameServer
{
	public partial class Player
	{
		/// <summary>
		/// The hunt started by hunt_start (or again by hunt_retry_start) and not yet ended by hunt_end; null when none.
		/// </summary>
		public PendingHunt Hunt { get; set; }

		/// <summary>
		/// The hunt ended last (hunt_end), whose won cards friend_present_hunt may send; null before the first.
		/// </summary>
		public PendingHunt LastHunt { get; set; }

		/// <summary>
		/// By hunt template id, the card template ids the player has won there (the hunt's completed cards).
		/// </summary>
		public Dictionary<int, SortedSet<int>> HuntWonCards { get; } = new Dictionary<int, SortedSet<int>>();

		/// <summary>By hunt template id, the player's fever gauge of the ground (raised by its fever hunts).</summary>
		public Dictionary<int, int> HuntFeverGauges { get; } = new Dictionary<int, int>();

		/// <summary>The hunt template ids of the grounds whose movie the player has watched (hunt_movie_play).</summary>
		public HashSet<int> HuntMoviesWatched { get; } = new HashSet<int>();

		/// <summary>
		/// A started hunt: its template id, course (use_type), start time, retry token and the cards of its lot, each
		/// with its RocHuntCard values (the last one is the charity card, given when nothing is killed).
		/// </summary>
		public class PendingHunt
		{
			public int HuntId;
			public int UseType;
			public long StartTime;
			public string RetryToken;
			public List<JsonElement> Cards = new List<JsonElement>();

			/// <summary>
			/// The cards won (hunt_end) by their index in the lot, and the indexes of those sent to a friend (friend_present_hunt).
			/// </summary>
			public Dictionary<int, PlayerCard> Won = new Dictionary<int, PlayerCard>();
			public HashSet<int> Presented = new HashSet<int>();
		}
	}
}
