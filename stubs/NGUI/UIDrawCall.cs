// Replacement for NGUI 2.x UIDrawCall: only its clipping modes are used.
using UnityEngine;

/// <summary>
/// One batched draw of a panel; the code uses only its <see cref="Clipping"/> modes.
/// </summary>
public class UIDrawCall : MonoBehaviour
{
	/// <summary>
	/// How a panel clips its widgets.
	/// </summary>
	public enum Clipping
	{
		None,
		HardClip,
		AlphaClip,
		SoftClip,
	}
}
