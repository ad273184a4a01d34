using System;
using UnityEngine;

namespace ElbeRix.Unity
{
	/// <summary>
	/// The device's folders and the clock, as the library and the game read them.
	/// </summary>
	public static class MCSystem
	{
		/// <summary>
		/// Start of Unix time.
		/// </summary>
		private static readonly DateTime UNIX_EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		/// <summary>
		/// The game's fixed time zone (Japan, UTC+9), in which dates of unspecified kind are read,
		/// as ZALDENEX.UnixTimeHelper.GetDateTimeJST writes them.
		/// </summary>
		private const double TIME_ZONE_SEC = 9 * 3600;

		/// <summary>
		/// Folder for data kept across runs (save data, slot 0).
		/// </summary>
		public static string PermanentDirectoryPath
		{
			get { return Application.persistentDataPath; }
		}

		/// <summary>
		/// Folder for downloaded data the device may clear.
		/// </summary>
		public static string CachesDirectoryPath
		{
			get { return Application.temporaryCachePath; }
		}

		/// <summary>
		/// URL of the files shipped with the application, for WWW.
		/// </summary>
		public static string StreamingAssetsURL
		{
			get { return "file://" + Application.streamingAssetsPath; }
		}

		/// <summary>
		/// Seconds since 1970-01-01 UTC now.
		/// </summary>
		public static ulong GetUnixTimeNow()
		{
			return GetUnixTimeFrom(DateTime.UtcNow);
		}

		/// <summary>
		/// Seconds since 1970-01-01 UTC at date: a UTC or local date by its kind, a date of
		/// unspecified kind as the game's Japan time.
		/// </summary>
		public static ulong GetUnixTimeFrom(DateTime date)
		{
			if (date.Kind == DateTimeKind.Local)
			{
				date = date.ToUniversalTime();
			}
			double sec = (date - UNIX_EPOCH).TotalSeconds;
			if (date.Kind == DateTimeKind.Unspecified)
			{
				sec -= TIME_ZONE_SEC;
			}
			return (ulong)sec;
		}
	}
}
