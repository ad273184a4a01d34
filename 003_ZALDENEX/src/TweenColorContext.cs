/*
 * Serializable curve and from/to colors, both white by default, that CRCounterAtk copies into its
 * mask color tween.
 */
using UnityEngine;

[System.Serializable]
public class TweenColorContext
{
	[SerializeField]
	public AnimationCurve _AnimCurve;
	[SerializeField]
	public Color _fromColor = Color.white;
	[SerializeField]
	public Color _toColor = Color.white;
}
