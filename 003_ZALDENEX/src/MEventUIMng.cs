/*
 * Manages the UI shown for mission events. Init wires a tap callback onto the coin button, adds
 * fade and move tweens to the coin icon, hides everything and finds the nearest ancestor camera.
 * Disp hides all UI, then opens the window for one event type and subscribes to its callbacks.
 * Those callbacks record the tapped button in TapBtn and tween completion in isTweenEnd, for
 * callers to poll. DispAppend shows a reward icon and plays its rise animation, while isAnim and
 * isParticle report running effects.
 */
using UnityEngine;

/// <summary>
/// 各イベントのUI管理クラス
/// <see cref="MEventMng"/>
/// prefabを配置して使用する</summary>
public class MEventUIMng : MonoBehaviour
{
	//----------------------------------------------------------------------
	// Define
	//----------------------------------------------------------------------

	// UI種別.
	private enum EEventUI
	{
		eItem_Coin,			// コイン獲得アイコン.
		eItem_EventGimick,	// イベント専用ギミックアイコン.
		eBtn_Coin,			// コイン獲得ボタン.

		/// <summary>
		/// Undisp walks every value below eMax, and GetObject returns null for any value without a
		/// case, so each entry here needs a case there.
		/// </summary>
		eMax
	}



	// イベントタイプ.
	public enum EEvent
	{
		eCamp,			// キャンプ.
		eMine,			// 地雷攻めホールド.
		eFall,			// 落ちてる最中(ボタン連打).
		eSensor,		// センサー(現在は表示なし).
		eShortCutUp,	// ショートカット(隠しドア上).
		eShortCutDown,	// ショートカット(隠しドア下).
        eFood,          // 食料.
		eMine_Burn,		// 焼けた地雷.
        eBrunch,        //分かれ道（ヒントイベントのみ）
		eBattle_Weak,	// 弱体化戦闘
	}


	public enum EAppendIcon
	{
		eItem_Coin = 0,
		eItem_Colosseum,
		eItem_Drink,
		eItem_HuntN,
		eItem_HuntS,
		eItem_Other,
	}

	// ボタン.
	public enum EBtn
	{
		eMine_Blue,		// 青線.
		eMine_Red,		// 赤線.
		eSC_Use,		// ショートカット使用.
		eSc_Nouse,		// ショートカット不使用.
		eCoin,			// コインボタン.

		/// <summary>
		/// This is the value of TapBtn while no tap has been recorded; Undisp and ResetTap restore
		/// it.
		/// </summary>
		eNone,			// そのほか.
	}





    //----------------------------------------------------------------------
    // Field.
	//----------------------------------------------------------------------
	[SerializeField] private GameObject _ItemCoinObj;			// コイン獲得アイコン.
	[SerializeField] private GameObject _ItemEvGimmickObj;		// イベント専用ギミックアイコン.
	[SerializeField] private GameObject _BtnCoinObj;			// コイン獲得ボタン.
	[SerializeField] private UIPanel	_SkipBattleObj;			// スキップ中表示.
	[SerializeField] private UIPanel	_CoinTossEndObj;		// コイントス終了.

	// ボタン.
	private MUIFall			m_FSlider = null;

	// システム.
	private bool			m_isInit = false;					// 初期化してるかどうか.
	private Animation		m_Anim = null;						// キャンプイベントのアニメーション.
	private ParticleSystem	m_Particle = null;					// キャンプイベントのパーティクル.
	/// <summary>
	/// True from opening the burn effect until its didEnd callback, so isParticle reports true even
	/// without a particle system.
	/// </summary>
	private bool			m_isEffect = false;					// エフェクトの表示.
	private ItemIconAtlas	m_ItemAtlas = new ItemIconAtlas();	// 素材アイコン.

    // 報酬獲得アイコンの移動位置.
    private Vector3 ITEM_RUBBLE_FROM_POS   = new Vector3(  0f, 0f, -10f);
    private Vector3 ITEM_RUBBLE_TO_POS     = new Vector3(  0f, 120f, -10f);
    /// <summary>
    /// Treasure icons start 50 units left of and 40 units below the rubble ones, so they rise 160
    /// units to the same height instead of 120.
    /// </summary>
    private Vector3 ITEM_TREASURE_FROM_POS = new Vector3(-50f, -40f, -10f);
    private Vector3 ITEM_TREASURE_TO_POS   = new Vector3(-50f, 120f, -10f);

