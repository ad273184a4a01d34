using UnityEngine;

/// <summary>
/// App-wide button settings on the app root: the scale a pressed button tweens to.
/// </summary>
public class ButtonControl : MonoBehaviour
{
	/// <summary>
	/// Local scale of a button while it is held down.
	/// </summary>
	public Vector3 button_pressed_scale = new Vector3(1.05f, 1.05f, 1.05f);
}
