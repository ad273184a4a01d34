// Stand-in for the Android player's Java class com.unity3d.player.UnityPlayer, reached through AndroidJavaClass.
namespace UnityEngine.AndroidDevice
{
	/// <summary>
	/// The player class of the device: its static currentActivity is the running activity.
	/// </summary>
	public partial class UnityPlayer
	{
		public static Activity currentActivity = new Activity();
	}
}
