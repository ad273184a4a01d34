// Stand-in for UnityEngine.Motion: the base of animation clips used by Animator states.
namespace UnityEngine
{
	/// <summary>Animation motion asset.</summary>
	public partial class Motion : Object
	{
	}
}
