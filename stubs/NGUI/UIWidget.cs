// Replacement for NGUI 2.x UIWidget: the base of every drawn element; keeps its colour, alpha, depth and pivot.
using UnityEngine;

/// <summary>
/// Base of sprites, labels and textures. Nothing is drawn: the widget keeps what is set on it.
/// </summary>
public class UIWidget : MonoBehaviour
{
	/// <summary>
	/// Point of the widget that its transform position stands for.
	/// </summary>
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	[SerializeField] protected Color m_Color = Color.white;
	[SerializeField] protected Pivot m_Pivot = Pivot.Center;
	[SerializeField] protected int m_Depth = 0;

	/// <summary>
	/// Colour of the widget (alpha included).
	/// </summary>
	public Color color
	{
		get { return m_Color; }
		set { m_Color = value; }
	}

	/// <summary>
	/// Alpha of the widget's colour.
	/// </summary>
	public float alpha
	{
		get { return m_Color.a; }
		set { m_Color.a = value; }
	}

	/// <summary>
	/// Pivot point of the widget.
	/// </summary>
	public Pivot pivot
	{
		get { return m_Pivot; }
		set { m_Pivot = value; }
	}

	/// <summary>
	/// Draw order inside its panel.
	/// </summary>
	public int depth
	{
		get { return m_Depth; }
		set { m_Depth = value; }
	}

	/// <summary>
	/// Size of the content relative to the transform's scale (1 x 1 for a plain widget).
	/// </summary>
	public virtual Vector2 relativeSize
	{
		get { return Vector2.one; }
	}

	/// <summary>
	/// The panel that draws this widget: the nearest UIPanel up the hierarchy.
	/// </summary>
	public UIPanel panel
	{
		get { return NGUITools.FindInParents<UIPanel>(gameObject); }
	}

	/// <summary>
	/// Scales the widget so that one unit of its content is one pixel on screen.
	/// </summary>
	public virtual void MakePixelPerfect()
	{
		Vector3 pos = transform.localPosition;
		pos.x = Mathf.Round(pos.x);
		pos.y = Mathf.Round(pos.y);
		transform.localPosition = pos;
	}
}
