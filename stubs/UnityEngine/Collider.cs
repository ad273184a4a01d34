// Stand-in for UnityEngine.Collider: the shape an object is hit with (holder of its flags).
namespace UnityEngine
{
	/// <summary>Base of colliders: enabled and trigger flags.</summary>
	public partial class Collider : Component
	{
		public bool enabled { get; set; } = true;

		public bool isTrigger { get; set; }

		internal override void CopyEngineState(Component source)
		{
			Collider c = (Collider)source;
			enabled = c.enabled;
			isTrigger = c.isTrigger;
		}
	}
}
