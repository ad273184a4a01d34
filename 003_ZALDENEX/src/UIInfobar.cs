/*
 * Runs the top info bar: a clock, battery icons, the connection name, a back button, and a message
 * area handled by UIInfobarRecent and UIInfobarScroll. Attach instantiates and parents the prefab.
 * Init, which is guarded so it runs once and is also called from Start, finds the children and
 * picks a mode: back button, or battery/status. It also sets the anchor cameras and adds
 * UIInfobarRecent. Update then refreshes the clock each frame, the battery once a minute, and the
 * connection label whenever the type changes. SharedInstance is set in Init and Start and cleared
 * in OnDestroy.
 */
using System;
using UnityEngine;

public class UIInfobar : MonoBehaviour 
{
	[SerializeField]
	private UISprite[]				_UISpriteReturn = null;

	private bool					m_Init;

	/// <summary>
	/// 現在の時刻表示
	/// </summary>
	private UILabel					m_UILabelTime;

	private GameObject				m_Battery;
	/// <summary>
	/// The entries stay null in back-button mode. UpdateBattery checks the first entry to skip all
	/// battery work.
	/// </summary>
	private GameObject[] 			m_BatteryIcons = new GameObject[3];
	private GameObject				m_LineName;
	private GameObject				m_ConnectTime;
	private GameObject				m_BtnMes;
	private GameObject				m_objLineName;
	/// <summary>
	/// This holds the last type written by SetConnectionName. Update compares against it so the
	/// label is rewritten only when the type changes.
	/// </summary>
	private ConnectionInfo.EConnectType	m_ConnectionType;

	private UIInfobarRecent			m_Recent;
	private UIInfobarScroll			Scroll;

	private const int		BATTERY_ICON_MAX = 3;
	private const float		BATTERY_INTERVAL = 60.0f;
	/// <summary>
	/// It starts at BATTERY_INTERVAL and only grows, so the first UpdateBattery frame already
	/// passes the check and refreshes the icons.
	/// </summary>
	private float			m_BatteryTimer;

	public static UIInfobar	SharedInstance { get; private set; }

	/// <summary>
	/// インフォバーを生成して親に付ける
	/// </summary>
	/// <param name="infoBarBase">Info bar base.</param>
	/// <param name="parent">Parent.</param>
	public static UIInfobar Attach( GameObject infoBarBase , GameObject parent )
	{
		GameObject infoBarObj = GameObject.Instantiate ( infoBarBase ) as GameObject;

		ParentChild.MakeParentChild ( parent, infoBarObj );

		UIInfobar infobar = infoBarObj.GetComponent< UIInfobar >();
		// The component on the prefab is reused; one is added only when it is missing.
		if( infobar == null)
		{
			infobar = infoBarObj.AddComponent< UIInfobar >();
		}

		return infobar;
	}

	/// <summary>
	/// 戻るボタンの有効無効切り替え
	/// </summary>
	public bool BackButtonEnabled
	{
		set
		{
			this.m_BtnMes.GetComponent<UIButton>().isEnabled = value;
		}
	}

	/// <summary>
	/// メッセージ全体を非表示に切り替え
	/// </summary>
	public bool IsHideInformation
	{
		set
		{
			// The value is inverted: true hides the message area by turning off Scroll.isDisp.
			this.Scroll.isDisp = ! value;
		}
	}

