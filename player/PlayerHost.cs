// The host's part: starts a scene from the table, runs frames and carries out the typed commands (used by Program and the tests).
using System;
using System.Globalization;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// Drives the engine stand-in. Commands (one a line): frames N | click X Y | swipe X1 Y1 X2 Y2 | swipe PATH DX DY | button LABEL | press PATH |
	/// key NAME | send PATH METHOD [VALUE] | children [PATH] | show PATH | quit. children and show only print (no frame runs).
	/// Screen points are pixels from the bottom left (y up), as Input.mousePosition;
	/// GUI rects are from the top left (y down), so GUI point (x, y) is clicked with "click x (Screen.height - y)".
	/// </summary>
	public static class PlayerHost
	{
		/// <summary>Frames a swipe takes to move from its first point to its second.</summary>
		private const int SWIPE_STEPS = 10;

		/// <summary>Screen pixels within which a finger lifting on an object still clicks it (NGUI's touch click threshold).</summary>
		private const float CLICK_DISTANCE = 40f;

		private static bool s_Installed;

		/// <summary>Hooks the scene table into the engine and prints scene changes (once).</summary>
		public static void Install()
		{
			EngineRuntime.SceneLoader = SceneTable.Find;
			if (!s_Installed)
			{
				s_Installed = true;
				EngineRuntime.SceneLoaded += (name, additive) => EngineRuntime.Output.WriteLine("[Scene] " + name + (additive ? " (additive)" : ""));
			}
		}

		/// <summary>Resets the engine, loads <paramref name="scene"/> and runs its first frame; false when the table has no such scene.</summary>
		public static bool Start(string scene)
		{
			EngineRuntime.Reset();
			Install();
			if (!EngineRuntime.LoadScene(scene))
			{
				return false;
			}
			EngineRuntime.RunFrame();
			return true;
		}

		/// <summary>Carries out one command line; false when the player should stop.</summary>
		public static bool Execute(string line)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
			{
				return true;
			}
			string[] parts = line.Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
			string verb = parts[0];
			string rest = parts.Length > 1 ? parts[1].Trim() : "";
			try
			{
				switch (verb)
				{
					case "quit":
						return false;
					case "frames":
						EngineRuntime.RunFrames(int.Parse(rest, CultureInfo.InvariantCulture));
						break;
					case "click":
						Click(rest);
						break;
					case "button":
						EngineRuntime.PressButton(rest);
						EngineRuntime.RunFrame();
						break;
					case "press":
						if (!EngineRuntime.Press(rest))
						{
							EngineRuntime.Output.WriteLine("press: nothing to press at " + rest);
						}
						EngineRuntime.RunFrame();
						break;
					case "key":
						KeyCode key = Input.KeyFromName(rest);
						Input.FeedKey(key, true);
						EngineRuntime.RunFrame();
						Input.FeedKey(key, false);
						break;
					case "send":
						Send(rest);
						break;
					case "swipe":
						Swipe(rest);
						break;
					case "children":
						Children(rest);
						break;
					case "show":
						Show(rest);
						break;
					default:
						EngineRuntime.Output.WriteLine("unknown command: " + verb + " (frames N | click X Y | swipe X1 Y1 X2 Y2 | swipe PATH DX DY | button LABEL | press PATH | key NAME | send PATH METHOD [VALUE] | children [PATH] | show PATH | quit)");
						break;
				}
			}
			catch (FormatException e)
			{
				EngineRuntime.Output.WriteLine(verb + ": " + e.Message);
			}
			catch (ArgumentException e)
			{
				EngineRuntime.Output.WriteLine(verb + ": " + e.Message);
			}
			return !EngineRuntime.QuitRequested;
		}

		/// <summary>A left click (press and release) at a screen point, seen by the next frame.</summary>
		private static void Click(string args)
		{
			string[] xy = args.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (xy.Length != 2)
			{
				throw new FormatException("usage: click X Y");
			}
			Input.FeedMousePosition(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
			Input.FeedMouseButton(0, true);
			Input.FeedMouseButton(0, false);
			EngineRuntime.RunFrame();
		}

		/// <summary>SendMessage to the object at a path, with an optional string value, as another script would; then one frame.</summary>
		private static void Send(string args)
		{
			string[] p = args.Split((char[])null, 3, StringSplitOptions.RemoveEmptyEntries);
			if (p.Length < 2)
			{
				throw new FormatException("usage: send PATH METHOD [VALUE]");
			}
			GameObject target = GameObject.Find(p[0]);
			if (target == null)
			{
				EngineRuntime.Output.WriteLine("send: no active object at " + p[0]);
				return;
			}
			target.SendMessage(p[1], p.Length > 2 ? p[2] : null);
			EngineRuntime.RunFrame();
		}

		/// <summary>
		/// One finger dragged from the first screen point to the second (swipe X1 Y1 X2 Y2), or held on the NGUI object at
		/// PATH from its screen point while it moves by (DX, DY) (swipe PATH DX DY: the object gets the touch's press, drags and
		/// release, a click only when the finger moved less than CLICK_DISTANCE): it touches down for a frame, moves there in
		/// SWIPE_STEPS frames and lifts for a frame.
		/// </summary>
		private static void Swipe(string args)
		{
			string[] p = args.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			float x1;
			if (p.Length == 4 && float.TryParse(p[0], NumberStyles.Float, CultureInfo.InvariantCulture, out x1))
			{
				Drag(null, new Vector2(x1, Number(p[1])), new Vector2(Number(p[2]), Number(p[3])));
				return;
			}
			if (p.Length < 3)
			{
				throw new FormatException("usage: swipe X1 Y1 X2 Y2 | swipe PATH DX DY");
			}
			string path = string.Join(" ", p, 0, p.Length - 2);
			Vector2 by = new Vector2(Number(p[p.Length - 2]), Number(p[p.Length - 1]));
			GameObject go = UICamera.Touchable(path);
			if (go == null)
			{
				EngineRuntime.Output.WriteLine("swipe: nothing to touch at " + path);
				return;
			}
			Vector2 from = UICamera.ScreenPoint(go);
			Drag(go, from, from + by);
		}

		private static float Number(string text)
		{
			return float.Parse(text, CultureInfo.InvariantCulture);
		}

		/// <summary>The finger's way from one screen point to another, held on go (null: on no object).</summary>
		private static void Drag(GameObject go, Vector2 from, Vector2 to)
		{
			Vector2 last = from;
			if (go != null)
			{
				UICamera.TouchDown(go);
			}
			FeedTouch(TouchPhase.Began, from, Vector2.zero);
			for (int i = 1; i <= SWIPE_STEPS; i++)
			{
				Vector2 at = Vector2.Lerp(from, to, (float)i / SWIPE_STEPS);
				if (go != null)
				{
					UICamera.TouchDrag(go, at - last);
				}
				FeedTouch(TouchPhase.Moved, at, at - last);
				last = at;
			}
			if (go != null)
			{
				UICamera.TouchUp(go, (to - from).magnitude < CLICK_DISTANCE);
			}
			FeedTouch(TouchPhase.Ended, to, Vector2.zero);
		}

		/// <summary>Feeds finger 0 in the given phase for one frame and runs it.</summary>
		private static void FeedTouch(TouchPhase phase, Vector2 position, Vector2 delta)
		{
			Touch touch = new Touch();
			touch.fingerId = 0;
			touch.position = position;
			touch.deltaPosition = delta;
			touch.deltaTime = Time.deltaTime;
			touch.tapCount = 1;
			touch.phase = phase;
			Input.FeedTouches(touch);
			EngineRuntime.RunFrame();
		}

		/// <summary>Prints the names of the active children of the object at a path (no path: the scene's active root objects), one a line.</summary>
		private static void Children(string path)
		{
			if (path.Length == 0)
			{
				foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
				{
					if (t.parent == null)
					{
						EngineRuntime.Output.WriteLine(t.name);
					}
				}
				return;
			}
			GameObject go = GameObject.Find(path);
			if (go == null)
			{
				EngineRuntime.Output.WriteLine("children: no active object at " + path);
				return;
			}
			for (int i = 0; i < go.transform.childCount; i++)
			{
				GameObject child = go.transform.GetChild(i).gameObject;
				if (child.activeSelf)
				{
					EngineRuntime.Output.WriteLine(child.name);
				}
			}
		}

		/// <summary>
		/// Prints what an object shows: its position and rotation, the clip its Animation plays (with its time) and its
		/// material's main texture offset and scale.
		/// </summary>
		private static void Show(string path)
		{
			GameObject go = GameObject.Find(path);
			if (go == null)
			{
				EngineRuntime.Output.WriteLine("show: no active object at " + path);
				return;
			}
			EngineRuntime.Output.WriteLine(go.name + ": position " + Format(go.transform.position) + " rotation " + Format(go.transform.eulerAngles));
			UILabel label = go.GetComponent<UILabel>();
			if (label != null)
			{
				EngineRuntime.Output.WriteLine("  text: " + label.text);
			}
			Animation animation = go.GetComponent<Animation>();
			if (animation != null)
			{
				string playing = "none";
				foreach (AnimationState state in animation)
				{
					if (state.enabled)
					{
						playing = state.name + " (time " + state.time.ToString("0.00", CultureInfo.InvariantCulture) + ")";
					}
				}
				EngineRuntime.Output.WriteLine("  playing: " + playing);
			}
			Renderer renderer = go.GetComponent<Renderer>();
			if (renderer != null && renderer.sharedMaterial != null)
			{
				Material material = renderer.sharedMaterial;
				EngineRuntime.Output.WriteLine("  material _MainTex: offset " + Format(material.GetTextureOffset("_MainTex")) +
					" scale " + Format(material.GetTextureScale("_MainTex")));
			}
		}

		private static string Format(Vector3 v)
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00})", v.x, v.y, v.z);
		}

		private static string Format(Vector2 v)
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00})", v.x, v.y);
		}
	}
}
