/*
 * Downloads the silhouette icon packs and keeps their local copies and records current. An
 * instance first prepares its two directories and, on a version up, drops its cached pack list
 * (CheckVersion). It then obtains that list from versionDB or the server (DownloadVersionList) and
 * counts the packs with no current record, deleting stale ones (CheckDownloadingNum). Finally,
 * BootLoad fetches them all concurrently and reports through EndProc. The pack list and the record
 * DB are instance state carried between these steps, so they must run in that order.
 */
using UnityEngine;
using ElbeRix.Unity.Net;

namespace ZALDENEX.Net {
public class SilhouetteIconPackLocalStorage : IDownloadingAssets {
	// Reference:NetManager
	static readonly string NET_TAG = "SilhouetteIconPack";
	
	private static readonly VersionType VERTION_TYPE = VersionType.abundle_silhouetteicon;
	private static readonly FileType FILE_TYPE = FileType.asset;
	
	// ----------------
	// Get
	private string BaseURL { get { return ZALDENEXApp.SharedInstance.VersionManager.GetAccessURL(VERTION_TYPE, FILE_TYPE); } }
	public bool IsNeedDownload { get; private set; }
	
	// ----------------
	// static
	public static string LocalPathOfInfo { get { return ClientDefine.SilhouetteIconDirectoryPath; } }
	/// <summary>
	/// Icon data lives in a directory named by the info path plus a suffix, kept apart from the
	/// record files in the info directory.
	/// </summary>
	public static string LocalPathOfSilhouetteIcon { get { return ClientDefine.SilhouetteIconDirectoryPath + "_1"; } }
	
	// ----------------
	// static
	public static void Dispose() {
		MCNetManager.StopForTag(NET_TAG);
	}
	
	/// <summary>
	/// Deletes both directories, icon data first, removing every downloaded pack and its records.
	/// </summary>
	public static void Clear() {
		if( ZALDENEX.IO.Directory.Exists( LocalPathOfSilhouetteIcon ) ) {
			ZALDENEX.IO.Directory.Delete( LocalPathOfSilhouetteIcon, true, false );
		}
		if( ZALDENEX.IO.Directory.Exists( LocalPathOfInfo ) ) {
			ZALDENEX.IO.Directory.Delete( LocalPathOfInfo , true, false );
		}
	}
	
	// バージョンチェック
	public void CheckVersion( PackDataVersionListDB versionDB ) {
		CheckLocalDirectory();
		
		// バージョンが上がっていた場合は、versionDBを削除する。
		if( ! ZALDENEXApp.SharedInstance.VersionManager.IsVersionUp(VERTION_TYPE) ) {
			return;
		}
		// Removing the list stored under this instance's ToString, the type's full name, forces
		// the next DownloadVersionList to request it again.
		versionDB.Remove( this.ToString() );
	}
	
	// インフォを取得
	public void DownloadVersionList( PackDataVersionListDB versionDB, System.Action<bool> didEnd ) {
		// Any records held in memory are discarded; CheckDownloadingNum reloads them from disk.
		m_dataInfoDB.Clear();
		if( versionDB.Exists( this.ToString() ) ) {
			m_infoList = new SilhouetteIconPackInfoList();
			m_infoList.LoadFrom( versionDB.Get( this.ToString() ), false );
			didEnd.Invoke(false);
			return;
		}
		
		MCNetManager.SharedInstance.StartConnectGet(
			NET_TAG,
			MCDownloadDataType.Data.GetNetPriority(),
			BaseURL + "0_v_v_0.dat",
			MCDownloadDataType.Data.ToString(),
			(MCNetConnection con) => {
			if( con.IsError ) {
				didEnd.Invoke(true);
				return;
			}
			m_infoList = new SilhouetteIconPackInfoList();
			try {
				m_infoList.LoadFrom(con.WWW.bytes, true);
				// The parsed list is written back into versionDB, so later runs reuse it until
				// CheckVersion removes it.
				versionDB.Add( this.ToString(), m_infoList.ToBinary() );
			}
			catch( System.Exception e ) {
				// A plain IOException is treated as a full disk and raises the app-wide error
				// without calling didEnd; other exceptions report failure.
				if( e.GetType() == typeof( System.IO.IOException ) ) {
					ZALDENEXApp.SharedInstance.SetError( ZALDENEXApp.ErrorStateType.LackOfLocalStorage );
				}
				else {
					didEnd.Invoke(true);
				}
				return;
			}
			
			didEnd.Invoke(false);
		}
		);
	}

	// CheckDownloadingNum
	public void CheckDownloadingNum( DownloadingProgessData progressData ) {
		this.IsNeedDownload = false;
		
		m_dataInfoDB.ReadFrom();
		
		int needDownload = 0;
		// A pack needs downloading when it has no record or its record's version differs from the
		// list's; equal versions are skipped.
		foreach( SilhouetteIconPackInfo info in m_infoList.Items ) {
			var dataInfo = m_dataInfoDB.Get(info.ID);
			if( dataInfo == null ) {
				needDownload++;
				continue;
			}
			
			// Check version
			if( info.Version != dataInfo.Version ) {
				// Removing the stale record lets DownloadPackData see the pack as missing and
				// download it again.
				m_dataInfoDB.Remove(info.ID);
			}
			else {
				continue;
			}
			
			// Delete data What is not normal
			dataInfo.DeletePackData( SilhouetteIconPackLocalStorage.LocalPathOfInfo, SilhouetteIconPackLocalStorage.LocalPathOfSilhouetteIcon );
			
			// Download data
			needDownload++;
		}
		
		// The count is added to the shared progress total, which AddDownloadEndNum advances as
		// each pack arrives.
		progressData.AddNeedDownlaodNum(needDownload);
		
		this.IsNeedDownload = (needDownload > 0);
	}