	/// <summary>
	/// ボタンの有効無効を設定
	/// </summary>
	public static void SetBtnValid( bool isValid )
	{
		UIInfobar infobar = FindObjectOfType( typeof( UIInfobar ) ) as UIInfobar;
		if( infobar == null )
		{
			return;
		}

		// true re-enables the button only if a target and function are set (see BtnValid); false
		// greys it out.
		if( isValid == true )	infobar.BtnValid();
		else					infobar.BtnInvalid();
	}

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="btn"></param>
	public void Init(bool btn=false)
	{
		// When Init has already run, the later call from Start returns here, which avoids adding a
		// second UIButtonMessage and UIInfobarRecent.
		if (m_Init)
		{
			return;
		}

		m_BtnMes			= base.transform.FindChild("Right_Anchor_Battery/Button_Back").gameObject;
		m_Battery			= base.transform.FindChild("Right_Anchor_Battery/battery").gameObject;
		m_LineName			= base.transform.FindChild("Right_Anchor_Battery/text_line name").gameObject;
		m_ConnectTime		= base.transform.FindChild("Right_Anchor_Battery/time_connect time").gameObject;

		m_UILabelTime		= m_ConnectTime.GetComponent< UILabel >();

		for (int i = 0; i < BATTERY_ICON_MAX; ++i)
		{
			m_BatteryIcons[i] = null;
		}
		m_BatteryTimer = BATTERY_INTERVAL;

		UIButtonMessage button = m_BtnMes.AddComponent<UIButtonMessage>();
		button.MinimumRepeatTime = 0.2f;
		button.isConnectionCheck = true;
		
		// btn true keeps the back button and hides battery, line name and clock. Otherwise the
		// back button is hidden and the three battery icons are stored with icon_battery_3 first,
		// so index 0 is the highest-charge icon.
		if (btn)
		{
			m_Battery.SetActive(false);
			m_LineName.SetActive(false);
			m_ConnectTime.gameObject.SetActive(false);
		}
		else
		{
			// 戻るボタンを表示しない
			m_BtnMes.SetActive( false );

			// 右上に表示するバッテリ関連を表示
			m_BatteryIcons[0]	= base.transform.FindChild("Right_Anchor_Battery/battery/icon_battery_3").gameObject;
			m_BatteryIcons[1]	= base.transform.FindChild("Right_Anchor_Battery/battery/icon_battery_2").gameObject;
			m_BatteryIcons[2]	= base.transform.FindChild("Right_Anchor_Battery/battery/icon_battery_1").gameObject;
		}

		// カメラ再設定
		UIAnchor[] 	anchor	= this.transform.GetComponentsInChildren< UIAnchor >();
		// The camera comes from the nearest ancestor that has one (see GetUICamera).
		Camera camera	= this.GetUICamera();

		foreach( UIAnchor uiAnchor in anchor )
		{
			uiAnchor.uiCamera	= camera;
		}

		SetConnectionName(GameMng.Inst.ActivityPlugins.Connection.Type);


		m_Recent = this.gameObject.AddComponent< UIInfobarRecent >();
		m_Recent.Init();
		
		// Scroll comes from the prefab, and IsHideInformation writes through it.
		this.Scroll = this.gameObject.GetComponent< UIInfobarScroll >();
		
		m_Init = true;

		SharedInstance = this;
	}

	public void OverwriteLayerId(int layerId)
	{
	}
	
	/// <summary>
	/// レイヤー変更
	/// </summary>
	public void SetRecent()
	{
		m_Recent.SetRecent();
	}
	
	/// <summary>
	/// 狩りエリア選択用にレイヤー変更
	/// </summary>
	public void SetRecentForHuntSelect()
	{
		m_Recent.SetRecentForHuntSelect();
	}
	
	/// <summary>
	/// 狩りクエスト用にレイヤー変更
	/// </summary>
	public void SetRecentForHuntQuest()
	{
		m_Recent.SetRecentForHuntQuest();
	}

	/// <summary>
	/// メッセージセット）パラメータの埋め込み機能はない
	/// </summary>
	public void SetInformation( string text, bool isEncoding=true )
	{
		m_Recent.SetText( text, false, false, isEncoding );
	}
	
	public void ReplaceInformation( string target, string replace )
	{
		m_Recent.Replace( target, replace );
	}
	
	/// <summary>
	/// メッセージセット）パラメータの埋め込み機能有り
	/// </summary>
	public void FormatInfomation(string arg1,string arg2="",string arg3="",string arg4="")
	{
		// Unused arguments stay as empty strings, so Format always receives four entries.
		m_Recent.Format(new object[]{arg1,arg2,arg3,arg4});
	}
	
	/// <summary>
	/// ボタン押下時ファンクションをセット）
	/// </summary>
	public void SetBntFunction( GameObject tgt, string func )
	{
		// This works when m_BtnMes is null. Otherwise it stores target and function, then enables
		// the button only if both are usable. For example, a target with func "" leaves it
		// disabled.
		if (m_BtnMes != null)
		{
			this.m_BtnMes.GetComponent<UIButtonMessage>().target = tgt;
			this.m_BtnMes.GetComponent<UIButtonMessage>().functionName = func;
		}

		if( this.m_BtnMes == null)
		{
			return;
		}

		this.m_BtnMes.GetComponent<UIButtonMessage>().SetEnable( ( tgt != null && string.IsNullOrEmpty( func ) == false ) );
	}

	/// <summary>
	/// ボタンを無効表示にします）
	/// </summary>
	public void BtnInvalid()
	{
		// Every UIButton on the back button is disabled and then has UpdateColor called on it.
		UIButton[] buttons = this.m_BtnMes.GetComponents< UIButton >();
		foreach (UIButton button in buttons)
		{
			button.isEnabled = false;
			button.UpdateColor(false,false);
		}
	}

	/// <summary>
	/// ボタンを有効の状態に戻します）
	/// </summary>
	public void BtnValid()
	{
		UIButtonMessage btn = this.m_BtnMes.GetComponent< UIButtonMessage >();
		btn.SetEnable( ( btn.target != null && string.IsNullOrEmpty( btn.functionName ) == false ) );
	}

	public void BtnEnable()
	{
		// BtnEnable and BtnDisable are opposites: the back button and the status items (battery,
		// line name, clock) are never both shown.
		m_BtnMes.SetActive(true);

		m_Battery.SetActive(false);
		m_LineName.SetActive(false);
		m_ConnectTime.SetActive(false);
	}

