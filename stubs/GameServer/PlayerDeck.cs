// Game server stand-in: one deck of a player (what the client's RocDeck tells of it).
using System.Collections.Generic;

namespace GameServer
{
	/// <summary>
	/// A deck of a player, by its deck index: its name (as the client sends it, Base64 of UTF-8) and its cards in place order.
	/// </summary>
	public class PlayerDeck
	{
		public int Index { get; set; }

		/// <summary>The name as deck_update and deck_name_update send it (Base64 of UTF-8); empty for the client's default name.</summary>
		public string Name { get; set; } = string.Empty;

		/// <summary>The card indexes, by position.</summary>
		public List<int> CardIndexes { get; } = new List<int>();
	}
}
