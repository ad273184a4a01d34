using UnityEngine;

/// <summary>
/// The device plugins the info bar shows: battery level and network line, read again once a
/// second.
/// </summary>
public class ActivityPlugins
{
	/// <summary>
	/// Seconds between two readings of the device.
	/// </summary>
	public const float UPDATE_INTERVAL = 1f;

	/// <summary>
	/// The battery, read through the native battery plugin.
	/// </summary>
	public class BatteryInfo
	{
		/// <summary>
		/// Charge left, in percent, as last read.
		/// </summary>
		public int Value { get; private set; }

		public void Read()
		{
			Value = BatteryBinding.GetBattery();
		}
	}

	float m_Timer = 0f;

	public BatteryInfo Battery { get; private set; }
	public ConnectionInfo Connection { get; private set; }

	public void Init()
	{
		BatteryBinding.Init();
		Battery = new BatteryInfo();
		Battery.Read();
		Connection = new ConnectionInfo();
		m_Timer = 0f;
	}

	public void Dispose()
	{
		BatteryBinding.Dispose();
		Battery = null;
		Connection = null;
	}

	/// <summary>
	/// Called every frame; reads the battery again once a second.
	/// </summary>
	public void Update()
	{
		m_Timer += Time.deltaTime;
		if (m_Timer < UPDATE_INTERVAL) return;
		m_Timer = 0f;
		Battery.Read();
	}
}
