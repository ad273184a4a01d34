// Replacement for NGUI 2.x UIScrollBar: a scroll bar's position and thumb size.
using UnityEngine;

/// <summary>
/// Scroll bar: <see cref="scrollValue"/> (0 to 1) and <see cref="barSize"/> (part of the bar the thumb covers).
/// </summary>
public class UIScrollBar : MonoBehaviour
{
	[SerializeField] float m_Value = 0f;
	[SerializeField] float m_Size = 1f;
	[SerializeField] float m_Alpha = 1f;

	/// <summary>
	/// Position of the thumb, 0 to 1.
	/// </summary>
	public float scrollValue
	{
		get { return m_Value; }
		set { m_Value = Mathf.Clamp01(value); }
	}

	/// <summary>
	/// Size of the thumb relative to the bar, 0 to 1.
	/// </summary>
	public float barSize
	{
		get { return m_Size; }
		set { m_Size = Mathf.Clamp01(value); }
	}

	/// <summary>
	/// Alpha of the bar's widgets.
	/// </summary>
	public float alpha
	{
		get { return m_Alpha; }
		set
		{
			m_Alpha = Mathf.Clamp01(value);
			foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
			{
				w.alpha = m_Alpha;
			}
		}
	}
}