	private Camera m_UICamera = null;	// 親階層を辿って探した2D用のCameraを記憶しておく.




    //----------------------------------------------------------------------
    // Property.
	//----------------------------------------------------------------------
    public bool isDisp { get; private set; }			// イベントUI表示中かどうか.
	public bool isTweenEnd { get; private set; }		// トゥイーン終了済みフラグ.
	public bool isAnim{											// アニメ中.
		get{
			if (m_Anim == null)	{
				return false;
			}

			return m_Anim.isPlaying;
		}
	}
	public bool isParticle{										// パーティクル中.
		get{
			if (m_isEffect)	{
				return true;
			}

			if (m_Particle == null)	{
				return false;
			}

			return m_Particle.isPlaying;
		}
	}
	public bool isCoinEnable{ get; set;}						// コインが利用できるか.

	// どのボタンが押されたか.
	public EBtn TapBtn{get; private set;}

	// ボタンスライダー(落下中限定)
	public MUIFall Fall{
		get{return m_FSlider;}
	}
	public MUIFallSlider FallSlider{
		// Null while no fall UI is open, since the fall window's DidClose clears m_FSlider.
		get{return m_FSlider != null ? m_FSlider.Slider : null;}
	}

	//<2D用カメラ.
	public Camera Camera_2D { get { return m_UICamera; } }





    //----------------------------------------------------------------------
    // Method.
	//----------------------------------------------------------------------
    void Start()
    {
		isCoinEnable = false;
    }

    void Update()
    {}

	// 初期化.
	public void Init()
	{
		m_isInit = true;
        InnerInit();

		m_ItemAtlas.Init(null);

		enabled = true;
	}


	
	//----------------------------------------------------------------------
	// 内部関数群

	// 初期化.
	private void InnerInit()
	{
		
		// コイン使用可能フラグ.
		isCoinEnable = false;

		// ボタンセット.
		SetBtnMessage(EEventUI.eBtn_Coin);

		// Keeps the current z but moves the panel to the origin in x and y.
		base.transform.localPosition = new Vector3( 0f, 0f, base.transform.localPosition.z);


		// Only the coin icon gets tweens, and DispAppend relies on them existing.
		SetTweenForItem(_ItemCoinObj);

		
		// 表示リセット.
		m_isInit = false;
		// m_isInit is cleared first because Undisp returns at once while it is set; Init leaves it
		// false.
		Undisp();

		// 階層を辿って2D用Cameraを探し記憶しておく.
		{
			Transform	parent = this.gameObject.transform.parent;
			Camera 		findCamera = null;
			// Walks up from the parent until one has a Camera; if none does, m_UICamera stays null
			// and the windows opened by Disp receive null.
			while(parent != null)
			{
				findCamera = parent.GetComponent<Camera>();
				if(findCamera != null)
					break;
				parent = parent.parent;
			}
			m_UICamera = findCamera;
		}
	}

	// 表示を全て消す.
	public void Undisp()
	{
		if (m_isInit)
		{
			return;
		}

		for (EEventUI i = EEventUI.eItem_Coin; i < EEventUI.eMax; ++i)
		{
			GameObject obj = GetObject(i);
			obj.SetActive(false);
		}

		isDisp = false;
		isTweenEnd = false;
		TapBtn = EBtn.eNone;

		m_Anim = null;
		m_Particle = null;

		//階段ボタン消す.
		MUIMine.Close();
		MUIFall.Close();
		MUIWeak.Close();

		MUICamp.Close();

		MUIFood.Close();

		MUIShotcut.Close();
	}

