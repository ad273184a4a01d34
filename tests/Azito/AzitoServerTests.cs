// The rules of the server stand-in's my-room calls (GameApiAzito.cs): friend requests, cheers and the draw, mail, presents
// and the account transfer, as a client calls them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using BlowFishCS;
using GameServer;
using Tests.TestSupport;
using Xunit;

namespace Tests.Azito
{
	public class AzitoServerTests
	{
		private const int MIKA = 1001;
		private const int REN = 1002;
		private const int SORA = 1003;
		private const uint SUCCESS = 0x1000;

		private readonly Seed m_seed = new Seed(GameServerHost.DefaultSeedPath);
		private readonly GameApi m_api;
		private DateTime m_now = new DateTime(2026, 1, 5, 3, 0, 0, DateTimeKind.Utc);

		public AzitoServerTests()
		{
			m_api = new GameApi(m_seed);
			m_api.Clock = () => m_now;
		}

		private ApiClient Register(string name)
		{
			return new ApiClient(m_api, m_seed, name);
		}

		private uint Call(ApiClient player, string api, string form)
		{
			return player.Call(api, form).ResultCode;
		}

		private object LinkState(int playerId, int otherId)
		{
			return m_api.FindPlayer(playerId).FriendLinks.TryGetValue(otherId, out var link) ? link["State"] : null;
		}

		[Fact]
		public void AFriendRequestIsRefusedToOneselfToAFriendAndTwice()
		{
			ApiClient alice = Register("Alice");
			Assert.Equal(0x8069u, Call(alice, "friend_send", "target_player_id=" + alice.PlayerId + "&text=hi"));
			Assert.Equal(0x8067u, Call(alice, "friend_send", "target_player_id=" + MIKA + "&text=hi"));
			Assert.Equal(0x8068u, Call(alice, "friend_send", "target_player_id=" + REN + "&text=hi"));

			Assert.Equal(SUCCESS, Call(alice, "friend_send", "target_player_id=" + SORA + "&text=hi"));
			Assert.Equal(0x8068u, Call(alice, "friend_send", "target_player_id=" + SORA + "&text=hi"));
			Assert.Equal(1, LinkState(alice.PlayerId, SORA));
			Assert.Equal(2, LinkState(SORA, alice.PlayerId));
			Assert.Equal(1, Convert.ToInt32(m_api.FindPlayer(SORA).Get("FriendRequestCount")));
		}

		[Fact]
		public void AFullFriendListTakesNoMoreFriends()
		{
			ApiClient alice = Register("Alice");
			m_api.FindPlayer(alice.PlayerId).Values["MaxFriend"] = 1;
			Assert.Equal(0x8066u, Call(alice, "friend_send", "target_player_id=" + SORA + "&text=hi"));
			object registered = m_api.FindPlayer(alice.PlayerId).FriendLinks[REN]["RegisterDate"];
			Assert.Equal(0x8066u, Call(alice, "friend_answer", "target_player_id=" + REN + "&register_date=" + registered + "&answer=1"));
			Assert.Equal(2, LinkState(alice.PlayerId, REN));
		}

		[Fact]
		public void AnAnswerNamesTheRequestByItsDate_AndARefusalDropsItOnBothSides()
		{
			ApiClient alice = Register("Alice");
			long registered = Convert.ToInt64(m_api.FindPlayer(alice.PlayerId).FriendLinks[REN]["RegisterDate"]);
			Assert.Equal(0x8069u, Call(alice, "friend_answer", "target_player_id=" + REN + "&register_date=" + (registered + 1) + "&answer=1"));
			Assert.Equal(0x8069u, Call(alice, "friend_answer", "target_player_id=" + MIKA + "&register_date=" + registered + "&answer=1"));

			Assert.Equal(SUCCESS, Call(alice, "friend_answer", "target_player_id=" + REN + "&register_date=" + registered + "&answer=0"));
			Assert.Null(LinkState(alice.PlayerId, REN));
			Assert.Null(LinkState(REN, alice.PlayerId));
			Assert.Equal(0, Convert.ToInt32(m_api.FindPlayer(alice.PlayerId).Get("FriendRequestCount")));
		}

