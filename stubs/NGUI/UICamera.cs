// Replacement for NGUI 2.x UICamera: marks a camera that takes UI input and delivers events to UI objects.
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Put on a camera that draws UI. <see cref="Press"/> delivers a press-and-release on an object the way a touch would:
/// OnPress(true), OnPress(false), then OnClick. The player's "press PATH" command comes here. While touches are fed, the
/// camera becomes <see cref="currentCamera"/> each frame.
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
	/// Hooks NGUI presses into the engine stand-in when this assembly is first used.
	/// </summary>
#pragma warning disable CA2255 // a library hooking itself into the host is what the attribute is for here
	[ModuleInitializer]
#pragma warning restore CA2255
	internal static void RegisterPressHandler()
	{
		EngineRuntime.PressHandler = PressPath;
	}

	/// <summary>
	/// Each frame with fingers on the screen this camera handles them, as NGUI's touch processing does: it becomes
	/// <see cref="currentCamera"/>.
	/// </summary>
	void Update()
	{
		if (Input.touchCount > 0)
		{
			currentCamera = GetComponent<Camera>();
		}
	}

	/// <summary>
	/// Presses the object at the hierarchy path; false when there is no active object there, or its collider is off
	/// (a disabled button takes no touches).
	/// </summary>
	public static bool PressPath(string path)
	{
		GameObject go = GameObject.Find(path);
		if (go == null)
		{
			return false;
		}
		Collider col = go.GetComponent<Collider>();
		if (col != null && !col.enabled)
		{
			return false;
		}
		Press(go);
		return true;
	}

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
