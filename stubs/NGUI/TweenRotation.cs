// Replacement for NGUI 2.x TweenRotation: tweens the local rotation of its object.
using UnityEngine;

/// <summary>
/// Tweens the transform's local rotation between the Euler angles <see cref="from"/> and <see cref="to"/>.
/// </summary>
public class TweenRotation : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localRotation = Quaternion.Euler(from * (1f - factor) + to * factor);
	}
}
