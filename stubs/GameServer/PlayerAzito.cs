// Game server stand-in: the my-room (Azito) part of a player's state: friends, mail, present box and transfer password.
using System.Collections.Generic;

namespace GameServer
{
	/// <summary>
	/// What the my-room calls read and change. Each entry is a record's field values by name, as the
	/// player's own Values are: a friend link holds the RocFriend fields of the link (State,
	/// RegisterDate, CompletionDate, Text, IsNew, IsCheer, IsCheered, CheerCount), a mail the
	/// RocMessage fields, a present the RocPresentInfo fields.
	/// </summary>
	public partial class Player
	{
		/// <summary>The links to other players by their player ID: friends and requests sent or received.</summary>
		public Dictionary<int, Dictionary<string, object>> FriendLinks { get; } = new Dictionary<int, Dictionary<string, object>>();

		/// <summary>The mail box, oldest first.</summary>
		public List<Dictionary<string, object>> Mail { get; } = new List<Dictionary<string, object>>();

		/// <summary>The present box: the presents not received yet, by their Index.</summary>
		public SortedDictionary<int, Dictionary<string, object>> Presents { get; } = new SortedDictionary<int, Dictionary<string, object>>();

		/// <summary>The Index the next present put in the box gets.</summary>
		public int NextPresentIndex { get; set; } = 1;

		/// <summary>
		/// The password another device takes this player over with (player_transfer); null when none is held.
		/// </summary>
		public string TransferPassword { get; set; }

		/// <summary>The game day the daily counts (cheers, mails, presents and trades sent) belong to (-1: none yet).</summary>
		public long CountDay { get; set; } = -1;
	}
}
