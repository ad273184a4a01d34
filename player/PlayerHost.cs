// The host's part: starts a scene from the table, runs frames and carries out the typed commands (used by Program and the tests).
using System;
using System.Globalization;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// Drives the engine stand-in. Commands (one a line): frames N | click X Y | touch X Y | button LABEL | press PATH | key NAME |
	/// send PATH METHOD [VALUE] | quit. Screen points are pixels from the bottom left (y up), as Input.mousePosition;
	/// GUI rects are from the top left (y down), so GUI point (x, y) is clicked with "click x (Screen.height - y)".
	/// </summary>
	public static class PlayerHost
	{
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
					case "touch":
						Tap(rest);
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
					default:
						EngineRuntime.Output.WriteLine("unknown command: " + verb + " (frames N | click X Y | touch X Y | button LABEL | press PATH | key NAME | send PATH METHOD [VALUE] | quit)");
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

		/// <summary>
		/// A finger's tap at a screen point, as a phone reports it: the touch begins (with mouse button 0 it stands for) in
		/// one frame and ends (button released) in the next.
		/// </summary>
		private static void Tap(string args)
		{
			string[] xy = args.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			if (xy.Length != 2)
			{
				throw new FormatException("usage: touch X Y");
			}
			Vector2 point = new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
			Input.FeedMousePosition(point.x, point.y);
			Input.FeedTouches(new Touch { fingerId = 0, position = point, phase = TouchPhase.Began, tapCount = 1 });
			Input.FeedMouseButton(0, true);
			EngineRuntime.RunFrame();
			Input.FeedTouches(new Touch { fingerId = 0, position = point, phase = TouchPhase.Ended, tapCount = 1 });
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
	}
}
