using System;
using ElbeRix.Unity.IO;
using ElbeRix.Unity.Net;
using Ionic.Zlib;

using UFile = ZALDENEX.IO.File;

namespace ZALDENEX.Net
{
	/// <summary>
	/// マスターデータ1テーブル分のファイル.
	/// The file is fetched from {VersionManager.GetAccessURL(version, FileType.file)}{name}.dat,
	/// kept as downloaded under ClientDefine.ParameterDirectoryPath (hashed name), and decoded as
	/// the version file is: MCEncryptHelper.DecryptData("", ...), zlib, MsgPack, then Parse of
	/// the table class.
	/// </summary>
	public class ParamFile
	{
		// 通信タグ名
		private static readonly string NET_TAG = "ParamFile";
		// 拡張子
		private static readonly string EXTE = ".dat";

		private readonly ParamName m_name;
		private readonly Type m_type;
		private IMsgPack m_data;

		/// <summary>
		/// Called once Load has ended, with or without error (see IsError).
		/// </summary>
		public event Action<ParamFile> LoadComplete;

		/// <summary>
		/// Called with the file's bytes when it has been downloaded (not when read from the cache).
		/// </summary>
		public Action<byte[]> DidDownloadDelegate { get; set; }

		/// <summary>
		/// 最後のロードが失敗したかどうか.
		/// </summary>
		public bool IsError { get; private set; }

		/// <summary>
		/// テーブル名.
		/// </summary>
		public ParamName Name { get { return m_name; } }

		/// <param name="name">テーブル名</param>
		/// <param name="type">テーブルクラス (IMsgPack)</param>
		public ParamFile(ParamName name, Type type)
		{
			m_name = name;
			m_type = type;
		}

		private string CachePath
		{
			get { return ClientDefine.ParameterDirectoryPath + MCEncryptHelper.ToHashKey(m_name.ToString()) + EXTE; }
		}

		private string URL
		{
			get { return ZALDENEXApp.SharedInstance.VersionManager.GetAccessURL(m_name.GetVersionType(), FileType.file) + m_name.ToString() + EXTE; }
		}

		/// <summary>
		/// ロード済みのテーブル (null until loaded).
		/// </summary>
		public T GetData<T>()
		{
			return (T)m_data;
		}

		/// <summary>
		/// ローカルキャッシュがあるか.
		/// </summary>
		public bool IsExistCache()
		{
			return UFile.Exists(CachePath);
		}

		/// <summary>
		/// ローカルキャッシュとロード済みデータを破棄する.
		/// </summary>
		public void ClearLocalCache()
		{
			if (UFile.Exists(CachePath))
			{
				UFile.Delete(CachePath);
			}
			m_data = null;
		}

		/// <summary>
		/// Reads the table from the local cache, or downloads and caches it when there is none,
		/// then raises LoadComplete.
		/// </summary>
		public void Load()
		{
			IsError = false;

			if (IsExistCache())
			{
				m_data = Parse(UFile.ReadAllBytes(CachePath));
				IsError = (m_data == null);
				DidLoad();
				return;
			}

			MCNetManager.SharedInstance.StartConnectGet(NET_TAG, MCDownloadDataType.Data.GetNetPriority(), URL, MCDownloadDataType.Data.ToString(), (MCNetConnection con) =>
			{
				if (con.IsError)
				{
					IsError = true;
					DidLoad();
					return;
				}

				byte[] data = con.ResponseData;
				m_data = Parse(data);
				if (m_data == null)
				{
					IsError = true;
					DidLoad();
					return;
				}

				UFile.WriteAllBytes(CachePath, data);
				if (DidDownloadDelegate != null)
				{
					DidDownloadDelegate(data);
				}
				DidLoad();
			});
		}

		private void DidLoad()
		{
			if (LoadComplete != null)
			{
				LoadComplete(this);
			}
		}

		private IMsgPack Parse(byte[] data)
		{
			try
			{
				data = MCEncryptHelper.DecryptData("", data);
				data = ZlibStream.UncompressBuffer(data);
				return MsgPackHelper.Parse(data, m_type);
			}
			catch (Exception)
			{
				return null;
			}
		}
	}
}
