// Game server stand-in: the Mission area's calls (walking a started mission quest's dungeon, its events and rooms, giving the quest up).
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace GameServer
{
	/// <summary>
	/// The mission calls. A mission quest (Tm_quest type 1) in the exec state is walked on the map of its scenario
	/// (seanario_id), the seed section "missions": by scenario id, the floor and its hexes in order, each with the hex's event
	/// (RocMissionHex.Event), its value (EventValue), the hexes a step leads to ("next": one, or left and right at a branch),
	/// a room's "room" index (a Tm_mission_event_room row of the scenario and floor) and what the hex's event gives once done
	/// ("exp", "gp", "hp" of energy, "item" a Tm_item template, one of it) and where it leads ("skip": the hex the player then
	/// stands on; a corridor shortcut without one is the wrong way). A step costs the scenario's move_hp of the energy (which
	/// comes back a point each 180 s, as the client counts it) and gives its move_exp (Tm_mission); the outcome of a hex's
	/// event (mission_process, success 1) gives what it holds once; a failed pit or bomb, and a wrong shortcut taken, cost
	/// TRAP_GP; a failed sensor fights the floor's battle of its value (Tm_mission_floor event_battle_id, Tm_mission_event_battle);
	/// entering a room with an enemy fights the player's field deck against the enemy's cards (Tm_mission_enemy, BattleWriter)
	/// and a win counts for the quest's clear enemies and gives what the room's hex holds, the first time; a room without one is
	/// done once entered (a camp gives the energy back up to its top, a byway leads to its skip); entering the last room (its
	/// enemy, a boss, fought first: a lost battle leaves the mission running) clears the mission when the quest's clear enemies
	/// are beaten (the quest is then cleared; its reward is received on the quest board, quest_gain_bonus in GameApiQuest.cs) and
	/// fails it otherwise. The exp given raises the player's level by Tm_player_levelup (AddPlayerExp); the replies carry the
	/// player's RocPlayerSync. A quest whose time (LeastTime seconds from its start date) runs out is over time (eTimerOver) in
	/// the next mission reply (quest_giveup then gives it up).
	/// </summary>
	public partial class GameApi
	{
		// RocQuest fields (wire positions of the stored quest arrays) and the quest states the mission sets.
		private const int QUEST_CLEAR_ENEMY_COUNT_0 = 18;
		private const int MISSION_QUEST_CLEAR = 4;
		private const int MISSION_QUEST_FAILED = 6;
		private const int MISSION_QUEST_TIMER_OVER = 7;
		private const int QUEST_LEAST_TIME = 3;
		private const int MISSION_QUEST_TYPE = 1;
		private const int CLEAR_ENEMY_SLOTS = 8;
		// Hex events (MissionFloorArea.EType) the server acts on.
		private const int HEX_LAST_ROOM = 1;
		private const int HEX_BRANCH = 4;
		private const int HEX_TREASURE = 6;
		private const int HEX_NORMAL_EVENT = 7;
		// Corridor events (MissionFloorArea.ENormalEventType, the value's last two digits) and rooms (ERoomType) the server acts on.
		private const int EVENT_HOLE = 1;
		private const int EVENT_SENSOR = 2;
		private const int EVENT_SHORTCUT = 3;
		private const int EVENT_BOMB = 5;
		private const int ROOM_CAMP = 4;
		/// <summary>GP a trap takes (the client tells the player of 100 after a bomb or a wrong shortcut).</summary>
		private const int TRAP_GP = 100;
		// Columns of a Tm_mission_enemy card (Tm_mission_enemy_card_list): its abilities, and its gem points in the order
		// BattleWriter.CardFighter takes them (HP, MP, ATK, DEF, SPD, INT).
		private static readonly int[] ENEMY_CARD_ABILITIES = { 0, 1, 2 };
		private const int ENEMY_CARD_TEMPLATE = 4;
		private static readonly int[] ENEMY_CARD_EXTS = { 7, 9, 5, 6, 10, 8 };
		private const int ENEMY_CARD_LEVEL = 11;
		private const int ENEMY_CARD_TYPE = 12;
		/// <summary>Seconds for a point of energy to come back (the client's RocPlayerSync.ActionPointWithRecovery).</summary>
		private const long MISSION_HP_RECOVERY_SECONDS = 180;

		partial void RegisterMission()
		{
			m_handlers["mission_get_lastinfo"] = MissionGetLastInfo;
			m_handlers["mission_step"] = MissionStep;
			m_handlers["mission_process"] = MissionProcess;
			m_handlers["mission_enter"] = MissionEnter;
		}

		/// <summary>
		/// Where the player stands in the mission of mission_scenario_id: a started mission quest of
		/// the scenario begins at the first hex of its floor, one under way goes on where it was.
		/// </summary>
		private ApiReply MissionGetLastInfo(Player player, ApiRequest request)
		{
			int scenario = (int)request.GetLong("mission_scenario_id");
			JsonElement map;
			int questId = FindMissionQuest(player, scenario);
			if (questId == 0 || !TryGetMissionMap(scenario, out map))
			{
				return MissionBadRequest(player);
			}
			MissionRun run;
			if (!player.Missions.TryGetValue(scenario, out run) || run.QuestId != questId)
			{
				run = new MissionRun(scenario, questId, map.GetProperty("floor").GetInt32());
				player.Missions[scenario] = run;
			}
			return MissionReply(player, run, null);
		}

		/// <summary>
		/// One step on: to the hex the current one leads to (at a branch, the side of junction: 0 left,
		/// 1 right), for the scenario's move_hp, giving its move_exp. A branch left behind is done.
		/// </summary>
		private ApiReply MissionStep(Player player, ApiRequest request)
		{
			MissionRun run;
			JsonElement hex;
			if (!TryGetRunHex(player, request, out run, out hex))
			{
				return MissionBadRequest(player);
			}
			List<object> step = WalkMission(player, request, run, hex, MissionColumn(run.ScenarioId, "move_hp"), MissionColumn(run.ScenarioId, "move_exp"));
			return step == null ? MissionBadRequest(player) : MissionReply(player, run, step);
		}

		/// <summary>
		/// The step of mission_step and campaign_mission_step (RocMissionStep): to the hex the current one leads to (at a
		/// branch, the side of junction: 0 left, 1 right), for moveHp, giving moveExp; a branch left behind is done. Null when
		/// the hex leads nowhere or the energy is short.
		/// </summary>
		private List<object> WalkMission(Player player, ApiRequest request, MissionRun run, JsonElement hex, int moveHp, int moveExp)
		{
			JsonElement next = hex.GetProperty("next");
			long hp = EnergyNow(player);
			if (next.GetArrayLength() == 0 || hp < moveHp)
			{
				return null;
			}
			int side = next.GetArrayLength() > 1 && request.GetLong("junction") == 1 ? 1 : 0;
			player.Values["NowHp"] = hp;
			Dictionary<string, object> step = NewMissionStep(player);
			player.Values["NowHp"] = hp - moveHp;
			player.Values["HealingHpDate"] = UnixNow();
			MissionAddExp(player, step, moveExp);
			if (hex.GetProperty("event").GetInt32() == HEX_BRANCH)
			{
				run.DoneHexes.Add(run.HexIndex);
			}
			run.HexIndex = next[side].GetInt32();
			return EndMissionStep(player, step);
		}

		/// <summary>
		/// The outcome of the current hex's event (success 1): its event is done; a treasure gives its
		/// gp the first time.
		/// </summary>
		private ApiReply MissionProcess(Player player, ApiRequest request)
		{
			MissionRun run;
			JsonElement hex;
			if (!TryGetRunHex(player, request, out run, out hex))
			{
				return MissionBadRequest(player);
			}
			List<object> battle = null;
			JsonElement row;
			if (request.GetLong("success") == 0 && NormalEventKind(hex) == EVENT_SENSOR
				&& TryFindRow("Tm_mission_floor", out row, ("mission_scenario_id", run.ScenarioId), ("floor_start", run.Floor)))
			{
				int battleId = GetInt("Tm_mission_floor", row, "event_battle_id");
				if (TryFindRow("Tm_mission_event_battle", out row, ("mission_battle_id", battleId), ("battle_index", hex.GetProperty("value").GetInt32())))
				{
					int winner;
					int enemyId = GetInt("Tm_mission_event_battle", row, "enemy_id");
					battle = MissionBattle(player, enemyId, out winner);
					if (winner == BattleWriter.SIDE_FIRST)
					{
						CountClearEnemy(player, run, enemyId);
					}
				}
			}
			ApiReply reply = MissionReply(player, run, ProcessMissionHex(player, request, run, hex));
			if (battle != null)
			{
				reply.Add("RocBattle", battle);
			}
			return reply;
		}

		/// <summary>
		/// The step of mission_process and campaign_mission_process: success 1 does the hex's event, which gives what it holds
		/// the first time and leads to its skip; a failed pit or bomb, and a shortcut taken the wrong way, cost TRAP_GP.
		/// </summary>
		private List<object> ProcessMissionHex(Player player, ApiRequest request, MissionRun run, JsonElement hex)
		{
			Dictionary<string, object> step = NewMissionStep(player);
			bool done = request.GetLong("success") == 1;
			int kind = NormalEventKind(hex);
			JsonElement skip;
			bool hasSkip = hex.TryGetProperty("skip", out skip);
			// A shortcut's success is that it was taken; a pit's and a bomb's that it was got past.
			bool trapped = kind == EVENT_SHORTCUT ? done && !hasSkip : !done && (kind == EVENT_HOLE || kind == EVENT_BOMB);
			if (trapped)
			{
				MissionAddGp(player, step, -(int)Math.Min(TRAP_GP, MissionPlayerValue(player, "Gp")));
			}
			else if (done && run.DoneHexes.Add(run.HexIndex))
			{
				GiveHexReward(player, step, hex);
				if (hasSkip)
				{
					run.HexIndex = skip.GetInt32();
				}
			}
			return EndMissionStep(player, step);
		}

		/// <summary>What a hex holds (its exp, gp, energy and item), given to the player and listed in the step.</summary>
		private void GiveHexReward(Player player, Dictionary<string, object> step, JsonElement hex)
		{
			JsonElement value;
			if (hex.TryGetProperty("exp", out value))
			{
				MissionAddExp(player, step, value.GetInt32());
			}
			if (hex.TryGetProperty("gp", out value))
			{
				MissionAddGp(player, step, value.GetInt32());
			}
			if (hex.TryGetProperty("hp", out value))
			{
				MissionSetHp(player, EnergyNow(player) + value.GetInt32());
			}
			if (hex.TryGetProperty("item", out value))
			{
				PlayerItem item = AddItem(player, value.GetInt32(), 1);
				((List<object>)step["ItemList"]).Add(BuildValueInfo(VALUE_ITEM, item.TemplateId, item.Index, item.Count, item.Count - 1));
			}
		}

		/// <summary>The corridor event of a hex (ENormalEventType, the last two digits of its value); 0 for any other hex.</summary>
		private static int NormalEventKind(JsonElement hex)
		{
			return hex.GetProperty("event").GetInt32() == HEX_NORMAL_EVENT ? hex.GetProperty("value").GetInt32() % 100 : 0;
		}

		/// <summary>
		/// Enters the current hex's room (room_index): a room with an enemy is fought (RocBattle), its first win giving what its
		/// hex holds; the last room, its battle won if it has one, clears the mission or, with the quest's clear enemies not all
		/// beaten, fails it.
		/// </summary>
		private ApiReply MissionEnter(Player player, ApiRequest request)
		{
			MissionRun run;
			JsonElement hex;
			JsonElement room;
			int roomIndex = (int)request.GetLong("room_index");
			if (!TryGetRunHex(player, request, out run, out hex) || !hex.TryGetProperty("room", out room) || room.GetInt32() != roomIndex)
			{
				return MissionBadRequest(player);
			}
			Dictionary<string, object> step = NewMissionStep(player);
			List<object> battle = null;
			bool won = false;
			bool last = hex.GetProperty("event").GetInt32() == HEX_LAST_ROOM;
			int enemyId = RoomEnemy(run, roomIndex);
			if (enemyId != 0)
			{
				bool first = !run.WonRooms.Contains(roomIndex);
				battle = FightMissionRoom(player, run, roomIndex, enemyId, out won);
				if (won)
				{
					CountClearEnemy(player, run, enemyId);
				}
				if (won && first)
				{
					GiveHexReward(player, step, hex);
				}
			}
			else if (!last)
			{
				EnterMissionRoom(player, run, hex, roomIndex);
			}
			// The last room ends the mission once entered (a boss room once its battle is won).
			if (last && (enemyId == 0 || won))
			{
				if (IsMissionCleared(player, run))
				{
					run.State = MissionRun.STATE_CLEAR;
					UpdateMissionQuest(player, run.QuestId, fields => fields[QUEST_STATE] = MISSION_QUEST_CLEAR);
				}
				else
				{
					UpdateMissionQuest(player, run.QuestId, fields => fields[QUEST_STATE] = MISSION_QUEST_FAILED);
				}
				player.Missions.Remove(run.ScenarioId);
			}
			ApiReply reply = MissionReply(player, run, EndMissionStep(player, step));
			if (battle != null)
			{
				reply.Add("RocBattle", battle);
			}
			return reply;
		}

		/// <summary>
		/// A room without an enemy entered: it is done; a camp gives the energy back up to its top, a byway leads to its skip.
		/// </summary>
		private void EnterMissionRoom(Player player, MissionRun run, JsonElement hex, int roomIndex)
		{
			int count;
			run.RoomCounts.TryGetValue(roomIndex, out count);
			run.RoomCounts[roomIndex] = count + 1;
			run.WonRooms.Add(roomIndex);
			if (hex.GetProperty("value").GetInt32() % 100 == ROOM_CAMP)
			{
				MissionSetHp(player, Math.Max(EnergyNow(player), MissionPlayerValue(player, "MaxHp")));
			}
			JsonElement skip;
			if (hex.TryGetProperty("skip", out skip))
			{
				run.HexIndex = skip.GetInt32();
			}
		}

		/// <summary>
		/// The mission records after a call: RocPlayerSync, RocMission, RocMissionHexinfo (the hex stood on and the
		/// one ahead), the step's RocMissionStep when the call made one, and the quest as it stands.
		/// </summary>
		private ApiReply MissionReply(Player player, MissionRun run, List<object> step)
		{
			JsonElement map;
			TryGetMissionMap(run.ScenarioId, out map);
			ApiReply reply = MissionRecords(player, run, map, step);
			CheckMissionQuestTime(player, run.QuestId);
			List<object> quest = FindMissionQuestFields(player, run.QuestId);
			if (quest != null)
			{
				reply.Add("RocQuest", quest);
			}
			return reply;
		}

		/// <summary>
		/// A fight in a room of the run (RocBattle; mission_enter and campaign_mission_enter): the room's fight count, and the
		/// room won when the player's deck wins.
		/// </summary>
		private List<object> FightMissionRoom(Player player, MissionRun run, int roomIndex, int enemyId, out bool won)
		{
			int count;
			run.RoomCounts.TryGetValue(roomIndex, out count);
			run.RoomCounts[roomIndex] = count + 1;
			int winner;
			List<object> battle = MissionBattle(player, enemyId, out winner);
			won = winner == BattleWriter.SIDE_FIRST;
			if (won)
			{
				run.WonRooms.Add(roomIndex);
			}
			return battle;
		}

		/// <summary>
		/// The player's RocPlayerSync (its level among them), RocMission and RocMissionHexinfo (the hex stood on and the one ahead)
		/// of a run on its map, and the step's RocMissionStep when the call made one.
		/// </summary>
		private ApiReply MissionRecords(Player player, MissionRun run, JsonElement map, List<object> step)
		{
			JsonElement hexes = map.GetProperty("hexes");
			JsonElement next = hexes[run.HexIndex].GetProperty("next");
			List<object> ahead = new List<object>();
			if (next.GetArrayLength() > 0)
			{
				ahead.Add(BuildHex(run, hexes, next[0].GetInt32()));
			}

			ApiReply reply = Reply(player, "RocPlayerSync");
			reply.Add("RocMission", BuildMission(run));
			reply.Add("RocMissionHexinfo", m_seed.BuildRecord("RocMissionHexinfo", new Dictionary<string, object>
			{
				{ "Current", new List<object> { BuildHex(run, hexes, run.HexIndex) } }, { "Next", ahead }
			}));
			if (step != null)
			{
				reply.Add("RocMissionStep", step);
			}
			return reply;
		}

		private List<object> BuildMission(MissionRun run)
		{
			return m_seed.BuildRecord("RocMission", new Dictionary<string, object>
			{
				{ "MissionScenarioId", run.ScenarioId }, { "QuestTemplateId", run.QuestId }, { "Floor", run.Floor },
				{ "HexIndex", run.HexIndex }, { "State", run.State }
			});
		}

		/// <summary>A hex of the map as RocMissionHex: its event done or not, and its room with how often it was fought and whether won.</summary>
		private List<object> BuildHex(MissionRun run, JsonElement hexes, int index)
		{
			JsonElement hex = hexes[index];
			List<object> rooms = new List<object>();
			JsonElement room;
			if (hex.TryGetProperty("room", out room))
			{
				int count;
				run.RoomCounts.TryGetValue(room.GetInt32(), out count);
				rooms.Add(m_seed.BuildRecord("RocMissionRoom", new Dictionary<string, object>
				{
					{ "RoomIndex", room.GetInt32() }, { "Count", count }, { "State", run.WonRooms.Contains(room.GetInt32()) ? MissionRun.ROOM_WON : 0 }
				}));
			}
			return m_seed.BuildRecord("RocMissionHex", new Dictionary<string, object>
			{
				{ "HexIndex", index }, { "Event", hex.GetProperty("event") }, { "EventCount", run.DoneHexes.Contains(index) ? 1 : 0 },
				{ "EventValue", hex.GetProperty("value") }, { "RoomList", rooms }
			});
		}

		/// <summary>
		/// The player's energy now, as the client counts it (RocPlayerSync.ActionPointWithRecovery): NowHp and a point each
		/// MISSION_HP_RECOVERY_SECONDS since HealingHpDate, up to MaxHp (more than MaxHp stays as it is).
		/// </summary>
		private long EnergyNow(Player player)
		{
			long hp = MissionPlayerValue(player, "NowHp");
			long maxHp = MissionPlayerValue(player, "MaxHp");
			if (hp > maxHp)
			{
				return hp;
			}
			return Math.Min(maxHp, hp + (UnixNow() - MissionPlayerValue(player, "HealingHpDate")) / MISSION_HP_RECOVERY_SECONDS);
		}

		/// <summary>The RocMissionStep values before a call changes the player (HP, exp, level, caps).</summary>
		private Dictionary<string, object> NewMissionStep(Player player)
		{
			return new Dictionary<string, object>
			{
				{ "OldHp", MissionPlayerValue(player, "NowHp") }, { "OldMaxHp", MissionPlayerValue(player, "MaxHp") }, { "OldExp", MissionPlayerValue(player, "Exp") },
				{ "OldLevel", MissionPlayerValue(player, "Level") }, { "OldMaxCard", MissionPlayerValue(player, "MaxCard") },
				{ "OldMaxFriend", MissionPlayerValue(player, "MaxFriend") }, { "AddExp", 0 }, { "ValueList", new List<object>() },
				{ "ItemList", new List<object>() }
			};
		}

		/// <summary>The RocMissionStep of a call: the values before it and the player's values after it.</summary>
		private List<object> EndMissionStep(Player player, Dictionary<string, object> step)
		{
			step["NowHp"] = MissionPlayerValue(player, "NowHp");
			step["HealingHpDate"] = MissionPlayerValue(player, "HealingHpDate");
			step["NowMaxHp"] = MissionPlayerValue(player, "MaxHp");
			step["NowExp"] = MissionPlayerValue(player, "Exp");
			step["NowLevel"] = MissionPlayerValue(player, "Level");
			step["NowMaxCard"] = MissionPlayerValue(player, "MaxCard");
			step["NowMaxFriend"] = MissionPlayerValue(player, "MaxFriend");
			return m_seed.BuildRecord("RocMissionStep", step);
		}

		private void MissionAddExp(Player player, Dictionary<string, object> step, int exp)
		{
			AddPlayerExp(player, exp);
			step["AddExp"] = (int)step["AddExp"] + exp;
		}

		/// <summary>
		/// Adds to the player's exp (every gain of it goes through here) and raises the level to the highest whose total_exp
		/// (Tm_player_levelup) the exp has reached.
		/// </summary>
		private void AddPlayerExp(Player player, int exp)
		{
			long total = MissionPlayerValue(player, "Exp") + exp;
			player.Values["Exp"] = total;
			JsonElement rows;
			if (!m_seed.TryGetTable("Tm_player_levelup", out rows))
			{
				return;
			}
			foreach (JsonElement row in rows.EnumerateArray())
			{
				int level = GetInt("Tm_player_levelup", row, "level");
				if (GetInt("Tm_player_levelup", row, "total_exp") <= total && level > MissionPlayerValue(player, "Level"))
				{
					player.Values["Level"] = level;
				}
			}
		}

		/// <summary>The player's energy set (from now on it comes back from this value).</summary>
		private void MissionSetHp(Player player, long hp)
		{
			player.Values["NowHp"] = hp;
			player.Values["HealingHpDate"] = UnixNow();
		}

		/// <summary>Gives GP and lists the change in the step's ValueList.</summary>
		private void MissionAddGp(Player player, Dictionary<string, object> step, int gp)
		{
			long old = MissionPlayerValue(player, "Gp");
			player.Values["Gp"] = old + gp;
			((List<object>)step["ValueList"]).Add(BuildValueInfo(VALUE_GP, 0, 0, old + gp, old));
		}

		/// <summary>
		/// Every clear enemy of the scenario (Tm_mission clear_enemy_id_N with a count) is beaten as
		/// often as its clear_enemy_count_N in the quest's progress.
		/// </summary>
		private bool IsMissionCleared(Player player, MissionRun run)
		{
			List<object> quest = FindMissionQuestFields(player, run.QuestId);
			for (int slot = 0; slot < CLEAR_ENEMY_SLOTS; slot++)
			{
				int need = MissionColumn(run.ScenarioId, "clear_enemy_count_" + slot);
				if (need > 0 && MissionNumber(quest[QUEST_CLEAR_ENEMY_COUNT_0 + slot]) < need)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>A beaten enemy counts in the quest's progress slot of the scenario's clear enemy it is.</summary>
		private void CountClearEnemy(Player player, MissionRun run, int enemyId)
		{
			for (int slot = 0; slot < CLEAR_ENEMY_SLOTS; slot++)
			{
				if (MissionColumn(run.ScenarioId, "clear_enemy_id_" + slot) == enemyId)
				{
					int at = QUEST_CLEAR_ENEMY_COUNT_0 + slot;
					UpdateMissionQuest(player, run.QuestId, fields => fields[at] = (int)MissionNumber(fields[at]) + 1);
				}
			}
		}

		/// <summary>
		/// The battle of a room: the player's field deck (first, side 0) against the enemy's cards,
		/// written by BattleWriter; the RocBattle record and the winning side.
		/// </summary>
		private List<object> MissionBattle(Player player, int enemyId, out int winner)
		{
			List<BattleWriter.Fighter> deck = new List<BattleWriter.Fighter>();
			foreach (PlayerCard card in FieldDeckCards(player))
			{
				deck.Add(BattleWriter.CardFighter(m_seed, player, card));
			}
			List<BattleWriter.Fighter> enemies = new List<BattleWriter.Fighter>();
			JsonElement enemy;
			if (m_seed.TryGetRow("Tm_mission_enemy", "mission_enemy_id", enemyId, out enemy))
			{
				foreach (JsonElement card in enemy[m_seed.GetColumn("Tm_mission_enemy", "cards")].EnumerateArray())
				{
					enemies.Add(BattleWriter.CardFighter(m_seed, card[ENEMY_CARD_TEMPLATE].GetInt32(), card[ENEMY_CARD_TYPE].GetInt32(), card[ENEMY_CARD_LEVEL].GetInt32(),
						Array.ConvertAll(ENEMY_CARD_EXTS, column => card[column].GetInt32()), Array.ConvertAll(ENEMY_CARD_ABILITIES, column => card[column].GetInt32())));
				}
			}
			return BattleWriter.Fight(m_seed, deck, enemies, out winner);
		}

		/// <summary>The enemy of a room of the scenario's floor (Tm_mission_event_room enemy_id); 0 when it has none.</summary>
		private int RoomEnemy(MissionRun run, int roomIndex)
		{
			JsonElement row;
			return TryFindRow("Tm_mission_event_room", out row, ("mission_scenario_id", run.ScenarioId), ("floor", run.Floor), ("room_index", roomIndex))
				? GetInt("Tm_mission_event_room", row, "enemy_id") : 0;
		}

		/// <summary>A quest taken and not ended: under way, or with its time run out (not yet given up).</summary>
		private static bool IsMissionQuestStarted(int state)
		{
			return state == QUEST_EXEC || state == MISSION_QUEST_TIMER_OVER;
		}

		/// <summary>A quest under way whose time has run out (LeastTime seconds from its start date) is over time.</summary>
		private void CheckMissionQuestTime(Player player, int questId)
		{
			List<object> quest = FindMissionQuestFields(player, questId);
			if (quest != null && MissionNumber(quest[QUEST_STATE]) == QUEST_EXEC
				&& UnixNow() >= MissionNumber(quest[QUEST_START_DATE]) + MissionNumber(quest[QUEST_LEAST_TIME]))
			{
				UpdateMissionQuest(player, questId, fields => fields[QUEST_STATE] = MISSION_QUEST_TIMER_OVER);
			}
		}

		/// <summary>The player's started quest of type mission whose scenario is scenario; 0 when there is none.</summary>
		private int FindMissionQuest(Player player, int scenario)
		{
			foreach (JsonElement quest in ((JsonElement)player.Values["QuestList"]).EnumerateArray())
			{
				JsonElement row;
				int id = quest[QUEST_TEMPLATE_ID].GetInt32();
				if (IsMissionQuestStarted(quest[QUEST_STATE].GetInt32()) && m_seed.TryGetRow("Tm_quest", "quest_template_id", id, out row)
					&& GetInt("Tm_quest", row, "type") == MISSION_QUEST_TYPE && GetInt("Tm_quest", row, "seanario_id") == scenario)
				{
					return id;
				}
			}
			return 0;
		}

		/// <summary>The player's mission of mission_scenario_id (running) and the hex stood on.</summary>
		private bool TryGetRunHex(Player player, ApiRequest request, out MissionRun run, out JsonElement hex)
		{
			hex = default(JsonElement);
			JsonElement map;
			if (!player.Missions.TryGetValue((int)request.GetLong("mission_scenario_id"), out run) || run.State != MissionRun.STATE_RUNNING
				|| !TryGetMissionMap(run.ScenarioId, out map))
			{
				return false;
			}
			hex = map.GetProperty("hexes")[run.HexIndex];
			return true;
		}

		private bool TryGetMissionMap(int scenario, out JsonElement map)
		{
			map = default(JsonElement);
			JsonElement missions;
			return m_seed.TryGetSection("missions", out missions) && missions.TryGetProperty(scenario.ToString(), out map);
		}

		/// <summary>A column of the scenario's Tm_mission row; 0 when there is none.</summary>
		private int MissionColumn(int scenario, string column)
		{
			JsonElement row;
			return m_seed.TryGetRow("Tm_mission", "mission_scenario_id", scenario, out row) ? GetInt("Tm_mission", row, column) : 0;
		}

		/// <summary>The player's quest of the template id as its wire fields; null when the player has none.</summary>
		private List<object> FindMissionQuestFields(Player player, int questId)
		{
			foreach (JsonElement quest in ((JsonElement)player.Values["QuestList"]).EnumerateArray())
			{
				if (quest[QUEST_TEMPLATE_ID].GetInt32() == questId)
				{
					List<object> fields = new List<object>();
					foreach (JsonElement field in quest.EnumerateArray())
					{
						fields.Add(field);
					}
					return fields;
				}
			}
			return null;
		}

		/// <summary>Changes the fields of the player's quest of the template id.</summary>
		private void UpdateMissionQuest(Player player, int questId, Action<List<object>> change)
		{
			List<object> quests = new List<object>();
			foreach (JsonElement quest in ((JsonElement)player.Values["QuestList"]).EnumerateArray())
			{
				List<object> fields = new List<object>();
				foreach (JsonElement field in quest.EnumerateArray())
				{
					fields.Add(field);
				}
				if (quest[QUEST_TEMPLATE_ID].GetInt32() == questId)
				{
					change(fields);
				}
				quests.Add(fields);
			}
			player.Values["QuestList"] = JsonSerializer.SerializeToElement(quests);
		}

		/// <summary>A number field of a stored quest (its wire fields are JSON elements).</summary>
		private static long MissionNumber(object value)
		{
			return ((JsonElement)value).GetInt64();
		}

		private static long MissionPlayerValue(Player player, string name)
		{
			return Convert.ToInt64(player.Get(name));
		}

		private static ApiReply MissionBadRequest(Player player)
		{
			return new ApiReply(ResultCode.ERR_PLAYER_BADREQUEST, player.PlayerId, player.SessionId);
		}
	}
}
