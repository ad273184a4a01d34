/*
 * Downloads a version list from the boot access server, parses it, keeps it beside a cached local
 * copy, and answers per-type version and URL queries from the two lists. BootLoad first reads the
 * cached file into LocalVersions and then downloads the server file. The response bytes are kept
 * in m_remoteData and parsed one frame later into RemoteVersions, after which the callback reports
 * whether an error occurred. UpdateCurrentVersion later writes those raw bytes to the cache and
 * adopts the remote list as local. Current data and versions prefer the local list, while access
 * URLs and server resolution prefer the remote one.
 */
using UnityEngine;
using System;
using System.IO;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using ElbeRix;
using ElbeRix.Unity;
using ElbeRix.Unity.IO;
using ElbeRix.Unity.Net;
using Ionic.Zlib;

using UFile = ZALDENEX.IO.File;
using ZALDENEX.Net;

public class VersionManager
{
	//サーバ上のディレクトリ
	const string SERVER_DIR = "/data/common/";

	//ファイル名
	const string FILENAME = "version";

	//拡張子
	const string EXTE = ".dat";

	/// <summary>
	/// Parsed cached file; null when no cache exists, it fails to parse, or it has no data entry.
	/// </summary>
	Tm_version_list LocalVersions;
	Tm_version_list RemoteVersions;
	/// <summary>
	/// Raw response bytes exactly as received, kept so UpdateCurrentVersion can write them to the
	/// cache in the same form the parser expects.
	/// </summary>
	byte[] m_remoteData;


	public VersionManager ()
	{

	}

	/// <summary>
	/// 通信エラーが発生したかどうか
	/// </summary>
	/// <value><c>true</c> if is error; otherwise, <c>false</c>.</value>
	public bool IsError { get; private set; }



	/// <summary>
	/// Returns to the pre-boot state, so version queries see no lists until BootLoad runs again.
	/// </summary>
	public void Clear()
	{
		m_remoteData = null;
		LocalVersions = null;
		RemoteVersions = null;
	}


	public int AppVersion { get { return RemoteVersions.GetData().app; } }

	public bool IsAppVersionUp()
	{
		var data = RemoteVersions.GetData();
		if (data == null) return true;

		return false;
	}


	public bool IsVersionUp(VersionType type)
	{
		// No download means no update, while a missing cache with a downloaded list counts as an
		// update; otherwise remote 12 against local 11 gives true.
		if (RemoteVersions == null) return false;
		if (LocalVersions == null) return true;
		var remote = GetVersion(RemoteVersions, type);
		var local = GetVersion(LocalVersions, type);
		return remote > local;
	}


	public string GetStoreURL()
	{
		// The first four digits of an app value identify a server, so app values 1020305 and
		// 1020199 both map to "1020"; remote entries are searched before local ones, and null is
		// returned when none match.
		var boot = (int)ZALDENEXServerHelper.ClientVersions(ZALDENEXNetManager.SharedInstance.BootAccessServer);
		var target = GetServerID(boot);
		if (RemoteVersions != null) {
			foreach (var data in RemoteVersions.items) {
				if (target == GetServerID(data.app)) {
					return GetStoreURL(data);
				}
			}
		}

		if (LocalVersions != null) {
			foreach (var data in LocalVersions.items) {
				if (target == GetServerID(data.app)) {
					return GetStoreURL(data);
				}
			}
		}

		return null;
	}

	private string GetServerID(int app)
	{
		return app.ToString().Substring(0, 4);
	}

	private string GetStoreURL(Tm_version_list_list data)
	{
		var url = data.android_store_url;
		return url;
	}



	public bool IsForceUseFixedMessage 
	{
		get {
			return false;
		}
	}



	public Tm_version_list_list GetLocalData()
	{
		if (LocalVersions == null) return null;
		return LocalVersions.GetData();
	}


	/// <summary>
	/// 有効な（ローカルにあれば）データを返す
	/// </summary>
	/// <returns>The current data.</returns>
	public Tm_version_list_list GetCurrentData()
	{
		// The cache wins, so values stay at the installed version until UpdateCurrentVersion
		// adopts the remote list.
		var data = (LocalVersions != null ? LocalVersions : RemoteVersions).GetData();

		return data;
	}


	public uint GetCurrentVersion(VersionType type)
	{
		return (uint)GetVersion(LocalVersions != null ? LocalVersions : RemoteVersions, type);
	}

	private static int GetVersion(Tm_version_list list, VersionType type)
	{
		var data = list.GetData();
		return data.GetVersion(type);
	}


	/// <summary>
	/// ローカルのバージョン情報ファイルを、最新のものにアップデートする
	/// - 起動時、再利用のためにローカルにファイルを保存するメソッド
	/// </summary>
	/// <returns><c>true</c> if start update local version Version; otherwise, <c>false</c>.</returns>
	public bool UpdateCurrentVersion()
	{
		// There is nothing to store until a download has succeeded.
		if (m_remoteData == null) return false;

		UFile.WriteAllBytes (CachePath, m_remoteData);
		LocalVersions = RemoteVersions;
		return true;
	}



