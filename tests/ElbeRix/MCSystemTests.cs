/*
 * GetUnixTimeFrom takes an Unspecified DateTime as UTC+9, so 09:00 on the epoch day gives 0, but
 * takes a Utc one as is (32400 s = 9 h).
 */
using System;
using ElbeRix.Unity;
using Xunit;

namespace Tests.ElbeRix
{
	public class MCSystemTests
	{
		[Fact]
		public void GetUnixTimeFromReadsAnUnspecifiedDateAsJapanTime()
		{
			Assert.Equal(0UL, MCSystem.GetUnixTimeFrom(new DateTime(1970, 1, 1, 9, 0, 0)));
			Assert.Equal(32400UL, MCSystem.GetUnixTimeFrom(new DateTime(1970, 1, 1, 9, 0, 0, DateTimeKind.Utc)));
		}
	}
}
