// The server stand-in's tutorial: the tutorial seed (seed-tutorial.json put over seed.json) starts a new player in the tutorial
// with its starter decks, and player_increment_tutorial counts the chapters up to the end.
using System;
using System.Linq;
using System.Text;
using System.Text.Json;
using GameServer;
using Xunit;

namespace Tests.Tutorial
{
	public class TutorialServerTests
	{
		private const uint SUCCESS = 0x1000;

		private sealed class Client
		{
			private readonly GameApi m_api;
			private readonly string m_key;
			private readonly int m_player;
			private readonly int m_session;

			public Client(string seedFile, string name)
			{
				Seed seed = new Seed(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(GameServerHost.DefaultSeedPath), seedFile));
				m_api = new GameApi(seed);
				m_key = seed.SecretKey;
				ApiReply login = Call("user_login", ("account_id", name));
				m_player = login.PlayerId;
				m_session = login.SessionId;
				Created = Call("player_create", ("player_name", Convert.ToBase64String(Encoding.UTF8.GetBytes(name))));
			}

			public ApiReply Created { get; }

			public ApiReply Call(string api, params (string Name, object Value)[] fields)
			{
				string body = string.Join("&", new[] { "player_id=" + m_player, "session_id=" + m_session }.Concat(fields.Select(f => f.Name + "=" + Uri.EscapeDataString(f.Value.ToString()))));
				return m_api.Handle(new ApiRequest(api, body + "&debug=1&secret_key=" + m_key));
			}
		}

		private static JsonElement Record(ApiReply reply, string name)
		{
			return JsonSerializer.SerializeToElement(reply.Records[reply.RecordNames.IndexOf(name)]);
		}

		[Fact]
		public void TheTutorialSeedPutsItsValuesOverTheBaseSeed()
		{
			string folder = System.IO.Path.GetDirectoryName(GameServerHost.DefaultSeedPath);
			Seed seed = new Seed(System.IO.Path.Combine(folder, "seed-tutorial.json"));
			Seed baseSeed = new Seed(GameServerHost.DefaultSeedPath);
			// An object section value by value: the count changes, the rest of the new player stays the base's.
			Assert.Equal(0, seed.NewPlayer.GetProperty("TutorialCount").GetInt32());
			Assert.Equal(baseSeed.NewPlayer.GetProperty("Gp").GetInt32(), seed.NewPlayer.GetProperty("Gp").GetInt32());
			Assert.Equal(11, seed.TutorialEndCount);
			Assert.Equal(baseSeed.SecretKey, seed.SecretKey);
			// A table of the base's tables replaced, the others kept.
			JsonElement rows;
			Assert.True(seed.TryGetTable("Tm_card", out rows));
			Assert.Equal(6, rows.GetArrayLength());
		}

		[Fact]
		public void ANewTutorialPlayerStartsWithAFieldAndAnArenaDeck()
		{
			Client client = new Client("seed-tutorial.json", "Tutee");
			JsonElement decks = Record(client.Call("deck_get_list"), "RocDeckList")[1];
			// Deck 0 is the field deck of the first five cards, deck 1 the arena deck of the first three.
			Assert.Equal(1, decks[0][3].GetInt32());
			Assert.Equal(5, decks[0][5].GetArrayLength());
			Assert.Equal(1, decks[1][4].GetInt32());
			Assert.Equal(3, decks[1][5].GetArrayLength());
			Assert.Equal(10, Record(client.Call("card_get_list"), "RocCardList")[1].GetArrayLength());

			// The seed as shipped: no deck made.
			Client plain = new Client("seed.json", "Plain");
			Assert.Equal(0, Record(plain.Call("deck_get_list"), "RocDeckList")[1][0][5].GetArrayLength());
		}

		[Fact]
		public void EachIncrementCountsAChapterAndTheLastEndsTheTutorial()
		{
			Client client = new Client("seed-tutorial.json", "Counter");
			for (int count = 1; count <= 11; count++)
			{
				ApiReply reply = client.Call("player_increment_tutorial");
				Assert.Equal(SUCCESS, reply.ResultCode);
				JsonElement tutorial = Record(reply, "RocPlayerTutorial");
				Assert.Equal(count, tutorial[1].GetInt32());
				Assert.Equal(count == 11 ? 1 : 0, tutorial[2].GetInt32());
			}
		}
	}
}
