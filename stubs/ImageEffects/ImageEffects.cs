// Stand-in for Unity's standard image effects helper (ImageEffects): sets a distortion material's parameters and blits with it.
using UnityEngine;

/// <summary>
/// Helpers shared by the image effect scripts.
/// </summary>
public static class ImageEffects
{
	/// <summary>
	/// Renders source into destination through the distortion material: the angle (degrees, given to
	/// the shader in radians) and the centre and radius of the distorted area (in texture space).
	/// </summary>
	public static void RenderDistortion(Material material, RenderTexture source, RenderTexture destination, float angle, Vector2 center, Vector2 radius)
	{
		material.SetFloat("_Angle", angle * Mathf.Deg2Rad);
		material.SetFloat("_CenterX", center.x);
		material.SetFloat("_CenterY", center.y);
		material.SetFloat("_RadiusX", radius.x);
		material.SetFloat("_RadiusY", radius.y);
		Graphics.Blit(source, destination, material);
	}
}
