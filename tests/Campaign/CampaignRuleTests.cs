// The rules of the server's team campaign: which calls the campaign's period and the player's quests allow, a mission
// quest's walk, and the team's activity log (its length bound and its pages).
using System;
using System.Collections.Generic;
using GameServer;
using Tests.TestSupport;
using Xunit;

namespace Tests.Campaign
{
	public class CampaignRuleTests
	{
		private const uint SUCCESS = 0x1000;
		private const uint BADREQUEST = 0x806f;
		private const uint CLOSED = 0x8072;

		private readonly Seed m_seed = new Seed(GameServerHost.DefaultSeedPath);
		private readonly GameApi m_api;
		private DateTime m_now = new DateTime(2026, 6, 1, 0, 0, 0, DateTimeKind.Utc);

		public CampaignRuleTests()
		{
			m_api = new GameApi(m_seed);
			m_api.Clock = () => m_now;
		}

		/// <summary>A new account logged in (no player made).</summary>
		private ApiClient Login(string account)
		{
			return new ApiClient(m_api, m_seed, account, false);
		}

		/// <summary>A field of the reply's named record (its wire array: the class code, then the fields).</summary>
		private static object Field(ApiReply reply, string record, int field)
		{
			return ((List<object>)reply.Records[reply.RecordNames.IndexOf(record)])[field];
		}

		[Fact]
		public void ThePeriodDecidesBetweenSigningUpAndJoining()
		{
			m_now = new DateTime(2024, 6, 1, 0, 0, 0, DateTimeKind.Utc);
			ApiClient early = Login("early");
			Assert.Equal(CLOSED, early.Call("campaign_get").ResultCode);

			// Registration: sign up once; no joining yet.
			m_now = new DateTime(2025, 6, 1, 0, 0, 0, DateTimeKind.Utc);
			Assert.Equal(BADREQUEST, early.Call("campaign_join").ResultCode);
			Assert.Equal(SUCCESS, early.Call("campaign_register").ResultCode);
			Assert.Equal(BADREQUEST, early.Call("campaign_register").ResultCode);

			// Open: no signing up; a player who has not entered joins; the one signed up has a team (player state 2, team 1).
			m_now = new DateTime(2026, 6, 1, 0, 0, 0, DateTimeKind.Utc);
			ApiClient late = Login("late");
			Assert.Equal(BADREQUEST, late.Call("campaign_register").ResultCode);
			ApiReply got = early.Call("campaign_get");
			Assert.Equal(2L, Convert.ToInt64(Field(got, "RocCampaign", 3)));
			Assert.Equal(1L, Convert.ToInt64(Field(got, "RocCampaign", 4)));
			ApiReply joined = late.Call("campaign_join");
			Assert.Equal(2L, Convert.ToInt64(Field(joined, "RocCampaign", 4)));
			Assert.Equal(BADREQUEST, late.Call("campaign_join").ResultCode);
		}

		[Fact]
		public void AQuestIsStartedSuspendedAndRewardedOnlyFromItsState()
		{
			ApiClient player = Login("quests");
			player.Call("campaign_join");
			string first = "campaign_quest_id=1";
			Assert.Equal(BADREQUEST, player.Call("campaign_suspend_quest", first).ResultCode);
			Assert.Equal(BADREQUEST, player.Call("campaign_gain_quest_reward", first).ResultCode);
			Assert.Equal(SUCCESS, player.Call("campaign_start_quest", first).ResultCode);
			// Started again it goes on as it was (one start); suspended, it can be started again.
			Assert.Equal(1L, Convert.ToInt64(Field(player.Call("campaign_start_quest", first), "RocCampaignQuest", 4)));
			Assert.Equal(SUCCESS, player.Call("campaign_suspend_quest", first).ResultCode);
			Assert.Equal(BADREQUEST, player.Call("campaign_gain_quest_reward", first).ResultCode);
			Assert.Equal(2L, Convert.ToInt64(Field(player.Call("campaign_start_quest", first), "RocCampaignQuest", 4)));
			Assert.Equal(BADREQUEST, player.Call("campaign_start_quest", "campaign_quest_id=99").ResultCode);
			// The second quest is met at its start: its reward once, then it cannot be started again.
			player.Call("campaign_start_quest", "campaign_quest_id=2");
			Assert.Equal(SUCCESS, player.Call("campaign_gain_quest_reward", "campaign_quest_id=2").ResultCode);
			Assert.Equal(BADREQUEST, player.Call("campaign_gain_quest_reward", "campaign_quest_id=2").ResultCode);
			Assert.Equal(BADREQUEST, player.Call("campaign_start_quest", "campaign_quest_id=2").ResultCode);
			// Only the player's own team is read.
			Assert.Equal(BADREQUEST, player.Call("campaign_get_team", "campaign_quest_id=1&team_index=2").ResultCode);
			Assert.Equal(SUCCESS, player.Call("campaign_get_team", "campaign_quest_id=1&team_index=1").ResultCode);
		}

