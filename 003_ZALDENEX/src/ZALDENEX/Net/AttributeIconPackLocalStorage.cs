/*
 * Keeps the attribute icon packs on local storage in step with the server. CheckVersion drops the
 * cached version list when the version manager reports an update. DownloadVersionList then loads
 * the list from the cache, or fetches it and caches it. CheckDownloadingNum compares the list with
 * the local info database and deletes stale packs, and BootLoad downloads the missing packs one at
 * a time in a coroutine. These steps share the list and the database as instance state, so they
 * must run in that order, and each completion callback receives true on failure and false on
 * success.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using ElbeRix;
using ElbeRix.Unity.Net;
using ZALDENEX.Net;
using System.Linq;

namespace ZALDENEX.Net
{
    //--------------------------
    //----  属性アイコンパック  ----
    //--------------------------
	public class AttributeIconPackLocalStorage : IDownloadingAssets
	{
		/// <summary>
		/// Tag set on every request this class starts, so Dispose and the error paths can stop all
		/// of them together.
		/// </summary>
		private static readonly string NET_TAG = "AttributeIconPack";
		private static readonly VersionType VERTION_TYPE = VersionType.abundle_attributeicon;
		private static readonly FileType FILE_TYPE       = FileType.asset;

		/// <summary>
		/// The server's list of pack IDs and versions. It stays null until DownloadVersionList
		/// succeeds, and both CheckDownloadingNum and the download coroutine read it.
		/// </summary>
		private AttributeIconPackInfoList m_infoList;

		/// <summary>
		/// In-memory copy of the info file under LocalPathOfInfo, recording which packs are on disk
		/// and at which version; EndProc saves it and then empties it.
		/// </summary>
		private PackDataInfoDB<AttributeIconPackDataInfo> m_dataInfoDB = new PackDataInfoDB<AttributeIconPackDataInfo>( LocalPathOfInfo );
		/// <summary>
		/// Packs still to finish in the current BootLoad run; when this reaches zero the run ends
		/// with success.
		/// </summary>
		private int                                 m_downloadCount;
		/// <summary>
		/// Callback of the running BootLoad; EndProc sets it to null after reporting, and that also
		/// stops the download loop.
		/// </summary>
		private Action<bool>                        m_didEnd;

		//--- Constructor
		public AttributeIconPackLocalStorage()
		{
		}

		//---------------
		//----  取得くん  ----
		//---------------
		public bool IsNeedDownload
		{
			get;
			private set;
		}
		public static string LocalPathOfInfo
		{
			get { return ClientDefine.AttributeIconDirectoryPath; }
		}
		public static string LocalPathOfAttributeIcon
		{
			// Icons live in a sibling directory named after the info directory plus "_1", so
			// "icons" becomes "icons_1".
			get { return ClientDefine.AttributeIconDirectoryPath + "_1"; }
		}

		//-------------
		//----  終了くん  ----
		//-------------
		public static void Dispose()
		{
			MCNetManager.StopForTag(NET_TAG);
		}

		/// <summary>
		/// Deletes both directories with their contents, so after the next check every listed pack
		/// counts as missing.
		/// </summary>
		public static void Clear()
		{
			if (IO.Directory.Exists(LocalPathOfAttributeIcon))
			{
				IO.Directory.Delete(LocalPathOfAttributeIcon, true, false);
			}
			if (IO.Directory.Exists(LocalPathOfInfo))
			{
				IO.Directory.Delete(LocalPathOfInfo, true, false);
			}
		}

		//---------------------------------
		//----  コンテンツバージョンチェック  ----
		//---------------------------------
		public void CheckVersion( PackDataVersionListDB versionDB )
		{
			// The directories are created first, so later writes have somewhere to go even when no
			// update is needed.
			CheckLocalDirectory();

			// The version list is cached under ToString(), which this class does not override, so
			// the key is the type's full name; removing that entry forces DownloadVersionList to
			// fetch a fresh list.
			if (!ZALDENEXApp.SharedInstance.VersionManager.IsVersionUp(VERTION_TYPE)) {
				return;
			}

			//-- バージョンアップ対象は一旦削除して、新しいのをダウンロードさせる
			versionDB.Remove( ToString() );
		}

		//------------
		//--- DL
		//------------

		public void DownloadVersionList(PackDataVersionListDB versionDB, Action<bool> didEnd)
		{
			m_dataInfoDB.Clear();

			if( versionDB.Exists( ToString()) )
			{
				m_infoList = new AttributeIconPackInfoList();
				m_infoList.LoadFrom( versionDB.Get( ToString()), false );
				didEnd(false);
			}
			else
			{
				// With no cached list, the list is fetched from BaseURL, parsed, and stored in
				// versionDB under the same key.
				MCNetManager.SharedInstance.StartConnectGet(
					NET_TAG, MCDownloadDataType.AttributeVersionList.GetNetPriority(), BaseURL + "0_v_v_0.dat", MCDownloadDataType.AttributeVersionList.ToString(),
					(MCNetConnection con) =>
					{
						if( con.IsError )
						{
							didEnd(true);
						}
						else
						{
							m_infoList = new AttributeIconPackInfoList();
							try
							{
								m_infoList.LoadFrom(con.WWW.bytes, true);

								//-- ダウンロードしてきたデータを保存
								versionDB.Add(ToString(), m_infoList.ToBinary());
							}
							catch (Exception ex)
							{
								// The type check is exact, so only a plain IOException sets the
								// storage error state, and it returns without calling didEnd; any
								// other exception, including IOException subclasses, reports
								// failure through didEnd.
								if (ex.GetType() == typeof(System.IO.IOException))
								{
									ZALDENEXApp.SharedInstance.SetError(ZALDENEXApp.ErrorStateType.LackOfLocalStorage);
									return;
								}
								else
								{
									didEnd(true);
									return;
								}
							}

							didEnd(false);
						}
					}
				);
			}
		}

		/// <summary>
		/// Adds to progressData the number of packs to download. A pack counts when the database
		/// has no entry for its ID, or when the entry's version differs; in that case the entry is
		/// removed and its files deleted first. Example: of three packs, one absent, one at version
		/// 2 locally against 3 listed, one matching, total is 2 and IsNeedDownload is true.
		/// </summary>
		public void CheckDownloadingNum( DownloadingProgessData progressData )
		{
			IsNeedDownload = false;
			m_dataInfoDB.ReadFrom();

			int total = 0;
			AttributeIconPackDataInfo localData;
			foreach (var info in m_infoList.Items) {
				localData = m_dataInfoDB.Get(info.ID);
				if( localData == null ) {
					total ++;
					continue;
				}

				if( info.Version != localData.Version ) {
					m_dataInfoDB.Remove(info.ID);
				}
				else {
					continue;
				}

				localData.DeletePackData(LocalPathOfInfo, LocalPathOfAttributeIcon);
				total ++;
			}

			progressData.AddNeedDownlaodNum( total );
			IsNeedDownload = total > 0;
		}

		/// <summary>
		/// Stores the callback and starts the coroutine; EndProc calls the callback once.
		/// </summary>
		public void BootLoad( DownloadingProgessData progressData, Action<bool> didEnd )
		{
			m_didEnd = didEnd;

			//--- Loading開始
			MCCoroutineObject.ExecCoroutine( DownloadPackData(progressData) );
		}

		//-------------------
		//----  プロパティ  ----
		//-------------------
		private string BaseURL
		{
			get { return ZALDENEXApp.SharedInstance.VersionManager.GetAccessURL(VERTION_TYPE, FILE_TYPE); }
		}

		//------------
		//--  保存  ---
		//------------
		private static void CheckLocalDirectory()
		{
			if (!ZALDENEX.IO.Directory.Exists(LocalPathOfInfo))
			{
				IO.Directory.CreateDirectory(LocalPathOfInfo);
			}

			if (!ZALDENEX.IO.Directory.Exists(LocalPathOfAttributeIcon))
			{
				IO.Directory.CreateDirectory(LocalPathOfAttributeIcon);
			}
		}

		//------------------
		//--- データダウンロード
		//------------------
		private IEnumerator DownloadPackData( DownloadingProgessData progressData )
		{
			// Only packs with no entry are selected, and CheckDownloadingNum has already removed
			// outdated entries, so this matches the count it reported.
			m_downloadCount = 0;

			var downloadTargetData = new List<AttributeIconPackInfo>(m_infoList.Items.Count);
			foreach( var info in m_infoList.Items )
			{
				if( m_dataInfoDB.Get(info.ID) != null ){
					continue;
				}
				m_downloadCount ++;

				downloadTargetData.Add(info);
			}

			if( m_downloadCount <= 0)
			{
				EndProc(true);
				yield break;
			}

			bool isDownloadError = false;
			bool isDownloadEnd;
			foreach( var info in downloadTargetData )
			{
				// A null callback means EndProc already finished this run, so no further requests
				// start.
				if(m_didEnd == null) {
					break;
				}

				isDownloadEnd = false;
				// Packs are fetched strictly one after another: the request's callback sets
				// isDownloadEnd, and the loop yields frames until it does.
				DownloadPackData(info, BaseURL, (bool bError)=>{
					isDownloadEnd = true;

					if( bError )
					{
						isDownloadError = true;
					}
					else
					{
						progressData.AddDownloadEndNum(1);

						--m_downloadCount;
						if (m_downloadCount <= 0)
						{
							EndProc(true);
						}
					}	
				});

				while( !isDownloadEnd ) {
					yield return null;
				}

				// The first failed pack ends the run with failure; EndProc also stops any tagged
				// requests still running.
				if( isDownloadError )
				{
					Memory.GCCollect();
					EndProc(false);
					break;
				}

			}
		}

		/// <summary>
		/// Requests baseURL plus the ID plus ".dat". A network error stops every tagged request and
		/// reports failure. On success the bytes go to a new coroutine object that is kept alive
		/// until DidDownloadProc disposes it.
		/// </summary>
		private void DownloadPackData(AttributeIconPackInfo info, string baseURL, Action<bool> didEnd)
		{
			MCNetManager.SharedInstance.StartConnectGet(
				NET_TAG, MCDownloadDataType.AttributeVersionList.GetNetPriority(), 
				baseURL + info.ID.ToString() + ".dat",
				MCDownloadDataType.AttributeVersionList.ToString(),
				(MCNetConnection con) =>
				{
					if( con.IsError )
					{
						MCNetManager.StopForTag(NET_TAG);
						didEnd(true);
					}
					else
					{
						var co = MCCoroutineObject.Create();
						co.DestroyAutomatically = false;
						co.StartCoroutine( DidDownloadProc( co, con.WWW.bytes, didEnd ) );
					}
				}
			);
		}

		/// <summary>
		/// Parses the pack, writes its files into both directories and records it in the database.
		/// An exception sets the app error state: an exact IOException as lack of storage, anything
		/// else as a network error. On success the pack is released, one frame passes before memory
		/// is collected, and then didEnd(false) runs and the object is disposed.
		/// </summary>
		private System.Collections.IEnumerator DidDownloadProc( MCCoroutineObject co, byte[] data, Action<bool> didEnd )
		{
			var packData = new AttributeIconPackData();
			try {
				packData.LoadFrom(data);
				packData.WriteTo(LocalPathOfInfo, LocalPathOfAttributeIcon);

				m_dataInfoDB.Add(packData);
			}
			catch( System.Exception e  ) {
				ZALDENEXApp.ErrorStateType type;
				if( e.GetType() == typeof(System.IO.IOException))
				{
					type = ZALDENEXApp.ErrorStateType.LackOfLocalStorage;
				}
				else
				{
					type = ZALDENEXApp.ErrorStateType.NetworkError;
				}
				ZALDENEXApp.SharedInstance.SetError(type);
				yield break;
			}
			packData = null; //!< バッファを解放させる

			yield return null;

			Memory.GCCollect();

			didEnd(false);
			co.Dispose();
		}

		private void EndProc(bool bSuccess)
		{
			// Calls made after the run has already reported do nothing.
			if( m_didEnd == null) {
				return;
			}

			//--- 失敗したら、ダウンロードを止める
			if( !bSuccess )
			{
				MCNetManager.StopForTag(NET_TAG);
			}

			try 
			{
				// Saves the database only if it changed. A plain IOException sets the storage
				// error and returns with the callback neither called nor cleared; any other
				// exception turns the result into failure.
				m_dataInfoDB.WriteTo();
			}	
			catch( Exception ex ) {
				if( ex.GetType() == typeof( System.IO.IOException ) )
				{
					ZALDENEXApp.SharedInstance.SetError( ZALDENEXApp.ErrorStateType.LackOfLocalStorage );
					return;
				}
				else
				{	
					bSuccess = false;
				}
			}

			m_dataInfoDB.Clear();

			// The callback receives true when the run failed, the same convention as
			// DownloadVersionList.
			m_didEnd( !bSuccess );
			m_didEnd = null;
		}
	}
}
