/*
 * Builds the top header, which shows money (GP), coins, energy with its maximum and the recovery
 * countdown. Open creates it under the "UIHeaderAnchor" object and runs Init, which finds the
 * labels by child path. Update then reads player info every frame to refresh them. The flags
 * behind isUpdate and isHpUpdate gate the GP animation and the energy labels, and
 * ReserveUpdateState turns both flags back on after a timer. While a tutorial is running, every
 * button is disabled again on each frame.
 */
using System;
using UnityEngine;

public class UIHeader : MCView, IDisposable
{
	UILabel m_UILabelMoney;
	UILabel m_UILabelCoin;
	UILabel m_UILabelEnergy;
	UILabel m_UILabelEnergyMax;
	UILabel m_UILabelRecoverTime;
	LabelCountAnim m_LabelAnim;

	UnityEngine.GameObject m_IconApOver = null;
	
	/// <summary>
	/// m_isHpUpdate gates the energy labels in UpdateRestTime and m_isMoneyUpdate gates the GP
	/// animation in UpdateMoney. isUpdate sets both at once.
	/// </summary>
	bool m_isHpUpdate;
	bool m_isMoneyUpdate;
	
	bool m_isTutorial;
	/// <summary>
	/// This is non-null only from ReserveUpdateState until UpdateState sees the timer fire, then
	/// clears it and sets isUpdate.
	/// </summary>
	Timer m_UpdateReserver;

	public event Action DidOpenRecover;

	public event Action DidCloseRecover;

	UIButtonMessage[] m_btns;

	public static UIHeader SharedInstance;

	/// <summary>
	/// ヘッダーの作成
	/// </summary>
	public static UIHeader Open()
	{
		// ヘッダーの親アンカー
		GameObject anchor = GameObject.Find("UIHeaderAnchor");

		// ヘッダーの作成
		GameObject header = MCUIManager.CreateChild(anchor, MCSceneAssets.Load<GameObject>("Common/UI/UIHeader"));
		UIHeader uiHeader = header.AddComponent<UIHeader>();
		uiHeader.Init();

		return uiHeader;
	}

	/// <summary>
	/// ヘッダーのボタンを、tryで操作（ヘッダーがあるかどうかチェックする）
	/// </summary>
	public static void TrySetButtonCtrl( bool isEnable )
	{
		// With no header present, the call does nothing.
		UIHeader header = FindObjectOfType< UIHeader >();
		if( header == null )
		{
			return;
		}

		header.SetButtonEnable( isEnable );
	}

	/// <summary>
	/// While zero or above, this value is shown in place of PlayerInfo.HP. The default -1, or any
	/// negative value, shows the real HP.
	/// </summary>
	public int temporaryHP = -1;

	void Awake()
	{
		// AddComponent in Open runs Awake immediately, so SharedInstance and the anchor cameras
		// are set before Init runs.
		SharedInstance = this;

		this.SetUIAnchorCamera( this.FindCameraForParent( base.transform ) );
	}

	public void Dispose()
	{
		DidOpenRecover = null;
		DidCloseRecover = null;

		UnityEngine.Object.Destroy(gameObject);
	}

	/// <summary>
	/// ルート親からカメラを探す
	/// </summary>
	public Camera FindCameraForParent( Transform t )
	{
		Camera cam = t.GetComponent< Camera >();
		if( cam != null )
		{
			return cam;
		}

		// The search starts at the given transform itself and returns the first Camera found while
		// walking up the parents.
		return this.FindCameraForParent( t.parent );
	}

	/// <summary>
	/// UIAnchor のカメラを設定する
	/// </summary>
	public void SetUIAnchorCamera( Camera cam )
	{
		foreach( UIAnchor anchor in base.GetComponentsInChildren< UIAnchor >( true ) )
		{
			anchor.uiCamera	= cam;
		}
	}

	public void DidTapPay()
	{
		// フェード中なら押せなくする
		if ( AppMng.Inst.GraphicsMng.Fade.IsOpen == false )
		{
			return;
		}

		ScenePay.GoToScenePay(null);
	}

	/// <summary>
	/// エナジー回復をタップ
	/// </summary>
	public void DidTapRecover()
	{
		// フェード中なら押せなくする
		if ( AppMng.Inst.GraphicsMng.Fade.IsOpen == false )
		{
			return;
		}

		// DidOpenRecover fires before the shop opens. DidCloseRecover is forwarded from the shop's
		// DidClose. If Open returns null, no close event is wired.
		if (DidOpenRecover != null)
		{
			DidOpenRecover();
		}

		UIRecoverShop shop = UIRecoverShop.Open();
		if (shop != null)
		{
			shop.DidClose = delegate
			{
				if (DidCloseRecover != null)
				{
					DidCloseRecover();
				}
			};
		}
	}