		[Fact]
		public void AFriendIsCheeredOnceAGameDay_AndThePointsStopAtTwenty()
		{
			ApiClient alice = Register("Alice");
			GameServer.Player player = m_api.FindPlayer(alice.PlayerId);
			player.Values["FriendCheerPoint"] = 20;
			Assert.Equal(SUCCESS, Call(alice, "friend_cheer", "target_player_id=" + MIKA));
			Assert.Equal(0x8064u, Call(alice, "friend_cheer", "target_player_id=" + MIKA));
			Assert.Equal(0x8069u, Call(alice, "friend_cheer", "target_player_id=" + REN));
			Assert.Equal(20L, Convert.ToInt64(player.Get("FriendCheerPoint")));
			Assert.Equal(1, m_api.FindPlayer(MIKA).FriendLinks[alice.PlayerId]["IsCheered"]);

			// Days change at 22:00 Japan time (13:00 UTC): the next day Mika can be cheered again.
			m_now = m_now.AddHours(10);
			Assert.Equal(SUCCESS, Call(alice, "friend_cheer", "target_player_id=" + MIKA));
			Assert.Equal(1L, Convert.ToInt64(player.Get("FriendCheerCount")));
		}

		[Fact]
		public void TheDrawNeedsTenCheerPoints()
		{
			ApiClient alice = Register("Alice");
			GameServer.Player player = m_api.FindPlayer(alice.PlayerId);
			player.Values["FriendCheerPoint"] = 9;
			Assert.Equal(0x8016u, Call(alice, "friend_consume_point", "x=0"));
			Assert.Single(player.Presents);

			player.Values["FriendCheerPoint"] = 10;
			Assert.Equal(SUCCESS, Call(alice, "friend_consume_point", "x=0"));
			Assert.Equal(0L, Convert.ToInt64(player.Get("FriendCheerPoint")));
			Assert.Equal(2, player.Presents.Count);
			Assert.Equal(2, Convert.ToInt32(player.Get("PresentCount")));
		}

		[Fact]
		public void MailIsFoundBySenderAndDate_AndNotSentToOneself()
		{
			ApiClient alice = Register("Alice");
			ApiClient bob = Register("Bob");
			Assert.Equal(0x8060u, Call(alice, "message_send", "target_player_id=" + alice.PlayerId + "&title=t&text=x"));
			Assert.Equal(SUCCESS, Call(alice, "message_send", "target_player_id=" + bob.PlayerId + "&title=t&text=one"));
			Assert.Equal(SUCCESS, Call(alice, "message_send", "target_player_id=" + bob.PlayerId + "&title=t&text=two"));

			// Two mails from Alice in the same second get dates a second apart; Bob has them and the seed's, unread.
			GameServer.Player player = m_api.FindPlayer(bob.PlayerId);
			long first = Convert.ToInt64(player.Mail[1]["RegisterDate"]);
			Assert.Equal(first + 1, Convert.ToInt64(player.Mail[2]["RegisterDate"]));
			Assert.Equal(3, Convert.ToInt32(player.Get("MessageCount")));
			Assert.Equal(0x8063u, Call(bob, "message_set_read", "target_player_id=" + bob.PlayerId + "&register_date=" + first));
			Assert.Equal(SUCCESS, Call(bob, "message_set_read", "target_player_id=" + alice.PlayerId + "&register_date=" + first));
			Assert.Equal(SUCCESS, Call(bob, "message_delete", "target_player_id=" + alice.PlayerId + "&register_date=" + (first + 1)));
			Assert.Equal(0x8063u, Call(bob, "message_delete", "target_player_id=" + alice.PlayerId + "&register_date=" + (first + 1)));
			Assert.Equal("one", Assert.Single(player.Mail, mail => Convert.ToInt64(mail["TargetPlayerId"]) == alice.PlayerId)["Text"]);
			Assert.Equal(1, Convert.ToInt32(player.Get("MessageCount")));
		}

		[Fact]
		public void APresentNotInTheBoxIsABadRequest_AndNoneIsTaken()
		{
			ApiClient alice = Register("Alice");
			GameServer.Player player = m_api.FindPlayer(alice.PlayerId);
			Assert.Equal(0x8013u, Call(alice, "present_gain", "present_index_list_csv=1,2"));
			Assert.Equal(0x8013u, Call(alice, "present_gain", "present_index_list_csv=1,1"));
			Assert.Single(player.Presents);
			Assert.Equal(SUCCESS, Call(alice, "present_gain", "present_index_list_csv=1"));
			Assert.Empty(player.Presents);
			Assert.Equal(0x8013u, Call(alice, "present_get_info", "present_index=1"));
		}

		/// <summary>Mika's session (the seed's player), logged in as her device would.</summary>
		private ApiClient Mika()
		{
			return new ApiClient(m_api, m_seed, "seed-mika", false);
		}

		private static string Goods(string types, string indexes, string values)
		{
			return "send_type_list_csv=" + types + "&send_index_list_csv=" + indexes + "&send_value_list_csv=" + values;
		}

