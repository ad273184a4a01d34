// Stand-in for UnityEngine.AnimatorStateInfo: where an Animator layer's current state is.
namespace UnityEngine
{
	/// <summary>The state an Animator plays: its name hash, length and how far it has run (1 = one full pass).</summary>
	public partial struct AnimatorStateInfo
	{
		public int nameHash { get; internal set; }
		public float normalizedTime { get; internal set; }
		public float length { get; internal set; }

		/// <summary>True when the state has that name.</summary>
		public bool IsName(string name)
		{
			return Animator.StringToHash(name) == nameHash;
		}
	}
}
