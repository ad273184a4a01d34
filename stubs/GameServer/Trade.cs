// Game server stand-in: one trade between two players, which the trade calls read and change.
using System.Collections.Generic;

namespace GameServer
{
	/// <summary>
	/// A trade one player (the sender, side 0) offered another (the receiver, side 1), named by the pair and its register
	/// date. Each side has its state (the client's TRADE_STATE_*: 1 sent, 2 received, 3 sent back, 4 received back,
	/// 5 cancelled, 6 timed out, 7 done; 0 once that side has taken what the trade owes it), what it has put in (held by
	/// the trade until taken out) and what it asks for, as RocTradeEntry field values.
	/// </summary>
	public class Trade
	{
		public int SenderId { get; set; }
		public int ReceiverId { get; set; }
		public long RegisterDate { get; set; }
		public long DeleteDate { get; set; }
		public int[] State { get; } = new int[2];
		public bool[] IsNew { get; } = new bool[2];
		public List<Dictionary<string, object>>[] Sends { get; } = { new List<Dictionary<string, object>>(), new List<Dictionary<string, object>>() };
		public List<Dictionary<string, object>>[] Wants { get; } = { new List<Dictionary<string, object>>(), new List<Dictionary<string, object>>() };

		/// <summary>The side of a player of the trade (0 the sender, 1 the receiver).</summary>
		public int Side(int playerId)
		{
			return playerId == SenderId ? 0 : 1;
		}

		/// <summary>The player on the other side from a player of the trade.</summary>
		public int Other(int playerId)
		{
			return playerId == SenderId ? ReceiverId : SenderId;
		}
	}
}
