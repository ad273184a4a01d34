// Replacement for NGUI 2.x UIPanel: the container that draws and clips its child widgets.
using UnityEngine;

/// <summary>
/// Panel of widgets: keeps its alpha and its clipping area (centre x, y and size z, w, in local units).
/// </summary>
public class UIPanel : MonoBehaviour
{
	[SerializeField] float m_Alpha = 1f;
	[SerializeField] UIDrawCall.Clipping m_Clipping = UIDrawCall.Clipping.None;
	[SerializeField] Vector4 m_ClipRange = Vector4.zero;
	[SerializeField] Vector2 m_ClipSoftness = new Vector2(40f, 40f);

	/// <summary>
	/// Alpha applied to every widget of the panel.
	/// </summary>
	public float alpha
	{
		get { return m_Alpha; }
		set { m_Alpha = Mathf.Clamp01(value); }
	}

	/// <summary>
	/// Clipping mode.
	/// </summary>
	public UIDrawCall.Clipping clipping
	{
		get { return m_Clipping; }
		set { m_Clipping = value; }
	}

	/// <summary>
	/// Clipping area: centre (x, y) and size (z, w).
	/// </summary>
	public Vector4 clipRange
	{
		get { return m_ClipRange; }
		set { m_ClipRange = value; }
	}

	/// <summary>
	/// Width of the soft edge of the clipping area.
	/// </summary>
	public Vector2 clipSoftness
	{
		get { return m_ClipSoftness; }
		set { m_ClipSoftness = value; }
	}
}
