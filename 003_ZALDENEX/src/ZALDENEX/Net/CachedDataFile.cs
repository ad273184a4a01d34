using System;
using ElbeRix.Unity.Net;

using UFile = ZALDENEX.IO.File;

namespace ZALDENEX.Net
{
	/// <summary>
	/// CDNから取得してそのままローカルに保存するデータファイル. Load downloads the file from URL
	/// and keeps it at CachePath until ClearLocalCache.
	/// </summary>
	public abstract class CachedDataFile
	{
		/// <summary>
		/// 保存先.
		/// </summary>
		protected abstract string CachePath { get; }

		/// <summary>
		/// 取得元.
		/// </summary>
		protected abstract string URL { get; }

		/// <summary>
		/// ローカルキャッシュがあるか.
		/// </summary>
		public bool IsExistCache()
		{
			return UFile.Exists(CachePath);
		}

		/// <summary>
		/// ローカルキャッシュを削除する.
		/// </summary>
		public void ClearLocalCache()
		{
			if (UFile.Exists(CachePath))
			{
				UFile.Delete(CachePath);
			}
		}

		/// <summary>
		/// Downloads the file into the cache; didEnd (may be null) is called when it has ended,
		/// with or without error.
		/// </summary>
		public void Load(Action didEnd = null)
		{
			MCNetManager.SharedInstance.StartConnectGet(GetType().Name, MCDownloadDataType.Data.GetNetPriority(), URL, MCDownloadDataType.Data.ToString(), (MCNetConnection con) =>
			{
				if (con.IsError)
				{
					UnityEngine.Debug.LogError("[" + GetType().Name + "] download error : " + URL);
				}
				else
				{
					UFile.WriteAllBytes(CachePath, con.ResponseData);
				}
				if (didEnd != null)
				{
					didEnd();
				}
			});
		}
	}
}
