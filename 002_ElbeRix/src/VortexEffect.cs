/*
 * Camera image effect that passes each rendered frame to ImageEffects.RenderDistortion with a
 * vortex angle, center and radius.
 */
using UnityEngine;

[AddComponentMenu ("Image Effects/Displacement/Vortex")]
[ExecuteInEditMode]
public class VortexEffect : ImageEffectBase
{
	public Vector2 radius = new Vector2(0.4f, 0.4f);
	public float angle = 50;
	public Vector2 center = new Vector2(0.5f, 0.5f);

	// Called by camera to apply image effect
	void OnRenderImage (RenderTexture source, RenderTexture destination) {
		// ImageEffectBase creates the material lazily from the inspector shader.
		ImageEffects.RenderDistortion (material, source, destination, angle, center, radius);
	}
}
