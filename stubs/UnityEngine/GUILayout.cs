// Stand-in for UnityEngine.GUILayout: areas, scroll views and buttons laid out top to bottom.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Automatic layout: controls stack top to bottom in the current area or scroll view, each as wide as the area unless
	/// Width says otherwise, buttons 20 pixels high (Height overrides) with 4 pixels between controls. A button is pressed by a
	/// click inside its laid-out rect or by its label (see GUI).
	/// </summary>
	public static partial class GUILayout
	{
		/// <summary>Where the next control goes in the current layout group, and the group's width.</summary>
		private struct Cursor
		{
			public float X;
			public float Y;
			public float Width;
			public float Height;
		}

		private const float ButtonHeight = 20f;
		private const float Spacing = 4f;
		private static readonly List<Cursor> s_Cursors = new List<Cursor>();

		public static GUILayoutOption Width(float width)
		{
			return new GUILayoutOption(true, width);
		}

		public static GUILayoutOption Height(float height)
		{
			return new GUILayoutOption(false, height);
		}

		/// <summary>Starts an area at <paramref name="screenRect"/>; GUI and GUILayout controls inside are relative to it.</summary>
		public static void BeginArea(Rect screenRect)
		{
			GUI.PushGroup(screenRect, screenRect.position);
			Push(screenRect.width, screenRect.height);
		}

		public static void EndArea()
		{
			Pop();
			GUI.PopGroup();
		}

		/// <summary>Starts a scroll view at the next layout place; its content is shifted by <paramref name="scrollPosition"/>, which comes back unchanged (nobody drags here).</summary>
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options)
		{
			Rect view = Next(options, Top.Height - Top.Y);
			GUI.PushGroup(view, new Vector2(view.x - scrollPosition.x, view.y - scrollPosition.y));
			Push(view.width, float.MaxValue);
			return scrollPosition;
		}

		public static void EndScrollView()
		{
			Pop();
			GUI.PopGroup();
		}

		/// <summary>A button laid out at the next place; true when clicked or pressed by label this frame.</summary>
		public static bool Button(string text, params GUILayoutOption[] options)
		{
			return GUI.Hit(Next(options, ButtonHeight), text);
		}

		private static Cursor Top
		{
			get { return s_Cursors[s_Cursors.Count - 1]; }
		}

		/// <summary>Takes the next rect of the current layout group and moves the cursor below it.</summary>
		private static Rect Next(GUILayoutOption[] options, float defaultHeight)
		{
			Cursor c = Top;
			float w = GUILayoutOption.Find(options, true, c.Width);
			float h = GUILayoutOption.Find(options, false, defaultHeight);
			Rect r = new Rect(c.X, c.Y, w, h);
			c.Y += h + Spacing;
			s_Cursors[s_Cursors.Count - 1] = c;
			return r;
		}

		private static void Push(float width, float height)
		{
			Cursor c;
			c.X = 0f;
			c.Y = 0f;
			c.Width = width;
			c.Height = height;
			s_Cursors.Add(c);
		}

		private static void Pop()
		{
			if (s_Cursors.Count > 1)
			{
				s_Cursors.RemoveAt(s_Cursors.Count - 1);
			}
		}

		internal static void BeginScript()
		{
			s_Cursors.Clear();
			Push(Screen.width, Screen.height);
		}
	}
}
