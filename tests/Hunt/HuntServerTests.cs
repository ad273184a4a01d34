// The server's rules the hunt rests on: what hunt_end gives for the indexes sent, the retry of an unfinished hunt and its
// limit, and the result screen's sale and present of won cards.
using System;
using System.Collections.Generic;
using System.Text.Json;
using GameServer;
using Tests.TestSupport;
using Xunit;

namespace Tests.Hunt
{
	public class HuntServerTests
	{
		// The seed's ground 1: its lot's cards are 105 (★★★, with equip 1), 101 and 103, and the charity card 103 (index 3).
		private const int HUNT = 1;
		private const int FRIEND = 1001;

		private static readonly Seed SEED = new Seed(GameServerHost.DefaultSeedPath);

		private readonly GameApi m_api = new GameApi(SEED);
		private readonly DateTime m_now = new DateTime(2026, 12, 13, 12, 0, 0, DateTimeKind.Utc);
		private readonly ApiClient m_client;

		public HuntServerTests()
		{
			m_api.Clock = () => m_now;
			m_client = new ApiClient(m_api, SEED, "Hunter");
		}

		[Fact]
		public void HuntEndGivesTheLotsCardsOfTheIndexesSentAndEndsTheHunt()
		{
			Assert.Equal(ResultCode.SUCCESS, m_client.Call("hunt_start", "hunt_id=1&use_type=1").ResultCode);
			ApiReply end = m_client.Call("hunt_end", "hunt_id=1&card_index_list_csv=0,1");

			List<object> record = Record(end, "RocHuntEnd");
			List<object> cards = (List<object>)record[1];
			Assert.Equal(new[] { 105, 101 }, cards.ConvertAll(card => Int(((List<object>)card)[1])));
			List<object> equip = Assert.Single((List<object>)record[2]) as List<object>;
			Assert.Equal(1, Int(equip[1]));
			Assert.Equal(new[] { 101, 105 }, ((List<object>)record[3]).ConvertAll(Int));
			// The hunt is over: no second end, and nothing to retry.
			Assert.Equal(ResultCode.ERR_HUNT_BADREQUEST, m_client.Call("hunt_end", "hunt_id=1&card_index_list_csv=2").ResultCode);
			Assert.DoesNotContain("RocHuntRetryGet", m_client.Call("hunt_retry_get", "").RecordNames);
		}

		[Theory]
		[InlineData("0,0")]
		[InlineData("0,3")]
		[InlineData("4")]
		public void AnIndexTwiceNotInTheLotOrTheCharityCardWithOthersIsRefusedAndTheHuntStaysOpen(string indexes)
		{
			m_client.Call("hunt_start", "hunt_id=1&use_type=1");

			Assert.Equal(ResultCode.ERR_HUNT_END_INVALID_INDEX, m_client.Call("hunt_end", "hunt_id=1&card_index_list_csv=" + indexes).ResultCode);
			List<object> cards = (List<object>)Record(m_client.Call("hunt_end", "hunt_id=1&card_index_list_csv=3"), "RocHuntEnd")[1];
			Assert.Equal(103, Int(((List<object>)Assert.Single(cards))[1]));
		}

		[Fact]
		public void AnUnfinishedHuntIsRetriedWithItsTokenUntilItsLimit()
		{
			m_client.Call("hunt_start", "hunt_id=1&use_type=2");
			List<object> retry = Record(m_client.Call("hunt_retry_get", ""), "RocHuntRetryGet");
			Assert.Equal(HUNT, Int(retry[1]));
			Assert.Equal(1, Int(retry[2]));
			string token = (string)retry[4];

			Assert.Equal(ResultCode.ERR_HUNT_BADREQUEST, m_client.Call("hunt_retry_start", "hunt_id=1&retry_token=other").ResultCode);
			ApiReply again = m_client.Call("hunt_retry_start", "hunt_id=1&retry_token=" + token);
			Assert.Equal(new[] { "RocHuntList", "RocHuntStart" }, again.RecordNames);

			// A day after its start it may no longer be started again, and it is dropped.
			DateTime later = m_now.AddSeconds(86401);
			m_api.Clock = () => later;
			Assert.Equal(ResultCode.ERR_HUNT_RETRY_TIME_OVER, m_client.Call("hunt_retry_start", "hunt_id=1&retry_token=" + token).ResultCode);
			Assert.DoesNotContain("RocHuntRetryGet", m_client.Call("hunt_retry_get", "").RecordNames);
		}

