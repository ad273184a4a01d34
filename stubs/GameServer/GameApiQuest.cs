// Game server stand-in: the Quest area's calls (the quest board's list, reading and taking a quest, giving it up, and receiving a cleared quest's reward).
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace GameServer
{
	/// <summary>
	/// The quest calls. The player's quests are the RocQuest wire arrays under the player's QuestList (a new player's from the
	/// seed's new_player). quest_read marks quests read (eCheck), quest_start takes one (eExec, from now), quest_giveup puts a
	/// started (or over time) quest back to be taken again and leaves its mission. A quest cleared (eClear, as the mission's
	/// last room leaves it) gives its reward on quest_gain_bonus: the Tm_quest reward pair of the slot (reward_0_* before
	/// the quest's first completion, reward_1_* after it, as the board shows them), and a draw of its reward lot
	/// (Tm_quest_reward_lot) if it has one, go to the present box as quest presents (the client takes them with
	/// present_gain); its reward_exp_N is fame exp; the quest is complete (eComplete) and counts a completion (ArchiveCount).
	/// A hunt quest under way counts the kills of hunt_end (CountQuestHunt) in its hunt progress and is cleared once its
	/// Tm_quest_hunt row's counts are reached.
	/// </summary>
	public partial class GameApi
	{
		// RocQuest: the completions field, and the state a received reward leaves (QuestDefine.EState.eComplete).
		private const int QUEST_ARCHIVE_COUNT = 9;
		private const int QUEST_COMPLETE = 5;
		/// <summary>ServerDefine.PRESENT_SENDTYPE_QUEST: a present of a quest's reward.</summary>
		private const int PRESENT_SENDTYPE_QUEST = 0x06;
		/// <summary>The reward pairs of a Tm_quest slot (reward_N_0, reward_N_1) and the goods of a reward lot (type_0 ... type_2).</summary>
		private const int QUEST_REWARDS = 2;
		private const int QUEST_LOT_GOODS = 3;
		/// <summary>RocQuest's hunt progress field (RocHuntQuest list), Tm_quest's hunt type, and ServerClassCode.RocHuntQuest.</summary>
		private const int QUEST_HUNT = 6;
		private const int HUNT_QUEST_TYPE = 0;
		private const int ROC_HUNT_QUEST = 56;

		partial void RegisterQuest()
		{
			m_handlers["quest_get_list"] = (player, request) => Reply(player, "RocQuestList");
			m_handlers["quest_read"] = (player, request) => SetQuestState(player, request["quest_template_id_list_csv"].Split(','), QUEST_CHECK);
			m_handlers["quest_start"] = (player, request) => SetQuestState(player, new[] { request["start_quest_id"] }, QUEST_EXEC);
			m_handlers["quest_giveup"] = QuestGiveUp;
			m_handlers["quest_gain_bonus"] = QuestGainBonus;
		}

		/// <summary>
		/// Puts the player's quests of the given template ids in a state (a started one also gets its start date) and
		/// replies with the quest list; a request error when the player has no such quest.
		/// </summary>
		private ApiReply SetQuestState(Player player, string[] ids, int state)
		{
			List<object> quests = new List<object>();
			int changed = 0;
			foreach (JsonElement quest in ((JsonElement)player.Values["QuestList"]).EnumerateArray())
			{
				List<object> fields = new List<object>();
				foreach (JsonElement field in quest.EnumerateArray())
				{
					fields.Add(field);
				}
				if (Array.IndexOf(ids, quest[QUEST_TEMPLATE_ID].GetInt64().ToString()) >= 0)
				{
					fields[QUEST_STATE] = state;
					if (state == QUEST_EXEC)
					{
						fields[QUEST_START_DATE] = UnixNow();
					}
					changed++;
				}
				quests.Add(fields);
			}
			if (changed == 0)
			{
				return new ApiReply(ResultCode.ERR_PLAYER_BADREQUEST, player.PlayerId, player.SessionId);
			}
			player.Values["QuestList"] = JsonSerializer.SerializeToElement(quests);
			return Reply(player, "RocQuestList");
		}

		/// <summary>
		/// Gives up a started quest (quest_id): it can be taken again, and its mission is left.
		/// </summary>
		private ApiReply QuestGiveUp(Player player, ApiRequest request)
		{
			int questId = (int)request.GetLong("quest_id");
			List<object> quest = FindMissionQuestFields(player, questId);
			if (quest == null || !IsMissionQuestStarted(Convert.ToInt32(MissionNumber(quest[QUEST_STATE]))))
			{
				return MissionBadRequest(player);
			}
			UpdateMissionQuest(player, questId, fields => fields[QUEST_STATE] = QUEST_CHECK);
			foreach (MissionRun run in new List<MissionRun>(player.Missions.Values))
			{
				if (run.QuestId == questId)
				{
					player.Missions.Remove(run.ScenarioId);
				}
			}
			return Reply(player, "RocQuestList");
		}

		/// <summary>
		/// The reward of the cleared quest quest_id (RocQuestGainBonus): its rewards and lot draw as quest presents in the box
		/// (BonusList, LotBonusList, LotBonusIndex), its fame exp (old and now; the seed has no fame level table, so the level
		/// stays), the quest list and no card taken. A quest the player has not cleared is a quest request error.
		/// </summary>
		private ApiReply QuestGainBonus(Player player, ApiRequest request)
		{
			int questId = (int)request.GetLong("quest_id");
			List<object> quest = FindMissionQuestFields(player, questId);
			JsonElement row;
			if (quest == null || Convert.ToInt32(MissionNumber(quest[QUEST_STATE])) != MISSION_QUEST_CLEAR || !m_seed.TryGetRow("Tm_quest", "quest_template_id", questId, out row))
			{
				return new ApiReply(ResultCode.ERR_QUEST_BADREQUEST, player.PlayerId, player.SessionId);
			}
			int slot = Convert.ToInt32(MissionNumber(quest[QUEST_ARCHIVE_COUNT])) > 0 ? 1 : 0;

			List<Dictionary<string, object>> rewards = new List<Dictionary<string, object>>();
			for (int i = 0; i < QUEST_REWARDS; i++)
			{
				AddQuestGoods(rewards, row, "Tm_quest", "reward_" + slot + "_" + i + "_type", "reward_" + slot + "_" + i + "_template_id", "reward_" + slot + "_" + i + "_value");
			}
			List<object> bonus = new List<object>();
			if (rewards.Count > 0)
			{
				bonus.Add(PutQuestPresent(player, rewards));
			}

			List<object> lotBonus = new List<object>();
			int lotIndex = 0;
			JsonElement lot;
			if (TryDrawQuestLot(GetInt("Tm_quest", row, "quest_reward_lot_" + slot + "_template_id"), out lot))
			{
				lotIndex = GetInt("Tm_quest_reward_lot", lot, "reward_lot_index");
				List<Dictionary<string, object>> goods = new List<Dictionary<string, object>>();
				for (int i = 0; i < QUEST_LOT_GOODS; i++)
				{
					AddQuestGoods(goods, lot, "Tm_quest_reward_lot", "type_" + i, "template_id_" + i, "value_" + i);
				}
				lotBonus.Add(PutQuestPresent(player, goods));
			}

			long oldExp = Convert.ToInt64(player.Get("FameExp"));
			long nowExp = oldExp + GetInt("Tm_quest", row, "reward_exp_" + slot);
			player.Values["FameExp"] = nowExp;
			UpdateMissionQuest(player, questId, fields =>
			{
				fields[QUEST_STATE] = QUEST_COMPLETE;
				fields[QUEST_ARCHIVE_COUNT] = Convert.ToInt32(MissionNumber(fields[QUEST_ARCHIVE_COUNT])) + 1;
			});

			ApiReply reply = Reply(player, "RocPlayerAsync");
			reply.Add("RocQuestGainBonus", m_seed.BuildRecord("RocQuestGainBonus", new Dictionary<string, object>
			{
				{ "BonusList", bonus }, { "LotBonusList", lotBonus }, { "LotBonusIndex", lotIndex }, { "Quest", player.Values["QuestList"] },
				{ "OldExp", oldExp }, { "NowExp", nowExp }, { "OldLevel", player.Get("FameLevel") }, { "NowLevel", player.Get("FameLevel") },
				{ "DisposeList", new List<object>() }
			}));
			return reply;
		}

		/// <summary>
		/// hunt_end of a hunt for the player's board quest under way (quest_template_id, of the hunt type) on its Tm_quest_hunt
		/// row's ground (any ground when 0): each card won is a zombie killed and counts toward its card, rarity, attribute and
		/// silhouettes where they are the row's; the gimmicks sent count too. Only the counts the row asks for rise, each up to
		/// its row's count, into the quest's RocHuntQuest (class code, zombie, gimmick, silhouettes 0 to 2, card, rarity,
		/// attribute); once all are reached the quest is cleared (its reward is received on the quest board).
		/// </summary>
		private void CountQuestHunt(Player player, ApiRequest request, int huntId, List<int> cardTemplateIds)
		{
			int questId = (int)request.GetLong("quest_template_id");
			CheckMissionQuestTime(player, questId);
			List<object> quest = FindMissionQuestFields(player, questId);
			JsonElement row;
			JsonElement hunt;
			if (quest == null || MissionNumber(quest[QUEST_STATE]) != QUEST_EXEC || !m_seed.TryGetRow("Tm_quest", "quest_template_id", questId, out row)
				|| GetInt("Tm_quest", row, "type") != HUNT_QUEST_TYPE
				|| !m_seed.TryGetRow("Tm_quest_hunt", "hunt_seanario_id", GetInt("Tm_quest", row, "seanario_id"), out hunt))
			{
				return;
			}
			int ground = GetInt("Tm_quest_hunt", hunt, "hunt_template_id");
			if (ground != 0 && ground != huntId)
			{
				return;
			}
			// Each RocHuntQuest count after the class code: its Tm_quest_hunt count, and the column naming what a won card must be
			// to count ("" every card; null none, the gimmicks come with the request).
			string[][] counts =
			{
				new[] { "count_zombie", "" }, new[] { "count_gimmick", null }, new[] { "count_silhouette_0", "silhouette_0" },
				new[] { "count_silhouette_1", "silhouette_1" }, new[] { "count_silhouette_2", "silhouette_2" },
				new[] { "count_card", "card_template_id" }, new[] { "count_rarity", "card_rarity" }, new[] { "count_attribute", "card_attribute" },
			};
			JsonElement stored = (JsonElement)quest[QUEST_HUNT];
			long[] now = new long[counts.Length];
			for (int i = 0; i < counts.Length; i++)
			{
				now[i] = stored.GetArrayLength() > 0 ? stored[0][i + 1].GetInt64() : 0;
			}
			now[1] += request.GetLong("count_gimmick");
			foreach (int templateId in cardTemplateIds)
			{
				JsonElement card = GetTableRow("Tm_card", "card_template_id", templateId);
				int silhouette = GetInt("Tm_card", card, "silhouette");
				int[] told = { 0, 0, silhouette, silhouette, silhouette, templateId, GetInt("Tm_card", card, "rarity"), GetInt("Tm_card", card, "attribute") };
				for (int i = 0; i < counts.Length; i++)
				{
					if (counts[i][1] == "" || (counts[i][1] != null && GetInt("Tm_quest_hunt", hunt, counts[i][1]) == told[i]))
					{
						now[i]++;
					}
				}
			}
			List<object> progress = new List<object> { ROC_HUNT_QUEST };
			bool cleared = true;
			for (int i = 0; i < counts.Length; i++)
			{
				int asked = GetInt("Tm_quest_hunt", hunt, counts[i][0]);
				progress.Add(Math.Min(now[i], asked));
				cleared &= now[i] >= asked;
			}
			UpdateMissionQuest(player, questId, fields =>
			{
				fields[QUEST_HUNT] = new List<object> { progress };
				if (cleared)
				{
					fields[QUEST_STATE] = MISSION_QUEST_CLEAR;
				}
			});
		}

		/// <summary>Adds a reward of a table row (its type, template id and value columns) as a present entry; none for type 0.</summary>
		private void AddQuestGoods(List<Dictionary<string, object>> goods, JsonElement row, string table, string type, string templateId, string value)
		{
			int kind = GetInt(table, row, type);
			if (kind != 0)
			{
				goods.Add(new Dictionary<string, object>
				{
					{ "Type", kind }, { "TemplateId", GetInt(table, row, templateId) }, { "Value", GetInt(table, row, value) }
				});
			}
		}

		/// <summary>Puts a quest present holding the goods in the player's box; its RocPresentInfo.</summary>
		private List<object> PutQuestPresent(Player player, List<Dictionary<string, object>> goods)
		{
			Dictionary<string, object> present = new Dictionary<string, object> { { "Type", PRESENT_SENDTYPE_QUEST }, { "Entries", goods } };
			PutPresent(player, present);
			return m_seed.BuildRecord("RocPresentInfo", present);
		}

		/// <summary>One of the Tm_quest_reward_lot rows of the lot template id, drawn at random; false when the id has none.</summary>
		private bool TryDrawQuestLot(int lotId, out JsonElement drawn)
		{
			drawn = default(JsonElement);
			List<JsonElement> lots = lotId > 0 ? TableRows("Tm_quest_reward_lot", "quest_reward_lot_template_id", lotId) : new List<JsonElement>();
			if (lots.Count == 0)
			{
				return false;
			}
			drawn = lots[m_random.Next(lots.Count)];
			return true;
		}
	}
}
