// The rules the network jobs rest on: JST dates of the server clock, the daily reset at 22:00 JST, and the form
// values of the request text (ZALDENEXNetAPI).
using Tests.TestSupport;
using UnityEngine;
using Xunit;
using ZALDENEX;
using ZALDENEX.Net;

namespace Tests.Net003
{
	[Collection(EngineCollection.Name)]
	public class WireRulesTests
	{
		// 2026-12-13 13:30 and 15:30 UTC, 12:59:59, 13:00 and 13:00 a day later.
		private const ulong UTC_13_30 = 1797168600;
		private const ulong UTC_15_30 = 1797175800;
		private const ulong UTC_12_59_59 = 1797166799;
		private const ulong UTC_13_00 = 1797166800;
		private const ulong UTC_13_00_NEXT_DAY = 1797253200;

		[Fact]
		public void UnixTimes_AreShownInJapanTime_AcrossTheDateLine()
		{
			// Japan time is UTC + 9 hours: 13:30 gives 22:30, and 15:30 gives 00:30 of the next
			// day.
			Assert.Equal("2026/12/13 22:30", UnixTimeHelper.UnixTimeToDateTimeString(UTC_13_30));
			Assert.Equal("2026/12/14 00:30", UnixTimeHelper.UnixTimeToDateTimeString(UTC_15_30));
			// The day of the week follows the Japan date, not the UTC one.
			Assert.Equal(System.DayOfWeek.Monday, UnixTimeHelper.GetDayOfWeek(UTC_15_30));
		}

		[Fact]
		public void ADateWrittenInHexDigits_IsReadAsTheDecimalDate()
		{
			// Each hex digit is read as a decimal digit, so the last two digits 15 become 15
			// seconds.
			Assert.Equal(new System.DateTime(2026, 12, 13, 22, 30, 15), UnixTimeHelper.GetDateTimeBigInt20Decimal(0x20261213223015));
		}

		[Fact]
		public void TheDailyReset_IsTheNext22OClockJapanTime_AndPassingItCountsAsAReset()
		{
			EngineTest.Reset();
			// The manager's server time is the clock the request measures its reset against.
			ZALDENEXNetManager net = new GameObject("Net").AddComponent<ZALDENEXNetManager>();
			ReqApiLoginbonusGain request = new ReqApiLoginbonusGain();

			// One second before 13:00 UTC (22:00 Japan time), the next reset is that same 13:00.
			net.UpdateServerTime(UTC_12_59_59);
			request.UpdateNextTime();
			Assert.Equal(UTC_13_00, request.NextTime);
			Assert.False(request.IsDailyReset);

			// One second past the reset, IsDailyReset turns true, and UpdateNextTime moves the
			// reset 86400 seconds ahead.
			net.UpdateServerTime(UTC_13_00 + 1);
			Assert.True(request.IsDailyReset);
			request.UpdateNextTime();
			Assert.Equal(UTC_13_00_NEXT_DAY, request.NextTime);
			// A new request works out the same next reset from the current server time.
			Assert.Equal(UTC_13_00_NEXT_DAY, new ReqApiLoginbonusGain().NextTime);
		}

		[Fact]
		public void IdxAryToString_JoinsWithCommas()
		{
			Assert.Equal("3,1,2", ZALDENEXNetAPI.IdxAryToString(new[] { 3, 1, 2 }));
			// An empty array gives an empty string, with no stray comma.
			Assert.Equal(string.Empty, ZALDENEXNetAPI.IdxAryToString(new int[0]));
		}

		[Fact]
		public void StringToUTF8Base64_EscapesTheBase64ForTheFormText()
		{
			string sent = ZALDENEXNetAPI.StringToUTF8Base64("ゾンビ>?");

			// A raw + or = would change meaning in form text, so the Base64 must come out escaped.
			Assert.DoesNotContain("+", sent);
			Assert.DoesNotContain("=", sent);
			Assert.Equal("ゾンビ>?", ZALDENEXNetAPI.UTF8Base64ToString(WWW.UnEscapeURL(sent)));
		}
	}
}
