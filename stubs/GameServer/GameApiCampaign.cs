// Game server stand-in: the team campaign's calls (campaign_get, _register, _join, the reads, the team, the quest list,
// the activity log, starting, suspending and finishing its quests) from the seed's campaign and the player's part in it.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace GameServer
{
	/// <summary>
	/// The campaign (PlayerCampaign.cs holds the player's part).
	///
	/// Seed section "campaign" (none: no campaign runs):
	///   campaign_template_id     the campaign (a row of Tm_campaign; its type 1 is a team campaign, 0 a single one);
	///                            its quests are the Tm_campaign_quest rows of that campaign_template_id
	///   start_register_datetime, end_register_datetime, start_datetime, end_datetime, close_datetime   Unix seconds:
	///                            before start_register_datetime there is no campaign; then it takes registrations
	///                            (event state 0) until start_datetime, is open (1) until end_datetime, is tallied (2)
	///                            until close_datetime and is closed (3) after
	///   team_mates               the other members the matching puts in each new team of a team campaign: players of
	///                            the server (the my-room seed's, azito_players) by PlayerId, with their counts
	///                            (RocCampaignTeamMember values), which count toward every quest of the team; their name,
	///                            icon and level are the player's
	///   activity                 the team's activity log a new team starts with, newest first (RocCampaignActivity values;
	///                            the name is that of the player of TargetPlayerId)
	///   missions                 the map of each campaign mission (a Tm_campaign_mission campaign_mission_id), in the form
	///                            of the Mission area's "missions" (its floor and hexes: event, value, next, gp, room)
	///
	/// The player: campaign_register (registration period) registers (player state 1); once the campaign opens the
	/// registered player gets a team. campaign_join (open period) puts a player who has not entered in a new team at once
	/// (player state 2, team index 1, 2 ... in order). The team's quests start open and new (state 1); a quest's total counts
	/// are the player's (a hunt_end sent for a running quest adds to them) and the team mates'. A running hunt quest (state 2) whose total meets its norm (the first of its
	/// norms that is set, as the client's progress text counts it) is cleared (3). A mission quest (Tm_campaign_quest type 1)
	/// is walked on the map of its Tm_campaign_mission row as the Mission area walks a quest's mission (GameApiMission.cs):
	/// campaign_start_quest puts the player at its first hex (or where the player stands; a suspended quest starts over);
	/// campaign_mission_step,
	/// campaign_mission_process and campaign_mission_enter go on (the mission row's move_hp and move_exp, a treasure's gp,
	/// the battle of a room with an enemy of Tm_campaign_mission_event_room; beating the quest's mission_clear_enemy_id
	/// counts as the player's MissionEnemyCount). Its last room clears the quest (3) when the norm is met and else suspends
	/// it (6), which ends the walk; a mission call on a quest already cleared answers ERR_CAMPAIGN_CLEARED. campaign_set_quest_read marks a quest read;
	/// campaign_start_quest starts an open or suspended quest (its start date, start count and an activity entry; a running
	/// one is left as it is), campaign_suspend_quest stops a running one (6), campaign_gain_quest_reward takes a cleared
	/// one's reward (4): in a team campaign the first reward of the Tm_campaign_quest_team_reward band that holds the
	/// player's share of the team's count (in percent; the rank 0 row when none does), in a single one the quest's
	/// reward_0 and reward_1, given through the inventory (card, item, GP), with an activity entry. A call on a quest the
	/// player cannot do that on answers ERR_CAMPAIGN_BADREQUEST; campaign_get without a campaign answers
	/// ERR_CAMPAIGN_CLOSED (the client then forgets its campaign). The activity log keeps CAMPAIGN_ACTIVITY_MAX entries.
	///
	/// Calls: campaign_get, campaign_register, campaign_join, campaign_set_start_read, campaign_set_close_read → RocCampaign;
	/// campaign_get_quest_list → RocCampaignQuestList; campaign_set_quest_read, campaign_start_quest,
	/// campaign_suspend_quest → RocCampaignQuest (campaign_start_quest of a mission quest also the mission's RocMission
	/// and RocMissionHexinfo); campaign_mission_step, _process, _enter → RocPlayerSync, RocMission, RocMissionHexinfo, RocMissionStep
	/// (RocBattle after a fight), RocCampaignQuest; campaign_gain_quest_reward → RocCampaignQuest and the reward's RocCard,
	/// RocItemList (all the player's items) or RocPlayerSync; campaign_get_team (campaign_quest_id, team_index) → RocCampaignTeam with a
	/// RocCampaignTeamMember for each member and the member's counts; campaign_get_activity_log (team_index, offset, count)
	/// and campaign_get_activity_list (the whole log) → RocCampaignActivityList. Every player gets CampaignTemplateId
	/// (while a campaign exists) and CampaignPlayerstate in RocPlayerAsync.
	/// </summary>
	public partial class GameApi
	{
		private const int CAMPAIGN_NONE = -1;
		private const int CAMPAIGN_REGISTER = 0;
		private const int CAMPAIGN_OPEN = 1;
		private const int CAMPAIGN_COLLECT = 2;
		private const int CAMPAIGN_CLOSE = 3;
		private const int CAMPAIGN_TYPE_TEAM = 1;
		/// <summary>The activity entries a team keeps (the client's ServerDefine.CAMPAIGN_ACTIVITY_MAX).</summary>
		private const int CAMPAIGN_ACTIVITY_MAX = 20;

		/// <summary>The counts of a quest, by RocCampaignQuest field name (the totals add "Total").</summary>
		private static readonly string[] CAMPAIGN_COUNTS =
		{
			"HuntZombieCount", "HuntGimmickCount", "HuntSilhouette0Count", "HuntSilhouette1Count", "HuntSilhouette2Count",
			"HuntCardCount", "HuntRarityCount", "HuntAttributeCount", "MissionEventCount", "MissionEnemyCount"
		};

		/// <summary>
		/// A quest's norms in the order the client's progress text takes them (CUIQuestProgressHunt, CUIQuestProgressMission):
		/// Tm_campaign_quest column and count in pairs; the first one set counts, the silhouettes together.
		/// </summary>
		private static readonly string[][] CAMPAIGN_NORMS =
		{
			new[] { "hunt_zombie_count", "HuntZombieCount" },
			new[] { "hunt_gimmick_count", "HuntGimmickCount" },
			new[] { "hunt_card_count", "HuntCardCount" },
			new[] { "hunt_rarity_count", "HuntRarityCount" },
			new[] { "hunt_attribute_count", "HuntAttributeCount" },
			new[] { "hunt_silhouette_0_count", "HuntSilhouette0Count", "hunt_silhouette_1_count", "HuntSilhouette1Count", "hunt_silhouette_2_count", "HuntSilhouette2Count" },
			new[] { "mission_clear_event_count", "MissionEventCount" },
			new[] { "mission_clear_enemy_count", "MissionEnemyCount" },
		};

		private JsonElement m_campaign;
		private bool m_hasCampaign;
		private int m_campaignTeamCount;

		partial void RegisterCampaign()
		{
			m_hasCampaign = m_seed.TryGetSection("campaign", out m_campaign);
			m_handlers["campaign_get"] = CampaignGet;
			m_handlers["campaign_register"] = CampaignRegister;
			m_handlers["campaign_join"] = CampaignJoin;
			m_handlers["campaign_set_start_read"] = (player, request) => CampaignSetRead(player, true);
			m_handlers["campaign_set_close_read"] = (player, request) => CampaignSetRead(player, false);
			m_handlers["campaign_get_quest_list"] = CampaignGetQuestList;
			m_handlers["campaign_set_quest_read"] = CampaignSetQuestRead;
			m_handlers["campaign_get_team"] = CampaignGetTeam;
			m_handlers["campaign_get_activity_log"] = CampaignGetActivityLog;
			m_handlers["campaign_get_activity_list"] = (player, request) => CampaignActivityReply(player, 0, CAMPAIGN_ACTIVITY_MAX);
			m_handlers["campaign_start_quest"] = CampaignStartQuest;
			m_handlers["campaign_suspend_quest"] = CampaignSuspendQuest;
			m_handlers["campaign_gain_quest_reward"] = CampaignGainQuestReward;
			m_handlers["campaign_mission_step"] = CampaignMissionStep;
			m_handlers["campaign_mission_process"] = CampaignMissionProcess;
			m_handlers["campaign_mission_enter"] = CampaignMissionEnter;
		}

		/// <summary>
		/// Gives a registered player a team once the campaign has opened, clears the running quests whose norm is met and
		/// puts the campaign and the player's entry into the player's values (RocPlayerAsync).
		/// </summary>
		partial void RefreshCampaign(Player player)
		{
			int state = CampaignEventState();
			if (state >= CAMPAIGN_OPEN && player.CampaignPlayerState == Player.CAMPAIGN_MATCHING)
			{
				MakeCampaignTeam(player);
			}
			foreach (PlayerCampaignQuest quest in player.CampaignQuests.Values)
			{
				long counted;
				long norm = CampaignNorm(player, quest, false, out counted);
				if (quest.State == PlayerCampaignQuest.START && norm > 0 && counted >= norm && !TryGetCampaignMission(quest.QuestId, out _))
				{
					quest.State = PlayerCampaignQuest.CLEAR;
				}
			}
			player.Values["CampaignTemplateId"] = state == CAMPAIGN_NONE ? 0 : CampaignLong("campaign_template_id");
			player.Values["CampaignPlayerstate"] = player.CampaignPlayerState;
		}

		private ApiReply CampaignGet(Player player, ApiRequest request)
		{
			if (CampaignEventState() == CAMPAIGN_NONE)
			{
				return new ApiReply(ResultCode.ERR_CAMPAIGN_CLOSED, player.PlayerId, player.SessionId);
			}
			return CampaignReply(player);
		}

		private ApiReply CampaignRegister(Player player, ApiRequest request)
		{
			if (CampaignEventState() != CAMPAIGN_REGISTER || player.CampaignPlayerState != Player.CAMPAIGN_NONE)
			{
				return CampaignBadRequest(player);
			}
			player.CampaignPlayerState = Player.CAMPAIGN_MATCHING;
			return CampaignReply(player);
		}

		private ApiReply CampaignJoin(Player player, ApiRequest request)
		{
			if (CampaignEventState() != CAMPAIGN_OPEN || player.CampaignPlayerState != Player.CAMPAIGN_NONE)
			{
				return CampaignBadRequest(player);
			}
			MakeCampaignTeam(player);
			return CampaignReply(player);
		}

		private ApiReply CampaignSetRead(Player player, bool start)
		{
			if (CampaignEventState() == CAMPAIGN_NONE)
			{
				return CampaignBadRequest(player);
			}
			if (start)
			{
				player.CampaignStartRead = true;
			}
			else
			{
				player.CampaignCloseRead = true;
			}
			return CampaignReply(player);
		}

		private ApiReply CampaignGetQuestList(Player player, ApiRequest request)
		{
			List<object> quests = new List<object>();
			bool complete = player.CampaignQuests.Count > 0;
			foreach (PlayerCampaignQuest quest in player.CampaignQuests.Values)
			{
				quests.Add(BuildCampaignQuestRecord(player, quest));
				complete &= quest.State == PlayerCampaignQuest.ARCHIVE;
			}
			ApiReply reply = Reply(player);
			reply.Add("RocCampaignQuestList", m_seed.BuildRecord("RocCampaignQuestList", new Dictionary<string, object>
			{
				{ "CampaignQuestList", quests }, { "IsComplete", complete ? 1 : 0 }, { "IsCompleteRead", 0 }
			}));
			return reply;
		}

		private ApiReply CampaignSetQuestRead(Player player, ApiRequest request)
		{
			PlayerCampaignQuest quest;
			if (!player.CampaignQuests.TryGetValue((int)request.GetLong("campaign_quest_id"), out quest))
			{
				return CampaignBadRequest(player);
			}
			quest.IsNew = false;
			return CampaignQuestReply(player, quest);
		}

		private ApiReply CampaignGetTeam(Player player, ApiRequest request)
		{
			PlayerCampaignQuest quest;
			if (player.CampaignTeamIndex == 0 || request.GetLong("team_index") != player.CampaignTeamIndex
				|| !player.CampaignQuests.TryGetValue((int)request.GetLong("campaign_quest_id"), out quest))
			{
				return CampaignBadRequest(player);
			}
			List<object> members = new List<object>();
			Dictionary<string, object> own = new Dictionary<string, object>
			{
				{ "PlayerId", player.PlayerId }, { "PlayerName", Base64Name(player.Name) }, { "PlayerIcon", player.Get("PlayerIcon") }, { "Level", player.Get("Level") }
			};
			foreach (string count in CAMPAIGN_COUNTS)
			{
				own[count] = CampaignOwnCount(quest, count);
			}
			members.Add(m_seed.BuildRecord("RocCampaignTeamMember", own));
			foreach (JsonElement mate in CampaignTeamMates())
			{
				Dictionary<string, object> values = FieldValues(mate);
				Player other;
				if (m_players.TryGetValue(mate.GetProperty("PlayerId").GetInt32(), out other))
				{
					values["PlayerName"] = Base64Name(other.Name);
					values["PlayerIcon"] = other.Get("PlayerIcon");
					values["Level"] = other.Get("Level");
				}
				members.Add(m_seed.BuildRecord("RocCampaignTeamMember", values));
			}
			ApiReply reply = Reply(player);
			reply.Add("RocCampaignTeam", m_seed.BuildRecord("RocCampaignTeam", new Dictionary<string, object>
			{
				{ "CampaignQuestId", quest.QuestId }, { "TeamIndex", player.CampaignTeamIndex }, { "MemberList", members }
			}));
			return reply;
		}

		private ApiReply CampaignGetActivityLog(Player player, ApiRequest request)
		{
			if (request.GetLong("team_index") != player.CampaignTeamIndex)
			{
				return CampaignBadRequest(player);
			}
			return CampaignActivityReply(player, (int)request.GetLong("offset"), (int)request.GetLong("count"));
		}

		private ApiReply CampaignStartQuest(Player player, ApiRequest request)
		{
			PlayerCampaignQuest quest;
			if (!player.CampaignQuests.TryGetValue((int)request.GetLong("campaign_quest_id"), out quest)
				|| (quest.State != PlayerCampaignQuest.OPEN && quest.State != PlayerCampaignQuest.SUSPEND && quest.State != PlayerCampaignQuest.START))
			{
				return CampaignBadRequest(player);
			}
			if (quest.State != PlayerCampaignQuest.START)
			{
				quest.State = PlayerCampaignQuest.START;
				quest.StartDatetime = UnixNow();
				quest.StartCount++;
				AddCampaignActivity(player, quest, false);
				RefreshCampaign(player);
			}
			JsonElement mission;
			if (quest.State == PlayerCampaignQuest.START && TryGetCampaignMission(quest.QuestId, out mission))
			{
				if (quest.Mission == null)
				{
					int missionId = GetInt("Tm_campaign_mission", mission, "campaign_mission_id");
					quest.Mission = new MissionRun(missionId, quest.QuestId, GetInt("Tm_campaign_mission", mission, "floor"));
				}
				return CampaignMissionReply(player, quest, quest.Mission, null);
			}
			return CampaignQuestReply(player, quest);
		}

		private ApiReply CampaignSuspendQuest(Player player, ApiRequest request)
		{
			PlayerCampaignQuest quest;
			if (!player.CampaignQuests.TryGetValue((int)request.GetLong("campaign_quest_id"), out quest) || quest.State != PlayerCampaignQuest.START)
			{
				return CampaignBadRequest(player);
			}
			quest.State = PlayerCampaignQuest.SUSPEND;
			quest.Mission = null;
			return CampaignQuestReply(player, quest);
		}

		private ApiReply CampaignGainQuestReward(Player player, ApiRequest request)
		{
			PlayerCampaignQuest quest;
			if (!player.CampaignQuests.TryGetValue((int)request.GetLong("campaign_quest_id"), out quest) || quest.State != PlayerCampaignQuest.CLEAR)
			{
				return CampaignBadRequest(player);
			}
			quest.State = PlayerCampaignQuest.ARCHIVE;
			AddCampaignActivity(player, quest, true);
			ApiReply reply = CampaignQuestReply(player, quest);
			if (IsTeamCampaign())
			{
				JsonElement band = CampaignRewardBand(player, quest);
				if (band.ValueKind == JsonValueKind.Array)
				{
					string table = "Tm_campaign_quest_team_reward";
					GiveCampaignReward(player, GetInt(table, band, "type_0"), GetInt(table, band, "template_id_0"), GetInt(table, band, "value_0"), reply);
				}
			}
			else
			{
				JsonElement row = GetTableRow("Tm_campaign_quest", "campaign_quest_id", quest.QuestId);
				for (int i = 0; i < 2; i++)
				{
					GiveCampaignReward(player, GetInt("Tm_campaign_quest", row, "reward_" + i + "_type"),
						GetInt("Tm_campaign_quest", row, "reward_" + i + "_template_id"), GetInt("Tm_campaign_quest", row, "reward_" + i + "_value"), reply);
				}
			}
			return reply;
		}

		/// <summary>
		/// One step on in the quest's mission (as mission_step): to the hex the current one leads to (junction 1: the right
		/// way at a branch), for the mission's move_hp, giving its move_exp.
		/// </summary>
		private ApiReply CampaignMissionStep(Player player, ApiRequest request)
		{
			PlayerCampaignQuest quest;
			JsonElement hex;
			ApiReply refused = CampaignMissionHex(player, request, out quest, out hex);
			if (refused != null)
			{
				return refused;
			}
			JsonElement mission;
			TryGetCampaignMission(quest.QuestId, out mission);
			List<object> step = WalkMission(player, request, quest.Mission, hex, GetInt("Tm_campaign_mission", mission, "move_hp"),
				GetInt("Tm_campaign_mission", mission, "move_exp"));
			return step == null ? CampaignBadRequest(player) : CampaignMissionReply(player, quest, quest.Mission, step);
		}

		/// <summary>The outcome of the current hex's event (as mission_process: success 1 does it; a treasure gives its gp once).</summary>
		private ApiReply CampaignMissionProcess(Player player, ApiRequest request)
		{
			PlayerCampaignQuest quest;
			JsonElement hex;
			ApiReply refused = CampaignMissionHex(player, request, out quest, out hex);
			if (refused != null)
			{
				return refused;
			}
			return CampaignMissionReply(player, quest, quest.Mission, ProcessMissionHex(player, request, quest.Mission, hex));
		}

		/// <summary>
		/// Enters the current hex's room (room_index, as mission_enter): a room with an enemy is fought (RocBattle), a win over
		/// the quest's clear enemy counts; the last room clears the quest when its norm is met and else suspends it.
		/// </summary>
		private ApiReply CampaignMissionEnter(Player player, ApiRequest request)
		{
			PlayerCampaignQuest quest;
			JsonElement hex;
			JsonElement room;
			int roomIndex = (int)request.GetLong("room_index");
			ApiReply refused = CampaignMissionHex(player, request, out quest, out hex);
			if (refused != null)
			{
				return refused;
			}
			if (!hex.TryGetProperty("room", out room) || room.GetInt32() != roomIndex)
			{
				return CampaignBadRequest(player);
			}
			MissionRun run = quest.Mission;
			Dictionary<string, object> step = NewMissionStep(player);
			List<object> battle = null;
			int enemyId = CampaignRoomEnemy(run, roomIndex);
			if (hex.GetProperty("event").GetInt32() == HEX_LAST_ROOM)
			{
				long counted;
				long norm = CampaignNorm(player, quest, false, out counted);
				if (norm > 0 && counted >= norm)
				{
					run.State = MissionRun.STATE_CLEAR;
					quest.State = PlayerCampaignQuest.CLEAR;
				}
				else
				{
					quest.State = PlayerCampaignQuest.SUSPEND;
				}
			}
			else if (enemyId != 0)
			{
				bool won;
				battle = FightMissionRoom(player, run, roomIndex, enemyId, out won);
				JsonElement row = GetTableRow("Tm_campaign_quest", "campaign_quest_id", quest.QuestId);
				if (won && GetInt("Tm_campaign_quest", row, "mission_clear_enemy_id") == enemyId)
				{
					quest.Counts["MissionEnemyCount"] = CampaignOwnCount(quest, "MissionEnemyCount") + 1;
				}
			}
			// The walk ends with the last room.
			quest.Mission = quest.State == PlayerCampaignQuest.START ? run : null;
			ApiReply reply = CampaignMissionReply(player, quest, run, EndMissionStep(player, step));
			if (battle != null)
			{
				reply.Add("RocBattle", battle);
			}
			return reply;
		}

		/// <summary>
		/// The running mission quest of campaign_quest_id and the hex the player stands on; else the refusal: a quest the
		/// team has cleared answers ERR_CAMPAIGN_CLEARED, one without a walk of campaign_mission_id ERR_CAMPAIGN_BADREQUEST.
		/// </summary>
		private ApiReply CampaignMissionHex(Player player, ApiRequest request, out PlayerCampaignQuest quest, out JsonElement hex)
		{
			hex = default(JsonElement);
			JsonElement map;
			if (!player.CampaignQuests.TryGetValue((int)request.GetLong("campaign_quest_id"), out quest))
			{
				return CampaignBadRequest(player);
			}
			if (quest.State == PlayerCampaignQuest.CLEAR || quest.State == PlayerCampaignQuest.ARCHIVE)
			{
				return new ApiReply(ResultCode.ERR_CAMPAIGN_CLEARED, player.PlayerId, player.SessionId);
			}
			if (quest.Mission == null || quest.Mission.ScenarioId != request.GetLong("campaign_mission_id") || !TryGetCampaignMissionMap(quest.Mission.ScenarioId, out map))
			{
				return CampaignBadRequest(player);
			}
			hex = map.GetProperty("hexes")[quest.Mission.HexIndex];
			return null;
		}

		/// <summary>
		/// The mission's records (as the Mission area sends them): RocPlayerSync, RocMission, RocMissionHexinfo (the hex stood on and the one
		/// ahead), the step's RocMissionStep when the call made one, and the quest as it stands.
		/// </summary>
		private ApiReply CampaignMissionReply(Player player, PlayerCampaignQuest quest, MissionRun run, List<object> step)
		{
			JsonElement map;
			TryGetCampaignMissionMap(run.ScenarioId, out map);
			ApiReply reply = MissionRecords(player, run, map, step);
			reply.Add("RocCampaignQuest", BuildCampaignQuestRecord(player, quest));
			return reply;
		}

		/// <summary>The enemy of a room of the mission's floor (Tm_campaign_mission_event_room enemy_id); 0 when it has none.</summary>
		private int CampaignRoomEnemy(MissionRun run, int roomIndex)
		{
			JsonElement rows;
			string table = "Tm_campaign_mission_event_room";
			if (m_seed.TryGetTable(table, out rows))
			{
				foreach (JsonElement row in rows.EnumerateArray())
				{
					if (GetInt(table, row, "campaign_mission_id") == run.ScenarioId && GetInt(table, row, "floor") == run.Floor && GetInt(table, row, "room_index") == roomIndex)
					{
						return GetInt(table, row, "enemy_id");
					}
				}
			}
			return 0;
		}

		/// <summary>The Tm_campaign_mission row of a mission quest; false for a quest without one.</summary>
		private bool TryGetCampaignMission(int questId, out JsonElement mission)
		{
			return m_seed.TryGetRow("Tm_campaign_mission", "campaign_quest_id", questId, out mission);
		}

		private bool TryGetCampaignMissionMap(int missionId, out JsonElement map)
		{
			map = default(JsonElement);
			JsonElement missions;
			return m_campaign.TryGetProperty("missions", out missions) && missions.TryGetProperty(missionId.ToString(), out map);
		}

		/// <summary>The team reward row whose contribution band holds the player's share (percent) of the quest's count; else its rank 0 row.</summary>
		private JsonElement CampaignRewardBand(Player player, PlayerCampaignQuest quest)
		{
			long own;
			long total;
			CampaignNorm(player, quest, true, out own);
			CampaignNorm(player, quest, false, out total);
			long percent = total > 0 ? own * 100 / total : 0;
			string table = "Tm_campaign_quest_team_reward";
			JsonElement rows;
			JsonElement rankZero = default(JsonElement);
			if (m_seed.TryGetTable(table, out rows))
			{
				foreach (JsonElement row in rows.EnumerateArray())
				{
					if (GetInt(table, row, "campaign_template_id") != CampaignLong("campaign_template_id") || GetInt(table, row, "campaign_quest_id") != quest.QuestId)
					{
						continue;
					}
					if (GetInt(table, row, "contribution_start") <= percent && percent <= GetInt(table, row, "contribution_end"))
					{
						return row;
					}
					if (GetInt(table, row, "rank") == 0 && rankZero.ValueKind != JsonValueKind.Array)
					{
						rankZero = row;
					}
				}
			}
			return rankZero;
		}

		/// <summary>Gives a reward (a present type, its template and value) through the inventory and adds what changed to the reply.</summary>
		private void GiveCampaignReward(Player player, int type, int templateId, int value, ApiReply reply)
		{
			switch (type)
			{
				case ENTRY_CARD:
					for (int i = 0; i < value; i++)
					{
						reply.Add("RocCard", BuildCardRecord(player, AddCard(player, templateId, 0)));
					}
					break;
				case ENTRY_ITEM:
					AddItem(player, templateId, value);
					reply.Add("RocItemList", BuildItemListRecord(player));
					break;
				case ENTRY_GP:
					player.Values["Gp"] = Convert.ToInt64(player.Get("Gp")) + value;
					reply.Add("RocPlayerSync", m_seed.BuildRecord("RocPlayerSync", player.Values));
					break;
			}
		}

		/// <summary>Puts the player in a new team: its quests open and new, its activity log the seed's.</summary>
		private void MakeCampaignTeam(Player player)
		{
			player.CampaignPlayerState = Player.CAMPAIGN_START;
			player.CampaignTeamIndex = ++m_campaignTeamCount;
			player.CampaignQuests.Clear();
			JsonElement rows;
			string table = "Tm_campaign_quest";
			if (m_seed.TryGetTable(table, out rows))
			{
				foreach (JsonElement row in rows.EnumerateArray())
				{
					if (GetInt(table, row, "campaign_template_id") == CampaignLong("campaign_template_id"))
					{
						int id = GetInt(table, row, "campaign_quest_id");
						player.CampaignQuests[id] = new PlayerCampaignQuest { QuestId = id };
					}
				}
			}
			player.CampaignActivity.Clear();
			JsonElement activity;
			if (m_campaign.TryGetProperty("activity", out activity))
			{
				foreach (JsonElement entry in activity.EnumerateArray())
				{
					Dictionary<string, object> values = FieldValues(entry);
					values["TeamIndex"] = player.CampaignTeamIndex;
					Player other;
					if (m_players.TryGetValue(entry.GetProperty("TargetPlayerId").GetInt32(), out other))
					{
						values["TargetPlayerName"] = Base64Name(other.Name);
					}
					player.CampaignActivity.Add(values);
				}
			}
		}

		/// <summary>Puts the player's start (or, with isClear, finish) of the quest at the head of the team's log.</summary>
		private void AddCampaignActivity(Player player, PlayerCampaignQuest quest, bool isClear)
		{
			Dictionary<string, object> values = new Dictionary<string, object>
			{
				{ "TargetPlayerId", player.PlayerId }, { "TargetPlayerName", Base64Name(player.Name) }, { "CampaignQuestId", quest.QuestId },
				{ "TeamIndex", player.CampaignTeamIndex }, { "IsClear", isClear ? 1 : 0 }, { "RegisterDate", UnixNow() }
			};
			foreach (string count in CAMPAIGN_COUNTS)
			{
				values[count] = CampaignOwnCount(quest, count);
				values[count + "Add"] = isClear ? CampaignOwnCount(quest, count) : 0;
			}
			player.CampaignActivity.Insert(0, values);
			if (player.CampaignActivity.Count > CAMPAIGN_ACTIVITY_MAX)
			{
				player.CampaignActivity.RemoveRange(CAMPAIGN_ACTIVITY_MAX, player.CampaignActivity.Count - CAMPAIGN_ACTIVITY_MAX);
			}
		}

		/// <summary>
		/// The quest's norm (0 when it has none): the first of CAMPAIGN_NORMS set in its Tm_campaign_quest row; counted is the
		/// player's own (own) or the team's count toward it, at most the norm.
		/// </summary>
		private long CampaignNorm(Player player, PlayerCampaignQuest quest, bool own, out long counted)
		{
			JsonElement row = GetTableRow("Tm_campaign_quest", "campaign_quest_id", quest.QuestId);
			counted = 0;
			foreach (string[] norm in CAMPAIGN_NORMS)
			{
				long needed = 0;
				for (int i = 0; i < norm.Length; i += 2)
				{
					needed += GetInt("Tm_campaign_quest", row, norm[i]);
					counted += own ? CampaignOwnCount(quest, norm[i + 1]) : CampaignTotalCount(quest, norm[i + 1]);
				}
				if (needed > 0)
				{
					counted = Math.Min(counted, needed);
					return needed;
				}
				counted = 0;
			}
			return 0;
		}

		private ApiReply CampaignReply(Player player)
		{
			RefreshCampaign(player);
			ApiReply reply = Reply(player);
			reply.Add("RocCampaign", m_seed.BuildRecord("RocCampaign", new Dictionary<string, object>
			{
				{ "CampaignTemplateId", CampaignLong("campaign_template_id") }, { "EventState", CampaignEventState() },
				{ "PlayerState", player.CampaignPlayerState }, { "TeamIndex", player.CampaignTeamIndex },
				{ "IsStartRead", player.CampaignStartRead ? 1 : 0 }, { "IsCloseRead", player.CampaignCloseRead ? 1 : 0 },
				{ "StartRegisterDatetime", CampaignLong("start_register_datetime") }, { "EndRegisterDatetime", CampaignLong("end_register_datetime") },
				{ "StartDatetime", CampaignLong("start_datetime") }, { "EndDatetime", CampaignLong("end_datetime") }
			}));
			return reply;
		}

		private ApiReply CampaignQuestReply(Player player, PlayerCampaignQuest quest)
		{
			ApiReply reply = Reply(player);
			reply.Add("RocCampaignQuest", BuildCampaignQuestRecord(player, quest));
			return reply;
		}

		/// <summary>One page (offset, count) of the team's activity log with its length.</summary>
		private ApiReply CampaignActivityReply(Player player, int offset, int count)
		{
			List<object> page = new List<object>();
			for (int i = offset; i < player.CampaignActivity.Count && i < offset + count; i++)
			{
				page.Add(m_seed.BuildRecord("RocCampaignActivity", player.CampaignActivity[i]));
			}
			ApiReply reply = Reply(player);
			reply.Add("RocCampaignActivityList", m_seed.BuildRecord("RocCampaignActivityList", new Dictionary<string, object>
			{
				{ "TotalActivityCount", player.CampaignActivity.Count }, { "CampaignActivityList", page }
			}));
			return reply;
		}

		private List<object> BuildCampaignQuestRecord(Player player, PlayerCampaignQuest quest)
		{
			Dictionary<string, object> values = new Dictionary<string, object>
			{
				{ "CampaignQuestId", quest.QuestId }, { "State", quest.State }, { "IsNew", quest.IsNew ? 1 : 0 }, { "StartCount", quest.StartCount },
				{ "StartDatetime", quest.StartDatetime }, { "EndDatetime", CampaignLong("end_datetime") }
			};
			foreach (string count in CAMPAIGN_COUNTS)
			{
				values[count] = CampaignOwnCount(quest, count);
				values[count.Replace("Count", "CountTotal")] = CampaignTotalCount(quest, count);
			}
			return m_seed.BuildRecord("RocCampaignQuest", values);
		}

		private ApiReply CampaignBadRequest(Player player)
		{
			return new ApiReply(ResultCode.ERR_CAMPAIGN_BADREQUEST, player.PlayerId, player.SessionId);
		}

		/// <summary>The campaign's event state by the clock; CAMPAIGN_NONE without a campaign or before its registration.</summary>
		private int CampaignEventState()
		{
			if (!m_hasCampaign)
			{
				return CAMPAIGN_NONE;
			}
			long now = UnixNow();
			if (now < CampaignLong("start_register_datetime"))
			{
				return CAMPAIGN_NONE;
			}
			if (now < CampaignLong("start_datetime"))
			{
				return CAMPAIGN_REGISTER;
			}
			if (now < CampaignLong("end_datetime"))
			{
				return CAMPAIGN_OPEN;
			}
			return now < CampaignLong("close_datetime") ? CAMPAIGN_COLLECT : CAMPAIGN_CLOSE;
		}

		private bool IsTeamCampaign()
		{
			return GetInt("Tm_campaign", GetTableRow("Tm_campaign", "campaign_template_id", (int)CampaignLong("campaign_template_id")), "type") == CAMPAIGN_TYPE_TEAM;
		}

		/// <summary>The seed's team mates of a team campaign; none in a single one.</summary>
		private List<JsonElement> CampaignTeamMates()
		{
			List<JsonElement> mates = new List<JsonElement>();
			JsonElement seed;
			if (IsTeamCampaign() && m_campaign.TryGetProperty("team_mates", out seed))
			{
				mates.AddRange(seed.EnumerateArray());
			}
			return mates;
		}

		/// <summary>
		/// hunt_end of a hunt for the player's running campaign quest (campaign_quest_id): each card won is a zombie killed and
		/// counts toward its card, rarity, attribute and silhouettes where it is the quest's; the gimmicks sent count too.
		/// </summary>
		private void CountCampaignHunt(Player player, ApiRequest request, List<int> cardTemplateIds)
		{
			PlayerCampaignQuest quest;
			JsonElement row;
			if (!player.CampaignQuests.TryGetValue((int)request.GetLong("campaign_quest_id"), out quest) || quest.State != PlayerCampaignQuest.START
				|| !m_seed.TryGetRow("Tm_campaign_quest", "campaign_quest_id", quest.QuestId, out row))
			{
				return;
			}
			quest.Counts["HuntGimmickCount"] = CampaignOwnCount(quest, "HuntGimmickCount") + request.GetLong("count_gimmick");
			foreach (int templateId in cardTemplateIds)
			{
				JsonElement card = GetTableRow("Tm_card", "card_template_id", templateId);
				int silhouette = GetInt("Tm_card", card, "silhouette");
				string[][] counts =
				{
					new[] { "HuntZombieCount", null, null },
					new[] { "HuntCardCount", "hunt_card_template_id", templateId.ToString() },
					new[] { "HuntRarityCount", "hunt_card_rarity", GetInt("Tm_card", card, "rarity").ToString() },
					new[] { "HuntAttributeCount", "hunt_card_attribute", GetInt("Tm_card", card, "attribute").ToString() },
					new[] { "HuntSilhouette0Count", "hunt_silhouette_0", silhouette.ToString() },
					new[] { "HuntSilhouette1Count", "hunt_silhouette_1", silhouette.ToString() },
					new[] { "HuntSilhouette2Count", "hunt_silhouette_2", silhouette.ToString() },
				};
				foreach (string[] count in counts)
				{
					if (count[1] == null || GetInt("Tm_campaign_quest", row, count[1]).ToString() == count[2])
					{
						quest.Counts[count[0]] = CampaignOwnCount(quest, count[0]) + 1;
					}
				}
			}
			RefreshCampaign(player);
		}

		private static long CampaignOwnCount(PlayerCampaignQuest quest, string count)
		{
			long value;
			return quest.Counts.TryGetValue(count, out value) ? value : 0;
		}

		/// <summary>The player's count and the team mates'.</summary>
		private long CampaignTotalCount(PlayerCampaignQuest quest, string count)
		{
			long total = CampaignOwnCount(quest, count);
			foreach (JsonElement mate in CampaignTeamMates())
			{
				JsonElement value;
				if (mate.TryGetProperty(count, out value))
				{
					total += value.GetInt64();
				}
			}
			return total;
		}

		private long CampaignLong(string name)
		{
			return m_campaign.GetProperty(name).GetInt64();
		}
	}
}