	// ブートロード
	public void BootLoad( DownloadingProgessData progressData, System.Action<bool> didEnd ) {
		m_didEnd = didEnd;
		DownloadPackData(progressData);
	}
	
	
	// -------------------------------------------------------------------------
	// -------------------------------------------------------------------------
	// -------------------------------------------------------------------------
	
	private SilhouetteIconPackInfoList m_infoList;
	
	private PackDataInfoDB<SilhouetteIconPackDataInfo> m_dataInfoDB = new PackDataInfoDB<SilhouetteIconPackDataInfo>( LocalPathOfInfo );
	
	// 要素を保存するディレクトリのチェック
	private static void CheckLocalDirectory() {
		if( !ZALDENEX.IO.Directory.Exists( LocalPathOfInfo ) ) {
			ZALDENEX.IO.Directory.CreateDirectory( LocalPathOfInfo );
		}
		if( !ZALDENEX.IO.Directory.Exists( LocalPathOfSilhouetteIcon ) ) {
			ZALDENEX.IO.Directory.CreateDirectory( LocalPathOfSilhouetteIcon );
		}
	}
	
	// -------------------------------------------------------------------------
	
	// ダウンロードステート
	private int m_downloadCount;

	// ダウンロードステート
	private void DownloadPackData( DownloadingProgessData progressData ) {
		m_downloadCount = 0;
		foreach( SilhouetteIconPackInfo info in m_infoList.Items ) {
			// A null m_didEnd means EndProc has already finished this run, so the loop stops
			// starting requests.
			if( m_didEnd == null ) {
				return;
			}
			
			var dataInfo = m_dataInfoDB.Get(info.ID);
			if( dataInfo != null ) {
				continue;
			}
			
			DownloadPackData( info, BaseURL, progressData );
		}
		
		// With zero downloads started, the run succeeds at once and still saves the record DB.
		if( m_downloadCount <= 0 ) {
			EndProc( true );
		}
	}
	
	// 実体データをダウンロードする
	private void DownloadPackData( SilhouetteIconPackInfo info, string baseURL, DownloadingProgessData progressData ) {
		// Raised before each request and lowered by each successful callback; the run ends when it
		// falls back to zero.
		m_downloadCount++;
		MCNetManager.SharedInstance.StartConnectGet(
			NET_TAG,
			MCDownloadDataType.Data.GetNetPriority(),
			baseURL + info.ID.ToString() + ".dat",
			MCDownloadDataType.Data.ToString(),
			(MCNetConnection con) => {
			if( con.IsError ) {
				// A network error cancels all requests with this tag and ends the run as failed.
				MCNetManager.StopForTag(NET_TAG);
				EndProc( false );
				return;
			}
			var data = new SilhouetteIconPackData();
			try {
				data.LoadFrom(con.WWW.bytes);
				data.WriteTo( LocalPathOfInfo , LocalPathOfSilhouetteIcon );
				
				m_dataInfoDB.Add(data);
			}
			catch( System.Exception e ) {
				// An exact IOException sets the storage error and returns; m_downloadCount is not
				// lowered and EndProc is not called here.
				if( e.GetType() == typeof( System.IO.IOException ) ) {
					ZALDENEXApp.SharedInstance.SetError( ZALDENEXApp.ErrorStateType.LackOfLocalStorage );
				}
				else {
					EndProc( false );
				}
				return;
			}
			// Dropping the reference before Memory.GCCollect lets this pack's loaded data be
			// released.
			data = null;
			Memory.GCCollect();
			
			progressData.AddDownloadEndNum(1);
			
			--m_downloadCount;
			// Example: three packs start, so the count reaches 3; the third successful callback
			// brings it to 0 and calls EndProc(true).
			if( m_downloadCount <= 0 ) {
				EndProc( true );
			}
		}
		);
	}
	
	// 終了の処理
	private System.Action<bool> m_didEnd;
	/// <summary>
	/// Saves the record DB, clears it from memory and reports once; nulling m_didEnd makes later
	/// calls return here without effect.
	/// </summary>
	private void EndProc( bool bSuccess ) {
		if( m_didEnd == null )	{
			return;
		}
		if( !bSuccess ) {
			MCNetManager.StopForTag(NET_TAG);
		}
		
		try {
			m_dataInfoDB.WriteTo();
		}
		catch( System.Exception e ) {
			// On an exact IOException the storage error is set and m_didEnd is neither called nor
			// cleared; any other exception marks the run failed.
			if( e.GetType() == typeof( System.IO.IOException ) ) {
				ZALDENEXApp.SharedInstance.SetError( ZALDENEXApp.ErrorStateType.LackOfLocalStorage );
				return;
			}
			else {
				bSuccess = false;
			}
		}
		
		m_dataInfoDB.Clear();
		// The callback receives true on failure, the inverse of bSuccess.
		m_didEnd.Invoke( !bSuccess );
		m_didEnd = null;
	}
	
}
}
