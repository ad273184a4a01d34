// Stand-in for the SmartBeat crash reporter's native SDK binding: keeps and logs what the game hands it, reports nothing anywhere.
using System;
using System.Collections.Generic;

namespace SmartBeat
{
	/// <summary>
	/// The crash reporter as the game drives it: its settings, breadcrumbs and extra data are kept
	/// here and written to standard output.
	/// </summary>
	public static class SmartBeat
	{
		/// <summary>The key given to init.</summary>
		public static string AppKey { get; private set; }

		/// <summary>Whether reporting is on (init, enable, disable).</summary>
		public static bool IsEnabled { get; private set; }

		/// <summary>Whether the log is captured with reports (enableLog).</summary>
		public static bool IsLogEnabled { get; private set; }

		/// <summary>The tag of the reporter's own debug log (enableDebugLog).</summary>
		public static string DebugLogTag { get; private set; }

		/// <summary>The tag the engine's log is redirected under (enableLogRedirect).</summary>
		public static string LogRedirectTag { get; private set; }

		/// <summary>The last pause state handed to onPause.</summary>
		public static bool IsPaused { get; private set; }

		/// <summary>Breadcrumbs in the order they were left.</summary>
		public static readonly List<string> Breadcrumbs = new List<string>();

		/// <summary>Extra data by key; a later value replaces the earlier one.</summary>
		public static readonly Dictionary<string, string> ExtraData = new Dictionary<string, string>();

		public static void init(string appKey, bool enabled)
		{
			AppKey = appKey;
			IsEnabled = enabled;
			Log("init enabled=" + enabled);
		}

		public static void enable()
		{
			IsEnabled = true;
			Log("enable");
		}

		public static void disable()
		{
			IsEnabled = false;
			Log("disable");
		}

		public static void enableLog()
		{
			IsLogEnabled = true;
			Log("enableLog");
		}

		public static void enableDebugLog(string tag)
		{
			DebugLogTag = tag;
			Log("enableDebugLog " + tag);
		}

		public static void enableLogRedirect(string tag)
		{
			LogRedirectTag = tag;
			Log("enableLogRedirect " + tag);
		}

		public static void onPause(bool pause)
		{
			IsPaused = pause;
			Log("onPause " + pause);
		}

		public static void leaveBreadcrumb(string text)
		{
			Breadcrumbs.Add(text);
			Log("breadcrumb " + text);
		}

		public static void addExtraData(string key, string value)
		{
			ExtraData[key] = value;
			Log("extraData " + key + "=" + value);
		}

		private static void Log(string text)
		{
			// One line each: a breadcrumb's line breaks are shown as \n.
			Console.WriteLine("[SmartBeat] " + text.Replace("\n", "\\n"));
		}
	}
}
