// Replacement for NGUI 2.x UICamera: marks a camera that takes UI input and delivers events to UI objects.
using System.Runtime.CompilerServices;
using UnityEngine;

/// <summary>
/// Put on a camera that draws UI. <see cref="Press"/> delivers a press-and-release on an object the way a touch would:
/// OnPress(true), OnPress(false), then OnClick. The player's "press PATH" command comes here; its "swipe PATH DX DY" holds
/// a touch on an object while it moves (<see cref="TouchDown"/>, <see cref="TouchDrag"/>, <see cref="TouchUp"/>). While
/// touches are fed, the camera becomes <see cref="currentCamera"/> each frame.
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
		GameObject go = Touchable(path);
		if (go == null)
		{
			return false;
		}
		Press(go);
		return true;
	}

	/// <summary>
	/// The active object at the hierarchy path that takes touches, or null (none there, or its collider is off).
	/// </summary>
	public static GameObject Touchable(string path)
	{
		GameObject go = GameObject.Find(path);
		if (go == null)
		{
			return null;
		}
		Collider col = go.GetComponent<Collider>();
		return (col != null && !col.enabled) ? null : go;
	}

	/// <summary>
	/// Presses and releases the object: sends OnPress(true), OnPress(false) and OnClick to it, with
	/// <see cref="currentCamera"/> set to the UI camera that sees its layer.
	/// </summary>
	public static void Press(GameObject go)
	{
		TouchDown(go);
		TouchUp(go, true);
	}

	/// <summary>
	/// The object's screen point as the UI camera that sees its layer shows it.
	/// </summary>
	public static Vector2 ScreenPoint(GameObject go)
	{
		Camera cam = CameraFor(go);
		return (cam != null) ? (Vector2)cam.WorldToScreenPoint(go.transform.position) : new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);
	}

	/// <summary>
	/// A finger comes down on the object: it becomes <see cref="selectedObject"/> and gets OnPress(true), with
	/// <see cref="currentCamera"/> set to the UI camera that sees its layer.
	/// </summary>
	public static void TouchDown(GameObject go)
	{
		currentCamera = CameraFor(go);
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
	}

	/// <summary>
	/// The finger that came down on the object moves by delta (screen pixels): OnDrag(delta).
	/// </summary>
	public static void TouchDrag(GameObject go, Vector2 delta)
	{
		go.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>
	/// The finger lifts: OnPress(false), then OnClick when it was a tap (a finger that moved further is a drag, no click).
	/// </summary>
	public static void TouchUp(GameObject go, bool click)
	{
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		if (click)
		{
			go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		}
	}

	static Camera CameraFor(GameObject go)
	{
		Camera cam = NGUITools.FindCameraForLayer(go.layer);
		if (cam == null)
		{
			UICamera any = (UICamera)Object.FindObjectOfType(typeof(UICamera));
			cam = (any != null) ? any.GetComponent<Camera>() : null;
		}
		return cam;
	}
}
