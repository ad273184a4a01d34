// Game server stand-in: a player's arena (colosseum) state and character icons on the server, which the colosseum and icon calls read and change.
using System.Collections.Generic;

namespace GameServer
{
	/// <summary>
	/// The player's league of the running colosseum (GameApiColosseum.cs) and the icons the player may pick.
	/// </summary>
	public partial class Player
	{
		/// <summary>The colosseum the leagues belong to (0: none joined yet); another colosseum starts them anew.</summary>
		public int ColosseumTemplateId { get; set; }

		/// <summary>The league the player has joined of that colosseum (one a colosseum); null while none.</summary>
		public PlayerLeague League { get; set; }

		/// <summary>The arena battles won and lost over all colosseums.</summary>
		public int ColosseumTotalWin { get; set; }
		public int ColosseumTotalLose { get; set; }

		/// <summary>The Tm_icon icon_template_ids the player has unlocked.</summary>
		public SortedSet<int> Icons { get; } = new SortedSet<int>();
	}
}
