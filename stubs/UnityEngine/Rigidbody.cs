// Stand-in for UnityEngine.Rigidbody: a body's physical state; forces change its velocity (no simulation moves it).
namespace UnityEngine
{
	/// <summary>Physics body: keeps its velocity, mass and flags; AddForce and AddExplosionForce change the velocity.</summary>
	public partial class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public bool useGravity = true;
		public bool isKinematic = false;
		public bool freezeRotation = false;

		public void AddForce(Vector3 force)
		{
			AddForce(force, ForceMode.Force);
		}

		/// <summary>Changes the velocity by the force as the mode says.</summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
			switch (mode)
			{
				case ForceMode.Force: velocity += force * (Time.fixedDeltaTime / mass); break;
				case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
				case ForceMode.Impulse: velocity += force / mass; break;
				case ForceMode.VelocityChange: velocity += force; break;
			}
		}

		/// <summary>
		/// Pushes the body away from the explosion position; the force falls off linearly to nothing at the radius
		/// (radius 0: no falloff).
		/// </summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
		{
			Vector3 away = transform.position - explosionPosition;
			float dist = away.magnitude;
			if (explosionRadius > 0f && dist > explosionRadius)
			{
				return;
			}
			float scale = (explosionRadius > 0f) ? 1f - dist / explosionRadius : 1f;
			Vector3 dir = (dist > 0f) ? away / dist : Vector3.up;
			AddForce(dir * (explosionForce * scale), ForceMode.Force);
		}

		internal override void CopyEngineState(Component source)
		{
			base.CopyEngineState(source);
			EngineFieldCopy.Copy(typeof(Rigidbody), source, this);
		}
	}
}