		[Fact]
		public void APresentGoesOnlyToAFriend_WithGoodsHeld_FiveADay()
		{
			ApiClient alice = Register("Alice");
			GameServer.Player player = m_api.FindPlayer(alice.PlayerId);
			int medicine = player.Items[1].Index;
			Assert.Equal(0x801eu, Call(alice, "present_send", "target_player_id=" + SORA + "&message=&" + Goods("1", "1", "1")));
			Assert.Equal(0x801eu, Call(alice, "present_send", "target_player_id=" + MIKA + "&message=&" + Goods("1,2", "99," + medicine, "1,1")));
			Assert.Equal(0x801eu, Call(alice, "present_send", "target_player_id=" + MIKA + "&message=&" + Goods("2,2", medicine + "," + medicine, "2,2")));
			Assert.Equal(6, player.Cards.Count);
			Assert.Equal(3, player.Items[1].Count);

			Assert.Equal(SUCCESS, Call(alice, "present_send", "target_player_id=" + MIKA + "&message=&" + Goods("1,2", "1," + medicine, "1,2")));
			Assert.False(player.Cards.ContainsKey(1));
			Assert.Equal(1, player.Items[1].Count);
			for (int card = 2; card <= 5; card++)
			{
				Assert.Equal(SUCCESS, Call(alice, "present_send", "target_player_id=" + MIKA + "&message=&" + Goods("1", card.ToString(), "1")));
			}
			Assert.Equal(0x801fu, Call(alice, "present_send", "target_player_id=" + MIKA + "&message=&" + Goods("2", medicine.ToString(), "1")));
			Assert.Equal(5, m_api.FindPlayer(MIKA).Presents.Count);
		}

		[Fact]
		public void ReceivingAPresentGivesItsGoods()
		{
			ApiClient alice = Register("Alice");
			int medicine = m_api.FindPlayer(alice.PlayerId).Items[1].Index;
			Call(alice, "present_send", "target_player_id=" + MIKA + "&message=&" + Goods("1,2", "2," + medicine, "1,2"));
			GameServer.Player mika = m_api.FindPlayer(MIKA);
			int cards = mika.Cards.Count;

			Assert.Equal(SUCCESS, Call(Mika(), "present_gain", "present_index_list_csv=" + mika.Presents.Keys.Single()));
			Assert.Equal(cards + 1, mika.Cards.Count);
			Assert.Equal(102, mika.Cards.Values.Last().TemplateId);
			Assert.Equal(5, mika.Items[1].Count);
			Assert.Empty(mika.Presents);
		}

		/// <summary>Alice offers Mika her card 1 for one medicine.</summary>
		private ApiClient OfferMika(out long date)
		{
			ApiClient alice = Register("Alice");
			Assert.Equal(SUCCESS, Call(alice, "trade_send", "target_player_id=" + MIKA + "&" + Goods("1", "1", "1")
				+ "&receive_type_list_csv=2&receive_template_id_list_csv=1&receive_value_list_csv=1&receive_level_list_csv=0&receive_personality_list_csv=-1"));
			date = new DateTimeOffset(m_now).ToUnixTimeSeconds();
			return alice;
		}

		[Fact]
		public void AFinishedTradeGivesEachSideTheOthersGoods()
		{
			long date;
			ApiClient alice = OfferMika(out date);
			Assert.False(m_api.FindPlayer(alice.PlayerId).Cards.ContainsKey(1));
			ApiClient mika = Mika();
			string trade = "target_player_id=" + alice.PlayerId + "&register_date=" + date;
			Assert.Equal(0x805eu, Call(mika, "trade_end", "target_player_id=" + alice.PlayerId + "&register_date=" + (date + 1) + "&card_index_list_csv=-1&entry_index_list_csv=-1"));
			Assert.Equal(0x8059u, Call(alice, "trade_end", "target_player_id=" + MIKA + "&register_date=" + date + "&card_index_list_csv=-1&entry_index_list_csv=-1"));
			Assert.Equal(0x8059u, Call(mika, "trade_gain", trade));

			Assert.Equal(SUCCESS, Call(mika, "trade_end", trade + "&card_index_list_csv=-1&entry_index_list_csv=-1"));
			Assert.Equal(2, m_api.FindPlayer(MIKA).Items[1].Count);
			Assert.Equal(SUCCESS, Call(alice, "trade_gain", "target_player_id=" + MIKA + "&register_date=" + date));
			Assert.Equal(SUCCESS, Call(mika, "trade_gain", trade));
			Assert.Equal(0x805eu, Call(mika, "trade_gain", trade));

			// Each gets the other's goods as a present: Alice the medicine, Mika the card.
			Assert.Equal(1L, Convert.ToInt64(((List<Dictionary<string, object>>)m_api.FindPlayer(alice.PlayerId).Presents.Values.Last()["Entries"])[0]["TemplateId"]));
			Assert.Equal(101, ((List<Dictionary<string, object>>)m_api.FindPlayer(MIKA).Presents.Values.Last()["Entries"])[0]["TemplateId"]);
		}

