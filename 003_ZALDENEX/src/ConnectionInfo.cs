using System.Net.NetworkInformation;

/// <summary>
/// What kind of network line the device is on, for the info bar.
/// </summary>
public class ConnectionInfo
{
	public enum EConnectType
	{
		eNoneConnection,
		eMobile,
		eWifi,
		eUnknown,
	}

	/// <summary>
	/// The line now: Wi-Fi or mobile when such an interface is up, unknown for any other line,
	/// none when no interface is up.
	/// </summary>
	public EConnectType Type
	{
		get
		{
			if (!NetworkInterface.GetIsNetworkAvailable())
			{
				return EConnectType.eNoneConnection;
			}
			foreach (NetworkInterface ni in NetworkInterface.GetAllNetworkInterfaces())
			{
				if (ni.OperationalStatus != OperationalStatus.Up)
				{
					continue;
				}
				switch (ni.NetworkInterfaceType)
				{
					case NetworkInterfaceType.Wireless80211:
						return EConnectType.eWifi;
					case NetworkInterfaceType.Ppp:
					case NetworkInterfaceType.Wwanpp:
					case NetworkInterfaceType.Wwanpp2:
						return EConnectType.eMobile;
				}
			}
			return EConnectType.eUnknown;
		}
	}
}
