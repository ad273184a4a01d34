/*
 * Shows a web page inside a modal dialog built from a prefab. Open maps a URL enum to an address,
 * creates the prefab, adds this component and calls Init. Init sets up scaling and a
 * Dialog_DispAction. The native web window is created, and the close button enabled, only when the
 * dialog reports that it has opened. Closing can come from a "WebViewClose" message or from Update
 * finding the window closed. It closes the web window and then the dialog, whose close callback
 * runs the caller's callback and destroys the object.
 */
using UnityEngine;

/// <summary>
/// WebView簡易クラス
/// </summary>
public class UIWebView : MonoBehaviour
{
	/// <summary>
	/// Makes Init run only once per instance.
	/// </summary>
	private bool m_Init = false;
	private WebViewWindow m_WVWindow = null;
	/// <summary>
	/// Holds the wrapped callback built in the string overload of Open, which logs and then calls
	/// the caller's action.
	/// </summary>
	private System.Action m_DidEnd = null;

	private UIButton m_UIButtonClose = null;
	private Texture m_Texture = null;
	private Transform m_BtnRT = null;
	private Transform m_BtnLB = null;
	private Camera m_Cam = null;

	/// <summary>
	/// Two integer parameters for URL builders; Colosseum_Reward uses both, while Campaign_Info and
	/// ZOMB_Invite use only value0.
	/// </summary>
	public class UrlValue
	{
		public UrlValue( int val0 = 0, int val1 = 0 )
		{
			this.value0 = val0;
			this.value1 = val1;
		}

		public int value0 { get; private set; }
		public int value1 { get; private set; }
	}

	public static UIWebView Open( WebViewDefine.URL url, System.Action didEnd = null )
	{
		// Passes zeroed values, so parameterised URLs get 0 arguments.
		return Open( url, new UrlValue(), didEnd );
	}

	public static UIWebView Open( WebViewDefine.URL url, UrlValue val, System.Action didEnd = null )
	{
		string strUrl = string.Empty;
		switch( url ) {
		// Unknown enum values fall through to the index page.
		default:
		case WebViewDefine.URL.Title_Campain:
		case WebViewDefine.URL.Title_Help:		strUrl = ZALDENEXWebAPI.urlIndex(); break;
		case WebViewDefine.URL.Title_Bonus:		strUrl = ZALDENEXWebAPI.urlLoginBonus(); break;
		case WebViewDefine.URL.Colosseum_Rule:	strUrl = ZALDENEXWebAPI.urlColosseumTop(); break;
		case WebViewDefine.URL.Colosseum_Reward:strUrl = ZALDENEXWebAPI.urlColosseumReward( val.value0, val.value1 ); break;
		case WebViewDefine.URL.Ajito_Info:		strUrl = ZALDENEXWebAPI.urlIndex(); break;
		case WebViewDefine.URL.Campaign_Info:	strUrl = ZALDENEXWebAPI.urlCampaign( val.value0 ); break;
		case WebViewDefine.URL.ZOMB_Invite:		strUrl = ZALDENEXWebAPI.urlInvite( val.value0 ); break;
		}
		return Open( strUrl, didEnd );
	}	

	public static UIWebView Open( string url, System.Action didEnd = null )
	{
		SmartBeat.SmartBeatBehaviour.leaveBreadclumb( "[UIWebView]Open: " + url );

		// Prefab生成
		GameObject obj = GameObject.Instantiate( MCSceneAssets.Load( "Common/WebView/UIWebView" ) ) as GameObject;
		// The component is added at runtime to the new prefab instance rather than coming with the
		// prefab.
		UIWebView view = obj.AddComponent<UIWebView>();
		view.Init( url,
			() => {
				SmartBeat.SmartBeatBehaviour.leaveBreadclumb( "[UIWebView] Webview did closed..." );
				if( didEnd != null ) {
					didEnd();
				}
			} );

		return view;
	}

	public bool IsOpen
	{
		get
		{ 
			// Valid only after the dialog has opened, because m_WVWindow is assigned in
			// CreateWindow.
			return m_WVWindow.IsOpen;
		}

		private set { }
	}

	// 閉じる処理を行ったかどうか
	private bool m_IsClose = false;

