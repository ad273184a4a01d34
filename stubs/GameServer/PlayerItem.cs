// Game server stand-in: one kind of item a player holds (what the client's RocItem tells of it).
namespace GameServer
{
	/// <summary>
	/// The items of one Tm_item template that a player holds: its item index (what item_use and the gem calls send) and count.
	/// </summary>
	public class PlayerItem
	{
		/// <summary>The item index (RocItem.ItemIndex), unique among the player's items.</summary>
		public int Index { get; set; }

		/// <summary>The Tm_item item_template_id (RocItem.ItemId).</summary>
		public int TemplateId { get; set; }

		public int Count { get; set; }

		/// <summary>How many were used (RocItem.UseCount).</summary>
		public int UseCount { get; set; }
	}
}
