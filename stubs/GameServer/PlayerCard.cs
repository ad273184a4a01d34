// Game server stand-in: one card a player holds (what the client's RocCard tells of it).
namespace GameServer
{
	/// <summary>
	/// A card of a player, by its card index (the client's unique card id). Its stats are not kept:
	/// the client works them out from the card's template (Tm_card), level and personality.
	/// </summary>
	public class PlayerCard
	{
		/// <summary>The card index (RocCard.Index), unique among the player's cards.</summary>
		public int Index { get; set; }

		/// <summary>The Tm_card card_template_id (RocCard.Id).</summary>
		public int TemplateId { get; set; }

		public int Personality { get; set; }
		public int ReincarnateCount { get; set; }
		public int ReincarnatePoint { get; set; }
		public int Level { get; set; }
		public int LevelMax { get; set; }
		public int Exp { get; set; }

		/// <summary>The points added by gems (RocCard.ExtHp ... ExtInt).</summary>
		public int ExtHp { get; set; }
		public int ExtMp { get; set; }
		public int ExtAtk { get; set; }
		public int ExtDef { get; set; }
		public int ExtSpd { get; set; }
		public int ExtInt { get; set; }

		/// <summary>The card's three ability slots (Tm_ability ability_template_id; 0 is an empty slot).</summary>
		public int Ability0 { get; set; }
		public int Ability1 { get; set; }
		public int Ability2 { get; set; }

		public int UsedColosseum { get; set; }
		public bool IsNew { get; set; }

		/// <summary>When the player got it (Unix seconds).</summary>
		public long RegisterDate { get; set; }

		/// <summary>The index of the equip the card wears; -1 when none.</summary>
		public int EquipIndex { get; set; } = -1;
	}
}
