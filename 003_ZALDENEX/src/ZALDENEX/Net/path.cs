/*
 * Builds signed POST requests to the game server and limits how many run at once through a queue.
 * NetRequest fills its API object with the current content versions, OS, app and session id. It
 * then either hands itself to the net manager or, if the API is invalid, finishes at once with a
 * null connection. When the connection layer asks for the body, the player id is read from the
 * last cached result, the API is serialized and a checksum parameter is appended. The parsed
 * response is cached, and the caller's callback fires once. NetConnectCommandInfo picks the battle
 * host or the normal host from the API name, and NetRequestQueue drops duplicate requests and
 * starts queued ones only while a connection slot is free.
 */
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using ElbeRix.Unity;
using ElbeRix.Unity.Net;

namespace ZALDENEX.Net
{
	public class NetRequest
	{
		// constructor
		public NetRequest()
		{
			// A new request shows the loading indicator by default and is not connecting until a
			// connect call.
			IsDispNowLoading = true;
			IsConnecting = false;
		}

		static readonly string SECRET_KEY = "&secret_key=";
		static readonly string SECRET_KEY_VALUE = "YOUR_SECRET_KEY";

		/// <summary>
		/// Caller callback; DidLoadProc nulls it after invoking it, so it fires at most once per
		/// ConnectToServer or PrepareConnect.
		/// </summary>
		Action<NetResponse> m_didLoadDelegate;

		public ReqApiBase API { get; private set; }
		public string AccessTag { get; private set; }
		public bool IsDispNowLoading { get; set; }
		public bool IsConnecting { get; private set; }
		public NetResponse Response { get; private set; }

		/// <summary>
		/// If IsValid fails, DidLoadProc(null) runs synchronously, so didLoad is called before this
		/// method returns, with a response created from a null connection.
		/// </summary>
		public void ConnectToServer(ReqApiBase api, Action<NetResponse> didLoad)
		{
            API = api;
			m_didLoadDelegate = didLoad;
			AccessTag = api.ApiName;
			Response = null;

			IsConnecting = true;

			// Fills the version, OS and session fields before validation and before any post data
			// can be built from them.
			InitAPI();

			if (API.IsValid() == true)
			{
				ZALDENEXNetManager.SharedInstance.Connect(this);
			}
			else
			{
				DidLoadProc(null);
			}
		}

		/// <summary>
		/// Same setup as ConnectToServer without starting a connection; the caller starts it later,
		/// for example through NetRequestQueue. IsConnecting is set even when false is returned.
		/// </summary>
		public bool PrepareConnect(ReqApiBase api, Action<NetResponse> didLoad)
		{
            API = api;
			m_didLoadDelegate = didLoad;
			AccessTag = api.ApiName;
			Response = null;

			IsConnecting = true;

			InitAPI();


			return API.IsValid();

		}

        /// <summary>
        /// When the connection ends, DidLoadProc runs first, caching Response and firing the
        /// request's own callback, and only then the extra didLoad, which NetRequestQueue uses to
        /// free a slot.
        /// </summary>
        public ElbeRix.Unity.Net.MCNetConnectInfo CreateConnectInfo(Action<MCNetConnection> didLoad)
        {
            return new NetConnectCommandInfo(this, (con) =>
            {
                // リクエスト処理
                this.DidLoadProc(con);

                // 呼び元コールバック処理
                if (didLoad != null)
                    didLoad(con);

            })
            {
                // The body is built only when the connection layer asks for it, so the player id
                // is read at send time.
                GetPostDataMethod = this.GetPostData,
            };
        }

		public NetResponse ReceiveResult(MCNetConnection con)
		{
			// The first call parses and caches; later calls return the same object, so a response
			// already built from HTTPS data is not parsed again.
			if (Response != null)
				return Response;
		
			Response = NetResponse.Create(API.Command, con);

			return Response;
		}

		public NetResponse ReceiveResultFromHttps(byte[] data)
		{
			if (Response != null)
				return Response;

            IsConnecting = false;

			Response = NetResponse.CreateFromHttps(API.Command, data);

			return Response;
		}