	// イベント表示.
	public void Disp(EEvent eventType, bool bOption = true)
	{
		// Undisp resets TapBtn to eNone and isTweenEnd to false, and closes the other event
		// windows before one is opened.
		Undisp();

		isDisp = true;

		switch (eventType)
		{
		case EEvent.eCamp:
			MUICamp.Open (m_UICamera);
			break;

		case EEvent.eMine:
			MUIMine mui = MUIMine.Open (Camera_2D);
			// A blue or red tap records the choice and clears isTweenEnd, which DidFinish sets
			// again, so a caller can wait for TapBtn and then for isTweenEnd.
			mui.DidBlue += delegate() {
				TapBtn = EBtn.eMine_Blue;
				isTweenEnd = false;
			};
			mui.DidRed += delegate() {
				TapBtn = EBtn.eMine_Red;
				isTweenEnd = false;
			};
			mui.DidFinish += delegate() {
				isTweenEnd = true;
			};
			break;

		case EEvent.eFall:
			m_FSlider = MUIFall.Open (Camera_2D);
			// Dropping the reference on close keeps Fall and FallSlider from returning a closed
			// window.
			m_FSlider.DidClose += () => {
				m_FSlider = null;
			};
			break;

		case EEvent.eSensor:
			//ない

			// いらないっす.
			isDisp = false;
			break;

		case EEvent.eFood:
			MUIFood.Open(m_UICamera);
			break;

		case EEvent.eShortCutUp:
			MUIShotcut scUp = MUIShotcut.Open(m_UICamera,true,bOption);
			scUp.DidUse +=	 delegate() {TapBtn=EBtn.eSC_Use;  isTweenEnd = false;};
			// Declining only records the tap and, unlike DidUse, leaves isTweenEnd untouched.
			scUp.DidNouse += delegate() {TapBtn=EBtn.eSc_Nouse; };
			scUp.DidAnimEnd += delegate() {isTweenEnd = true;};

			break;

		case EEvent.eShortCutDown:
			MUIShotcut scDown = MUIShotcut.Open(m_UICamera, false, bOption);
			scDown.DidUse += delegate() { TapBtn = EBtn.eSC_Use; isTweenEnd = false; };
			scDown.DidNouse += delegate() { TapBtn = EBtn.eSc_Nouse; };
			scDown.DidAnimEnd += delegate() { isTweenEnd = true; };

			break;

		case EEvent.eMine_Burn:
			MUIEffectBurn eb = MUIEffectBurn.Open();
			m_isEffect = true;
			// The effect object is destroyed here on completion, which also stops isParticle
			// reporting true.
			eb.didEnd += delegate()
			{
				m_isEffect = false;
				
				MonoBehaviour.Destroy (eb.gameObject);
			};

			break;

        // The coin button shows only when bOption and isCoinEnable are both true; Start and Init
        // reset isCoinEnable to false, so it needs setting after Init for the button to appear.
        case EEvent.eBrunch:

            // コイン獲得アイコン表示.
			if( bOption && isCoinEnable )
			{
                _BtnCoinObj.SetActive( true);
            }

            break;

		case EEvent.eBattle_Weak:
			
			MUIWeak.Open(m_UICamera);

			break;

		default:
			isDisp = false;
			break;
		}
	}

	//適正値出すならコレ
	public void DispAppend(int itemType, int templateID, bool isTreasure = false)
	{
		if (itemType == 0 ){ return; }

		// オブジェクトを有効化.
		GameObject obj = _ItemCoinObj;
		UISprite sp = obj.GetComponent<UISprite>();
		// Type 1 passes the sprite in the second argument and types 3 to 6 in the first; type 2
		// and any other type use a fixed sprite name when templateID is 0.
		if ( itemType == 1 )
		{
			m_ItemAtlas.SetSprite(null, sp, itemType, templateID, CardResourceDefine.ESpriteType.eIcon );
		}
		else if( itemType == 6 || 
			     itemType == 4 ||
				 itemType == 5 ||
				 itemType == 3)
		{
			m_ItemAtlas.SetSprite(sp, null, itemType, templateID, CardResourceDefine.ESpriteType.eIcon );
		}
		else
		{
			if ( templateID == 0 )
			{
				m_ItemAtlas.SetSprite(sp, "item_normalitem");
			}
			else
			{
				// 通常アイテム.
				sp.enabled = false;
				m_ItemAtlas.SetSprite(sp, null, itemType, templateID, CardResourceDefine.ESpriteType.eIcon );
			}
		}
		obj.SetActive(true);

		// Both branches run the same steps and differ only in the flag passed to SetItemTweenPos,
		// which picks the 0.125 second treasure rise or the 0.25 second rubble one.
		if( isTreasure )
		{
			// 位置リセット.
			obj.transform.parent.localPosition = Vector3.zero;

			TweenAlpha	ta = obj.GetComponent<TweenAlpha>();
        	ta.enabled = false;
        
        	TweenPosition tp = obj.GetComponent<TweenPosition>();
        	tp.enabled = true;
			// Set before the Reset calls below, so the tweens restart from the values chosen here.
			this.SetItemTweenPos( obj, true);
	
			// アルファをリセットしてフェードイン開始
    	    ta.Reset();

			// 位置をリセットしてから. 
			tp.Reset();
			tp.Play( true);
		}
		else
        {
			// 位置リセット.
			obj.transform.parent.localPosition = Vector3.zero;

			TweenAlpha	ta = obj.GetComponent<TweenAlpha>();
        	ta.enabled = false;
        
        	TweenPosition tp = obj.GetComponent<TweenPosition>();
		    tp.enabled = true;
			this.SetItemTweenPos( obj, false);
	
			// アルファをリセットしてフェードイン開始
    	    ta.Reset();

			// 位置をリセットしてから. 
			tp.Reset();
			tp.Play( true);
		}
    }

