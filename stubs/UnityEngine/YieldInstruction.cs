// Stand-in for UnityEngine.YieldInstruction: base of what a coroutine may yield to wait.
namespace UnityEngine
{
	/// <summary>Base of the engine's wait objects (WaitForSeconds, Coroutine, AsyncOperation ...).</summary>
	public partial class YieldInstruction
	{
	}
}
