// Stand-in for UnityEngine.WaitForEndOfFrame: a coroutine yield that resumes after this frame's OnGUI.
namespace UnityEngine
{
	/// <summary>Yielded from a coroutine: resumes at the end of the frame, after OnGUI.</summary>
	public sealed partial class WaitForEndOfFrame : YieldInstruction
	{
	}
}