	// スキップバトル表示切替.
	public void Disp_SkipBattle( bool isDisp)
	{
		if ( _SkipBattleObj == null)
		{
			return;
		}

		// Toggles the UIPanel component, not its GameObject; with no panel assigned, the check
		// above returns without effect.
		_SkipBattleObj.enabled = isDisp;
	}

    // TapBtnリセット.
    public void ResetTap()
    {
        TapBtn = EBtn.eNone;
    }

	// コイントス終了表示切替.
	public void Disp_CoinTossEnd( bool isDisp)
	{
		if ( _CoinTossEndObj == null)
		{
			return;
		}

		_CoinTossEndObj.enabled = isDisp;
	}

	// イベントUIObj取得.
	private GameObject GetObject(EEventUI uiIdx)
	{
		switch (uiIdx)
		{
		case EEventUI.eItem_Coin:
			return _ItemCoinObj;

		case EEventUI.eItem_EventGimick:
			return _ItemEvGimmickObj;

		case EEventUI.eBtn_Coin:
			return _BtnCoinObj;

		default:
			return null;
		}
	}

	// ボタンにコールバック設定.
	private void SetBtnMessage(EEventUI uiIdx)
	{
		GameObject obj = GetObject(uiIdx);
		UIButtonMessage um = obj.AddComponent<UIButtonMessage>();
		um.target = this.gameObject;

		switch (uiIdx)
		{
		// Only the coin button has a case, and the name must match the public onTapBtnCoin
		// callback below, which is looked up by name.
		case EEventUI.eBtn_Coin: um.functionName = "onTapBtnCoin"; break;
		}
	}

	// アイテムにトゥイーンセット.
	private void SetTweenForItem(GameObject obj)
	{
        {
            // Both tweens start disabled with rubble defaults; DispAppend overwrites their
            // durations and endpoints through SetItemTweenPos before each play.
            TweenAlpha ta  = obj.AddComponent<TweenAlpha>();
            ta.duration    = 0.5f;
            ta.from        = 0.0f;
            ta.to          = 1.0f;
            ta.style       = UITweener.Style.Once;
            ta.Reset();
            ta.enabled = false;

            TweenPosition tp     = obj.AddComponent<TweenPosition>();
            tp.duration          = 0.5f;
            tp.from              = ITEM_RUBBLE_FROM_POS;
            tp.to                = ITEM_RUBBLE_TO_POS;
            tp.style             = UITweener.Style.Once;
            tp.method            = UITweener.Method.EaseInOut;
            tp.Reset();
            tp.enabled = false;
        }
	}

	private void SetItemTweenPos(GameObject obj, bool isTreasure)
	{
		TweenPosition tp = obj.GetComponent<TweenPosition>();
		// This uses the same TweenAlpha that DispAppend fetched before and resets afterwards.
		TweenAlpha ta = obj.GetComponent<TweenAlpha>();
		// Treasure uses half the rubble duration, 0.125 against 0.25 seconds, along with its own
		// start and end points.
		if( isTreasure)
		{
			ta.duration    = 0.125f;
			ta.from        = 1.0f;
			tp.duration        = 0.125f;
			tp.from            = ITEM_TREASURE_FROM_POS;
			tp.to              = ITEM_TREASURE_TO_POS;
		}
		else
		{
			ta.duration    = 0.25f;
			ta.from        = 1.0f;
			tp.duration        = 0.25f;
			tp.from            = ITEM_RUBBLE_FROM_POS;
			tp.to              = ITEM_RUBBLE_TO_POS;
        }
	}





    //----------------------------------------------------------------------
    // Callback.
	//----------------------------------------------------------------------

	// コインボタン押した.
	public void onTapBtnCoin()
	{
		// Reached by name through the UIButtonMessage added in SetBtnMessage.
		TapBtn = EBtn.eCoin;
	}

	// トゥイーン終了.
	public void onTweenEnd()
	{
		isTweenEnd = true;
	}
}
