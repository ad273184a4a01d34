// Stand-in for UnityEngine.Transform (members the game calls): turning about an axis.
namespace UnityEngine
{
	public partial class Transform
	{
		/// <summary>Moves by (x, y, z) in local space.</summary>
		public void Translate(float x, float y, float z)
		{
			Translate(new Vector3(x, y, z));
		}

		/// <summary>Turns by angle degrees about the axis, in local space.</summary>
		public void Rotate(Vector3 axis, float angle)
		{
			Rotate(axis, angle, Space.Self);
		}

		/// <summary>Turns by angle degrees about the axis, in local space (Self) or world space (World).</summary>
		public void Rotate(Vector3 axis, float angle, Space relativeTo)
		{
			if (relativeTo == Space.Self)
			{
				localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
			}
			else
			{
				rotation = Quaternion.AngleAxis(angle, axis) * rotation;
			}
		}
	}
}
