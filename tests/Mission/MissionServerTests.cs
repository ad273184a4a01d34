// The server stand-in's mission calls: the seed mission's map walked by step (junction side), its treasure, battle room and exit,
// the cleared quest's reward received, and giving the quest up, answered by the player's state.
using System;
using System.Linq;
using System.Text.Json;
using GameServer;
using Tests.TestSupport;
using Xunit;

namespace Tests.Mission
{
	public class MissionServerTests
	{
		private const uint SUCCESS = 0x1000;
		private const uint BAD_REQUEST = 0x8013;
		private const uint QUEST_BAD_REQUEST = 0x803e;
		// Hex events (RocMissionHex.Event) of the seed mission: start, junction, treasure, battle room, exit.
		private const int NONE = 0;
		private const int BRANCH = 4;
		private const int TREASURE = 6;
		private const int ROOM = 3;
		private const int LAST_ROOM = 1;

		private static readonly Seed SEED = new Seed(GameServerHost.DefaultSeedPath);

		/// <summary>A registered player of a fresh server (or of api) who has started the seed's mission quest (No. 2).</summary>
		private static ApiClient NewClient(string name, GameApi api = null)
		{
			ApiClient client = new ApiClient(api ?? new GameApi(SEED), SEED, name);
			Assert.Equal(SUCCESS, client.Call("quest_start", ("start_quest_id", 2)).ResultCode);
			return client;
		}

		private static ApiReply Step(ApiClient client, int junction = 0)
		{
			return client.Call("mission_step", ("mission_scenario_id", 1), ("junction", junction));
		}

		/// <summary>Makes the three cards of the highest templates the field deck (deck_update).</summary>
		private static void MakeFieldDeck(ApiClient client)
		{
			JsonElement cards = ApiClient.Record(client.Call("card_get_list"), "RocCardList")[1];
			string indexes = string.Join(",", cards.EnumerateArray().OrderByDescending(card => card[1].GetInt64()).Take(3).Select(card => card[2].GetInt64()));
			Assert.Equal(SUCCESS, client.Call("deck_update", ("deck_index", 0), ("deck_name", "RA=="), ("deck_field", 1), ("deck_colosseum", 0),
				("position_index_csv", "0,1,2"), ("card_index_csv", indexes)).ResultCode);
		}

		private static long Number(ApiReply reply, string record, int index)
		{
			return ApiClient.Record(reply, record)[index].GetInt64();
		}

		/// <summary>The hex stood on (RocMissionHexinfo.Current[0]: RocMissionHex).</summary>
		private static JsonElement Hex(ApiReply reply)
		{
			return ApiClient.Record(reply, "RocMissionHexinfo")[1][0];
		}

		/// <summary>The hex stood on: its index and event.</summary>
		private static (long Index, long Event) Place(ApiReply reply)
		{
			return (Hex(reply)[1].GetInt64(), Hex(reply)[2].GetInt64());
		}

		[Fact]
		public void StepsFollowTheMapTakingTheJunctionsSideForEnergyAndExp()
		{
			ApiClient left = NewClient("Left");
			ApiReply start = left.Call("mission_get_lastinfo", ("mission_scenario_id", 1));
			Assert.Equal((0L, (long)NONE), Place(start));
			// Only the room of the hex stood on can be entered.
			Assert.Equal(BAD_REQUEST, left.Call("mission_enter", ("mission_scenario_id", 1), ("room_index", 0)).ResultCode);

			ApiReply junction = Step(left);
			Assert.Equal((1L, (long)BRANCH), Place(junction));
			// A step costs the mission's move_hp (1) of the energy and gives its move_exp (1).
			Assert.Equal(10, Number(junction, "RocMissionStep", 1));
			Assert.Equal(9, Number(junction, "RocMissionStep", 2));
			Assert.Equal(1, Number(junction, "RocMissionStep", 7));
			Assert.Equal((2L, (long)TREASURE), Place(Step(left, 0)));

			ApiClient right = NewClient("Right");
			right.Call("mission_get_lastinfo", ("mission_scenario_id", 1));
			Step(right);
			Assert.Equal((3L, (long)ROOM), Place(Step(right, 1)));
			Assert.Equal((4L, (long)LAST_ROOM), Place(Step(right)));
			// The exit leads nowhere further.
			Assert.Equal(BAD_REQUEST, Step(right).ResultCode);
		}

		[Fact]
		public void TheTreasureGivesItsGpOnce()
		{
			ApiClient client = NewClient("Finder");
			client.Call("mission_get_lastinfo", ("mission_scenario_id", 1));
			Step(client);
			Step(client, 0);

			ApiReply opened = client.Call("mission_process", ("mission_scenario_id", 1), ("direction", 0), ("success", 1));
			JsonElement gp = ApiClient.Record(opened, "RocMissionStep")[18][0];
			Assert.Equal(new long[] { 6, 1100, 1000 }, new[] { gp[1].GetInt64(), gp[4].GetInt64(), gp[5].GetInt64() });
			// The treasure's hex is done; opening it again gives nothing.
			Assert.Equal(1, Hex(opened)[3].GetInt64());
			ApiReply again = client.Call("mission_process", ("mission_scenario_id", 1), ("direction", 0), ("success", 1));
			Assert.Equal(0, ApiClient.Record(again, "RocMissionStep")[18].GetArrayLength());
		}

