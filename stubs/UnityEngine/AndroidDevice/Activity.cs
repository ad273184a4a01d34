// Stand-in for the device's running Android activity (android.app.Activity), as plugins receive it.
namespace UnityEngine.AndroidDevice
{
	/// <summary>
	/// The running activity, handed to plugins as their context.
	/// </summary>
	public partial class Activity
	{
		/// <summary>The application context; here the activity itself.</summary>
		public Activity getApplication()
		{
			return this;
		}
	}
}
