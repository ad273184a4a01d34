// Replacement for NGUI 2.x TweenColor: tweens the colour of the widget (or renderer material) on its object.
using UnityEngine;

/// <summary>
/// Tweens <see cref="color"/> from <see cref="from"/> to <see cref="to"/>.
/// </summary>
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	/// <summary>
	/// Colour of the UIWidget on this object, or of its renderer's material when it has no widget.
	/// </summary>
	public Color color
	{
		get
		{
			UIWidget widget = GetComponent<UIWidget>();
			if (widget != null)
			{
				return widget.color;
			}
			Renderer ren = GetComponent<Renderer>();
			return (ren != null && ren.material != null) ? ren.material.color : Color.black;
		}
		set
		{
			UIWidget widget = GetComponent<UIWidget>();
			if (widget != null)
			{
				widget.color = value;
				return;
			}
			Renderer ren = GetComponent<Renderer>();
			if (ren != null && ren.material != null)
			{
				ren.material.color = value;
			}
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		color = Color.Lerp(from, to, factor);
	}
}
