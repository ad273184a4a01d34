using UnityEngine;

/// <summary>
/// きるもんメーター
/// </summary>
public class UIFlameMeter : MonoBehaviour {
	//========================================================================//
	//	定数
	//========================================================================//
	//------------------------------------------------------------------------//
	//	クラス定数
	//------------------------------------------------------------------------//
	/// <summary>
	/// 色最大値
	/// </summary>
	private const float	COLOR_MAX				= 1.0f;
	
	/// <summary>
	/// きるもん終了前秒数
	/// </summary>
	private const float FLAME_BEFORE_END_TIME	= 0.8f;

	//========================================================================//
	//	変数
	//========================================================================//
	//------------------------------------------------------------------------//
	//	Inspector 公開
	//------------------------------------------------------------------------//
	/// <summary>
	/// きるもんボタン
	/// </summary>
	[SerializeField]
	private GameObject				m_Button_Flame		= null;		//!< きるもんボタン
	//	UI描画

	/// <summary>
	/// きるもんタンク
	/// </summary>
	[SerializeField]
	private UISprite				m_UISprite_Tank		= null;		//!< きるもんタンク
	/// <summary>
	/// きるもんゲージ
	/// </summary>
	[SerializeField]
	private UISlicedSprite			m_UISlicedSprite_Gauge	= null;	//!< きるもんゲージ

	//------------------------------------------------------------------------//
	//	クラス 変数
	//------------------------------------------------------------------------//
	/// <summary>
	/// 停止中フラグ
	/// </summary>
	private bool					m_Stop							= true;

	//------------------------------------------------------------------------//
	//	private 変数
	//------------------------------------------------------------------------//
	/// <summary>
	/// ハンターシーン
	/// </summary>
	private SceneHunt				m_Scene						= null;
	/// <summary>
	/// ゲージ現在サイズ
	/// </summary>
	private Vector3					m_BaseScale					= default(Vector3);
	/// <summary>
	/// ゲージサイズ
	/// </summary>
	private float					m_ProgressBarScaleY			= 0.0f;
	/// <summary>
	/// きるもん持続時間
	/// </summary>
	private float					m_FlameGaugeTimeMax			= 0.0f;
	/// <summary>
	/// きるもんゲージ点滅表示
	/// </summary>
	private float					m_FlameGaugeBlink			= 0.0f;
	/// <summary>
	/// 経過時間
	/// </summary>
	private float					m_Time						= 0.0f;
	/// <summary>
	/// きるもんゲージが終了した
	/// </summary>
	private bool					m_EndGauge					= false;

	
	//========================================================================//
	//	関数
	//========================================================================//
	//------------------------------------------------------------------------//
	//	public 関数
	//------------------------------------------------------------------------//
	/// <summary>
	/// 初期化処理
	/// </summary>
	public void Init()
	{
		m_BaseScale					= m_UISlicedSprite_Gauge.transform.localScale;

		//ゲージの値
		m_ProgressBarScaleY			= m_UISlicedSprite_Gauge.transform.localScale.y;
		//きるもんゲージ持続時間
		m_FlameGaugeTimeMax			= GameMng.Inst.HuntInfo.GetGimmickParam( 1 );
		//きるもんゲージ点滅表示まで
		m_FlameGaugeBlink			= m_FlameGaugeTimeMax - m_FlameGaugeTimeMax * 0.3f;

		m_Scene						= GameMng.Inst.ThisScene<SceneHunt>();

		// 計測値の初期化
		m_Time						= 0.0f;
		m_EndGauge					= false;
		m_Stop						= true;

		// きるもんボタンセット
		UIButtonMessage uiButtonMsgDown		= m_Button_Flame.AddComponent<UIButtonMessage>();
		uiButtonMsgDown.target				= m_Scene.gameObject;
		uiButtonMsgDown.functionName		= "BtnFlameMouseOver";
		uiButtonMsgDown.trigger				= UIButtonMessage.Trigger.OnPress;

		#if UNITY_EDITOR || UNITY_PSP2
		// 再生アシスト（PSP2キー対応）
		PSP2KeyInputHelper.AttachHuntShootButtonMessage( uiButtonMsgDown );
		#endif

		UIButtonMessage uiButtonMsgUp		= m_Button_Flame.AddComponent<UIButtonMessage>();
		uiButtonMsgUp.target				= m_Scene.gameObject;
		uiButtonMsgUp.functionName			= "BtnFlameMouseOut";
		uiButtonMsgUp.trigger				= UIButtonMessage.Trigger.OnRelease;

		#if UNITY_EDITOR || UNITY_PSP2
		// 再生アシスト（PSP2キー対応）
		PSP2KeyInputHelper.AttachHuntShootButtonMessage( uiButtonMsgUp );
		#endif

		// 表示しない
		SetDisp( false );
	}

