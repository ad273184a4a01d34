// Stand-in for UnityEngine.WaitForSeconds: a coroutine yield that resumes after some seconds of game time.
namespace UnityEngine
{
	/// <summary>Yielded from a coroutine: resumes once the given seconds of (scaled) game time have passed.</summary>
	public sealed partial class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}
}
