// Game server stand-in: a player's cards, items, equips and decks on the server, which the inventory calls and the other areas' calls read and change.
using System.Collections.Generic;

namespace GameServer
{
	/// <summary>
	/// The player's inventory. GameApiInventory.cs fills it for a new player from the seed and has the methods that
	/// change it (AddCard, RemoveCards, AddItem, ConsumeItem, AddEquip, RemoveEquips ...): change it through them, so that
	/// NowCard and the decks stay in line.
	/// </summary>
	public partial class Player
	{
		/// <summary>The cards by card index.</summary>
		public SortedDictionary<int, PlayerCard> Cards { get; } = new SortedDictionary<int, PlayerCard>();

		/// <summary>The items by Tm_item template id.</summary>
		public SortedDictionary<int, PlayerItem> Items { get; } = new SortedDictionary<int, PlayerItem>();

		/// <summary>The equips by equip index.</summary>
		public SortedDictionary<int, PlayerEquip> Equips { get; } = new SortedDictionary<int, PlayerEquip>();

		/// <summary>The decks the player has made (deck_update), by deck index; none for a new player.</summary>
		public SortedDictionary<int, PlayerDeck> Decks { get; } = new SortedDictionary<int, PlayerDeck>();

		/// <summary>
		/// The deck index of the field deck and of the arena (colosseum) deck: 0 and 1 until deck_update marks another,
		/// as the client's PlayerDeckInfo starts. A deck counts only once the player has made it.
		/// </summary>
		public int FieldDeckIndex { get; set; }
		public int ColosseumDeckIndex { get; set; } = 1;

		/// <summary>The last card, item and equip index given out.</summary>
		public int LastCardIndex { get; set; }
		public int LastItemIndex { get; set; }
		public int LastEquipIndex { get; set; }
	}
}
