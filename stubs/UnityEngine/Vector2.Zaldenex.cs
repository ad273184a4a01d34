// Stand-in for UnityEngine.Vector2 (members the game calls): scaling in place.
namespace UnityEngine
{
	public partial struct Vector2
	{
		/// <summary>Multiplies each component by the matching one of scale.</summary>
		public void Scale(Vector2 scale)
		{
			x *= scale.x;
			y *= scale.y;
		}
	}
}
