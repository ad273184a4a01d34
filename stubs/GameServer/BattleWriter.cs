// Game server stand-in: the card battle the server fights between two decks, written as the battle log the client replays (RocBattle).
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace GameServer
{
	/// <summary>
	/// Fights two decks by the plain rules of BattleFight (the cards' stats and their Tm_ability abilities) and writes the
	/// battle log lines the client's BattleLogAnalyzer reads. Fight gives the battle as the RocBattle record (for a mission
	/// room, the arena or a practice battle: two decks in, the record out); CardFighter makes a deck's card from the seed's
	/// card and ability tables (a player's card with its equip's effects).
	/// </summary>
	public static class BattleWriter
	{
		/// <summary>The first deck's side (the player's: RocBattle.WinnerSide 0 is the player's win).</summary>
		public const int SIDE_FIRST = 0;

		public const int SIDE_SECOND = 1;

		/// <summary>Turns fought before the battle is called off.</summary>
		public const int MAX_TURNS = 30;

		/// <summary>A card's stats as Tm_card and Tm_card_personality name them, in the order of CardFighter's gem points.</summary>
		private static readonly string[] STATS = { "hp", "mp", "atk", "def", "spd", "int" };

		/// <summary>An equip's effect slots (Tm_equip equip_eff_0..5).</summary>
		private const int EQUIP_EFFECTS = 6;

		/// <summary>The Tm_equip_effect types that add to a card's stat: an absolute value, a percent of it (ServerDefine).</summary>
		private const int EQUIP_EFFECT_ABS = 100;
		private const int EQUIP_EFFECT_RATIO = 101;

		/// <summary>One card of a deck as it fights: its stats and abilities.</summary>
		public class Fighter
		{
			public Fighter(int hp, int mp, int atk, int def, int spd, int intel, IList<Ability> abilities)
			{
				Hp = hp;
				Mp = mp;
				Atk = atk;
				Def = def;
				Spd = spd;
				Int = intel;
				Abilities = abilities;
			}

			public int Hp { get; }
			public int Mp { get; }
			public int Atk { get; }
			public int Def { get; }
			public int Spd { get; }
			public int Int { get; }
			public IList<Ability> Abilities { get; }
		}

		/// <summary>
		/// An ability of a card: its Tm_ability row (trigger, type, the MP and HP it costs, the attack motion cardmove_atk,
		/// and the buf_* and debuf_* values as ATK, DEF, SPD, INT).
		/// </summary>
		public class Ability
		{
			public int Id { get; set; }
			public int Trigger { get; set; }
			public int Type { get; set; }
			public int Use { get; set; }
			public int UseHp { get; set; }
			public int CardmoveAtk { get; set; }
			public int[] Buf { get; set; }
			public int[] Debuf { get; set; }
		}

		/// <summary>One battle log line (RocBattleLog: turn, event code, values).</summary>
		public class Line
		{
			public Line(int turn, int battleEvent, params int[] values)
			{
				Turn = turn;
				Event = battleEvent;
				Values = values;
			}

			public int Turn { get; }
			public int Event { get; }
			public int[] Values { get; }
		}

		/// <summary>The winning side and the log.</summary>
		public class Result
		{
			public int WinnerSide { get; set; }
			public List<Line> Lines { get; } = new List<Line>();
		}

		/// <summary>Fights first (side 0) against second (side 1) by BattleFight's rules.</summary>
		public static Result Write(IList<Fighter> first, IList<Fighter> second)
		{
			return new BattleFight(first, second).Run();
		}

		/// <summary>
		/// Fights first (side 0) against second (side 1) and gives the battle as the client reads it: the RocBattle record
		/// (the winning side and the RocBattleLog lines) built from the seed's record layouts.
		/// </summary>
		public static List<object> Fight(Seed seed, IList<Fighter> first, IList<Fighter> second, out int winnerSide)
		{
			Result result = Write(first, second);
			winnerSide = result.WinnerSide;
			List<object> logs = new List<object>();
			foreach (Line line in result.Lines)
			{
				logs.Add(seed.BuildRecord("RocBattleLog", new Dictionary<string, object>
				{
					{ "TurnCount", line.Turn }, { "Event", line.Event }, { "Values", new List<object>(Array.ConvertAll(line.Values, v => (object)v)) }
				}));
			}
			return seed.BuildRecord("RocBattle", new Dictionary<string, object> { { "WinnerSide", result.WinnerSide }, { "BattleLog", logs } });
		}

		/// <summary>
		/// A card as it fights: HP, MP, attack, defence, speed and intelligence as the client works them out
		/// (CardInfo.GetStatusVal: the seed's Tm_card min at level 1 up to its max at the rarity's level_max_before, times the
		/// personality's ratio, rounded down) with the gem points ext (in STATS order) added, and the abilities of the ability
		/// ids (Tm_ability rows; an empty slot 0 or an id the seed lacks gives none). A card the seed lacks fights with 1 HP and
		/// its gem points.
		/// </summary>
		public static Fighter CardFighter(Seed seed, int templateId, int personality, int level, int[] ext, params int[] abilityIds)
		{
			int[] values = (int[])ext.Clone();
			JsonElement card;
			JsonElement character;
			JsonElement rarity;
			if (!seed.TryGetRow("Tm_card", "card_template_id", templateId, out card)
				|| !seed.TryGetRow("Tm_card_personality", "personality", personality, out character)
				|| !seed.TryGetRow("Tm_card_rarity", "rarity", card[seed.GetColumn("Tm_card", "rarity")].GetInt32(), out rarity))
			{
				values[0]++;
			}
			else
			{
				int levelMax = rarity[seed.GetColumn("Tm_card_rarity", "level_max_before")].GetInt32();
				for (int i = 0; i < STATS.Length; i++)
				{
					values[i] += StatusValue(character[seed.GetColumn("Tm_card_personality", "ratio_" + STATS[i])].GetInt32(),
						card[seed.GetColumn("Tm_card", STATS[i] + "_min")].GetInt32(), card[seed.GetColumn("Tm_card", STATS[i] + "_max")].GetInt32(), levelMax, level);
				}
			}
			List<Ability> abilities = new List<Ability>();
			JsonElement row;
			foreach (int id in abilityIds)
			{
				if (seed.TryGetRow("Tm_ability", "ability_template_id", id, out row))
				{
					Func<string, int> column = name => row[seed.GetColumn("Tm_ability", name)].GetInt32();
					abilities.Add(new Ability
					{
						Id = id, Trigger = column("trigger"), Type = column("type"), Use = column("use"), UseHp = column("use_hp"), CardmoveAtk = column("cardmove_atk"),
						Buf = new[] { column("buf_atk"), column("buf_def"), column("buf_spd"), column("buf_int") },
						Debuf = new[] { column("debuf_atk"), column("debuf_def"), column("debuf_spd"), column("debuf_int") },
					});
				}
			}
			return new Fighter(values[0], values[1], values[2], values[3], values[4], values[5], abilities);
		}

		/// <summary>
		/// A player's card as it fights (CardFighter with its gem points and its three ability slots), with what the player's
		/// equip it wears adds to each stat (EquipStatus), as the client's CardInfo adds its equip.
		/// </summary>
		public static Fighter CardFighter(Seed seed, Player player, PlayerCard card)
		{
			Fighter fighter = CardFighter(seed, card.TemplateId, card.Personality, card.Level, new[] { card.ExtHp, card.ExtMp, card.ExtAtk, card.ExtDef, card.ExtSpd, card.ExtInt },
				card.Ability0, card.Ability1, card.Ability2);
			PlayerEquip equip;
			if (!player.Equips.TryGetValue(card.EquipIndex, out equip))
			{
				return fighter;
			}
			int[] values = { fighter.Hp, fighter.Mp, fighter.Atk, fighter.Def, fighter.Spd, fighter.Int };
			for (int i = 0; i < values.Length; i++)
			{
				values[i] += EquipStatus(seed, equip, i, values[i]);
			}
			return new Fighter(values[0], values[1], values[2], values[3], values[4], values[5], fighter.Abilities);
		}

		/// <summary>
		/// The client's EquipEffect.GetEffectCardStatus: what an equip adds to the card's stat target (in STATS order) of value.
		/// Each Tm_equip_effect row of its Tm_equip equip_eff_0..5 on that target gives (effect_0_init + (level - 1) *
		/// effect_0_diff) / 100: the absolute ones (type 100) are added, the ratio ones (type 101) are percent of value; rounded down.
		/// </summary>
		private static int EquipStatus(Seed seed, PlayerEquip equip, int target, int value)
		{
			float abs = 0;
			float ratio = 0;
			JsonElement row;
			JsonElement effect;
			if (!seed.TryGetRow("Tm_equip", "equip_template_id", equip.TemplateId, out row))
			{
				return 0;
			}
			for (int slot = 0; slot < EQUIP_EFFECTS; slot++)
			{
				if (seed.TryGetRow("Tm_equip_effect", "equip_effect_template_id", row[seed.GetColumn("Tm_equip", "equip_eff_" + slot)].GetInt32(), out effect))
				{
					Func<string, int> column = name => effect[seed.GetColumn("Tm_equip_effect", name)].GetInt32();
					float result = (column("effect_0_init") + (equip.Level - 1) * column("effect_0_diff")) / 100f;
					abs += column("target") == target && column("type") == EQUIP_EFFECT_ABS ? result : 0;
					ratio += column("target") == target && column("type") == EQUIP_EFFECT_RATIO ? result : 0;
				}
			}
			return (int)Math.Floor(value * (ratio / 100) + abs);
		}

		/// <summary>The client's CardInfo.GetStatusVal: min at level 1 rising evenly to max at levelMax, times ratio percent, rounded down.</summary>
		private static int StatusValue(int ratio, int min, int max, int levelMax, int level)
		{
			float value = min + (float)(max - min) / (levelMax - 1) * (level - 1);
			return (int)Math.Floor(value * (ratio / 100.0f));
		}
	}
}
