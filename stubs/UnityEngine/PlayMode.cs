// Stand-in for UnityEngine.PlayMode: how Animation.Play treats the other states.
namespace UnityEngine
{
	public enum PlayMode
	{
		StopSameLayer = 0,
		StopAll = 4,
	}
}