	public bool isUpdate 
	{
		get
		{
			// The getter is true only when both flags are on. For example, after isHpUpdate =
			// false, isUpdate reads false even though money updates continue.
			return m_isHpUpdate && m_isMoneyUpdate;
		}

		set 
		{
			m_isHpUpdate = value;
			m_isMoneyUpdate = value;
		}
	}

	public bool isHpUpdate
	{
		get
		{
			return m_isHpUpdate;
		}

		set
		{
			m_isHpUpdate = value;
		}
	}
	
	public void Init()
	{
		m_isTutorial = GameMng.Inst.TutorialMng.IsExec();

		//--- buttons ---//
		m_btns = transform.GetComponentsInChildren<UIButtonMessage>();

		//--- label money ---//
		m_UILabelMoney = base.transform.FindChild("Left_Anchor_Mony/num_money").gameObject.GetComponent<UILabel>();

		m_LabelAnim	= m_UILabelMoney.gameObject.AddComponent< LabelCountAnim >();
		m_LabelAnim.Delay		= 0f;
		m_LabelAnim.Duration	= 0f;

		//--- label coin ---//
		m_UILabelCoin = base.transform.FindChild("Coin/num_coin").gameObject.GetComponent<UILabel>();

		//--- label battery ---//
		m_UILabelEnergy = base.transform.FindChild("Right_Anchor_energy/energy/num_energy").gameObject.GetComponent<UILabel>();
		m_UILabelEnergyMax = base.transform.FindChild("Right_Anchor_energy/energy/num_energy_max").gameObject.GetComponent<UILabel>();
		m_UILabelRecoverTime = base.transform.FindChild("Right_Anchor_energy/energy/num_recover_time").gameObject.GetComponent<UILabel>();

		//--- AP超え時のアイコン ---//
		this.m_IconApOver = base.transform.FindChild("Right_Anchor_energy/energy/Icon_ApOver").gameObject;

		//---------------//
		//Use Energy 初期非表示
		base.transform.FindChild("Right_Anchor_energy/UseEnergy/num_usepower").gameObject.SetActive(false);

		UpdateTutorial();

		// Init ends with both refresh paths enabled.
		isUpdate = true;
	}

	public void SetRecoverButton(GameObject target, string functionName)
	{
		UIButtonMessage button = base.transform.FindChild("Right_Anchor_energy/Button_recover").GetComponent<UIButtonMessage>();
		// The component already on the button is reused; one is added only when it is missing.
		if (button == null)
		{
			button = base.transform.FindChild("Right_Anchor_energy/Button_recover").gameObject.AddComponent<UIButtonMessage>();
		}

		button.target = target;
		button.functionName = functionName;
	}

	public void PlaySubEnergy(int val, float delay)
	{
		// Forces the value to be zero or negative, so 5 and -5 both display as -5.
		if (val > 0)
		{
			val *= -1;
		}

		var addEnergy = UIAddEnergy.Open(val,delay);
		addEnergy.transform.parent			= base.transform.FindChild("Right_Anchor_energy").transform;
		addEnergy.transform.localScale		= Vector3.one;
		// z = -500 is the same forward depth that SetTutorialEnergyPosition uses to bring the
		// energy display to the front.
		addEnergy.transform.localPosition	= new Vector3(0.0f, 0.0f, -500.0f);
	}
	
	/// <summary>
	/// チュートリアル分岐点の時は AP の値段が前に出きてくるようにする
	/// </summary>
	public void SetTutorialEnergyPosition(bool disp)
	{
		GameObject energy = base.transform.FindChild("Right_Anchor_energy/energy").gameObject;
		var pos = energy.transform.localPosition;
		if (disp == true)
		{
			pos.z = -500.0f;
		}
		else
		{
			pos.z = -10.0f;
		}
		energy.transform.localPosition = pos;
	}
	
	public void ReserveUpdateState(float ragTime)
	{
		// When both flags are already on, no timer is made. Otherwise the new timer replaces any
		// pending one.
		if (isUpdate)
		{
			return;
		}
		
		m_UpdateReserver = new Timer(true,ragTime);
	}

	void Update()
	{
		// UpdateState runs first so that a reserved re-enable applies to this frame's label
		// updates.
		UpdateState();
		UpdateMoney();
		UpdateCoint();
		UpdateRestTime();
		UpdateTutorial();
	}

	void UpdateState()
	{
		if (m_UpdateReserver == null)
		{
			return;
		}

		if (!m_UpdateReserver.Update())
		{
			return;
		}

		m_UpdateReserver = null;
		isUpdate = true;
	}
	
