// Stand-in for UnityEngine.Screen: the size of the (virtual) screen, settable by the host.
namespace UnityEngine
{
	/// <summary>Screen size in pixels; 960×640 unless the host or SetResolution changes it.</summary>
	public static partial class Screen
	{
		private static int s_Width = 960;
		private static int s_Height = 640;

		public static int width
		{
			get { return s_Width; }
			set { s_Width = value; }
		}

		public static int height
		{
			get { return s_Height; }
			set { s_Height = value; }
		}

		public static float dpi
		{
			get { return 160f; }
		}

		public static bool fullScreen { get; set; }

		public static int sleepTimeout { get; set; }

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			s_Width = width;
			s_Height = height;
			fullScreen = fullscreen;
		}

		internal static void ResetState()
		{
			s_Width = 960;
			s_Height = 640;
			fullScreen = false;
			sleepTimeout = 0;
		}
	}
}
