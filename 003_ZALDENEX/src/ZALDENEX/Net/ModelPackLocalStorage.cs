/*
 * Keeps a local copy of the model packs in step with the server. CheckVersion creates the info and
 * model directories and drops the cached version list after a version up. DownloadVersionList then
 * loads the list from versionDB or fetches it, and CheckDownloadingNum compares it with the stored
 * pack records to count missing or stale packs. BootLoad downloads those packs in parallel. Calls
 * must come in this order, since m_infoList and m_dataInfoDB are filled by earlier steps and read
 * by later ones; both callbacks receive true on failure.
 */
using UnityEngine;
using ElbeRix.Unity.Net;

namespace ZALDENEX.Net {
public class ModelPackLocalStorage : IDownloadingAssets {
	// Reference:NetManager
	static readonly string NET_TAG = "ModelPack";

	private static readonly VersionType VERTION_TYPE = VersionType.abundle_model;
	private static readonly FileType FILE_TYPE = FileType.asset;

	// ----------------
	// Get
	private string BaseURL { get { return ZALDENEXApp.SharedInstance.VersionManager.GetAccessURL(VERTION_TYPE, FILE_TYPE); } }
	public bool IsNeedDownload { get; private set; }

	// ----------------
	// static
	public static string LocalPathOfInfo { get { return ClientDefine.ModelDirectoryPath; } }
	/// <summary>
	/// Pack contents go in a second directory whose path is the info path with a suffix appended;
	/// Clear, CheckLocalDirectory and DeletePackData take both paths.
	/// </summary>
	public static string LocalPathOfModel { get { return ClientDefine.ModelDirectoryPath + "_12"; } }

	// ----------------
	// static
	public static void Dispose() {
		MCNetManager.StopForTag(NET_TAG);
	}