		[Fact]
		public void WinningTheRoomCountsForTheQuestAndTheExitThenClearsIt()
		{
			ApiClient client = NewClient("Winner");
			MakeFieldDeck(client);
			client.Call("mission_get_lastinfo", ("mission_scenario_id", 1));
			Step(client);
			Step(client, 1);

			ApiReply fought = client.Call("mission_enter", ("mission_scenario_id", 1), ("room_index", 0));
			Assert.Equal(0, Number(fought, "RocBattle", 1));
			Assert.NotEqual(0, ApiClient.Record(fought, "RocBattle")[2].GetArrayLength());
			JsonElement room = Hex(fought)[5][0];
			Assert.Equal(new long[] { 1, 2 }, new[] { room[2].GetInt64(), room[3].GetInt64() });
			// The quest's clear enemy (clear_enemy_id_0) is beaten once; the mission still runs.
			Assert.Equal(1, Number(fought, "RocQuest", 18));
			Assert.Equal(1, Number(fought, "RocMission", 6));

			Step(client);
			ApiReply exit = client.Call("mission_enter", ("mission_scenario_id", 1), ("room_index", 1));
			Assert.Equal(2, Number(exit, "RocMission", 6));
			Assert.Equal(4, Number(exit, "RocQuest", 4));
			// The exit gives no reward: the quest's reward waits for the quest board.
			Assert.Equal(0, ApiClient.Record(exit, "RocMissionStep")[18].GetArrayLength());
			Assert.Equal(0, Number(exit, "RocMissionStep", 21));
			// The mission is over: it cannot be walked again.
			Assert.Equal(BAD_REQUEST, client.Call("mission_get_lastinfo", ("mission_scenario_id", 1)).ResultCode);

			// The board's receipt (quest_gain_bonus): the quest's 100 GP goes to the present box as a quest present, its 10 fame
			// exp is added and the quest is complete, once; the present then gives the GP.
			JsonElement bonus = ApiClient.Record(client.Call("quest_gain_bonus", ("quest_id", 2)), "RocQuestGainBonus");
			JsonElement present = bonus[1][0];
			Assert.Equal(6, present[5].GetInt64());
			Assert.Equal(new long[] { 3, 100 }, new[] { present[14][0][1].GetInt64(), present[14][0][3].GetInt64() });
			Assert.Equal(new long[] { 0, 10 }, new[] { bonus[5].GetInt64(), bonus[6].GetInt64() });
			JsonElement quest = bonus[4].EnumerateArray().Single(q => q[1].GetInt64() == 2);
			Assert.Equal(new long[] { 5, 1 }, new[] { quest[4].GetInt64(), quest[9].GetInt64() });
			Assert.Equal(QUEST_BAD_REQUEST, client.Call("quest_gain_bonus", ("quest_id", 2)).ResultCode);
			ApiReply gained = client.Call("present_gain", ("present_index_list_csv", present[1].GetInt64()));
			Assert.Equal(1100, ApiClient.Record(gained, "RocPresentGain")[5][0][4].GetInt64());
		}

		[Fact]
		public void WithoutADeckTheRoomIsLostAndTheExitFailsTheMission()
		{
			ApiClient client = NewClient("Loser");
			client.Call("mission_get_lastinfo", ("mission_scenario_id", 1));
			Step(client);
			Step(client, 1);

			ApiReply fought = client.Call("mission_enter", ("mission_scenario_id", 1), ("room_index", 0));
			Assert.Equal(1, Number(fought, "RocBattle", 1));
			JsonElement room = Hex(fought)[5][0];
			Assert.Equal(new long[] { 1, 0 }, new[] { room[2].GetInt64(), room[3].GetInt64() });
			Assert.Equal(0, Number(fought, "RocQuest", 18));

			Step(client);
			ApiReply exit = client.Call("mission_enter", ("mission_scenario_id", 1), ("room_index", 1));
			Assert.Equal(1, Number(exit, "RocMission", 6));
			Assert.Equal(6, Number(exit, "RocQuest", 4));
		}

		[Fact]
		public void GivingUpPutsAStartedQuestBackAndLeavesItsMission()
		{
			ApiClient client = NewClient("Quitter");
			client.Call("mission_get_lastinfo", ("mission_scenario_id", 1));
			Step(client);

			ApiReply given = client.Call("quest_giveup", ("quest_id", 2));
			JsonElement quest = ApiClient.Record(given, "RocQuestList")[1].EnumerateArray().Single(q => q[1].GetInt64() == 2);
			Assert.Equal(1, quest[4].GetInt64());
			Assert.Equal(BAD_REQUEST, client.Call("quest_giveup", ("quest_id", 2)).ResultCode);
			Assert.Equal(BAD_REQUEST, client.Call("mission_get_lastinfo", ("mission_scenario_id", 1)).ResultCode);
			// Taken again, the mission starts from its first hex.
			client.Call("quest_start", ("start_quest_id", 2));
			Assert.Equal((0L, (long)NONE), Place(client.Call("mission_get_lastinfo", ("mission_scenario_id", 1))));
		}

		[Fact]
		public void AQuestOutOfTimeIsOverTimeInTheNextReplyAndCanStillBeGivenUp()
		{
			GameApi api = new GameApi(SEED);
			ApiClient client = NewClient("Late", api);
			Assert.Equal(2, Number(client.Call("mission_get_lastinfo", ("mission_scenario_id", 1)), "RocQuest", 4));

			// The seed's quest has a week (LeastTime) from its start.
			DateTime later = DateTime.UtcNow.AddDays(8);
			api.Clock = () => later;
			Assert.Equal(7, Number(Step(client), "RocQuest", 4));
			Assert.Equal(SUCCESS, client.Call("quest_giveup", ("quest_id", 2)).ResultCode);
		}
	}
}
