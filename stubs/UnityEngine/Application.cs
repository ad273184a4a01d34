// Stand-in for UnityEngine.Application: scene loading through the host's scene table, data folders, platform and log callbacks.
using System;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// Application state. Scene loads are carried out at the end of the frame by EngineRuntime, which asks the host's
	/// SceneLoader for the scene. Data folders are under the working directory.
	/// </summary>
	public static partial class Application
	{
		/// <summary>A console message handed to log callbacks.</summary>
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		private static LogCallback s_LegacyCallback;

		/// <summary>Raised for every Debug message.</summary>
		public static event LogCallback logMessageReceived;

		/// <summary>Old single log callback (Unity 4): replaces the previous one.</summary>
		public static void RegisterLogCallback(LogCallback handler)
		{
			s_LegacyCallback = handler;
		}

		internal static void RaiseLog(string condition, string stackTrace, LogType type)
		{
			if (logMessageReceived != null)
			{
				logMessageReceived(condition, stackTrace, type);
			}
			if (s_LegacyCallback != null)
			{
				s_LegacyCallback(condition, stackTrace, type);
			}
		}

		/// <summary>Loads the named scene at the end of this frame, destroying the current scene's objects.</summary>
		public static void LoadLevel(string name)
		{
			EngineRuntime.RequestScene(name, false, null);
		}

		/// <summary>Adds the named scene's objects at the end of this frame, keeping the current ones.</summary>
		public static void LoadLevelAdditive(string name)
		{
			EngineRuntime.RequestScene(name, true, null);
		}

		public static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			EngineRuntime.RequestScene(name, false, op);
			return op;
		}

		public static AsyncOperation LoadLevelAdditiveAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			EngineRuntime.RequestScene(name, true, op);
			return op;
		}

		public static string loadedLevelName
		{
			get { return EngineRuntime.LoadedLevelName; }
		}

		public static bool isLoadingLevel
		{
			get { return EngineRuntime.IsLoadingLevel; }
		}

		/// <summary>Folder "PersistentData" under the working directory (created on first use).</summary>
		public static string persistentDataPath
		{
			get { return Folder("PersistentData"); }
		}

		/// <summary>Folder "TemporaryCache" under the working directory (created on first use).</summary>
		public static string temporaryCachePath
		{
			get { return Folder("TemporaryCache"); }
		}

		/// <summary>The folder the stand-in's assemblies run from.</summary>
		public static string dataPath
		{
			get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); }
		}

		/// <summary>Folder "StreamingAssets" beside the assemblies.</summary>
		public static string streamingAssetsPath
		{
			get { return Path.Combine(dataPath, "StreamingAssets"); }
		}

		private static string Folder(string name)
		{
			string path = Path.Combine(Directory.GetCurrentDirectory(), name);
			Directory.CreateDirectory(path);
			return path;
		}

		public static bool isEditor
		{
			get { return false; }
		}

		public static bool isPlaying
		{
			get { return true; }
		}

		/// <summary>True: the device the player stands in for is an Android phone.</summary>
		public static bool isMobilePlatform
		{
			get { return true; }
		}

		/// <summary>
		/// Android, the device the player stands in for (the Java bridge, ANDROID_ID, Google Play billing); its back key is
		/// KeyCode.Escape, as in Unity.
		/// </summary>
		public static RuntimePlatform platform
		{
			get { return RuntimePlatform.Android; }
		}

		public static int targetFrameRate { get; set; } = -1;

		public static bool runInBackground { get; set; }

		/// <summary>Asks the host to stop.</summary>
		public static void Quit()
		{
			EngineRuntime.QuitRequested = true;
		}

		internal static void ResetState()
		{
			logMessageReceived = null;
			s_LegacyCallback = null;
			targetFrameRate = -1;
			runInBackground = false;
		}
	}
}
