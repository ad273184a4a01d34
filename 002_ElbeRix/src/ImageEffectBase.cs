using UnityEngine;

// Base class for image effects
[RequireComponent (typeof(Camera))]
[AddComponentMenu ("")] // Hide in menu
public class ImageEffectBase : MonoBehaviour
{
	// Provides a shader property that is set in the inspector
	// and a material instantiated from the shader
	public Shader shader;
	private Material m_Material;
	
	/// <summary>
	/// Turns the component off if the platform cannot run image effects, or if the shader is
	/// missing or unsupported.
	/// </summary>
	protected virtual void Start ()
	{
		// Disable if we don't support image effects
		if (!SystemInfo.supportsImageEffects) {
			enabled = false;
			return;
		}
		
		// Disable if the shader is unsupported
		if (!shader || !shader.isSupported)
			enabled = false;
	}
	
	/// <summary>
	/// The material is created on first access. It is flagged so it is neither saved into the scene
	/// nor shown in the hierarchy.
	/// </summary>
	protected Material material {
		get {
			if (m_Material == null) {
				m_Material = new Material (shader);
				m_Material.hideFlags = HideFlags.HideAndDontSave;
			}
			return m_Material;
		}
	}
	
	/// <summary>
	/// Destroys the material when the component is disabled, and the next access builds a new one.
	/// </summary>
	protected virtual void OnDisable ()
	{
		if (m_Material)
			DestroyImmediate (m_Material);
	}
}
