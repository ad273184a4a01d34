// Game server stand-in: one equip a player holds (what the client's RocEquip tells of it).
namespace GameServer
{
	/// <summary>
	/// An equip of a player, by its equip index.
	/// </summary>
	public class PlayerEquip
	{
		/// <summary>The equip index (RocEquip.EquipIndex), unique among the player's equips.</summary>
		public int Index { get; set; }

		/// <summary>The Tm_equip equip_template_id.</summary>
		public int TemplateId { get; set; }

		public int Level { get; set; }
		public int LevelMax { get; set; }

		/// <summary>When the player got it (Unix seconds).</summary>
		public long RegisterDate { get; set; }

		/// <summary>The index of the card that wears it; -1 when none.</summary>
		public int CardIndex { get; set; } = -1;

		public bool Favorite { get; set; }
		public bool IsNew { get; set; }
	}
}