	// Use this for initialization
	void Start()
	{
	}

	// Update is called once per frame
	void Update()
	{
		// ボタンを押したかーーー
		if( m_WVWindow != null && m_IsClose == false ) {
			// ウィンドウが閉じていたら
			if( m_WVWindow.IsClose() ) {
				// 閉じた
				m_IsClose = true;
				// m_IsClose is set first so BtnClose runs only once.
				BtnClose();
			}
		}
	}

	void Init( string url, System.Action didEnd )
	{
		if( m_Init ) {
			return;
		}

		m_DidEnd = didEnd;

		m_UIButtonClose = this.transform.FindChild( "Anchor/Panel/webview/CloseButton" ).GetComponent<UIButton>();
		// Stays disabled until DidOpen creates the web window.
		m_UIButtonClose.isEnabled = false;

		// NGUI拡縮
		GameObject aspectScale = this.transform.FindChild( "Anchor/Panel/webview" ).gameObject;
		NGUIUtilAspectScale scale = aspectScale.AddComponent<NGUIUtilAspectScale>();
		scale.Init();

		// モーダルウィンドウ的なもの
		Dialog_DispAction action = this.gameObject.AddComponent<Dialog_DispAction>();
		action.Init( this.transform.FindChild( "Anchor/Panel" ).gameObject );
		// The web window is created only after the dialog's open step completes.
		action.DidOpen = () => {
			// ウィンドウ生成
			this.CreateWindow( url );
			// ボタンを有効に
			m_UIButtonClose.isEnabled = true;
		};

		// RunDestroy is tied to the dialog's close, so the caller's callback fires after the modal
		// closes.
		action.DidClose = () => {
			RunDestroy();
		};

		// 開く！
		action.Open();

		m_Init = true;
		// Records the open time that isSafeTimePassed measures from.
		m_openTime = Time.time;
	}

	void CreateWindow( string url )
	{
		// WebView生成
		m_WVWindow = this.gameObject.AddComponent<WebViewWindow>();
		// The corner transforms passed here mark the view area and the close button area.
		m_WVWindow.Init( GameMng.Inst.Scene.UICam,
                         this.transform.FindChild( "Anchor/Panel/webview/ViewRightTop" ),
                         this.transform.FindChild( "Anchor/Panel/webview/ViewLeftBottom" ),
                         this.transform.FindChild( "Anchor/Panel/webview/CloseButton/CloseButtonRT" ),
                         this.transform.FindChild( "Anchor/Panel/webview/CloseButton/CloseButtonLB" ),
                         ( message ) => {
        	// WebView AppクローズコールバックinWebviewクローズ
        	if( message.Equals( "WebViewClose" ) ) {
        		// Lets the page close itself by sending this exact message.
        		this.BtnClose();
        	}
                         } );
		// The URL is set before Show.
		m_WVWindow.SetURL( url );

		m_WVWindow.Show();
	}

	/// <summary>
	/// 閉じるボタンを押した時の処理
	/// </summary>
	private void BtnClose()
	{
		if( m_UIButtonClose != null ) {
			m_UIButtonClose.isEnabled = false;
		}

		// WebViewを閉じる
		m_WVWindow.Close( true );

		// モーダル閉じる
		Dialog_DispAction action = this.transform.GetComponent<Dialog_DispAction>();
		// Closing the dialog leads to the DidClose callback set in Init.
		action.Close();
	}

	// 破棄ーー
	void RunDestroy()
	{
		if( m_DidEnd != null ) {
			// The callback runs before the object is destroyed.
			m_DidEnd();
		}
		GameObject.Destroy( this.gameObject );
	}

	private Rect m_Rect = new Rect();

	// ボタンを押して開く時の待機時間トライアルver.
	private float m_openTime = -1.0f;
	/// <summary>
	/// True once more than 1 second has passed since Init; for example, if opened at 5.0, it is
	/// false at 5.8 and true at 6.2.
	/// </summary>
	public bool isSafeTimePassed()
	{
		float deltaTime = Time.time - m_openTime;
		if( deltaTime > 1.0f ) {
			return true;
		}

		return false;
	}
}
