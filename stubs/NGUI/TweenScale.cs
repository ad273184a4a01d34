// Replacement for NGUI 2.x TweenScale: tweens the local scale of its object.
using UnityEngine;

/// <summary>
/// Tweens the transform's local scale from <see cref="from"/> to <see cref="to"/>.
/// </summary>
public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	/// <summary>
	/// Local scale of the object.
	/// </summary>
	public Vector3 scale
	{
		get { return transform.localScale; }
		set { transform.localScale = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		scale = from * (1f - factor) + to * factor;
	}

	/// <summary>
	/// Starts scaling the object from its scale to the given one.
	/// </summary>
	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = UITweener.Begin<TweenScale>(go, duration);
		comp.from = comp.scale;
		comp.to = scale;
		comp.FinishIfInstant();
		return comp;
	}
}
