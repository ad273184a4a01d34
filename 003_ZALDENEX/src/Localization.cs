// Replacement for NGUI's Localization, as this game extends it: the text table downloaded from the CDN, its language and local storage.
using UnityEngine;
using System;
using System.Collections.Generic;

using ElbeRix.Unity.Net;
using ElbeRix.Unity.IO;
using Ionic.Zlib;

using ZALDENEX.Net;

/// <summary>
/// The game's text table. It is downloaded from the CDN (version type "localize") into local
/// storage once per version and looked up by key; an unknown key reads back as the key itself.
/// </summary>
public class Localization : MonoBehaviour
{
	/// <summary>
	/// Name of the table file, both on the CDN (under the language directory) and in local storage.
	/// </summary>
	const string FILE_NAME = "localize.dat";

	static readonly string[] LANGUAGE_DIR = { "ja/", "en/" };

	static Localization s_Instance = null;

	/// <summary>
	/// The component on the app root; null before AppMng.BootInit.
	/// </summary>
	public static Localization instance { get { return s_Instance; } }

	readonly Dictionary<string, string> m_Table = new Dictionary<string, string>();

	/// <summary>
	/// The language chosen at start: Japanese on a Japanese system, English otherwise.
	/// </summary>
	public NCLanguage StartingLanguage { get; private set; }

	/// <summary>
	/// Local directory holding the downloaded table.
	/// </summary>
	public string DataDirectoryPath { get { return System.IO.Path.Combine(ClientDefine.ParameterDirectoryPath, "Localize") + "/"; } }

	string LocalFilePath { get { return DataDirectoryPath + FILE_NAME; } }

	public bool IsLoaded { get; private set; }

	void Awake()
	{
		s_Instance = this;
		StartingLanguage = (Application.systemLanguage == SystemLanguage.Japanese) ? NCLanguage.Japanese : NCLanguage.English;
		// The boot's first dialogs (app update, connection retry) come before BootLoad: the device's saved table serves them.
		if (IsExistLocalStorage()) Parse(System.IO.File.ReadAllBytes(LocalFilePath));
	}

	void OnDestroy()
	{
		if (s_Instance == this) s_Instance = null;
	}

	/// <summary>
	/// The text of key; the key itself when the table has no such entry.
	/// </summary>
	public string this[string key] { get { return Get(key); } }

	public string Get(string key)
	{
		if (key == null) return string.Empty;
		string value;
		if (m_Table.TryGetValue(key, out value)) return value;
		return key;
	}

	/// <summary>
	/// The text of key; the key itself before the table is loaded or when it has no such entry.
	/// </summary>
	public static string Localize(string key)
	{
		return (s_Instance != null) ? s_Instance.Get(key) : key;
	}

	/// <summary>
	/// The text of key with args put into its {0}, {1}... places.
	/// </summary>
	public static string Localize(string key, params object[] args)
	{
		string text = Localize(key);
		if (args == null || args.Length == 0) return text;
		return string.Format(text, args);
	}

	/// <summary>
	/// The language directory added to CDN paths of language-dependent data.
	/// </summary>
	public string AssetDir()
	{
		return LANGUAGE_DIR[(int)StartingLanguage];
	}

	/// <summary>
	/// Drops the loaded table before a (re)load.
	/// </summary>
	public void Reset()
	{
		m_Table.Clear();
		IsLoaded = false;
	}

	public bool IsExistLocalStorage()
	{
		return System.IO.File.Exists(LocalFilePath);
	}

	/// <summary>
	/// Deletes the local copy, so the next boot downloads the table again.
	/// </summary>
	public void ClearLocalStorage()
	{
		if (IsExistLocalStorage()) System.IO.File.Delete(LocalFilePath);
	}

	/// <summary>
	/// Loads the table from local storage, downloading it from url first when there is no local
	/// copy. didEnd(true) means error.
	/// </summary>
	public void BootLoad(string url, Action<bool> didEnd)
	{
		if (IsExistLocalStorage())
		{
			didEnd(!Parse(System.IO.File.ReadAllBytes(LocalFilePath)));
			return;
		}

		MCNetManager.SharedInstance.StartConnectGet(this.ToString(), MCDownloadDataType.Data.GetNetPriority(), url + AssetDir() + FILE_NAME, MCDownloadDataType.Data.ToString(), (MCNetConnection con) =>
		{
			if (con.IsError || !Parse(con.ResponseData))
			{
				didEnd(true);
				return;
			}
			try
			{
				if (!System.IO.Directory.Exists(DataDirectoryPath)) System.IO.Directory.CreateDirectory(DataDirectoryPath);
				System.IO.File.WriteAllBytes(LocalFilePath, con.ResponseData);
			}
			catch (Exception e)
			{
				ZALDENEXApp.SharedInstance.SetError(e);
				didEnd(true);
				return;
			}
			didEnd(false);
		});
	}

	/// <summary>
	/// The file is packed like the version file: encrypted, zlib-compressed MessagePack holding an
	/// array of [key, text] pairs (strings as UTF-8 bytes).
	/// </summary>
	bool Parse(byte[] data)
	{
		if (data == null) return false;
		try
		{
			data = MCEncryptHelper.DecryptData("", data);
			data = ZlibStream.UncompressBuffer(data);
			object[] list = MsgPackHelper.Unpack(data);

			m_Table.Clear();
			foreach (object o in list)
			{
				object[] pair = o as object[];
				if (pair == null || pair.Length < 2) continue;
				m_Table[ToStr(pair[0])] = ToStr(pair[1]);
			}
			IsLoaded = true;
			return true;
		}
		catch (Exception e)
		{
			Debug.LogWarning("[Localization] " + e.Message);
			return false;
		}
	}

	static string ToStr(object o)
	{
		byte[] bytes = o as byte[];
		if (bytes != null) return System.Text.Encoding.UTF8.GetString(bytes);
		return o == null ? string.Empty : o.ToString();
	}
}
