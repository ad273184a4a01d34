// Replacement for NGUI 2.x TweenPosition: tweens the local position of its object.
using UnityEngine;

/// <summary>
/// Tweens the transform's local position from <see cref="from"/> to <see cref="to"/>.
/// </summary>
public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	/// <summary>
	/// Local position of the object.
	/// </summary>
	public Vector3 position
	{
		get { return transform.localPosition; }
		set { transform.localPosition = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		position = from * (1f - factor) + to * factor;
	}

	/// <summary>
	/// Starts moving the object from where it is to the given local position.
	/// </summary>
	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = UITweener.Begin<TweenPosition>(go, duration);
		comp.from = comp.position;
		comp.to = pos;
		comp.FinishIfInstant();
		return comp;
	}
}
