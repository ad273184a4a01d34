/*
 * Turns a one-finger touch swipe into yaw and pitch for a 3D camera each frame. Update first reads
 * touches into a smoothed move value and then applies it as rotation. While a finger is tracked by
 * id, each frame's position change is scaled and stored in a 12-slot ring buffer, and the buffer's
 * mean drives the rotation. When no finger is tracked, the mean shrinks by 0.9 per frame, so the
 * camera coasts to a stop. Touches that start on a few named UI colliders are not picked up.
 */
using UnityEngine;

public class DS_HuntFieldViewerInput : MonoBehaviour
{
	[SerializeField]private Camera _3DCamera;

	/// <summary>
	/// Holds -1 when no swipe finger is tracked.
	/// </summary>
	private int m_FingerId = -1;

	private Vector2 m_CurrPos = new Vector2( 0.0f, 0.0f );
	private Vector2 m_PrePos = new Vector2( 0.0f, 0.0f );

	// 反感度
	private const float SENSITIVITY_X = 5.0f;
	private const float SENSITIVITY_Y = 5.0f;

	// 入力の減衰率
	private const float MOVE_ATTENUATION_RATE = 0.9f;
	// 入力値から現実の値の倍率
	private const float TOUCH_TO_REAL_RATE = 0.15f;
	// 入力値として認める値
	private const float VALID_MOVE_VALUE = 300.0f;
	// 最大拡大率
	private const float MIN_SCALE = 0.3f;
	// 最大上下
	private const float MINIMUM_Y = -60.0f;
	/// <summary>
	/// Pitch limits in degrees, applied to the accumulated rotationY in ApplyToCamera.
	/// </summary>
	private const float MAXIMUM_Y = 60.0f;

	// カメラを操作していいかどうか
	private bool m_InputInvalid = false;

	// 最終入力値
	private Vector3 m_LocalEulerAngles = new Vector3();
	private float m_AddRotX = 0.0f;
	private float m_AddRotY = 0.0f;
	/// <summary>
	/// Pitch builds up across frames, while rotationX is rebuilt each frame from the last applied
	/// yaw.
	/// </summary>
	private float rotationY = 0.0f;
	private float rotationX = 0.0f;

	// カメラ動く時の振動
	private Vibrate m_CameraVibrate = new Vibrate();

	// 移動量
	private Vector2 m_MoveValue = new Vector2( 0.0f, 0.0f );

