// Replacement for NGUI 2.x UICamera: marks a camera that takes UI input and delivers events to UI objects.
using UnityEngine;

/// <summary>
/// Put on a camera that draws UI. <see cref="Press"/> delivers a press-and-release on an object the way a touch would:
/// OnPress(true), OnPress(false), then OnClick.
/// </summary>
public class UICamera : MonoBehaviour
{
	/// <summary>
	/// The UI camera handling the event being delivered.
	/// </summary>
	public static Camera currentCamera;

	/// <summary>
	/// The object the last event was delivered to.
	/// </summary>
	public static GameObject selectedObject;

	/// <summary>
	/// Presses and releases the object: sends OnPress(true), OnPress(false) and OnClick to it, with
	/// <see cref="currentCamera"/> set to the UI camera that sees its layer.
	/// </summary>
	public static void Press(GameObject go)
	{
		currentCamera = NGUITools.FindCameraForLayer(go.layer);
		if (currentCamera == null)
		{
			UICamera any = (UICamera)Object.FindObjectOfType(typeof(UICamera));
			currentCamera = (any != null) ? any.GetComponent<Camera>() : null;
		}
		if (selectedObject != go)
		{
			if (selectedObject != null)
			{
				selectedObject.SendMessage("OnSelect", false, SendMessageOptions.DontRequireReceiver);
			}
			selectedObject = go;
			go.SendMessage("OnSelect", true, SendMessageOptions.DontRequireReceiver);
		}
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}
}
