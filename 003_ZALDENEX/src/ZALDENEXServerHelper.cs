using System;
using System.Collections.Generic;
using UnityEngine;
using ZALDENEX.Net;

/// <summary>
/// Where the servers are. The addresses come from the settings file ZALDENEXServerSetting.txt
/// that ships in 003_ZALDENEX/Resources (read through Resources.Load), one "name=value" a line,
/// '#' starts a comment line:
///   BootAccessServer=&lt;ZALDENEXServer&gt;   the server that serves the version file
///   Port=&lt;number&gt;                          replaces "{port}" in the URLs
///   &lt;ZALDENEXServer&gt;=&lt;base URL&gt;        e.g. LocalHost=http://127.0.0.1:{port}
///   &lt;ZALDENEXServer&gt;.app=&lt;number&gt;       the client version this app reports to that server
/// The port can be overridden by the environment variable ZALDENEX_SERVER_PORT or by setting Port.
/// </summary>
public static class ZALDENEXServerHelper
{
	private const string SETTING_FILE = "ZALDENEXServerSetting";
	private const string PORT_ENVIRONMENT = "ZALDENEX_SERVER_PORT";
	private const string APP_SUFFIX = ".app";

	private static Dictionary<string, string> s_settings;
	private static int s_port = -1;

	private static Dictionary<string, string> Settings
	{
		get
		{
			if (s_settings == null)
			{
				s_settings = LoadSettings();
			}
			return s_settings;
		}
	}

	/// <summary>
	/// The server the app boots from (version file).
	/// </summary>
	public static ZALDENEXServer BootAccessServer
	{
		get
		{
			return (ZALDENEXServer)Enum.Parse(typeof(ZALDENEXServer), Settings["BootAccessServer"]);
		}
	}

	/// <summary>
	/// Port put into the URLs: set here, else from ZALDENEX_SERVER_PORT, else from the file.
	/// </summary>
	public static int Port
	{
		get
		{
			if (s_port < 0)
			{
				string port = Environment.GetEnvironmentVariable(PORT_ENVIRONMENT);
				s_port = int.Parse(string.IsNullOrEmpty(port) ? Settings["Port"] : port);
			}
			return s_port;
		}
		set
		{
			s_port = value;
		}
	}

	/// <summary>
	/// The servers the settings give a client version for, in file order.
	/// </summary>
	public static List<ZALDENEXServer> Servers
	{
		get
		{
			List<ZALDENEXServer> servers = new List<ZALDENEXServer>();
			foreach (string key in Settings.Keys)
			{
				ZALDENEXServer server;
				if (key.EndsWith(APP_SUFFIX) && Enum.TryParse(key.Substring(0, key.Length - APP_SUFFIX.Length), out server))
				{
					servers.Add(server);
				}
			}
			return servers;
		}
	}

	/// <summary>
	/// Base URL of the server (no trailing slash); empty when the settings do not name it.
	/// </summary>
	public static string ToURL(ZALDENEXServer server)
	{
		string url;
		if (!Settings.TryGetValue(server.ToString(), out url))
		{
			Debug.LogError("[ZALDENEXServerHelper] no URL for " + server);
			return string.Empty;
		}
		return url.Replace("{port}", Port.ToString());
	}

	/// <summary>
	/// The client version this app reports to the server; 0 when the settings do not name it.
	/// </summary>
	public static uint ClientVersions(ZALDENEXServer server)
	{
		string version;
		if (!Settings.TryGetValue(server.ToString() + APP_SUFFIX, out version))
		{
			return 0;
		}
		return uint.Parse(version);
	}

	private static Dictionary<string, string> LoadSettings()
	{
		Dictionary<string, string> settings = new Dictionary<string, string>();
		TextAsset asset = Resources.Load(SETTING_FILE) as TextAsset;
		foreach (string line in asset.text.Split('\n'))
		{
			string text = line.Trim();
			int separator = text.IndexOf('=');
			if (text.StartsWith("#") || separator <= 0)
			{
				continue;
			}
			settings[text.Substring(0, separator).Trim()] = text.Substring(separator + 1).Trim();
		}
		return settings;
	}
}