		[Fact]
		public void CardSellPaysTheRaritysSellValueAndACardNotHeldSellsNothing()
		{
			m_client.Call("hunt_start", "hunt_id=1&use_type=1");
			int index = Int(((List<object>)((List<object>)Record(m_client.Call("hunt_end", "hunt_id=1&card_index_list_csv=3"), "RocHuntEnd")[1])[0])[2]);

			Assert.Equal(ResultCode.ERR_CARD_BADREQUEST, m_client.Call("card_sell", "target_index_csv=" + index + ",999").ResultCode);
			List<object> sold = Record(m_client.Call("card_sell", "target_index_csv=" + index), "RocCardSell");
			Assert.Equal(Int(sold[2]) + 300, Int(sold[1]));
			Assert.Equal(ResultCode.ERR_CARD_BADREQUEST, m_client.Call("card_sell", "target_index_csv=" + index).ResultCode);
		}

		[Fact]
		public void AWonRareCardGoesToAFriendOnce()
		{
			m_client.Call("hunt_start", "hunt_id=1&use_type=1");
			m_client.Call("hunt_end", "hunt_id=1&card_index_list_csv=0,1");

			Assert.Equal(ResultCode.ERR_PLAYER_BADREQUEST, m_client.Call("friend_present_hunt", "target_player_id=42&hunt_template_id=1&hunt_card_index=0").ResultCode);
			// Card 101 (index 1) is a ★ card, index 2 was not won.
			Assert.Equal(ResultCode.ERR_PLAYER_BADREQUEST, m_client.Call("friend_present_hunt", "target_player_id=1001&hunt_template_id=1&hunt_card_index=1").ResultCode);
			Assert.Equal(ResultCode.ERR_PLAYER_BADREQUEST, m_client.Call("friend_present_hunt", "target_player_id=1001&hunt_template_id=1&hunt_card_index=2").ResultCode);
			Assert.Equal(ResultCode.SUCCESS, m_client.Call("friend_present_hunt", "target_player_id=" + FRIEND + "&hunt_template_id=1&hunt_card_index=0").ResultCode);
			Assert.Equal(ResultCode.ERR_PLAYER_BADREQUEST, m_client.Call("friend_present_hunt", "target_player_id=" + FRIEND + "&hunt_template_id=1&hunt_card_index=0").ResultCode);
		}

		[Fact]
		public void AGroundsMovieIsShownOnceAndTheGroundThenOffersNone()
		{
			Assert.Equal(ResultCode.ERR_HUNT_BADREQUEST, m_client.Call("hunt_movie_play", "hunt_id=1").ResultCode);
			ApiReply movie = m_client.Call("hunt_movie_play", "hunt_id=2");

			Assert.Equal("https://movie.invalid/hunt_00000002.mp4", (string)Record(movie, "RocMoviePlay")[1]);
			Assert.Equal(0, Int(Record(movie, "RocHunt")[9]));
			Assert.Equal(ResultCode.ERR_HUNT_BADREQUEST, m_client.Call("hunt_movie_play", "hunt_id=2").ResultCode);
			List<object> grounds = (List<object>)Record(m_client.Call("hunt_get_list", ""), "RocHuntList")[1];
			Assert.Equal(0, Int(((List<object>)grounds[1])[9]));
		}

		private static List<object> Record(ApiReply reply, string name)
		{
			Assert.Equal(ResultCode.SUCCESS, reply.ResultCode);
			return (List<object>)reply.Records[reply.RecordNames.IndexOf(name)];
		}

		private static int Int(object value)
		{
			return value is JsonElement json ? json.GetInt32() : Convert.ToInt32(value);
		}
	}
}
