// Stand-in for android.app.Activity (content): the activity's content resolver.
namespace UnityEngine.AndroidDevice
{
	public partial class Activity
	{
		private readonly ContentResolver m_ContentResolver = new ContentResolver();

		/// <summary>The resolver through which settings are read.</summary>
		public ContentResolver getContentResolver()
		{
			return m_ContentResolver;
		}
	}
}
