// Stand-in for UnityEngine.FullScreenMovieControlMode: what the player may do during a full-screen movie.
namespace UnityEngine
{
	/// <summary>Controls offered while a movie plays.</summary>
	public enum FullScreenMovieControlMode
	{
		Full = 0,
		Minimal = 1,
		CancelOnInput = 2,
		Hidden = 3,
	}
}
