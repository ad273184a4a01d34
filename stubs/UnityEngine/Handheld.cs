// Stand-in for UnityEngine.Handheld: the mobile device's full-screen movie player (no video output here: the call is logged).
namespace UnityEngine
{
	/// <summary>Mobile-only functions. A movie "plays" by being logged, and the call returns at once as if it had ended.</summary>
	public static partial class Handheld
	{
		/// <summary>Logs the movie and its settings; returns true (the movie ran to its end).</summary>
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
		{
			Debug.Log("Handheld.PlayFullScreenMovie: " + path + " (" + controlMode + ", " + scalingMode + ")");
			return true;
		}
	}
}
