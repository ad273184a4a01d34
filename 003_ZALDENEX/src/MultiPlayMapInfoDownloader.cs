/*
 * Fetches, one file per call, the map data files needed for the current multiplay operations. Open
 * instantiates the prefab, reuses or adds this component and runs Init. Init makes sure the map
 * folder exists, builds the list of file names from each operation's template and wave data, and
 * deletes the existing map files there. The caller then calls DownloadData for the next entry and
 * waits for DidDownloadDelegate. True means the file was saved and the counter moved on; false
 * means the same entry is requested again on the next call.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.IO;
using ElbeRix.Unity.Net;

public class MultiPlayMapInfoDownloader : MonoBehaviour 
{
	public static readonly string DATA_EXT = ".mbytes";

	public Action<bool> DidDownloadDelegate;

	private int _DownloadCounter = 0;
	private List<string> _DownloadList = new List<string>();

	//----------------------------------------------------------
	// プロパティ
	//----------------------------------------------------------
	
	// 一時ファイルの保存先
	private string MapLocalFilePath
	{
		get{ return ClientDefine.MapDirectoryPath; }
	}
	
	// ダウンロード完了判定
	public bool isDownloadFinished
	{
		get
		{
			// An empty list counts as finished straight away. DownloadData should be called only
			// while this is false, because it indexes the list at the counter.
			if( _DownloadCounter >= _DownloadList.Count )
			{
				return true;
			}
			return false;	
		}
	}

	//----------------------------------------------------------
	// 初期化 / 破棄
	//----------------------------------------------------------
	public static MultiPlayMapInfoDownloader Open()
	{
		GameObject 			 obj 	 = GameObject.Instantiate( MCSceneAssets.Load( "Common/MultiDownload/MultiDownLoader" ) ) as GameObject;
		MultiPlayMapInfoDownloader wnd = obj.GetComponent<MultiPlayMapInfoDownloader>();

		if( wnd == null ){
			wnd = obj.AddComponent<MultiPlayMapInfoDownloader>();
		}

		wnd.Init();
		return wnd;
	}	
	
	public void DownloadData()
	{
		string url = ZALDENEXApp.SharedInstance.VersionManager.GetAccessURL( VersionType.abundle_map, FileType.asset );
		string filename = _DownloadList[_DownloadCounter].ToString() + DATA_EXT;
		MCNetManager.SharedInstance.StartConnectGet(
			this.ToString(),
			MCDownloadDataType.RAW.GetNetPriority(),
			url + filename,
			MCDownloadDataType.RAW.ToString(),
			DidLoadDelegate);
	}

	//--------------------------------------------------------------------------------
	void Init()
	{
		// ロケーションフォルダがなければ生成
		if( !Directory.Exists( MapLocalFilePath ) )
		{
			Directory.CreateDirectory( MapLocalFilePath );
		}

 		// マップ情報確認

		List<MultiPlayOperationInfo> multiPlayOperationList = GameMng.Inst.MultiPlayInfo.OperationInfo;

 		for( int i = 0; i < multiPlayOperationList.Count; i++ )
		{
			ZALDENEX.Net.Tm_multiplay_operation_list  listOperation = ZALDENEXApp.SharedInstance.ParamManager.GetTmMultiplayOperationList( multiPlayOperationList[i].TemplateID );
			ZALDENEX.Net.Tm_multiplay_wave_list[]     listWave      = ZALDENEXApp.SharedInstance.ParamManager.GetTmMultiplayWaveListArray( multiPlayOperationList[i].TemplateID );

			// An operation whose template has no operation data or no wave data adds no files.
			if( listOperation == null || listWave == null ){ continue; }

			// 記録されているデータがいない場合、マップダウンロードリストに追加
			for( int tmWave = 0; tmWave < listWave.Length; tmWave++ )
			{
				// Each name is map_object_id, an underscore and the two-digit wave index; for
				// example, map 12 wave 3 gives "12_03". The FindIndex check drops duplicates, so
				// operations that share a map and wave add one entry.
				if( 0 > _DownloadList.FindIndex ( list => list.Equals( listOperation.map_object_id + "_" + listWave[ tmWave ].wave_index.ToString("00"))))
				{
					_DownloadList.Add( listOperation.map_object_id + "_" + listWave[ tmWave ].wave_index.ToString("00") );
				}
			}
		}

		//ローカルファイルを削除
		string[] deleteFileNamePathList = Directory.GetFiles( MapLocalFilePath, "*" + DATA_EXT );

		// Every file with the map extension in the folder is removed, so each listed map is
		// downloaded again.
		for( int i = 0, max = deleteFileNamePathList.Length; i < max; i++ )
		{
			File.Delete( deleteFileNamePathList[ i ] );
		}

	}
	
	public void Dispose()
	{
		if( _DownloadList != null )
		{
			_DownloadList.Clear();
			_DownloadList = null;
		}
		
		DidDownloadDelegate = null;
		GameObject.Destroy( this.gameObject );
	}
	
	
	//----------------------------------------------------------
	// ダウンロードデリゲート
	//----------------------------------------------------------
	
	private void DidLoadDelegate( MCNetConnection con )
	{
		if( con.IsError )
		{
			if( DidDownloadDelegate != null )
			{
				DidDownloadDelegate(false);	
			}
			return;
		}
		
		MHMapInfo	mapInfo = null;

		// Parsing the response as MHMapInfo checks it before saving. A null result counts as a
		// failure, and nothing is written.
		MsgPackFileRW.ReadFile<MHMapInfo>( con.ResponseData, ref mapInfo );
		
		if( mapInfo == null )
		{
			if( DidDownloadDelegate != null )
			{
				DidDownloadDelegate(false);	
			}
			return;
		}
		
		File.WriteAllBytes( MapLocalFilePath + _DownloadList[_DownloadCounter].ToString() + DATA_EXT, con.ResponseData );

		// The counter advances only after a successful write, so after any failure the next
		// DownloadData retries the same entry.
		_DownloadCounter ++;
		
		if( DidDownloadDelegate != null )
		{
			DidDownloadDelegate( true );	
		}
	}	
}
