// The server stand-in's mission calls: the seed mission's map walked by step (junction side), its treasure, battle room and exit,
// the cleared quest's reward received, and giving the quest up, answered by the player's state.
using System;
using System.Linq;
using System.Text;
using System.Text.Json;
using GameServer;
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

		/// <summary>A registered player of a fresh server who has started the seed's mission quest (No. 2).</summary>
		private sealed class Client
		{
			private readonly GameApi m_api;
			private readonly string m_key;
			private int m_player;
			private int m_session;

			public Client(GameApi api, string key, string name)
			{
				m_api = api;
				m_key = key;
				ApiReply login = Call("user_login", ("account_id", name));
				m_player = login.PlayerId;
				m_session = login.SessionId;
				Call("player_create", ("player_name", Convert.ToBase64String(Encoding.UTF8.GetBytes(name))));
				Assert.Equal(SUCCESS, Call("quest_start", ("start_quest_id", 2)).ResultCode);
			}

			public ApiReply Call(string api, params (string Name, object Value)[] fields)
			{
				string body = string.Join("&", new[] { "player_id=" + m_player, "session_id=" + m_session }.Concat(fields.Select(f => f.Name + "=" + Uri.EscapeDataString(f.Value.ToString()))));
				return m_api.Handle(new ApiRequest(api, body + "&debug=1&secret_key=" + m_key));
			}

			public ApiReply Step(int junction = 0)
			{
				return Call("mission_step", ("mission_scenario_id", 1), ("junction", junction));
			}

			/// <summary>Makes the three cards of the highest templates the field deck (deck_update).</summary>
			public void MakeFieldDeck()
			{
				JsonElement cards = Record(Call("card_get_list"), "RocCardList")[1];
				string indexes = string.Join(",", cards.EnumerateArray().OrderByDescending(card => card[1].GetInt64()).Take(3).Select(card => card[2].GetInt64()));
				Assert.Equal(SUCCESS, Call("deck_update", ("deck_index", 0), ("deck_name", "RA=="), ("deck_field", 1), ("deck_colosseum", 0),
					("position_index_csv", "0,1,2"), ("card_index_csv", indexes)).ResultCode);
			}
		}

		private static Client NewClient(string name)
		{
			Seed seed = new Seed(GameServerHost.DefaultSeedPath);
			return new Client(new GameApi(seed), seed.SecretKey, name);
		}

		/// <summary>A record of the reply as written (its wire array: the class code, then its fields).</summary>
		private static JsonElement Record(ApiReply reply, string name)
		{
			return JsonSerializer.SerializeToElement(reply.Records[reply.RecordNames.IndexOf(name)]);
		}

		private static long Number(ApiReply reply, string record, int index)
		{
			return Record(reply, record)[index].GetInt64();
		}

		/// <summary>The hex stood on (RocMissionHexinfo.Current[0]: RocMissionHex).</summary>
		private static JsonElement Hex(ApiReply reply)
		{
			return Record(reply, "RocMissionHexinfo")[1][0];
		}

		/// <summary>The hex stood on: its index and event.</summary>
		private static (long Index, long Event) Place(ApiReply reply)
		{
			return (Hex(reply)[1].GetInt64(), Hex(reply)[2].GetInt64());
		}

		[Fact]
		public void StepsFollowTheMapTakingTheJunctionsSideForEnergyAndExp()
		{
			Client left = NewClient("Left");
			ApiReply start = left.Call("mission_get_lastinfo", ("mission_scenario_id", 1));
			Assert.Equal((0L, (long)NONE), Place(start));
			// Only the room of the hex stood on can be entered.
			Assert.Equal(BAD_REQUEST, left.Call("mission_enter", ("mission_scenario_id", 1), ("room_index", 0)).ResultCode);

			ApiReply junction = left.Step();
			Assert.Equal((1L, (long)BRANCH), Place(junction));
			// A step costs the mission's move_hp (1) of the energy and gives its move_exp (1).
			Assert.Equal(10, Number(junction, "RocMissionStep", 1));
			Assert.Equal(9, Number(junction, "RocMissionStep", 2));
			Assert.Equal(1, Number(junction, "RocMissionStep", 7));
			Assert.Equal((2L, (long)TREASURE), Place(left.Step(0)));

			Client right = NewClient("Right");
			right.Call("mission_get_lastinfo", ("mission_scenario_id", 1));
			right.Step();
			Assert.Equal((3L, (long)ROOM), Place(right.Step(1)));
			Assert.Equal((4L, (long)LAST_ROOM), Place(right.Step()));
			// The exit leads nowhere further.
			Assert.Equal(BAD_REQUEST, right.Step().ResultCode);
		}

		[Fact]
		public void TheTreasureGivesItsGpOnce()
		{
			Client client = NewClient("Finder");
			client.Call("mission_get_lastinfo", ("mission_scenario_id", 1));
			client.Step();
			client.Step(0);

			ApiReply opened = client.Call("mission_process", ("mission_scenario_id", 1), ("direction", 0), ("success", 1));
			JsonElement gp = Record(opened, "RocMissionStep")[18][0];
			Assert.Equal(new long[] { 6, 1100, 1000 }, new[] { gp[1].GetInt64(), gp[4].GetInt64(), gp[5].GetInt64() });
			// The treasure's hex is done; opening it again gives nothing.
			Assert.Equal(1, Hex(opened)[3].GetInt64());
			ApiReply again = client.Call("mission_process", ("mission_scenario_id", 1), ("direction", 0), ("success", 1));
			Assert.Equal(0, Record(again, "RocMissionStep")[18].GetArrayLength());
		}

		[Fact]
		public void WinningTheRoomCountsForTheQuestAndTheExitThenClearsIt()
		{
			Client client = NewClient("Winner");
			client.MakeFieldDeck();
			client.Call("mission_get_lastinfo", ("mission_scenario_id", 1));
			client.Step();
			client.Step(1);

			ApiReply fought = client.Call("mission_enter", ("mission_scenario_id", 1), ("room_index", 0));
			Assert.Equal(0, Number(fought, "RocBattle", 1));
			Assert.NotEqual(0, Record(fought, "RocBattle")[2].GetArrayLength());
			JsonElement room = Hex(fought)[5][0];
			Assert.Equal(new long[] { 1, 2 }, new[] { room[2].GetInt64(), room[3].GetInt64() });
			// The quest's clear enemy (clear_enemy_id_0) is beaten once; the mission still runs.
			Assert.Equal(1, Number(fought, "RocQuest", 18));
			Assert.Equal(1, Number(fought, "RocMission", 6));

			client.Step();
			ApiReply exit = client.Call("mission_enter", ("mission_scenario_id", 1), ("room_index", 1));
			Assert.Equal(2, Number(exit, "RocMission", 6));
			Assert.Equal(4, Number(exit, "RocQuest", 4));
			// The exit gives no reward: the quest's reward waits for the quest board.
			Assert.Equal(0, Record(exit, "RocMissionStep")[18].GetArrayLength());
			Assert.Equal(0, Number(exit, "RocMissionStep", 21));
			// The mission is over: it cannot be walked again.
			Assert.Equal(BAD_REQUEST, client.Call("mission_get_lastinfo", ("mission_scenario_id", 1)).ResultCode);

			// The board's receipt (quest_gain_bonus): the quest's 100 GP goes to the present box as a quest present, its 10 fame
			// exp is added and the quest is complete, once; the present then gives the GP.
			JsonElement bonus = Record(client.Call("quest_gain_bonus", ("quest_id", 2)), "RocQuestGainBonus");
			JsonElement present = bonus[1][0];
			Assert.Equal(6, present[5].GetInt64());
			Assert.Equal(new long[] { 3, 100 }, new[] { present[14][0][1].GetInt64(), present[14][0][3].GetInt64() });
			Assert.Equal(new long[] { 0, 10 }, new[] { bonus[5].GetInt64(), bonus[6].GetInt64() });
			JsonElement quest = bonus[4].EnumerateArray().Single(q => q[1].GetInt64() == 2);
			Assert.Equal(new long[] { 5, 1 }, new[] { quest[4].GetInt64(), quest[9].GetInt64() });
			Assert.Equal(QUEST_BAD_REQUEST, client.Call("quest_gain_bonus", ("quest_id", 2)).ResultCode);
			ApiReply gained = client.Call("present_gain", ("present_index_list_csv", present[1].GetInt64()));
			Assert.Equal(1100, Record(gained, "RocPresentGain")[5][0][4].GetInt64());
		}

		[Fact]
		public void WithoutADeckTheRoomIsLostAndTheExitFailsTheMission()
		{
			Client client = NewClient("Loser");
			client.Call("mission_get_lastinfo", ("mission_scenario_id", 1));
			client.Step();
			client.Step(1);

			ApiReply fought = client.Call("mission_enter", ("mission_scenario_id", 1), ("room_index", 0));
			Assert.Equal(1, Number(fought, "RocBattle", 1));
			JsonElement room = Hex(fought)[5][0];
			Assert.Equal(new long[] { 1, 0 }, new[] { room[2].GetInt64(), room[3].GetInt64() });
			Assert.Equal(0, Number(fought, "RocQuest", 18));

			client.Step();
			ApiReply exit = client.Call("mission_enter", ("mission_scenario_id", 1), ("room_index", 1));
			Assert.Equal(1, Number(exit, "RocMission", 6));
			Assert.Equal(6, Number(exit, "RocQuest", 4));
		}

		[Fact]
		public void GivingUpPutsAStartedQuestBackAndLeavesItsMission()
		{
			Client client = NewClient("Quitter");
			client.Call("mission_get_lastinfo", ("mission_scenario_id", 1));
			client.Step();

			ApiReply given = client.Call("quest_giveup", ("quest_id", 2));
			JsonElement quest = Record(given, "RocQuestList")[1].EnumerateArray().Single(q => q[1].GetInt64() == 2);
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
			Seed seed = new Seed(GameServerHost.DefaultSeedPath);
			GameApi api = new GameApi(seed);
			Client client = new Client(api, seed.SecretKey, "Late");
			Assert.Equal(2, Number(client.Call("mission_get_lastinfo", ("mission_scenario_id", 1)), "RocQuest", 4));

			// The seed's quest has a week (LeastTime) from its start.
			DateTime later = DateTime.UtcNow.AddDays(8);
			api.Clock = () => later;
			Assert.Equal(7, Number(client.Step(), "RocQuest", 4));
			Assert.Equal(SUCCESS, client.Call("quest_giveup", ("quest_id", 2)).ResultCode);
		}
	}
}