	// ダウンロードデータをすべて削除する。
	public static void Clear() {
		if( ZALDENEX.IO.Directory.Exists( LocalPathOfModel ) ) {
			ZALDENEX.IO.Directory.Delete( LocalPathOfModel, true, false );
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
		// The cached list is keyed by ToString, which is not overridden and so gives the type's
		// full name; removing the entry makes DownloadVersionList fetch a fresh list.
		versionDB.Remove( this.ToString() );
	}

	// インフォを取得
	public void DownloadVersionList( PackDataVersionListDB versionDB, System.Action<bool> didEnd ) {
		m_dataInfoDB.Clear();
		if( versionDB.Exists( this.ToString() ) ) {
			m_infoList = new ModelPackInfoList();
			m_infoList.LoadFrom( versionDB.Get( this.ToString() ), false );
			// With a cached list, no request is made and the callback runs at once with false.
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
				m_infoList = new ModelPackInfoList();
				try {
					m_infoList.LoadFrom(con.WWW.bytes, true);
					versionDB.Add( this.ToString(), m_infoList.ToBinary() );
				}
				catch( System.Exception e ) {
					// Only an exact IOException counts as lack of storage; it sets the app-wide
					// error and didEnd is not called. Any other exception, IOException subclasses
					// included, reports didEnd(true).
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
		// Example: list IDs 1, 2 and 3, where record 1 has the same version, record 2 an older one
		// and 3 has no record. Pack 1 is skipped, 2 loses its record and files, and 3 is counted
		// directly, so needDownload is 2.
		foreach( ModelPackInfo info in m_infoList.Items ) {
			var dataInfo = m_dataInfoDB.Get(info.ID);
			if( dataInfo == null ) {
				needDownload++;
				continue;
			}

			// Check version
			if( info.Version != dataInfo.Version ) {
				m_dataInfoDB.Remove(info.ID);
			}
			else {
				continue;
			}

			// Delete data What is not normal
			dataInfo.DeletePackData( ModelPackLocalStorage.LocalPathOfInfo, ModelPackLocalStorage.LocalPathOfModel );

			// Download data
			needDownload++;
		}

		progressData.AddNeedDownlaodNum(needDownload);

		this.IsNeedDownload = (needDownload > 0);
	}

	// ブートロード
	public void BootLoad( DownloadingProgessData progressData, System.Action<bool> didEnd ) {
		// DownloadPackData fetches every pack without a record, which after CheckDownloadingNum
		// means the missing and the stale ones.
		m_didEnd = didEnd;
		DownloadPackData(progressData);
	}


	// -------------------------------------------------------------------------
	// -------------------------------------------------------------------------
	// -------------------------------------------------------------------------

	private ModelPackInfoList m_infoList;

	private PackDataInfoDB<ModelPackDataInfo> m_dataInfoDB = new PackDataInfoDB<ModelPackDataInfo>( LocalPathOfInfo );

	// 要素を保存するディレクトリのチェック
	private static void CheckLocalDirectory() {
		if( !ZALDENEX.IO.Directory.Exists( LocalPathOfInfo ) ) {
			ZALDENEX.IO.Directory.CreateDirectory( LocalPathOfInfo );
		}
		if( !ZALDENEX.IO.Directory.Exists( LocalPathOfModel ) ) {
			ZALDENEX.IO.Directory.CreateDirectory( LocalPathOfModel );
		}
	}

	// -------------------------------------------------------------------------

	// ダウンロードステート
	private int m_downloadCount;

	// ダウンロードステート
	private void DownloadPackData( DownloadingProgessData progressData ) {
		m_downloadCount = 0;
		foreach( ModelPackInfo info in m_infoList.Items ) {
			// EndProc nulls m_didEnd, so once the run has ended no more requests start.
			if( m_didEnd == null ) {
				return;
			}

			var dataInfo = m_dataInfoDB.Get(info.ID);
			if( dataInfo != null ) {
				continue;
			}

			DownloadPackData( info, BaseURL, progressData );
		}

		// When nothing needs fetching, the run ends at once as a success, which still saves the
		// record DB.
		if( m_downloadCount <= 0 ) {
			EndProc( true );
		}
	}

	// 実体データをダウンロードする
	private void DownloadPackData( ModelPackInfo info, string baseURL, DownloadingProgessData progressData ) {
		// Counted before the request starts; each successful callback decrements it, and reaching
		// zero ends the run.
		m_downloadCount++;
		MCNetManager.SharedInstance.StartConnectGet(
			NET_TAG,
			MCDownloadDataType.Data.GetNetPriority(),
			baseURL + info.ID.ToString() + ".dat",
			MCDownloadDataType.Data.ToString(),
			(MCNetConnection con) => {
				if( con.IsError ) {
					// One failed pack cancels every remaining request under the tag and ends the
					// whole run as failed.
					MCNetManager.StopForTag(NET_TAG);
					EndProc( false );
					return;
				}
				var data = new ModelPackData();
				try {
					data.LoadFrom(con.WWW.bytes);
					data.WriteTo( LocalPathOfInfo , LocalPathOfModel );
					
					// A pack gets a record here only after its files were written.
					m_dataInfoDB.Add(data);
				}
				catch( System.Exception e ) {
					MCNetManager.StopForTag(NET_TAG);
					if( e.GetType() == typeof( System.IO.IOException ) ) {
						ZALDENEXApp.SharedInstance.SetError( ZALDENEXApp.ErrorStateType.LackOfLocalStorage );
					}
					else {
						EndProc( false );
					}
					return;
				}
				data.ABundleList.Clear();
				data = null;
				Memory.GCCollect();
				
				progressData.AddDownloadEndNum(1);

				--m_downloadCount;
				if( m_downloadCount <= 0 ) {
					EndProc( true );
				}
			}
		);
	}

	// 終了の処理
	private System.Action<bool> m_didEnd;
	/// <summary>
	/// m_didEnd is nulled at the end, so callbacks from requests still in flight return here
	/// without effect.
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
			// An exact IOException while saving sets the storage error and returns without calling
			// or clearing m_didEnd; any other exception turns the result into a failure.
			if( e.GetType() == typeof( System.IO.IOException ) ) {
				ZALDENEXApp.SharedInstance.SetError( ZALDENEXApp.ErrorStateType.LackOfLocalStorage );
				return;
			}
			else {
				bSuccess = false;
			}
		}

		m_dataInfoDB.Clear();
		// The argument is the failure flag, the inverse of bSuccess.
		m_didEnd.Invoke( !bSuccess );
		m_didEnd = null;
	}

}
}
