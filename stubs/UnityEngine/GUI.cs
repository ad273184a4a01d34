// Stand-in for UnityEngine.GUI (immediate-mode GUI): buttons answer the player's click or a press by label; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Immediate-mode GUI. OnGUI runs once a frame. A button returns true in the frame in which the player's click
	/// (mouse button 0 released, see Input) falls inside it, or in which the host pressed its label
	/// (EngineRuntime.PressButton); the first button that takes the click uses it up.
	/// GUI coordinates are pixels from the top left (y down): a click at screen point (x, y) (y up) is at (x, Screen.height - y).
	/// Rects are relative to the current GUILayout area / scroll view.
	/// </summary>
	public static partial class GUI
	{
		/// <summary>A clip/offset group: the screen rect it clips to and where its (0, 0) is on screen (GUI coordinates).</summary>
		internal struct Group
		{
			public Rect Clip;
			public Vector2 Origin;
		}

		internal static readonly List<Group> s_Groups = new List<Group>();
		internal static string s_PendingLabel;
		private static bool s_ClickUsed;

		public static bool enabled { get; set; } = true;

		public static Color color { get; set; } = Color.white;

		public static int depth { get; set; }

		/// <summary>A button at <paramref name="position"/> in the current group; true when clicked or pressed by label this frame.</summary>
		public static bool Button(Rect position, string text)
		{
			return Hit(position, text);
		}

		internal static Group Current
		{
			get { return s_Groups[s_Groups.Count - 1]; }
		}

		/// <summary>Whether a control at <paramref name="position"/> (relative to the current group) with this label is activated now.</summary>
		internal static bool Hit(Rect position, string label)
		{
			if (!enabled)
			{
				return false;
			}
			if (s_PendingLabel != null && s_PendingLabel == label)
			{
				s_PendingLabel = null;
				return true;
			}
			if (s_ClickUsed || !Input.GetMouseButtonUp(0))
			{
				return false;
			}
			Vector3 mouse = Input.mousePosition;
			Vector2 point = new Vector2(mouse.x, Screen.height - mouse.y);
			Group g = Current;
			Rect onScreen = new Rect(position.x + g.Origin.x, position.y + g.Origin.y, position.width, position.height);
			if (onScreen.Contains(point) && g.Clip.Contains(point))
			{
				s_ClickUsed = true;
				return true;
			}
			return false;
		}

		/// <summary>Opens a group whose (0, 0) is at <paramref name="offset"/> in the current group and which clips to <paramref name="clip"/>.</summary>
		internal static void PushGroup(Rect clip, Vector2 offset)
		{
			Group parent = Current;
			Group g;
			Rect abs = new Rect(clip.x + parent.Origin.x, clip.y + parent.Origin.y, clip.width, clip.height);
			g.Clip = Rect.MinMaxRect(Mathf.Max(abs.xMin, parent.Clip.xMin), Mathf.Max(abs.yMin, parent.Clip.yMin),
				Mathf.Min(abs.xMax, parent.Clip.xMax), Mathf.Min(abs.yMax, parent.Clip.yMax));
			g.Origin = new Vector2(parent.Origin.x + offset.x, parent.Origin.y + offset.y);
			s_Groups.Add(g);
		}

		internal static void PopGroup()
		{
			if (s_Groups.Count > 1)
			{
				s_Groups.RemoveAt(s_Groups.Count - 1);
			}
		}

		internal static void BeginFrame()
		{
			s_ClickUsed = false;
		}

		/// <summary>Each script's OnGUI starts with the whole screen as its group and a fresh layout.</summary>
		internal static void BeginScript()
		{
			s_Groups.Clear();
			Group screen;
			screen.Clip = new Rect(0f, 0f, Screen.width, Screen.height);
			screen.Origin = Vector2.zero;
			s_Groups.Add(screen);
			GUILayout.BeginScript();
		}

		internal static void EndFrame()
		{
			s_PendingLabel = null;
		}

		internal static void ResetState()
		{
			s_Groups.Clear();
			s_PendingLabel = null;
			s_ClickUsed = false;
			enabled = true;
			color = Color.white;
			depth = 0;
		}
	}
}
