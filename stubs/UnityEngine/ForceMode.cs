// Stand-in for UnityEngine.ForceMode: how AddForce's vector is applied.
namespace UnityEngine
{
	/// <summary>Force (mass, over a physics step), Impulse (mass, at once), VelocityChange (at once), Acceleration (over a step).</summary>
	public enum ForceMode
	{
		Force = 0,
		Acceleration = 5,
		Impulse = 1,
		VelocityChange = 2,
	}
}
