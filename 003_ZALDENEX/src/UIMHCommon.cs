/*
 * Drives the multi-hunt preparation header. After Init receives the scene object, it builds the
 * shared infobar, and from then on Update rewrites the coin count, ammunition value, maximum and
 * recovery countdown from GameMng state every frame. Back navigation from the infobar button or
 * the Android back key goes to the scene object, as do the buy and recover buttons. The guide
 * button opens a guide window whose reference is cleared by its own close callback.
 */
using UnityEngine;

public class UIMHCommon : MonoBehaviour
{
	// ===========================================================================
	// Field

	[SerializeField]
	GameObject m_InfobarRoot;

	[SerializeField]
	UILabel m_UILabelCoin;

	[SerializeField]
	UILabel m_UILabelVitarity;

	[SerializeField]
	UILabel m_UILabelVitarityMax;

	[SerializeField]
	UILabel m_UILabelVitarityRecoverTime;

	[SerializeField]
	GameObject m_IconApOver;

	[SerializeField]
	UIButtonMessage m_BtnMessageBuy;

	[SerializeField]
	UIButtonMessage m_BtnMessageRecover;

	// ガイドボタン
	[SerializeField]
	private GameObject m_ObjectGuideButton;

	SceneMultiHuntPrepare 		m_ScenePrepare;

	[SerializeField]
	UIAnchor m_Anchor;

	// 初期化完了判定
	private bool m_initEnd = false;

	// ガイド管理
	private MultiHuntGuide m_Guide = null;

	// ===========================================================================
	// Functions

	public void Init( SceneMultiHuntPrepare scenePrepare )
	{
		m_ScenePrepare = scenePrepare;

		GenerateInfobar();

		InitHeader();

		// Set last so that Update touches no label or anchor before the scene reference and
		// infobar exist.
		m_initEnd = true;
	}


	void GenerateInfobar()
	{
		GameObject prefab	= MCSceneAssets.Load( "Common/Infobar" ) as GameObject;

		UIInfobar uiInfobar	= UIInfobar.Attach( prefab, m_InfobarRoot );
		uiInfobar.Init(true);
		uiInfobar.SetBntFunction( gameObject, "OnReturn" );
		// The hardware back key is routed to the same OnReturn as the infobar button, so both take
		// the scene's return path.
		AndroidHardButton backButton = gameObject.transform.gameObject.AddComponent<AndroidHardButton>();
		backButton.DidBack += OnReturn;
		backButton.Back_LinkObject = GameObject.Find("Button_Back") ;

		//ここは見た目を立てるだけなので直近情報だけここで表示する。

		uiInfobar.SetInformation("MULTIPLAY_RECENT_MESSAGE_000", true);

		// While the tutorial is unfinished, the infobar button is disabled.
		if( !GameMng.Inst.TutorialMng.IsEnd ) {
			uiInfobar.BtnInvalid();
		}
	}


	void InitHeader()
	{
		UpdateCoin();
		UpdateVitarity();
	}

	void Update()
	{
		if( m_initEnd == false ) {
			return;
		}

		// The anchor's camera is looked up by this object's layer only while it is still unset.
		if(m_Anchor.uiCamera == null)
		{
			m_Anchor.uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
		}
		
		UpdateCoin();
		UpdateVitarity();
	}

	void UpdateCoin()
	{
		m_UILabelCoin.text = GameMng.Inst.PlayerInfo.Value.Coin.ToString();
	}

	void UpdateVitarity()
	{
		m_UILabelVitarity.text = GameMng.Inst.MultiPlayInfo.AmmunitionPointWithRecovery.ToString();

		// The over-max icon and alternate color appear only when the value strictly exceeds the
		// maximum; an equal value keeps the normal look.
		if( GameMng.Inst.MultiPlayInfo.AmmunitionPointWithRecovery > GameMng.Inst.MultiPlayInfo.AmmunitionMax )
		{
			m_IconApOver.SetActive(true);
			// Color components are written as 0–255 values divided by 255 because Unity's Color
			// takes floats from 0 to 1.
			m_UILabelVitarity.color = new Color( 255.0f/255.0f, 81.0f/255.0f, 23.0f/255.0f );
		}
		else
		{
			m_IconApOver.SetActive(false);
			m_UILabelVitarity.color = new Color( 250.0f/255.0f, 136.0f/255.0f, 42.0f/255.0f );
		}

		m_UILabelVitarityMax.text = GameMng.Inst.MultiPlayInfo.AmmunitionMax.ToString();

		// 回復時間.
		float SecRecovery 		= GameMng.Inst.MultiPlayInfo.AmmunitionRecoverySec;
		// Seconds are split into minutes and zero-padded seconds, e.g. 125 s gives 125 / 60 = 2
		// and 125 % 60 = 5, shown as "2:05".
		int   SecRecovery_Min	= (int)( SecRecovery / 60.0f );
		int   SecRecovery_Sec	= (int)( SecRecovery % 60.0f );
		m_UILabelVitarityRecoverTime.text = SecRecovery_Min.ToString("0") + ":" + SecRecovery_Sec.ToString("00");
	}

	public void SetButtonDisp(bool flag)
	{
		m_BtnMessageBuy.SetEnable(flag);
		m_BtnMessageRecover.SetEnable(flag);
	}

    /// <summary>
    /// ガイドボタンの表示フラグを変更する関数
    /// </summary>
    /// <param name="flag"></param>
    public void changeGuideButtonDisp(bool flag)
    {
		m_ObjectGuideButton.SetActive(flag);
    }
	
	//==================================================================================================================
	//ダイアログを閉じる関数

	public void DialogAllClose()
	{
		// Only the guide's GameObject is destroyed here; m_Guide itself is reset by the close
		// callback given in onButtonGuide.
		if( m_Guide != null )
		{
            // ガイドを非表示にする
            Destroy( m_Guide.gameObject );
		}
	}
	
	// ===========================================================================

	void OnReturn()
	{
		m_ScenePrepare.returnBtn();
	}

	public void OnPay()
	{
		m_ScenePrepare.goPay();
	}

	public void OnRecover()
	{
		m_ScenePrepare.recoverVitality();
	}

	//==================================================================================================================
	//ガイド系コールバック関数
	private void onButtonGuide()
	{
		// Taps are ignored while the scene holds its tap lock.
		if( m_ScenePrepare.isTapLocked )
		{
			return;
		}

		// ガイドを開く
		m_Guide = MultiHuntGuide.Open( 
								()=>{
							  		// データを消す
							  		m_Guide = null;
							  		}
							 );
	}

	void OnDestroy()
	{
	}
}