	public void BtnDisable()
	{
		m_BtnMes.SetActive(false);
		
		m_Battery.SetActive(true);
		m_LineName.SetActive(true);
		m_ConnectTime.SetActive(true);
	}
	
	public void EnableReturn()
	{
		m_BtnMes.GetComponent<UIButton>().isEnabled = true;
		
		// _UISpriteReturn is set in the inspector. Enabled tints the sprites white, disabled tints
		// them gray.
		foreach(UISprite sprite in this._UISpriteReturn )
		{
			sprite.color = Color.white;
		}
	}

	public void DisableReturn()
	{
		m_BtnMes.GetComponent<UIButton>().isEnabled = false;
		
		foreach(UISprite sprite in this._UISpriteReturn )
		{
			sprite.color = Color.gray;
		}
	}

	public void SetDisp( bool disp )
	{
		//全体の表示状態
		this.gameObject.SetActive(disp);
	}

	public void SetDisp( bool disp, bool returnBtnEnable )
	{
		//全体の表示状態
		this.gameObject.SetActive(disp);
		
		//戻ルボタン制御
		if (returnBtnEnable)
		{
			this.BtnEnable();
		}
		else
		{
			this.BtnDisable();
		}
	}
	
	/// <summary>
	/// 遡ってUIカメラを探して行く
	/// </summary>
	private Camera GetUICamera()
	{
		// ルートをさかのぼってカメラを検索
		Camera cam		= null;
		// The search starts at the parent, not this object. It stops at the first Camera or at the
		// root and returns null if none is found.
		Transform trans	= base.transform.parent;
		do
		{
			cam			= trans.GetComponent< Camera >();
			trans		= trans.parent;
		}while( cam == null &&
				trans != null );

		return cam;
	}
	void Start()
	{
		this.Init();
		SharedInstance = this;
	}
	
	/// <summary>
	/// 時刻・バッテリー・接続状態の更新
	/// </summary>
	void Update () 
	{
		UpdateTime();
		UpdateBattery();

		if(GameMng.Inst.ActivityPlugins.Connection.Type != m_ConnectionType)
		{
			SetConnectionName(GameMng.Inst.ActivityPlugins.Connection.Type);
		}
	}

	/// <summary>
	/// 現在時刻の更新
	/// </summary>
	void UpdateTime()
	{
		// 現在時刻を取得して設定
		if( m_UILabelTime != null )
		{
			// This shows the local time in 24-hour form, for example "09:05".
			m_UILabelTime.text = DateTime.Now.ToString( "HH:mm" );
		}
	}

	/// <summary>
	/// バッテリー管理
	/// </summary>
	void UpdateBattery()
	{
		if (m_BatteryIcons[0] == null)
		{
			return;
		}
		
		// The timer resets to 0 after passing 60 seconds, so the icons refresh about once a
		// minute.
		m_BatteryTimer += Time.deltaTime;
		if (m_BatteryTimer > BATTERY_INTERVAL)
		{
			m_BatteryTimer = 0.0f;
			
			bool[] 		poeDisp = new bool[BATTERY_ICON_MAX];
			for (int i = 0; i < BATTERY_ICON_MAX; ++i)
			{
				poeDisp[i] = false;
			}
			
			int value = GameMng.Inst.ActivityPlugins.Battery.Value;
			
			// 残量に応じてアイコンを点灯
			if (value >= 75)
			{
				poeDisp[0] = true;
			}
			if (value >= 50)
			{
				poeDisp[1] = true;
			}
			if (value >= 25)
			{
				poeDisp[2] = true;
			}
			
			for (int i = 0; i < BATTERY_ICON_MAX; ++i)
			{
				m_BatteryIcons[i].SetActive(poeDisp[i]);
			}
		}
	}
	
	private void SetConnectionName(ConnectionInfo.EConnectType type)
	{
		// The line-name label is looked up lazily on the first call, because Init calls this
		// before m_objLineName is set.
		if(m_objLineName == null) 
		{
			m_objLineName = base.transform.FindChild("Right_Anchor_Battery/text_line name").gameObject;
			if(m_objLineName == null)
			{
				return;
			}
		}

		string	strName	= string.Empty;
		switch(type)
		{
		case ConnectionInfo.EConnectType.eMobile:
			strName = "3G/4G";
			break;
		case ConnectionInfo.EConnectType.eWifi:
			strName = "WiFi";
			break;
		case ConnectionInfo.EConnectType.eUnknown: 
			strName = "Unknown";
			break;
		case ConnectionInfo.EConnectType.eNoneConnection:
		default:
			// The NGUI colour tag shows a red × for no connection and for any type not listed.
			strName = "[FF0000]×";
			break;
		}

		m_objLineName.GetComponent<UILabel>().text = strName;
		m_ConnectionType = type;
	}


	private void OnDestroy()
	{
		// Clearing the static keeps later lookups from reaching a destroyed bar.
		SharedInstance = null;
	}
}
