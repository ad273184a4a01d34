// Stand-in for UnityEngine.Touch: one finger on the screen, as the host feeds it.
namespace UnityEngine
{
	/// <summary>A touch: id, screen position (pixels, y up), movement since last frame and phase.</summary>
	public partial struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}
}
