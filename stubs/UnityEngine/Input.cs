// Stand-in for UnityEngine.Input: mouse, touches, keys and axes as the host feeds them; down/up hold for one frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Input state. The host feeds it between frames with the Feed* members; "down" and "up" edges last for the next frame
	/// and are cleared at its end, as in Unity. Mouse position is in screen pixels, origin at the bottom left (y up).
	/// </summary>
	public static partial class Input
	{
		private static readonly bool[] s_MouseHeld = new bool[3];
		private static readonly bool[] s_MouseDown = new bool[3];
		private static readonly bool[] s_MouseUp = new bool[3];
		private static readonly HashSet<KeyCode> s_KeysHeld = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();
		private static readonly HashSet<KeyCode> s_KeysUp = new HashSet<KeyCode>();
		private static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();
		private static readonly List<Touch> s_Touches = new List<Touch>();
		private static Vector3 s_MousePosition;

		public static Vector3 mousePosition
		{
			get { return s_MousePosition; }
		}

		public static bool GetMouseButton(int button)
		{
			return s_MouseHeld[button];
		}

		public static bool GetMouseButtonDown(int button)
		{
			return s_MouseDown[button];
		}

		public static bool GetMouseButtonUp(int button)
		{
			return s_MouseUp[button];
		}

		public static bool anyKey
		{
			get { return s_KeysHeld.Count > 0 || Array.IndexOf(s_MouseHeld, true) >= 0; }
		}

		public static bool anyKeyDown
		{
			get { return s_KeysDown.Count > 0 || Array.IndexOf(s_MouseDown, true) >= 0; }
		}

		public static bool GetKey(KeyCode key)
		{
			return s_KeysHeld.Contains(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return s_KeysDown.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return s_KeysUp.Contains(key);
		}

		/// <summary>A key by its Unity name ("escape", "space", "a" ...).</summary>
		public static bool GetKey(string name)
		{
			return GetKey(KeyFromName(name));
		}

		public static bool GetKeyDown(string name)
		{
			return GetKeyDown(KeyFromName(name));
		}

		public static bool GetKeyUp(string name)
		{
			return GetKeyUp(KeyFromName(name));
		}

		/// <summary>Buttons are keys by name here ("Fire1" has no binding and reads false).</summary>
		public static bool GetButtonDown(string buttonName)
		{
			KeyCode k;
			return TryKeyFromName(buttonName, out k) && s_KeysDown.Contains(k);
		}

		public static float GetAxis(string axisName)
		{
			float v;
			return s_Axes.TryGetValue(axisName, out v) ? v : 0f;
		}

		public static float GetAxisRaw(string axisName)
		{
			return GetAxis(axisName);
		}

		public static int touchCount
		{
			get { return s_Touches.Count; }
		}

		public static Touch[] touches
		{
			get { return s_Touches.ToArray(); }
		}

		public static Touch GetTouch(int index)
		{
			return s_Touches[index];
		}

		public static bool multiTouchEnabled { get; set; } = true;

		// ---- fed by the host ----

		/// <summary>Moves the mouse to a screen point (pixels, y up).</summary>
		public static void FeedMousePosition(float x, float y)
		{
			s_MousePosition = new Vector3(x, y, 0f);
		}

		/// <summary>Presses (true) or releases (false) a mouse button; the edge shows in the next frame.</summary>
		public static void FeedMouseButton(int button, bool pressed)
		{
			if (pressed && !s_MouseHeld[button])
			{
				s_MouseDown[button] = true;
			}
			if (!pressed && s_MouseHeld[button])
			{
				s_MouseUp[button] = true;
			}
			s_MouseHeld[button] = pressed;
		}

		/// <summary>Presses (true) or releases (false) a key; the edge shows in the next frame.</summary>
		public static void FeedKey(KeyCode key, bool pressed)
		{
			if (pressed && s_KeysHeld.Add(key))
			{
				s_KeysDown.Add(key);
			}
			if (!pressed && s_KeysHeld.Remove(key))
			{
				s_KeysUp.Add(key);
			}
		}

		public static void FeedAxis(string axisName, float value)
		{
			s_Axes[axisName] = value;
		}

		/// <summary>Sets the touches of the next frame (ended/cancelled ones drop out after it).</summary>
		public static void FeedTouches(params Touch[] touches)
		{
			s_Touches.Clear();
			s_Touches.AddRange(touches);
		}

		/// <summary>Parses a key name: a KeyCode name ("Escape", "A", "Alpha1") or Unity's key names ("escape", "a", "1", "space").</summary>
		public static KeyCode KeyFromName(string name)
		{
			KeyCode k;
			if (!TryKeyFromName(name, out k))
			{
				throw new ArgumentException("Input Key named: " + name + " is unknown");
			}
			return k;
		}

		private static bool TryKeyFromName(string name, out KeyCode key)
		{
			if (name.Length == 1 && char.IsDigit(name[0]))
			{
				name = "Alpha" + name;
			}
			name = name.Replace(" ", "");
			return Enum.TryParse(name, true, out key) && Enum.IsDefined(typeof(KeyCode), key);
		}

		internal static void EndFrame()
		{
			Array.Clear(s_MouseDown, 0, 3);
			Array.Clear(s_MouseUp, 0, 3);
			s_KeysDown.Clear();
			s_KeysUp.Clear();
			s_Touches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < s_Touches.Count; i++)
			{
				Touch t = s_Touches[i];
				if (t.phase == TouchPhase.Began || t.phase == TouchPhase.Moved)
				{
					t.phase = TouchPhase.Stationary;
					t.deltaPosition = Vector2.zero;
					s_Touches[i] = t;
				}
			}
		}

		internal static void ResetState()
		{
			Array.Clear(s_MouseHeld, 0, 3);
			Array.Clear(s_MouseDown, 0, 3);
			Array.Clear(s_MouseUp, 0, 3);
			s_KeysHeld.Clear();
			s_KeysDown.Clear();
			s_KeysUp.Clear();
			s_Axes.Clear();
			s_Touches.Clear();
			s_MousePosition = Vector3.zero;
			multiTouchEnabled = true;
		}
	}
}