		[Fact]
		public void AHuntForTheRunningQuestCountsItsCardsWon()
		{
			ApiClient player = Login("hunter");
			player.Call("campaign_join");
			Dictionary<string, long> counts = m_api.FindPlayer(player.PlayerId).CampaignQuests[1].Counts;
			// Before the quest runs its hunt counts nothing; running, each card won is a zombie killed, with the gimmicks sent.
			player.Call("hunt_start", "hunt_id=1&use_type=1");
			player.Call("hunt_end", "hunt_id=1&card_index_list_csv=0&campaign_quest_id=1&count_gimmick=1");
			Assert.Empty(counts);
			player.Call("campaign_start_quest", "campaign_quest_id=1");
			player.Call("hunt_start", "hunt_id=1&use_type=1");
			player.Call("hunt_end", "hunt_id=1&card_index_list_csv=0,1&campaign_quest_id=1&count_gimmick=1");
			Assert.Equal(2L, counts["HuntZombieCount"]);
			Assert.Equal(1L, counts["HuntGimmickCount"]);
		}

		[Fact]
		public void AMissionQuestsLastRoomWithoutItsEnemyBeatenSuspendsIt()
		{
			ApiClient player = Login("walker");
			player.Call("campaign_join");
			string mission = "campaign_quest_id=3&campaign_mission_id=1";
			// No walk before the quest is started; started, the walk begins at the first hex (RocMission's HexIndex).
			Assert.Equal(BADREQUEST, player.Call("campaign_mission_step", mission + "&junction=0").ResultCode);
			Assert.Equal(0L, Convert.ToInt64(Field(player.Call("campaign_start_quest", "campaign_quest_id=3"), "RocMission", 4)));
			Assert.Equal(BADREQUEST, player.Call("campaign_mission_step", "campaign_quest_id=3&campaign_mission_id=2&junction=0").ResultCode);

			// To the junction, its right way to the battle room, past it to the exit, and into the last room.
			player.Call("campaign_mission_step", mission + "&junction=0");
			Assert.Equal(3L, Convert.ToInt64(Field(player.Call("campaign_mission_step", mission + "&junction=1"), "RocMission", 4)));
			player.Call("campaign_mission_step", mission + "&junction=0");
			Assert.Equal(BADREQUEST, player.Call("campaign_mission_enter", mission + "&room_index=0").ResultCode);
			ApiReply last = player.Call("campaign_mission_enter", mission + "&room_index=1");

			// The zombie not beaten: the quest is suspended (state 6) and its walk is over.
			Assert.Equal(6L, Convert.ToInt64(Field(last, "RocCampaignQuest", 2)));
			Assert.Equal(BADREQUEST, player.Call("campaign_mission_step", mission + "&junction=0").ResultCode);
		}

		[Fact]
		public void TheActivityLogKeepsTheNewestTwentyAndIsReadByPages()
		{
			ApiClient player = Login("busy");
			player.Call("campaign_join");
			for (int i = 0; i < 20; i++)
			{
				player.Call("campaign_start_quest", "campaign_quest_id=1");
				player.Call("campaign_suspend_quest", "campaign_quest_id=1");
			}

			// The seed's two entries and the player's twenty starts: the twenty newest are kept, the player's.
			ApiReply all = player.Call("campaign_get_activity_list");
			Assert.Equal(20L, Convert.ToInt64(Field(all, "RocCampaignActivityList", 1)));
			ApiReply page = player.Call("campaign_get_activity_log", "team_index=1&offset=18&count=5");
			List<object> entries = (List<object>)Field(page, "RocCampaignActivityList", 2);
			Assert.Equal(2, entries.Count);
			Assert.Equal((long)player.PlayerId, Convert.ToInt64(((List<object>)entries[1])[1]));
		}
	}
}
