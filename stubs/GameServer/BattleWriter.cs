// Game server stand-in: the card battle the server fights between two decks, written as the battle log the client replays (RocBattle).
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace GameServer
{
	/// <summary>
	/// Fights two decks by a plain rule and writes the battle log lines the client's
	/// BattleLogAnalyzer reads. Each side puts its first card on the field; every turn the card with
	/// the higher speed hits first (the first side on a tie), then the other hits back if it still
	/// stands; a hit takes the attacker's attack less the target's defence, at least 1, from the
	/// target's HP. A card at 0 HP is replaced by its side's next card; the side whose cards are all
	/// beaten loses. After MAX_TURNS turns the battle is over (turn over) and the second side wins.
	/// Lines: card in (BATTLE_EVENT_SET_FIELD: side, card index), attack (BATTLE_EVENT_ATTACK: the
	/// attacking side), its damage (RESULT_DAMAGE: the hit side, hit kind 0, HP before, HP after) and
	/// the turn over (BATTLE_EVENT_RESULT_TURNOVER). Fight gives the battle as the RocBattle record (for a mission room, the
	/// arena or a practice battle: two decks in, the record out); CardFighter makes a deck's card from the seed's card tables.
	/// </summary>
	public static class BattleWriter
	{
		/// <summary>The first deck's side (the player's: RocBattle.WinnerSide 0 is the player's win).</summary>
		public const int SIDE_FIRST = 0;

		public const int SIDE_SECOND = 1;

		/// <summary>Turns fought before the battle is called off.</summary>
		public const int MAX_TURNS = 30;

		public const int EVENT_SET_FIELD = 1;
		public const int EVENT_ATTACK = 2;

		/// <summary>The damage result the client plays as a plain hit (BattleLogInfoResult: Damage).</summary>
		public const int EVENT_RESULT_DAMAGE = 13;

		public const int EVENT_RESULT_TURNOVER = 52;

		/// <summary>One card of a deck as it fights.</summary>
		public class Fighter
		{
			public Fighter(int hp, int atk, int def, int spd)
			{
				Hp = hp;
				Atk = atk;
				Def = def;
				Spd = spd;
			}

			public int Hp { get; }
			public int Atk { get; }
			public int Def { get; }
			public int Spd { get; }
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

		/// <summary>
		/// Fights first (side 0) against second (side 1). A side with no cards loses at once (the
		/// first side when both have none); the other side's first card is still put on the field.
		/// </summary>
		public static Result Write(IList<Fighter> first, IList<Fighter> second)
		{
			Result result = new Result();
			IList<Fighter>[] decks = { first, second };
			// Each side with cards puts its first one on the field; a side with none has lost.
			for (int side = SIDE_FIRST; side <= SIDE_SECOND; side++)
			{
				if (decks[side].Count > 0)
				{
					result.Lines.Add(new Line(0, EVENT_SET_FIELD, side, 0));
				}
			}
			if (first.Count == 0 || second.Count == 0)
			{
				result.WinnerSide = first.Count == 0 ? SIDE_SECOND : SIDE_FIRST;
				return result;
			}
			int[] index = { 0, 0 };
			int[] hp = { first[0].Hp, second[0].Hp };
			for (int turn = 1; turn <= MAX_TURNS; turn++)
			{
				int opener = decks[SIDE_SECOND][index[SIDE_SECOND]].Spd > decks[SIDE_FIRST][index[SIDE_FIRST]].Spd ? SIDE_SECOND : SIDE_FIRST;
				foreach (int side in new[] { opener, 1 - opener })
				{
					int target = 1 - side;
					Fighter attacker = decks[side][index[side]];
					Fighter defender = decks[target][index[target]];
					int before = hp[target];
					hp[target] = Math.Max(0, before - Math.Max(1, attacker.Atk - defender.Def));
					result.Lines.Add(new Line(turn, EVENT_ATTACK, side));
					result.Lines.Add(new Line(turn, EVENT_RESULT_DAMAGE, target, 0, before, hp[target]));
					if (hp[target] > 0)
					{
						continue;
					}
					if (++index[target] >= decks[target].Count)
					{
						result.WinnerSide = side;
						return result;
					}
					hp[target] = decks[target][index[target]].Hp;
					result.Lines.Add(new Line(turn, EVENT_SET_FIELD, target, index[target]));
					// The new card comes in after this exchange: it does not hit back this turn.
					break;
				}
			}
			result.Lines.Add(new Line(MAX_TURNS, EVENT_RESULT_TURNOVER));
			result.WinnerSide = SIDE_SECOND;
			return result;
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
		/// A card as it fights: HP, attack, defence and speed as the client works them out (CardInfo.GetStatusVal: the seed's
		/// Tm_card min at level 1 up to its max at the rarity's level_max_before, times the personality's ratio, rounded
		/// down), with the gem points added. A card the seed lacks fights with 1 HP and its gem points.
		/// </summary>
		public static Fighter CardFighter(Seed seed, int templateId, int personality, int level, int extHp, int extAtk, int extDef, int extSpd)
		{
			JsonElement card;
			JsonElement character;
			JsonElement rarity;
			if (!seed.TryGetRow("Tm_card", "card_template_id", templateId, out card)
				|| !seed.TryGetRow("Tm_card_personality", "personality", personality, out character)
				|| !seed.TryGetRow("Tm_card_rarity", "rarity", card[seed.GetColumn("Tm_card", "rarity")].GetInt32(), out rarity))
			{
				return new Fighter(1 + extHp, extAtk, extDef, extSpd);
			}
			int levelMax = rarity[seed.GetColumn("Tm_card_rarity", "level_max_before")].GetInt32();
			Func<string, int> stat = name => StatusValue(character[seed.GetColumn("Tm_card_personality", "ratio_" + name)].GetInt32(),
				card[seed.GetColumn("Tm_card", name + "_min")].GetInt32(), card[seed.GetColumn("Tm_card", name + "_max")].GetInt32(), levelMax, level);
			return new Fighter(stat("hp") + extHp, stat("atk") + extAtk, stat("def") + extDef, stat("spd") + extSpd);
		}

		/// <summary>The client's CardInfo.GetStatusVal: min at level 1 rising evenly to max at levelMax, times ratio percent, rounded down.</summary>
		private static int StatusValue(int ratio, int min, int max, int levelMax, int level)
		{
			float value = min + (float)(max - min) / (levelMax - 1) * (level - 1);
			return (int)Math.Floor(value * (ratio / 100.0f));
		}
	}
}
