// Stand-in for UnityEngine.AndroidJavaObject (device classes): registers the Java classes of the device that the game reaches.
using UnityEngine.AndroidDevice;

namespace UnityEngine
{
	public partial class AndroidJavaObject
	{
		/// <summary>
		/// Adds the device's settings, storage and account classes to the bridge (after the field initializers).
		/// </summary>
		static AndroidJavaObject()
		{
			s_Classes["android.provider.Settings$Secure"] = typeof(SettingsSecure);
			s_Classes["android.os.Environment"] = typeof(AndroidDevice.Environment);
			s_Classes["android.accounts.AccountManager"] = typeof(AccountManager);
		}
	}
}
