// Game server stand-in: the coin shop's part of a player's state on the server.
using System.Collections.Generic;

namespace GameServer
{
	/// <summary>
	/// The store orders the player's purchases came with, the month (Japan time, yyyymm) that Values' PurchaseMonth sums, the
	/// coins bought toward the bonus item event, and the player's medal exchanges.
	/// </summary>
	public partial class Player
	{
		/// <summary>The order IDs of the store receipts already credited.</summary>
		public HashSet<string> PurchaseOrders { get; } = new HashSet<string>();

		/// <summary>The month PurchaseMonth is the spending of (0: none yet).</summary>
		public int PurchaseMonthOf { get; set; }

		/// <summary>The coins bought while the coin shop's bonus item event runs (each interval_coin of them gives a bonus).</summary>
		public long BonusItemCoins { get; set; }

		/// <summary>How many times the player has exchanged each medal offer (by its item_template_id).</summary>
		public SortedDictionary<int, int> MedalExchanges { get; } = new SortedDictionary<int, int>();
	}
}
