// Stand-in for the Java class android.os.Environment: the device's public external storage directories.
using System.IO;

namespace UnityEngine.AndroidDevice
{
	/// <summary>
	/// The device's external storage is the folder "sdcard" under the working directory.
	/// </summary>
	public partial class Environment
	{
		private const string STORAGE_DIR = "sdcard";

		/// <summary>The public directory of the given type (e.g. "Download"), as a file.</summary>
		public static JavaFile getExternalStoragePublicDirectory(string type)
		{
			return new JavaFile(Path.Combine(Directory.GetCurrentDirectory(), STORAGE_DIR, type));
		}
	}
}
