using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Key and stick input of the handheld build: which cursor has the focus, which input layer is
/// active, and the state of the face, shoulder and direction buttons read from the engine's Input
/// (the buttons are bound to keyboard keys, the left stick to the "Horizontal"/"Vertical" axes).
/// </summary>
public static class PSP2KeyInput
{
	/// <summary>
	/// The buttons; CIRCLE and cross are the spellings some callers use for Circle and Cross.
	/// </summary>
	public enum ButtonName
	{
		None,
		Cross,
		Circle,
		Square,
		Triangle,
		Up,
		Down,
		Left,
		Right,
		LeftShoulder,
		RightShoulder,
		Start,
		Select,

		CIRCLE = Circle,
		cross = Cross,
	}

	/// <summary>
	/// Input layers above the windows (windows use 100, popups 200).
	/// </summary>
	public static class LAYER_ID
	{
		public const int DIALOG_BUTTON = 300;
	}

	/// <summary>
	/// Stick values below this count as the stick at rest.
	/// </summary>
	private const float STICK_DEAD_ZONE = 0.3f;

	private static readonly KeyCode[] s_Keys =
	{
		KeyCode.None,
		KeyCode.X,
		KeyCode.O,
		KeyCode.Q,
		KeyCode.T,
		KeyCode.UpArrow,
		KeyCode.DownArrow,
		KeyCode.LeftArrow,
		KeyCode.RightArrow,
		KeyCode.L,
		KeyCode.R,
		KeyCode.Return,
		KeyCode.Space,
	};

	private static readonly Stack<PSP2CursorBase> s_CursorStack = new Stack<PSP2CursorBase>();
	private static readonly List<PSP2CursorBase> s_CursorList = new List<PSP2CursorBase>();
	private static float s_BlockUntil;

	/// <summary>
	/// The cursor that takes the keys; null when none has the focus.
	/// </summary>
	public static PSP2CursorBase CurrentCursor { get; private set; }

	/// <summary>
	/// The active input layer: cursors of other layers ignore the keys.
	/// </summary>
	public static int CurrentLayerID { get; private set; }

	/// <summary>
	/// While true no button reads as pressed.
	/// </summary>
	public static bool BlockInput { get; set; }

	/// <summary>
	/// When true, keys are read while the screen is touched too (the card battle); otherwise a
	/// touch on the screen takes the input and the keys read as released.
	/// </summary>
	public static bool EnableTouchAndKey { get; set; }

	/// <summary>
	/// Gives the focus to a cursor (null takes it away).
	/// </summary>
	public static void SetCurrentCursor(PSP2CursorBase cursor)
	{
		CurrentCursor = cursor;
	}

	/// <summary>
	/// Remembers the focused cursor, so that <see cref="PopCurrentCursor"/> gives it back once a
	/// window that took the focus closes.
	/// </summary>
	public static void PushCurrentCursor()
	{
		s_CursorStack.Push(CurrentCursor);
	}

	/// <summary>
	/// Gives the focus back to the cursor last pushed.
	/// </summary>
	public static void PopCurrentCursor()
	{
		if (s_CursorStack.Count > 0)
		{
			CurrentCursor = s_CursorStack.Pop();
		}
	}

	/// <summary>
	/// Switches the active input layer. When the focused cursor does not take keys on the new
	/// layer, the focus goes to the first cursor (lowest Index) that does.
	/// </summary>
	public static void SetCurrentLayerID(int layerID)
	{
		CurrentLayerID = layerID;
		if (CurrentCursor != null && CurrentCursor.IsActiveLayer())
		{
			return;
		}
		UpdateCursorList();
		PSP2CursorBase first = null;
		foreach (PSP2CursorBase cursor in s_CursorList)
		{
			if (cursor.IsActiveLayer() && (first == null || cursor.Index < first.Index))
			{
				first = cursor;
			}
		}
		if (first != null)
		{
			CurrentCursor = first;
		}
	}

	/// <summary>
	/// Collects again the enabled cursors of the scene, after buttons were shown, hidden or moved.
	/// </summary>
	public static void UpdateCursorList()
	{
		s_CursorList.Clear();
		foreach (PSP2CursorBase cursor in Object.FindObjectsOfType<PSP2CursorBase>())
		{
			if (cursor.enabled)
			{
				s_CursorList.Add(cursor);
			}
		}
	}

	/// <summary>
	/// Blocks all buttons for the given seconds of real time (0 lifts the block).
	/// </summary>
	public static void BlockInputFor(float seconds)
	{
		s_BlockUntil = Time.realtimeSinceStartup + seconds;
	}

	/// <summary>
	/// True in the frame the button went down.
	/// </summary>
	public static bool GetKeyButtonTrigger(ButtonName button)
	{
		return IsReading() && Input.GetKeyDown(s_Keys[(int)button]);
	}

	/// <summary>
	/// True while the button is held.
	/// </summary>
	public static bool GetKeyButtonState(ButtonName button)
	{
		return IsReading() && Input.GetKey(s_Keys[(int)button]);
	}

	/// <summary>
	/// The first button held, or None.
	/// </summary>
	public static ButtonName KeyButtonPush
	{
		get
		{
			for (int i = 1; i < s_Keys.Length; i++)
			{
				if (GetKeyButtonState((ButtonName)i))
				{
					return (ButtonName)i;
				}
			}
			return ButtonName.None;
		}
	}

	/// <summary>
	/// True while any button is held.
	/// </summary>
	public static bool IsAnyKeyDown
	{
		get { return KeyButtonPush != ButtonName.None; }
	}

	/// <summary>
	/// True while the left stick is out of its rest zone.
	/// </summary>
	public static bool IsStickIn
	{
		get { return GetLeftStickAxis(true) != Vector2.zero; }
	}

	/// <summary>
	/// The left stick; with deadZone, values inside the rest zone read as zero.
	/// </summary>
	public static Vector2 GetLeftStickAxis(bool deadZone)
	{
		if (!IsReading())
		{
			return Vector2.zero;
		}
		Vector2 axis = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
		if (deadZone && axis.magnitude < STICK_DEAD_ZONE)
		{
			return Vector2.zero;
		}
		return axis;
	}

	/// <summary>
	/// The key message of the info bar's back button, which the back key presses.
	/// </summary>
	public static UIButtonMessage GetInfoBarBackBtnKeyMsg()
	{
		return UIInfobar.SharedInstance.transform.FindChild("Right_Anchor_Battery/Button_Back").GetComponent<UIButtonMessage>();
	}

	private static bool IsReading()
	{
		if (BlockInput || Time.realtimeSinceStartup < s_BlockUntil)
		{
			return false;
		}
		return EnableTouchAndKey || (!Input.GetMouseButton(0) && Input.touchCount == 0);
	}
}
