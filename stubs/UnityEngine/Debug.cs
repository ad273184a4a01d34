// Stand-in for UnityEngine.Debug: console messages written to standard output with their level.
using System;

namespace UnityEngine
{
	/// <summary>
	/// Writes each message as "[Log] text", "[Warning] text", "[Error] text" or "[Exception] text" to EngineRuntime.Output
	/// and hands it to Application's log callbacks.
	/// </summary>
	public static partial class Debug
	{
		public static bool isDebugBuild
		{
			get { return true; }
		}

		public static void Log(object message)
		{
			Write(LogType.Log, message);
		}

		public static void LogWarning(object message)
		{
			Write(LogType.Warning, message);
		}

		public static void LogError(object message)
		{
			Write(LogType.Error, message);
		}

		public static void LogException(Exception exception)
		{
			Emit(LogType.Exception, exception.GetType().Name + ": " + exception.Message, exception.StackTrace ?? "");
		}

		public static void LogException(Exception exception, Object context)
		{
			LogException(exception);
		}

		private static void Write(LogType type, object message)
		{
			Emit(type, message == null ? "Null" : message.ToString(), "");
		}

		private static void Emit(LogType type, string text, string stackTrace)
		{
			EngineRuntime.Output.WriteLine("[" + type + "] " + text);
			if (type == LogType.Exception && stackTrace.Length > 0)
			{
				EngineRuntime.Output.WriteLine(stackTrace);
			}
			Application.RaiseLog(text, stackTrace, type);
		}
	}
}