		void InitAPI()
		{
			ZALDENEXApp app = ZALDENEXApp.SharedInstance;
			ZALDENEXNetManager netMng = ZALDENEXNetManager.SharedInstance;

			// 1 while the net manager uses dummy server responses, otherwise 0.
			API.debug = netMng.IsServerDummyResponse ? 1 : 0;

			VersionManager verMng = app.VersionManager;

			API.param_game = verMng.GetCurrentVersion(VersionType.param_game);
			API.param_other = verMng.GetCurrentVersion(VersionType.param_other);
			API.localize = verMng.GetCurrentVersion(VersionType.localize);
			API.abundle_card = verMng.GetCurrentVersion(VersionType.abundle_card);
			API.abundle_map = verMng.GetCurrentVersion(VersionType.abundle_map);
			API.abundle_itemicon = verMng.GetCurrentVersion(VersionType.abundle_itemicon);
			API.abundle_model = verMng.GetCurrentVersion(VersionType.abundle_model);
			API.abundle_battleeffect = verMng.GetCurrentVersion(VersionType.abundle_battleeffect);
			API.abundle_chara = verMng.GetCurrentVersion(VersionType.abundle_chara);
			API.abundle_charaicon = verMng.GetCurrentVersion(VersionType.abundle_charaicon);
			API.abundle_silhouetteicon = verMng.GetCurrentVersion(VersionType.abundle_silhouetteicon);
			API.abundle_attributeicon = verMng.GetCurrentVersion(VersionType.abundle_attributeicon);
			API.abundle_banner = verMng.GetCurrentVersion(VersionType.abundle_banner);
			API.eventdata = verMng.GetCurrentVersion(VersionType.eventdata);
			API.media_movie = verMng.GetCurrentVersion(VersionType.media_movie);
			API.app = (uint)verMng.GetCurrentData().app;
			API.os = ZALDENEXApp.RuntimeOS;
			API.session_id = GetSessionID();
			
		}

		int GetSessionID()
		{
			// Each request carries the session id issued by the most recent cached result.
			var id = ZALDENEXNetManager.SharedInstance.NetCaches.LastResultBase.NewSessionId;

			return id;
		}

		byte[] GetPostData()
		{
			if (API == null)
			{
				return new byte[0];
			}

			var rrc = ZALDENEXNetManager.SharedInstance.NetCaches.LastResultBase;
			API.player_id = rrc.PlayerId;

			var data = API.ToPostData();

			var postdata = data;
			postdata = CreatePostData(postdata);

			return System.Text.Encoding.UTF8.GetBytes(postdata);
		}

		string CreatePostData(string data)
		{
            // The checksum is the MD5 of the body followed by the key value. For a body "a=1" the
            // result is "a=1&secret_key=" plus 32 hex characters. In dummy-response mode the key
            // value itself is sent instead of a hash.
            var sumStr = SECRET_KEY + ToMD5HashString(data + SECRET_KEY_VALUE);
            if (ZALDENEXNetManager.SharedInstance.IsServerDummyResponse == true)
            {
                sumStr = SECRET_KEY + SECRET_KEY_VALUE;
            }

			return data + sumStr;
		}

		private static string ToMD5HashString(string source)
		{
			// The hash covers the URL-unescaped text, while the escaped text is what gets sent.
			source = WWW.UnEscapeURL(source);

			//MD5CryptoServiceProviderを使って、読み込んだテキストをMD5ハッシュに変換する
			System.Security.Cryptography.MD5CryptoServiceProvider md5CSP =
				new System.Security.Cryptography.MD5CryptoServiceProvider();
			byte[] data = md5CSP.ComputeHash(System.Text.Encoding.UTF8.GetBytes(source));
			//ハッシュ値からパスワードを作成する
			StringBuilder ret = new StringBuilder();
			// Each byte becomes two lowercase hex digits, so the 16-byte MD5 gives 32 characters.
			for (int i = 0; i < data.Length; i++)
			{
				//16進数に変換
				ret.Append(data[i].ToString("x2"));
			}

			return ret.ToString();
		}

		/// <summary>
		/// Order matters: the response is cached before IsConnecting is cleared and before the
		/// callback reads Response.
		/// </summary>
		private void DidLoadProc(MCNetConnection con)
		{
			ReceiveResult(con);

			IsConnecting = false;

			if (m_didLoadDelegate != null)
			{
				m_didLoadDelegate(Response);
				m_didLoadDelegate = null;
			}
		}

	}

	public static class ReqApiBaseExtension
	{
		public static NetRequest ConnectToServer(this ReqApiBase api, Action<NetResponse> didLoad)
		{
			var request = new NetRequest();
			request.ConnectToServer(api, didLoad);

			return request;
		}
	}
}



public class NetConnectCommandInfo : ElbeRix.Unity.Net.MCNetConnectInfo
{
    /// <summary>
    /// Matched as substrings with IndexOf, so any API name that contains one of these entries is
    /// sent to the battle URL.
    /// </summary>
    static string[] BATTLE_REQUEST = new string[]
    {
        "colosseum_battle",
        "mission_step",
        "mission_process",
        "mission_enter",
        "campaign_mission_step",
        "campaign_mission_process",
		"campaign_mission_enter",
    };

