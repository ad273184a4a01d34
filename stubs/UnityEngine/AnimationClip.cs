// Stand-in for UnityEngine.AnimationClip: a named clip of a given length (no curves: nothing is animated on screen).
namespace UnityEngine
{
	/// <summary>A clip: its name (Object.name), length in seconds, frame rate and wrap mode.</summary>
	public partial class AnimationClip : Object
	{
		public float length { get; set; }

		public float frameRate { get; set; } = 60f;

		public WrapMode wrapMode { get; set; }
	}
}
