using System;
using System.Collections.Generic;
using ElbeRix.Unity.Net;
using UnityEngine;
using ZALDENEX.Net;

/// <summary>
/// The game's side of the network: sends requests to the API server through a NetRequestQueue
/// (and MCNetManager), keeps the server hosts, the server clock, the response caches and the
/// request wrappers (NetAPI), and handles errors: a failed access asks whether to retry, a server
/// error shows the dialog of its recover type and does what that says. Added to the "Net" object by
/// NetMng.
/// </summary>
public class ZALDENEXNetManager : MonoBehaviour
{
	public static ZALDENEXNetManager SharedInstance { get; private set; }

	private NetRequestQueue m_requestQueue;
	private readonly List<NetRequest> m_connectingList = new List<NetRequest>();
	private readonly List<MCNetConnectInfo> m_retryList = new List<MCNetConnectInfo>();

	private ulong m_serverTime;
	private DateTime m_serverTimeReceived;

	/// <summary>Replies of the server by command and by class code.</summary>
	public NetCaches NetCaches { get; private set; }

	/// <summary>Request wrappers of every area.</summary>
	public ZALDENEXNetAPI NetAPI { get; private set; }

	/// <summary>API host (no trailing slash); set by ResolveAccessServer.</summary>
	public string ACCESS_URL_HOST { get; private set; }

	/// <summary>Host of the battle APIs; set by ResolveAccessServer.</summary>
	public string ACCESS_BATTLE_URL { get; private set; }

	/// <summary>Host of the downloadable data; set by ResolveAccessServer.</summary>
	public string ACCESS_CDN_URL_HOST { get; private set; }

	/// <summary>The server the app boots from.</summary>
	public ZALDENEXServer BootAccessServer
	{
		get
		{
			return ZALDENEXServerHelper.BootAccessServer;
		}
	}

	/// <summary>
	/// Asks the server for dummy replies (requests go out with debug=1 and the plain secret key).
	/// </summary>
	public bool IsServerDummyResponse { get; set; }

	/// <summary>Whether requests show the "now loading" indicator.</summary>
	public bool IsEnableLoadingDisp { get; set; } = true;

	/// <summary>While set, no error dialog is shown for replies.</summary>
	public bool IsNoDisplayErrorDialog { get; set; }

	/// <summary>While set, no dialog is shown for server errors.</summary>
	public bool IsForceNoDispServerErrorDialog { get; set; }

	/// <summary>Where the server error dialog is placed.</summary>
	public Vector3 DispErrorMessagePosition { get; set; } = Vector3.zero;

	/// <summary>
	/// True while loading display is enabled and a request that wants it is under way; the
	/// "now loading" indicator shows while this is true.
	/// </summary>
	public bool IsDispNowLoading
	{
		get
		{
			return IsEnableLoadingDisp && m_connectingList.Exists(r => r.IsConnecting && r.IsDispNowLoading);
		}
	}

	/// <summary>
	/// Server clock in unix seconds: the last time a login reply gave, plus the time since it came.
	/// Before that it is the device clock.
	/// </summary>
	public ulong ServerTime
	{
		get
		{
			return m_serverTime + (ulong)(DateTime.UtcNow - m_serverTimeReceived).TotalSeconds;
		}
	}

	void Awake()
	{
		SharedInstance = this;
		NetCaches = new NetCaches();
		NetAPI = new ZALDENEXNetAPI();
		m_requestQueue = gameObject.AddComponent<NetRequestQueue>();
		UpdateServerTime((ulong)DateTimeOffset.UtcNow.ToUnixTimeSeconds());
		// The manager outlives a reboot (Reboot stops its accesses); the next app's manager takes the handler over.
		MCNetManager.SharedInstance.ConnectErrorHandler = RetryCheck;
	}

	void OnDestroy()
	{
		if (SharedInstance == this)
		{
			SharedInstance = null;
		}
	}

	void Update()
	{
		m_connectingList.RemoveAll(r => !r.IsConnecting);
	}

	/// <summary>
	/// Queues the request; its reply comes back through the request's callback.
	/// </summary>
	public void Connect(NetRequest request)
	{
		m_connectingList.Add(request);
		m_requestQueue.Enqueue(request);
	}

