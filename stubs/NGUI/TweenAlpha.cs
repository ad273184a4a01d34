// Replacement for NGUI 2.x TweenAlpha: tweens the alpha of the widget (or panel) on its object.
using UnityEngine;

/// <summary>
/// Tweens <see cref="alpha"/> from <see cref="from"/> to <see cref="to"/>.
/// </summary>
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	/// <summary>
	/// Alpha of the UIWidget on this object, or of its UIPanel when it has no widget.
	/// </summary>
	public float alpha
	{
		get
		{
			UIWidget widget = GetComponent<UIWidget>();
			if (widget != null)
			{
				return widget.alpha;
			}
			UIPanel panel = GetComponent<UIPanel>();
			return (panel != null) ? panel.alpha : 0f;
		}
		set
		{
			UIWidget widget = GetComponent<UIWidget>();
			if (widget != null)
			{
				widget.alpha = value;
				return;
			}
			UIPanel panel = GetComponent<UIPanel>();
			if (panel != null)
			{
				panel.alpha = value;
			}
		}
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		alpha = Mathf.Lerp(from, to, factor);
	}

	/// <summary>
	/// Starts tweening the object's alpha from its current value to the given one.
	/// </summary>
	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = UITweener.Begin<TweenAlpha>(go, duration);
		comp.from = comp.alpha;
		comp.to = alpha;
		comp.FinishIfInstant();
		return comp;
	}
}
