using System;

namespace ZALDENEX.Net
{
	/// <summary>
	/// 起動時にダウンロードするデータ (the master tables and each asset pack storage), in the
	/// order BootLoad drives them: the version list, the count of files to fetch, then the fetch.
	/// </summary>
	public interface IDownloadingAssets
	{
		/// <summary>
		/// Gets the list of files of the current version; didEnd receives true on error.
		/// </summary>
		void DownloadVersionList(PackDataVersionListDB versionDB, Action<bool> didEnd);

		/// <summary>
		/// Adds the number of files still to download to the progress.
		/// </summary>
		void CheckDownloadingNum(DownloadingProgessData progressData);

		/// <summary>
		/// Downloads what is missing; didEnd receives true on error.
		/// </summary>
		void BootLoad(DownloadingProgessData progressData, Action<bool> didEnd);
	}
}
