// Replacement for NGUI 2.x UISlider: a slider or progress bar value.
using UnityEngine;

/// <summary>
/// Slider whose value runs from 0 to 1.
/// </summary>
public class UISlider : MonoBehaviour
{
	[SerializeField] float m_Value = 1f;

	/// <summary>
	/// Value of the slider, 0 to 1.
	/// </summary>
	public float sliderValue
	{
		get { return m_Value; }
		set { m_Value = Mathf.Clamp01(value); }
	}
}