    public ZALDENEX.Net.NetRequest Request { get; private set; }
    public GetPostDataDelegate GetPostDataMethod;

    public NetConnectCommandInfo(ZALDENEX.Net.NetRequest request, Action<MCNetConnection> didLoad)
        : base()
    {
        Request = request;

        // Each miss sets the normal host and the first hit overwrites it with the battle URL and
        // stops the loop, so a name with no match ends on the normal host.
        foreach (var name in BATTLE_REQUEST)
        {
            if (request.API.ApiName.IndexOf(name) >= 0)
            {
                this.Url = ZALDENEXNetManager.SharedInstance.ACCESS_BATTLE_URL;
                break;
            }
            else
            {
                this.Url = ZALDENEXNetManager.SharedInstance.ACCESS_URL_HOST;
            }
        }

        // For example, ApiName "mission_step" gives the battle URL followed by
        // "/game/api/mission_step.php".
        this.Url = this.Url + "/game/api/" + request.API.ApiName + ".php";

        this.Tag = request.AccessTag;

        // The REQUEST data type tag is what NetRequestQueue.Clear uses to stop these connections.
        this.Priority = ElbeRix.Unity.Net.MCDownloadDataType.REQUEST.GetNetPriority();

        this.DataType = ElbeRix.Unity.Net.MCDownloadDataType.REQUEST.ToString();

        this.DidLoadDelegate = didLoad;

    }

    public override byte[] GetPostData()
    {
        return GetPostDataMethod();
    }

    /// <summary>
    /// Requests are always sent as POST.
    /// </summary>
    public override bool IsPost
    {
        get
        {
            return true;
        }
    }

    public delegate byte[] GetPostDataDelegate();
}



public class NetRequestQueue : MonoBehaviour
{
    //１フレームあたり接続可能回数
    public int MAX_CONNET_COUNT = 1;

    private bool m_bLoading = false;

    /// <summary>
    /// Free connection slots: decremented when a request starts and incremented in its completion
    /// callback.
    /// </summary>
    private int m_canConnectCount;
    
    public bool IsEmpty
    {
        get
        {
            return (m_connectQueue.Count <= 0);
        }
    }

    List<ZALDENEX.Net.NetRequest> m_connectQueue = new List<ZALDENEX.Net.NetRequest>();

    /// <summary>
    /// A request matching one already queued is silently dropped, and its callback never runs
    /// through this queue.
    /// </summary>
    public void Enqueue(ZALDENEX.Net.NetRequest request)
    {
        if (CheckSameAPI(request))
        {
            return;
        }

        m_connectQueue.Enqueue(request);
    }

    /// <summary>
    /// キューに入れようとしているAPIとセッションIDが同じAPIがキューに入っていたらtrue それ以外false
    /// </summary>
    bool CheckSameAPI(ZALDENEX.Net.NetRequest request)
    {
        foreach (var cTmp in m_connectQueue)
        {
            // A duplicate needs both the same session id and the same API name; the same API with
            // a different session id is queued again.
            if (cTmp.API.session_id == request.API.session_id && cTmp.API.ApiName == request.API.ApiName)
            {
                return (true);
            }
        }

        return false;
    }

    /// <summary>
    /// キューに積まれたものをすべて開放
    /// </summary>
    public void Clear()
    {
        m_connectQueue.Clear();

        // Also stops in-flight REQUEST connections in the shared manager and restores the full
        // slot count.
        MCNetManager.SharedInstance.StopForDataType(ElbeRix.Unity.Net.MCDownloadDataType.REQUEST.ToString());

        m_bLoading = false;
        m_canConnectCount = MAX_CONNET_COUNT;
    }

    void Awake()
    {
        // Keeps the queue alive across scene loads.
        UnityEngine.Object.DontDestroyOnLoad(this.gameObject);

        m_canConnectCount = MAX_CONNET_COUNT;
    }

    void LateUpdate()
    {
        if (m_connectQueue.Count <= 0)
            return;

        // Starts at most one request per frame, even when MAX_CONNET_COUNT is above 1.
        if (m_canConnectCount > 0)
        {
            Connect(m_connectQueue.Dequeue());
            m_bLoading = true;

            --m_canConnectCount;
        }
    }

    void Connect(ZALDENEX.Net.NetRequest request)
    {
        // The completion callback returns the slot, so the next queued request can start in a
        // later LateUpdate.
        var connectInfo = request.CreateConnectInfo((con) =>
        {
            this.m_bLoading = false;
            ++m_canConnectCount;
        });
        MCNetManager.SharedInstance.StartConnect(connectInfo);
    }
}