	public string GetAccessURLBase(VersionType type, FileType fileType = FileType.file)
	{
		var List     = RemoteVersions != null ? RemoteVersions : LocalVersions;
		var data     = List.GetData();

		// A type whose version is 7 gives host + "/data/file/" + type name + "/7/".
		return ZALDENEXNetManager.SharedInstance.ACCESS_CDN_URL_HOST + 
			"/data/" + 
			fileType.ToString () + "/" + 
			type.ToString () + "/" + 
			data.GetVersion (type).ToString () + "/";
	}


	public string AddLocalize(string url)
	{
		return url + Localization.instance.AssetDir ();
	}

	public string AddRuntimeOS(string url, VersionType type)
	{
		// Only types whose enum name contains "abundle_" get a platform folder, and RuntimeOS is
		// zero-padded to three digits, so 2 becomes "002/".
		if (type.ToString().IndexOf("abundle_") >= 0) {
			url += ZALDENEXApp.RuntimeOS.ToString ("000") + "/";
		}

		return url;
	}



	public string GetAccessURL(VersionType type, FileType fileType = FileType.file)
	{
		string url = GetAccessURLBase (type, fileType);
		return AddRuntimeOS (url, type);
	}




	/// <summary>
	/// バージョン情報ファイルの取得
	/// </summary>
	public void BootLoad(System.Action<bool> didEnd)
	{
		// Loading the cache first leaves LocalVersions usable even when the download fails.
		LoadLocalVersion();
		DownloadVersionFile (isError => {
			didEnd(isError);
		});
	}


	private bool LoadLocalVersion()
	{
		// Cleared first so that a missing or corrupt file leaves no stale list behind.
		LocalVersions = null;

		if (!UFile.Exists (CachePath)) {
			return false;
		}

		byte[] data = UFile.ReadAllBytes (CachePath);
		LocalVersions = ParseVesionFile (data);
		if (LocalVersions == null) return false;

		// A list that parsed but has no data entry is treated the same as having no cache.
		if (LocalVersions.GetData () == null) {
			LocalVersions = null;
			return false;
		}
		return true;
	}


	private void DownloadVersionFile(Action<bool> didLoad)
	{
		//通信エラーを初期化
		IsError = false;

        // On success the bytes are stored and parsing is deferred to a coroutine; on failure the
        // callback receives true at once.
        MCNetManager.SharedInstance.StartConnectGet(this.ToString(), MCDownloadDataType.Info.GetNetPriority(), ServerUrl, MCDownloadDataType.Info.ToString(), (MCNetConnection con) => {
			IsError = con.IsError;
			if (!IsError) {
				m_remoteData = con.ResponseData;
                MCNetManager.SharedInstance.StartCoroutine(DidDownloadEnd(didLoad));
			}
			else {
				didLoad(IsError);
			}
		});
	}

	private IEnumerator DidDownloadEnd (Action<bool> didLoad)
	{
		// Waits one frame, so parsing runs from the coroutine instead of inside the connection
		// callback.
		yield return null;

		RemoteVersions = ParseVesionFile (m_remoteData);
		// A response that cannot be parsed is reported as a communication error.
		if (RemoteVersions == null) {
			IsError = true;
		}

		didLoad(IsError);
	}


	private Tm_version_list ParseVesionFile(byte[] data)
	{
		if (data == null) return null;

		try { 
			// The steps must run in this order: decrypt, then zlib-decompress, then
			// MsgPack-unpack; any exception along the way yields null.
			data = MCEncryptHelper.DecryptData ("", data);
			data = ZlibStream.UncompressBuffer (data);

			var dat = MsgPackHelper.Unpack (data);
			var v = new Tm_version_list();
			v.Parse(dat);
			return v;
		}
		catch (Exception) {
			return null;
		}
	}

	[Conditional("_ZALDENEX_DEBUG_MODE_")]
	private void DumpData(object[] dat)
	{
		if (!MCDebug.IsEnable) return;

		var str = "[VersionFile] MsgPack = \n[\n";
		str += MiniJSON.JsonEncode (dat) + "\n";
		str += "\n";
		str += "]";
		if (Application.isEditor) {
		}
	}


	/// <summary>
	/// バージョンに適したアクセスサーバを確定する
	/// </summary>
	public bool ResolveAccessServer()
	{
		var List     = RemoteVersions != null ? RemoteVersions : LocalVersions;
		var data     = List.GetData();
		return ZALDENEXNetManager.SharedInstance.ResolveAccessServer (data);
	}


	private string ServerUrl
	{
		get
		{
			var serverName = ZALDENEXServerHelper.ToURL (ZALDENEXNetManager.SharedInstance.BootAccessServer);
			var url = serverName + SERVER_DIR + FILENAME + EXTE;
			// The ct parameter carries the current Unix time, so each request URL is distinct and
			// an intermediate cache does not serve an old file.
			return string.Format ("{0}?ct={1}", url, MCSystem.GetUnixTimeNow ());
		}
	}


	private string CachePath
	{
		get {
			// The cache file name is the hashed "version" plus ".dat", placed inside the parameter
			// directory.
			return ClientDefine.ParameterDirectoryPath + MCEncryptHelper.ToHashKey (FILENAME) + EXTE; 
		}
	}
}
