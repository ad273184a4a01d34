using UnityEngine;

/// <summary>
/// Takes away from an effect object the scale it gets from its parents (a scaled background) and
/// gives it the screen's scale (NGUIUtilAspectCheck.GetScale) instead, so that it keeps its size on
/// screen.
/// </summary>
public static class ParticleScalingAspectScale
{
	public static void Apply(GameObject obj)
	{
		float scale = NGUIUtilAspectCheck.GetScale();
		Transform parent = obj.transform.parent;
		Vector3 parentScale = (parent != null) ? parent.lossyScale : Vector3.one;
		obj.transform.localScale = new Vector3(scale / parentScale.x, scale / parentScale.y, scale / parentScale.z);
	}
}
