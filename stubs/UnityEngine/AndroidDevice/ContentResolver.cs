// Stand-in for android.content.ContentResolver: the handle through which the device's settings are read.
namespace UnityEngine.AndroidDevice
{
	/// <summary>
	/// The activity's content resolver; Settings.Secure reads the device's settings through it.
	/// </summary>
	public partial class ContentResolver
	{
	}
}
