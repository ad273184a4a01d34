using Tests.TestSupport;
using Xunit;
using ZALDENEX.Net;

namespace Tests.Logic003
{
	/// <summary>
	/// Time limits counted against the server clock: the coin shop's bonus events (J23) and the
	/// TimeLimitCounter every timed thing (presents, quests, tickets) keeps.
	/// </summary>
	[Collection(EngineCollection.Name)]
	public class TimeLimitTests
	{
		/// <summary>
		/// A fixed server time, so every rest below is exact.
		/// </summary>
		private const ulong NOW = 1700000000UL;

		private static void Boot()
		{
			EngineTest.Reset();
			MasterData.Boot();
			ZALDENEXNetManager.SharedInstance.UpdateServerTime(NOW);
		}

		[Fact]
		public void CoinBonusEvent_IsActiveWhileBonusesRemain_AndShowsTheTimeLeft()
		{
			Boot();
			PlayerCoinBonusEventInfo bonus = GameMng.Inst.PlayerInfo.CoinBonusEvent;
			// The coin bonus ends at NOW + 90061 s = 1 d (86400) + 1 h (3600) + 1 m (60) + 1 s,
			// which is 25 whole hours. The item row still has an hour to run, yet it is not
			// active.
			bonus.UpdateFrom(Records.Parse<RocCoinBonusEvent>(0,
				new[] { new object[] { 0, 5, NOW + 90061UL, 3 } },
				new[] { new object[] { 0, 8, NOW + 3600UL, "", 2, 0 } }));

			Assert.True(bonus.isBonusEventCoinActive);
			Assert.Equal(3, bonus.BonusEventCoinLeftCount);
			Assert.False(bonus.isBonusEventItemActive);
			Assert.Equal("1d 1h 1m 1s", bonus.SetCoinTimeLimitText("{0}d {1}h {2}m {3}s"));
			Assert.Equal(25, bonus.getCoinLeftHour());
		}

		[Fact]
		public void TimeLimitCounter_ShowsOnlySecondsInTheLastMinute_AndNothingOnceOver()
		{
			Boot();
			TimeLimitCounter limit = new TimeLimitCounter();
			// A counter without an end time is eternal.
			Assert.True(limit.isEternal);

			limit.UpdateRestTime(30);
			Assert.True(limit.isValid);
			Assert.True(limit.isRestSec);
			Assert.Equal(30, limit.RestSec);

			// 10830 s is past the last minute, so hours show, not seconds.
			limit.UpdateRestTime(3 * 3600 + 30);
			Assert.False(limit.isRestSec);
			Assert.Equal(3, limit.RestNetHour);

			// Once past the end, every rest reads 0, not a negative value.
			limit.EndTime = NOW - 10;
			Assert.False(limit.isValid);
			Assert.Equal(0, limit.RestSec);
			Assert.Equal(0, limit.RestDay);
		}
	}
}
