/*
 * Tests BatteryBinding's cached level, read through its private static m_Value field by
 * reflection: Init stores the plugin's level, GetBattery rereads the current level and stores it,
 * and Dispose sets the cache to -1.
 */
using System.Reflection;
using UnityEngine.AndroidDevice;
using Xunit;

namespace Tests.ElbeRix
{
	public class BatteryBindingTests
	{
		[Fact]
		public void GetBatteryReadsTheDeviceLevelAndDisposeResetsIt()
		{
			FieldInfo cached = typeof(BatteryBinding).GetField("m_Value", BindingFlags.NonPublic | BindingFlags.Static);
			BatteryPlugin.Level = 42;

			BatteryBinding.Init();
			Assert.Equal(42, cached.GetValue(null));

			BatteryPlugin.Level = 30;
			Assert.Equal(30, BatteryBinding.GetBattery());
			Assert.Equal(30, cached.GetValue(null));

			BatteryBinding.Dispose();
			Assert.Equal(-1, cached.GetValue(null));
		}
	}
}
