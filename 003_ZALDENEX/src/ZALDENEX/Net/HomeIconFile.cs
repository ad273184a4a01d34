/*
 * Gives CachedDataFile the local path and download URL of the home event icon file, so its Load,
 * IsExistCache and ClearLocalCache act on that file.
 */
namespace ZALDENEX.Net
{
	/// <summary>
	/// ホームのイベントアイコンファイル: {event files}/{language}/homeicon.dat, kept beside the
	/// event packs.
	/// </summary>
	public class HomeIconFile : CachedDataFile
	{
		// ファイル名
		private static readonly string FILENAME = "homeicon.dat";

		protected override string CachePath
		{
			get { return ClientDefine.EventDirectoryPath + "/" + FILENAME; }
		}

		protected override string URL
		{
			get
			{
				VersionManager versionManager = ZALDENEXApp.SharedInstance.VersionManager;
				// The base URL goes through AddLocalize before FILENAME is appended, so the
				// localized part comes before the file name.
				return versionManager.AddLocalize(versionManager.GetAccessURLBase(VersionType.eventdata, FileType.file)) + FILENAME;
			}
		}
	}
}
