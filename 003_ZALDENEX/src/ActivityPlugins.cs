/// <summary>
/// The device plugins the info bar shows: battery level and network line.
/// </summary>
public class ActivityPlugins
{
	/// <summary>
	/// The battery, read through the native battery plugin.
	/// </summary>
	public class BatteryInfo
	{
		/// <summary>
		/// Charge left, in percent.
		/// </summary>
		public int Value { get { return BatteryBinding.GetBattery(); } }
	}

	public BatteryInfo Battery { get; private set; }
	public ConnectionInfo Connection { get; private set; }

	public void Init()
	{
		BatteryBinding.Init();
		Battery = new BatteryInfo();
		Connection = new ConnectionInfo();
	}

	public void Dispose()
	{
		BatteryBinding.Dispose();
		Battery = null;
		Connection = null;
	}
}
