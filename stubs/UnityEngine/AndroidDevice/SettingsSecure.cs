// Stand-in for the Java class android.provider.Settings$Secure: the device's secure settings (here only ANDROID_ID).
using System;
using System.IO;

namespace UnityEngine.AndroidDevice
{
	/// <summary>
	/// The secure settings of the device. ANDROID_ID is made once per machine (a random 64-bit hex
	/// number, as a device has) and kept in "device/android_id.txt" under the working directory.
	/// </summary>
	public partial class SettingsSecure
	{
		public const string ANDROID_ID = "android_id";

		private const string DEVICE_DIR = "device";

		/// <summary>The value of the setting name; null when the device has no such setting.</summary>
		public static string getString(ContentResolver resolver, string name)
		{
			if (resolver == null)
			{
				throw new ArgumentNullException("resolver");
			}
			if (name != ANDROID_ID)
			{
				return null;
			}
			string dir = Path.Combine(Directory.GetCurrentDirectory(), DEVICE_DIR);
			string file = Path.Combine(dir, ANDROID_ID + ".txt");
			if (!File.Exists(file))
			{
				Directory.CreateDirectory(dir);
				byte[] id = new byte[8];
				new System.Random().NextBytes(id);
				File.WriteAllText(file, BitConverter.ToString(id).Replace("-", "").ToLowerInvariant());
			}
			return File.ReadAllText(file).Trim();
		}
	}
}