	/// <summary>
	/// 表示設定
	/// </summary>
	/// <param name="disp"></param>
	public void SetDisp( bool disp )
	{
		gameObject.SetActive( disp );
		if ( disp )
		{
			m_Time		= 0.0f;
			m_EndGauge	= false;

			m_UISlicedSprite_Gauge.enabled = true;
			m_UISlicedSprite_Gauge.transform.localScale	= m_BaseScale;

			m_UISprite_Tank.color						= new Color( 1.0f, 1.0f, 1.0f, COLOR_MAX );
			m_UISlicedSprite_Gauge.color				= new Color( 1.0f, 1.0f, 1.0f, COLOR_MAX );

			// きるもん止め
			Stop();
		}
	}

	/// <summary>
	/// 再開
	/// </summary>
	public void Resume()
	{
		m_Stop = false;
	}

	/// <summary>
	/// 停止
	/// </summary>
	public void Stop()
	{
		m_Stop = true;
	}

	/// <summary>
	/// きるもん動作停止中か取得
	/// </summary>
	/// <returns></returns>
	public bool IsStop()
	{
		return m_Stop;
	}

	/// <summary>
	/// ゲージが終了したか
	/// </summary>
	/// <returns></returns>
	public bool IsEndGauge()
	{
		return m_EndGauge;
	}

	/// <summary>
	/// きるもん終了が近いか
	/// </summary>
	/// <returns></returns>
	public bool IsBeforeEnd()
	{
		bool result = false;

		if ( m_FlameGaugeTimeMax - m_Time < FLAME_BEFORE_END_TIME )
			result = true;

		return result;
	}

	/// <summary>
	/// 動作
	/// </summary>
	public void Exec()
	{
		if ( !m_Stop )
		{
			if ( m_Time <= m_FlameGaugeTimeMax )
			{
				m_Time = m_Time + Time.deltaTime;
			}

			if ( m_Time <= m_FlameGaugeTimeMax )
			{
				//時間に合わせてゲージをゼロにしていく
				Vector3 barscale				= m_UISlicedSprite_Gauge.transform.localScale;
				barscale.y						= m_ProgressBarScaleY - m_ProgressBarScaleY * ( m_Time / m_FlameGaugeTimeMax );
				m_UISlicedSprite_Gauge.transform.localScale		= barscale;
			}
			else
			{
				//時間とともに消えていく
				m_EndGauge						= true;
				//消えた
				m_UISlicedSprite_Gauge.enabled  = false;
			}
			//時間がすくなくなっている時点滅
			if ( m_UISlicedSprite_Gauge.enabled == true && m_Time >= m_FlameGaugeBlink )
			{
				//0.6f～M
				float col		= 0.6f + 0.4f * Mathf.Sin( AppMng.RealTime * 7.0f );
				
				m_UISprite_Tank.color			= new Color( 1.0f, 1.0f, 1.0f, col );
				m_UISlicedSprite_Gauge.color	= new Color( 1.0f, 1.0f, 1.0f, col );
			}
		}		
	}

	private void Start()
	{

	}

	private void Update()
	{

	}
}
