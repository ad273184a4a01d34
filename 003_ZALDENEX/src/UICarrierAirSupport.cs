/*
 * Slides two strafe markers sideways with the camera's yaw each frame and adds a shake offset from
 * a Vibrate object to the camera's rotation, doing nothing until Init has found the camera and
 * markers.
 */
using UnityEngine;

/*---------------------------------------------------------------------------------------*/
/*!
@brief 空母用航空支援管理クラス
*/
/*---------------------------------------------------------------------------------------*/
public class UICarrierAirSupport : MonoBehaviour
{
	//------------------------------------------------------
	// コンストラクタ
	//------------------------------------------------------
	// 初期化
	public void Init()
	{
		m_Cam = GameObject.Find( "First Person Controller/Main Camera" ).GetComponent<Camera>();
		// The shake is configured once here along the X axis, using the scale, period and decay
		// constants below.
		m_Vibrate.Set( new Vector3( -1.0f, 0.0f, 0.0f ), SHAKE_SCALE, SHAKE_TERM, SHAKE_WEEK_RATE );
		m_Bomb1 = transform.FindChild( "UIAirSupport/AirBomb0/Strafe" ).gameObject;
		m_Bomb2 = transform.FindChild( "UIAirSupport/AirBomb1/Strafe" ).gameObject;
		// Set last, so Update skips every frame until all references above are assigned.
		m_Init = true;
	}

	// ゲームオブジェクトのセットアクティブ
	public void SetDisplay( bool bDisp )
	{
		gameObject.SetActive( bDisp );
	}

	// 削除
	public void Dispose()
	{
		Destroy( gameObject );
	}

	//------------------------------------------------------
	// MonoBehaviourから継承
	//------------------------------------------------------
	// 1度目の呼び出し
	void Start()
	{
	}

	// 毎フレーム呼び出し
	void Update()
	{
		if ( !m_Init )
		{
			return;
		}

		Vector3 bomb1_pos = m_Bomb1.transform.localPosition;
		Vector3 bomb2_pos = m_Bomb2.transform.localPosition;
		// Both markers shift by the same yaw fraction, e.g. yaw 90° gives 0.25, so x becomes 0.05
		// and -0.55.
		bomb1_pos.x = BASE_MOVE_RIGHT - GetAngleRate();
		bomb2_pos.x = BASE_MOVE_LEFT - GetAngleRate();
		m_Bomb1.transform.localPosition = bomb1_pos;
		m_Bomb2.transform.localPosition = bomb2_pos;

		// カメラの角度をセットする
		m_Cam.transform.localEulerAngles += m_Vibrate.Shake;
		// The current shake offset is added first, then the vibration is stepped, so each frame
		// applies the offset before advancing it.
		m_Vibrate.Update();
	}

	private float GetAngleRate() 
	{
		// eulerAngles.y lies in [0, 360), so the result lies in [0, 1).
		return m_Cam.transform.eulerAngles.y / 360.0f;
	}

	//------------------------------------------------------
	// 静的変数定義
	//------------------------------------------------------
	private const float INTERVAL_TIME = 0.30f;	//!< 爆撃間隔
	// カメラ振動
	private const float SHAKE_SCALE = 1.5f;	//!< 振動の度合
	private const float SHAKE_TERM = 60.0f;	//!< 振動の周期
	private const float SHAKE_WEEK_RATE = 1.0f;	//!< 振動が 時間経過で弱まる

	/// <summary>
	/// Marker x positions at zero yaw.
	/// </summary>
	private const float BASE_MOVE_RIGHT = 0.3f;
	private const float BASE_MOVE_LEFT = -0.3f;

	//------------------------------------------------------
	// メンバー変数定義
	//------------------------------------------------------
	private bool m_Init = false;
	private Camera m_Cam;
	private GameObject m_Bomb1;
	private GameObject m_Bomb2;
	Vibrate m_Vibrate = new Vibrate();
}