	/// <summary>
	/// Sets the server clock (unix seconds) as of now.
	/// </summary>
	public void UpdateServerTime(ulong serverTime)
	{
		m_serverTime = serverTime;
		m_serverTimeReceived = DateTime.UtcNow;
	}

	/// <summary>
	/// Picks the hosts for the app version of the version list row: the first server of the
	/// settings (the boot server first) whose client version has the same server id (first four
	/// digits) as the row's app. False when there is no row or no such server.
	/// </summary>
	public bool ResolveAccessServer(Tm_version_list_list data)
	{
		if (data == null)
		{
			return false;
		}

		List<ZALDENEXServer> servers = ZALDENEXServerHelper.Servers;
		servers.Remove(BootAccessServer);
		servers.Insert(0, BootAccessServer);
		foreach (ZALDENEXServer server in servers)
		{
			if (ToServerID(ZALDENEXServerHelper.ClientVersions(server)) == ToServerID(data.app))
			{
				string url = ZALDENEXServerHelper.ToURL(server);
				ACCESS_URL_HOST = url;
				ACCESS_BATTLE_URL = url;
				ACCESS_CDN_URL_HOST = url;
				return true;
			}
		}

		Debug.LogError("[ZALDENEXNetManager] no server for app " + data.app);
		return false;
	}

	/// <summary>
	/// A failed access, unless error dialogs are turned off: the player is asked whether to retry
	/// (ZALDENEXApp.ConnectRetryCheck, whose "no" reboots). Accesses that fail while the question is
	/// open wait with it; "yes" sends them all again, and each reaches its caller once it gets through.
	/// </summary>
	private bool RetryCheck(MCNetConnectInfo info)
	{
		if (IsNoDisplayErrorDialog)
		{
			return false;
		}
		m_retryList.Add(info);
		if (m_retryList.Count == 1)
		{
			ZALDENEXApp.SharedInstance.ConnectRetryCheck((bool retry) =>
			{
				List<MCNetConnectInfo> failed = new List<MCNetConnectInfo>(m_retryList);
				m_retryList.Clear();
				if (retry)
				{
					failed.ForEach(MCNetManager.SharedInstance.StartConnect);
				}
			});
		}
		return true;
	}

	/// <summary>
	/// Handles a server error by its recover type (ServerResultCodeHelper), unless error dialogs are
	/// turned off: "continue" shows the description at DispErrorMessagePosition and the caller goes
	/// on; "boot" shows it and reboots on OK; "maintenance" shows the server's maintenance message
	/// and reboots on OK; "boot without dialog" reboots at once.
	/// </summary>
	public void DispServerError(NetResponse res)
	{
		if (!res.IsServerError || IsNoDisplayErrorDialog || IsForceNoDispServerErrorDialog)
		{
			return;
		}

		// TYPE_TBL names the kinds by account states of the same values: ACCOUNT_STATUS_DENIED is
		// DLG_CONTINUE and ACCOUNT_STATUS_TRANSFER is DLG_BOOT.
		switch (res.ResultCode.ToRecoverType())
		{
			case ServerDefine.NODLG_BOOT:
				ZALDENEXApp.SharedInstance.Reboot();
				break;
			case ServerDefine.DLG_BOOT:
				ZALDENEXApp.SharedInstance.SetError(ZALDENEXApp.ErrorStateType.NetworkError, res.ResultCode.ToDescription());
				break;
			case ServerDefine.DLG_MAINTENANCE:
				string message = AppMng.Inst.GetMainteMes();
				ZALDENEXApp.SharedInstance.SetError(ZALDENEXApp.ErrorStateType.NetworkError, message.Length > 0 ? message : res.ResultCode.ToDescription());
				break;
			default:
				Dialog_SystemOk dialog = Dialog_SystemOk.Open(res.ResultCode.ToDescription(), true, true, true);
				dialog.transform.localPosition = DispErrorMessagePosition;
				break;
		}
	}

	private static string ToServerID(long app)
	{
		string text = app.ToString();
		return text.Length > 4 ? text.Substring(0, 4) : text;
	}
}