		[Fact]
		public void ACancelledTradeGivesTheGoodsBack()
		{
			long date;
			ApiClient alice = OfferMika(out date);
			Assert.Equal(SUCCESS, Call(Mika(), "trade_cancel", "target_player_id=" + alice.PlayerId + "&register_date=" + date));
			Assert.Equal(0x8059u, Call(alice, "trade_cancel", "target_player_id=" + MIKA + "&register_date=" + date));
			Assert.Equal(SUCCESS, Call(alice, "trade_gain", "target_player_id=" + MIKA + "&register_date=" + date));
			Assert.Equal(SUCCESS, Call(Mika(), "trade_gain", "target_player_id=" + alice.PlayerId + "&register_date=" + date));

			// Alice's card comes back to her box; Mika put nothing in and gets nothing.
			Assert.Equal(101, ((List<Dictionary<string, object>>)m_api.FindPlayer(alice.PlayerId).Presents.Values.Last()["Entries"])[0]["TemplateId"]);
			Assert.Empty(m_api.FindPlayer(MIKA).Presents);
		}

		[Fact]
		public void ATradeSentBackAsksAgain_AndTheSenderFinishesIt()
		{
			long date;
			ApiClient alice = OfferMika(out date);
			// Mika asks for Alice's card of template 102 instead, and puts nothing in yet.
			Assert.Equal(SUCCESS, Call(Mika(), "trade_resend", "target_player_id=" + alice.PlayerId + "&register_date=" + date + "&send_card_index_list_csv=-1"
				+ "&receive_type_list_csv=1&receive_template_id_list_csv=102&receive_value_list_csv=1&receive_level_list_csv=0&receive_personality_list_csv=-1"));
			Assert.Equal(0x8059u, Call(alice, "trade_end", "target_player_id=" + MIKA + "&register_date=" + date + "&card_index_list_csv=3&entry_index_list_csv=-1"));
			Assert.Equal(SUCCESS, Call(alice, "trade_end", "target_player_id=" + MIKA + "&register_date=" + date + "&card_index_list_csv=2&entry_index_list_csv=-1"));
			Assert.False(m_api.FindPlayer(alice.PlayerId).Cards.ContainsKey(2));
			Assert.Equal(SUCCESS, Call(Mika(), "trade_gain", "target_player_id=" + alice.PlayerId + "&register_date=" + date));
			Assert.Equal(new[] { 101L, 102L }, ((List<Dictionary<string, object>>)m_api.FindPlayer(MIKA).Presents.Values.Last()["Entries"]).Select(entry => Convert.ToInt64(entry["TemplateId"])));
		}

		[Fact]
		public void AnOfferRunsOutOfTimeAfterThreeDays()
		{
			long date;
			ApiClient alice = OfferMika(out date);
			m_now = m_now.AddDays(3).AddSeconds(1);
			Assert.Equal(0x8059u, Call(Mika(), "trade_end", "target_player_id=" + alice.PlayerId + "&register_date=" + date + "&card_index_list_csv=-1&entry_index_list_csv=-1"));
			Assert.Equal(SUCCESS, Call(alice, "trade_gain", "target_player_id=" + MIKA + "&register_date=" + date));
			Assert.Single(m_api.FindPlayer(alice.PlayerId).Presents.Values, present => Convert.ToInt32(present["Type"]) == 0x0E);
		}

		[Fact]
		public void TheTransferPasswordIsCheckedEncrypted_AndServesOnce()
		{
			ApiClient device = new ApiClient(m_api, m_seed, "new-device", false);
			string mika = HttpUtility.UrlEncode(Convert.ToBase64String(Encoding.UTF8.GetBytes("Mika")));
			BlowFish cipher = new BlowFish("<BLOWFISH_KEY_HEX>");
			Assert.Equal(0x8015u, Call(device, "player_transfer", "player_name=" + mika + "&password=mika2026"));
			Assert.Equal(0x8015u, Call(device, "player_transfer", "player_name=" + mika + "&password=" + cipher.Encrypt_ECB("mika2027")));
			Assert.Equal(SUCCESS, Call(device, "player_transfer", "player_name=" + mika + "&password=" + cipher.Encrypt_ECB("mika2026")));

			// Logged in on the new device as Mika, the taking over is finished: the password does not serve again.
			ApiClient mikaDevice = Mika();
			Assert.Equal(MIKA, mikaDevice.PlayerId);
			Assert.Equal(SUCCESS, Call(mikaDevice, "player_transfer_finish", "x=0"));
			Assert.Equal(0x8015u, Call(device, "player_transfer", "player_name=" + mika + "&password=" + cipher.Encrypt_ECB("mika2026")));
		}
	}
}
