// Stand-in for the battery plugin's Java class com.nowp.batteryplugin.BatteryPlugin: reports the device's battery level.
using System;

namespace UnityEngine.AndroidDevice
{
	/// <summary>
	/// The device's battery. Its level (percent) is set by whoever drives the device.
	/// </summary>
	public partial class BatteryPlugin
	{
		/// <summary>The battery level, in percent.</summary>
		public static int Level = 100;

		private Activity m_Activity;

		/// <summary>Binds the plugin to the activity whose battery it reads.</summary>
		public void init(Activity activity)
		{
			m_Activity = activity;
		}

		/// <summary>The current level; the plugin must be bound first.</summary>
		public int getBattery()
		{
			if (m_Activity == null)
			{
				throw new InvalidOperationException("BatteryPlugin.getBattery before init");
			}
			return Level;
		}
	}
}