	// 移動量記録
	private const int MOVE_VALUE_LOG_NUM = 12;
	/// <summary>
	/// Ring buffer of recent move values; m_MoveValueLogCount is the next slot to write.
	/// </summary>
	private Vector2 m_MoveValueAverage = new Vector2( 0.0f, 0.0f );
	private Vector2[] m_MoveValueLog = new Vector2[ MOVE_VALUE_LOG_NUM ];
	private int m_MoveValueLogCount = 0;

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		// Input is read before the camera is moved, so rotation uses this frame's touches.
		GetScrollFromInputTouch();
		ApplyToCamera();
	}

	/// <summary>
	/// タッチパネルの入力
	/// </summary>
	void GetScrollFromInputTouch()
	{
		// カメラを操作できない状態なら
		if( m_InputInvalid ) {
			// 入力の指を無効に
			m_FingerId = -1;
		}

		// スワイプの指IDがあれば
		if( m_FingerId != -1 ) {
			// Set on the release frame so the last delta still counts before tracking stops.
			bool isEnd = false;

			// 指がいたら
			if( Input.touchCount > 0 ) {
				// 指U---
				bool bUseTouchbar = false;
				int cnt = 0;
				do {
					Touch t = Input.GetTouch( cnt );

					// 指IDがいたら
					if( t.fingerId == this.m_FingerId ) {
						bUseTouchbar = true;
						break;
					}
				} while( ++cnt < Input.touchCount );


				// ボタン上にタッチしていた場合
				if( bUseTouchbar == true ) {
					// 最初のタッチを取得
					Touch t = Input.GetTouch( 0 );
					// マウスを取る
					Ray ray = UICamera.currentCamera.ScreenPointToRay( t.position );

					// 指が一本であり、ボタン上である場合、カメラ移動しない
					if( Input.touchCount == 1 && IsCursorOnButton( ray ) ) {
						bUseTouchbar = false;
					}
				}

				if( bUseTouchbar == true ) {
					// 指Uがあったら、位置を更新
					Touch t = Input.GetTouch( cnt );
					switch( t.phase ) {
					// Ended/Canceled : これで上限をとる。
					case TouchPhase.Canceled:
					case TouchPhase.Ended:
						// Both branches move the same way: the old current position becomes the
						// previous one.
						isEnd = true;
						{
							m_PrePos = m_CurrPos;
							m_CurrPos = t.position;
						}
						break;

					// Moved : 移動(scaled pixels)
					default:
						{
							m_PrePos = m_CurrPos;
							m_CurrPos = t.position;
						}
						break;
					}
				}
				else {
					// 指Uがなければ、指IDを無効に
					m_FingerId = -1;
				}
			}
			else {
				// 指Uがないのなら、指IDを無効に
				m_FingerId = -1;
			}

			// 指IDがあるか、指が離れたなら
			if( m_FingerId != -1 || isEnd ) {
				// 移動値をとる
				m_MoveValue = m_PrePos - m_CurrPos;

				// 移動値ある程度の値を超えたら
				if( m_MoveValue.magnitude > VALID_MOVE_VALUE ) {
					// 移動値は0に
					m_MoveValue = Vector2.zero;
				}

				// 移動値を縮小
				m_MoveValue *= MIN_SCALE;
			}
			else {
				// 移動値は0に
				m_MoveValue = Vector2.zero;
			}

			// 移動変数記録
			m_MoveValueLog[ m_MoveValueLogCount ] = m_MoveValue;
			++m_MoveValueLogCount;
			// Wraps the index, for example 11 + 1 becomes 0.
			m_MoveValueLogCount %= ( MOVE_VALUE_LOG_NUM );

			m_MoveValueAverage = Vector2.zero;

			// Averages all 12 slots, including slots zeroed when the swipe began, so motion ramps
			// in. Example: a steady 10 px swipe gives 3 per frame after scaling, and after one
			// frame the average is 3/12 = 0.25.
			int logCount = 0;
			do {
				m_MoveValueAverage += m_MoveValueLog[ logCount ];
			} while( ++logCount < MOVE_VALUE_LOG_NUM );

			m_MoveValueAverage.x /= MOVE_VALUE_LOG_NUM;
			m_MoveValueAverage.y /= MOVE_VALUE_LOG_NUM;
		}
		else {
			// タッチパネルの指U数
			int cnt = Input.touchCount;

			// The first touch that is not on a listed collider and is in Began, Stationary or
			// Moved becomes the tracked finger, and its log is cleared.
			for( int i = 0; i < cnt; ++i ) {
				// 指Uを取る
				Touch t = Input.GetTouch( i );

				// マウスを取る
				Ray ray = UICamera.currentCamera.ScreenPointToRay( t.position );
				// ボタン上にタッチされた場合
				if( IsCursorOnButton( ray ) ) {
					// カーソルを離して
					continue;
				}

				switch( t.phase ) {
				// Began/Stationary/Moved : 指Uが移動してれば
				case TouchPhase.Began:
				case TouchPhase.Stationary:
				case TouchPhase.Moved:
					// 現在の位置を保存
					m_CurrPos = t.position;
					m_PrePos = t.position;
					m_FingerId = t.fingerId;

					int logCnt = 0;
					do {
						m_MoveValueLog[ logCnt ] = Vector2.zero;
					} while( ++logCnt < MOVE_VALUE_LOG_NUM );
					break;
				}

				// 指IDがあれば
				if( m_FingerId != -1 ) {
					break;
				}
			}

			// スワイプしていないのであれば、移動値から移動量を減らす
			m_MoveValueAverage.Scale( new Vector2( MOVE_ATTENUATION_RATE, MOVE_ATTENUATION_RATE ) );
		}

		// カメラへの入力値
		m_AddRotX = -m_MoveValueAverage.x * TOUCH_TO_REAL_RATE * NGUIUtilAspectCheck.GetScale();
		// The average is negated and scaled by 0.15 and the aspect scale. Example: an average x of
		// -3 gives AddRotX = 0.45 × scale.
		m_AddRotY = -m_MoveValueAverage.y * TOUCH_TO_REAL_RATE * NGUIUtilAspectCheck.GetScale();
	}


	/// <summary>
	/// カーソルがスライダーのボタンの中にいるかどうか.
	/// </summary>
	/// <returns><c>true</c> if this instance is cursor on slider button; otherwise, <c>false</c>.</returns>
	bool IsCursorOnButton( Ray ray )
	{
		// スライダーの中にいるか
		RaycastHit hit = new RaycastHit();
		// True only when the first physics hit's GameObject has one of the four listed names.
		bool value = false;

		if( Physics.Raycast( ray, out hit ) ) {
			GameObject hitObj = hit.collider.gameObject;
			switch( hitObj.name ) {
			// スライダー
			case "Slider":
			case "PopupList":
			// デバッグカメラ
			case "SliderButton":
			case "Button_Fog":
				value = true;
				break;
			}
		}

		return value;
	}

	// PSP2パッドでの入力
	void GetScrollFromInputPSP2()
	{
	}

	// カメラに入力値反映
	void ApplyToCamera()
	{
		// カメラの方向の入力値を足し算
		if( ZALDENEXApp.SharedInstance.LocalData.Config.Scope == GameDefine.EConfigScope.eReverse ) {
			// Reverse scope flips the sign of both axes.
			rotationX = m_LocalEulerAngles.y - m_AddRotX;
			rotationY -= m_AddRotY;
		}
		else {
			rotationX = m_LocalEulerAngles.y + m_AddRotX;
			rotationY += m_AddRotY;
		}
		rotationY = Mathf.Clamp( rotationY, MINIMUM_Y, MAXIMUM_Y );
		// Pitch is negated into the x Euler angle and yaw goes into y, with no roll.
		m_LocalEulerAngles = new Vector3( -rotationY, rotationX, 0.0f );


		// Shake is added only to the output, not stored in m_LocalEulerAngles, so it does not
		// build up.
		_3DCamera.gameObject.transform.localEulerAngles = m_LocalEulerAngles + m_CameraVibrate.Shake;
	}

}