	void UpdateMoney()
	{
		if (m_isTutorial == true)
		{
			// The tutorial shows GP minus 100. For example, GP 1200 displays 1100. At the
			// eBeforeMission step, 1100 animates to 1200 once, recorded by SetEndUpdateCoin. After
			// that, or at other steps once TutorialCount is 4 or more, control falls through to
			// the normal animation.
			int before = GameMng.Inst.PlayerInfo.Value.GP - 100;
			
			// 戦闘チュートリアルが終わっている時
			if( GameMng.Inst.PlayerInfo.TutorialCount >= 4 )
			{
				// ミッション前のステップでは一度だけアニメーションさせる
				if( TutorialMng.Inst.Home.TutorialStep == (int)TutorialDefine.ETutorialEvent.eBeforeMission )
				{
					if (TutorialMng.Inst.Home.GetEndUpdateCoin() == false)
					{
						m_LabelAnim.StartValue	= before;
						m_LabelAnim.EndValue	= GameMng.Inst.PlayerInfo.Value.GP;
						m_LabelAnim.Play();
						TutorialMng.Inst.Home.SetEndUpdateCoin();
						return;
					}
				}
			}
			else
			{
				// チュートリアル中はアニメーションさせない
				m_UILabelMoney.text = before.ToString();
				
				return;
			}
		}

		// GPアニメーション
		if( m_isMoneyUpdate && !m_LabelAnim.isAnim)
		{
			m_LabelAnim.StartValue	= GameMng.Inst.PlayerInfo.Value.LastGP;
			m_LabelAnim.EndValue	= GameMng.Inst.PlayerInfo.Value.GP;
			m_LabelAnim.Play();

			GameMng.Inst.PlayerInfo.Value.SynchroGP();
		}
	}
	
	void UpdateCoint()
	{
		// The coin label is rewritten every frame without animation and ignores the update flags.
		m_UILabelCoin.text = GameMng.Inst.PlayerInfo.Value.Coin.ToString();
	}
	
	void UpdateRestTime()
	{
		if (isHpUpdate)
		{
			// AP
			if (this.temporaryHP >= 0)
			{
				this.m_UILabelEnergy.text = temporaryHP.ToString();

				// AP超え時は数値部分の色を変更
				if (this.temporaryHP > GameMng.Inst.PlayerInfo.HPMax)
				{
					this.m_IconApOver.SetActive(true);
					this.m_UILabelEnergy.color = new Color(255.0f / 255.0f, 81.0f / 255.0f, 23.0f / 255.0f);
				}
				else
				{
					this.m_IconApOver.SetActive(false);
					this.m_UILabelEnergy.color = new Color(23.0f / 255.0f, 255.0f / 255.0f, 138.0f / 255.0f);
				}
			}
			else
			{
				this.m_UILabelEnergy.text = GameMng.Inst.PlayerInfo.HP.ToString();

				// AP超え時は数値部分の色を変更
				if (GameMng.Inst.PlayerInfo.HP > GameMng.Inst.PlayerInfo.HPMax)
				{
					this.m_IconApOver.SetActive(true);
					this.m_UILabelEnergy.color = new Color(255.0f / 255.0f, 81.0f / 255.0f, 23.0f / 255.0f);
				}
				else
				{
					this.m_IconApOver.SetActive(false);
					this.m_UILabelEnergy.color = new Color(23.0f / 255.0f, 255.0f / 255.0f, 138.0f / 255.0f);
				}
			}

			// APMax
			this.m_UILabelEnergyMax.text = GameMng.Inst.PlayerInfo.HPMax.ToString();
		}

		// 回復までの時間
		float restTime	= GameMng.Inst.PlayerInfo.RestTime;
		// The countdown updates whatever the flags say. For example, restTime 125.7 gives min 2
		// and sec 5, shown as "2:05".
		int min			= (int)(restTime / 60);
		int sec 		= (int)(restTime % 60);
		// 分:秒で表示
		this.m_UILabelRecoverTime.text = min.ToString("0") + ":" + sec.ToString("00");
	}

	void UpdateTutorial()
	{
		if (m_isTutorial == false)
		{
			return;
		}

		// m_isTutorial is cached in Init. While it is set, any button enabled elsewhere is
		// disabled again on the next frame.
		UIButton[] btns = transform.GetComponentsInChildren<UIButton>();
		foreach (UIButton btn in btns)
		{
			btn.isEnabled = false;
		}
	}

	/// <summary>
	/// ボタンの押せるかどうか
	/// </summary>
	private void SetButtonEnable( bool isEnable )
	{
		// m_btns is collected once in Init, so buttons added later are not affected.
		foreach ( UIButtonMessage btn in m_btns )
		{
			btn.SetEnable( isEnable );
		}
	}
}
