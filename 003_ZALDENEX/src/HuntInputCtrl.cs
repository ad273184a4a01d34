/*
 * Turns a single-finger touch drag into camera yaw and pitch, smoothing it through a six-frame
 * average, and adds the stronger of two shake offsets on top. Init must come first with the 3D and
 * UI cameras. Then, each frame, UpdateScroll reads touches and calls ApplyToCamera, or
 * UpdateScrollWithoutInput applies zero rotation. LateUpdate advances both shakes and the
 * invalid-input countdown. SetInvalid suspends finger tracking for a time and runs a callback when
 * it runs out. A yaw range set through SetBounce slows dragging past its edges and, once nothing
 * is held, eases yaw back inside.
 */
using System;
using System.Linq;
using UnityEngine;
using ZALDENEX.Hunt;

/// <summary>
/// 入力コントロールクラス
/// </summary>
[System.Serializable]
public class HuntInputCtrl
{
    // ---------------------------------
    // Inner Types

    public struct Bounce
    {
        /// <summary>
        /// enable is true only when the struct is built through the two-argument constructor; a
        /// default Bounce has enable false, so bouncing stays off until SetBounce passes one that
        /// was constructed.
        /// </summary>
        public bool enable;
        public float min;
        public float max;

        public Bounce(float _min, float _max)
        {
            this.enable = true;
            this.min = Bounce.round(_min);
            this.max = Bounce.round(_max);
        }

        /// <summary>
        /// Wraps an angle into [0, 360): -30 becomes 330 and 370 becomes 10.
        /// </summary>
        public static float round(float degree)
        {
            while (degree < 0f) degree += 360f;
            return degree % 360f;
        }

        public static Vector2 round(Vector2 rot)
        {
            rot.x = Bounce.round(rot.x);
            rot.y = Bounce.round(rot.y);
            return rot;
        }
    }


    private enum InputMode
    {
        Smartphone,
        PSP2,
    }

    // ---------------------------------
    // Const

    private const int MOVE_VALUE_LOG_NUM = 6;
    private const float SENSITIVITY_X = 5f;				// 左右の感度
    private const float SENSITIVITY_Y = 5f;				// 上下の感度
    private const float MOVE_ATTENUATION_RATE = 0.9f;	// 移動量の減衰率
    private const float MINIMUM_Y = -60f;				// カメラの上下可動域
    private const float MAXIMUM_Y = 60f;				// カメラの上下可動域
    private const float TOUCH_TO_REAL_RATE = 0.15f;		// タッチ量からスクロール量への換算率
    private const float VALID_MOVE_VALUE = 300f;		// 有効とする移動量
    private const float MIN_SCALE = 0.3f;				// 最小倍率
    private const float UI_BTN_RAY_DIST = 1000f;        // UIボタンをコリジョンの距離
    /// <summary>
    /// Degrees past a bounce edge over which getRotPower lowers drag strength from 1 to 0.
    /// </summary>
    [SerializeField]
    private const float LimitAngle = 10f;

    // ---------------------------------

    private int m_FingerId = -1;
    private Vector2 m_CurrPos = new Vector2(0, 0);          // 現在の位置
    private Vector2 m_PrePos = new Vector2(0, 0);           // 前回の位置
    private Vector2 m_MoveValue = new Vector2(0, 0);        // 現在の移動量
    private Vector2 m_MoveValueAverage = new Vector2(0, 0); // 移動量の平均
    private Vector2[] m_MoveValueLog = new Vector2[MOVE_VALUE_LOG_NUM];	// 移動量の履歴
    private int m_MoveValueLogCount = 0;					// 移動量の履歴のカウント値
    private Vector2 m_addRot = Vector2.zero;	// 計算後、回転にかける値
    private Vector2 m_rotation = Vector2.zero;	// 段階的変化値
    /// <summary>
    /// Seconds left while isInvalid is set; UpdateInvalidTime counts it down by frame time.
    /// </summary>
    private float m_InputInvalidTime;
    /// <summary>
    /// Angles last written to the camera before shake. ApplyToCamera takes its y as the base yaw
    /// each frame, so shake offsets never feed back into the rotation.
    /// </summary>
    private Vector3 m_LocalEulerAngles = Vector3.zero;

    private Camera m_MainCamera;
    private Camera m_UICamera;

    /// <summary>
    /// Run once when the invalid period expires, then cleared.
    /// </summary>
    private Action _OnValidate;
	public bool isInvalid{ get; private set; }
	public bool isShoot { get; private set; }
    
    /// <summary>
    /// Two independent shakes; ApplyToCamera adds only the one with the larger magnitude.
    /// </summary>
    private Vibrate m_CameraVibrate = new Vibrate();
    private Vibrate m_CameraVibrateForShot = new Vibrate();
    /// <summary>
    /// Camera angles after bounce but before either shake is added.
    /// </summary>
    public Vector3 CameraAngleWithOutDamageShake { get; private set; }


    // ---------------------------------
    // Public Method

    public void SetShootSwitch(bool isPush)
    {
        isShoot = isPush;
    }

	/// <summary>
	/// Replaces any pending callback without running it. A time of zero or less ends the period on
	/// the next LateUpdate.
	/// </summary>
	public void SetInvalid( float time , Action didEnd = null )
	{
		isInvalid = true;
        _OnValidate = didEnd;
        m_InputInvalidTime = time;
	}
    

    /// <summary>
    /// The callback runs while isInvalid is still true; the two lines after it then clear the flag
    /// and the callback, including any that the callback itself set through SetInvalid.
    /// </summary>
    void UpdateInvalidTime()
    {
        if ( !isInvalid )
        {
            return;
        }
        
        m_InputInvalidTime -= Time.deltaTime;
        if ( 0f < m_InputInvalidTime )
        {
            return;
        }

        if ( null != _OnValidate )
        {
            _OnValidate();
        }

	    isInvalid = false;
        _OnValidate = null;
    }
    /// <summary>
    /// Needs a call every frame, or shakes stop decaying and an invalid period never ends.
    /// </summary>
    public void LateUpdate()
    {
        m_CameraVibrate.Update();
        m_CameraVibrateForShot.Update();
        UpdateInvalidTime();
    }

    public void SetShake( Vector3 dir, float scale, float frequency, float decayRate )
    {
        m_CameraVibrate.Set( dir, scale, frequency, decayRate );
    }
    public void SetShakeForShot(Vector3 dir, float scale, float frequency, float decayRate)
    {
        m_CameraVibrateForShot.Set(dir, scale, frequency, decayRate);
    }

    // ---------------------------------

    #region Opertion

    public void Init(Camera camera3D, Camera camera2D)
    {
        // The other camera methods dereference m_MainCamera, so this must run first; the base
        // angles are seeded from the camera's current local rotation.
        m_MainCamera = camera3D;
        m_UICamera = camera2D;
        isInvalid = false;
        m_LocalEulerAngles = m_MainCamera.transform.localEulerAngles;
    }

    /// <summary>
    /// Clears the invalid flag without running the pending callback, which stays stored until the
    /// next SetInvalid.
    /// </summary>
    public void CleanState()
    {
        this.isInvalid = false;
        this.SetShootSwitch(false);
    }

    /// <summary>
    /// 指定座標を向く
    /// </summary>
    /// <param name="pos">ワールド座標</param>
    public void LockAt(Vector3 pos)
    {
        // 指定位置に向ける
        m_MainCamera.transform.LookAt(pos);


        // 入力をリセット
        ResetInputScroll();
        // Resyncing the base angles and zeroing the pending delta makes the next ApplyToCamera
        // start from the new facing instead of snapping back.
        m_LocalEulerAngles = m_MainCamera.transform.eulerAngles;
        m_addRot = Vector2.zero;
        Input.ResetInputAxes();
        // Pitch is stored as the negated signed x angle to match ApplyToCamera, which writes x as
        // -m_rotation.y. For example, eulerAngles.x 350 gives DeltaAngle -10, so pitch is 10 and
        // is written back as -10, which is 350.
        m_rotation = new Vector2(m_MainCamera.gameObject.transform.eulerAngles.y, -Mathf.DeltaAngle(0f, this.m_MainCamera.transform.eulerAngles.x));
    }


    /// <summary>
    /// 入力情報をリセット
    /// </summary>
    public void ResetInputScroll()
    {
        ResetTouchInputScroll();
        m_scrollPSP2.Reset();
    }


    /// <summary>
    /// Zeroing the log and the average removes leftover momentum; the ring index and the tracked
    /// finger are left unchanged.
    /// </summary>
    private void ResetTouchInputScroll()
    {
        // 移動履歴初期化
        for (int i = 0; i < MOVE_VALUE_LOG_NUM; i++)
        {
            m_MoveValueLog[i] = Vector2.zero;
        }
        m_MoveValueAverage = Vector2.zero;
    }


    /// <summary>
    /// カメラスクロール関連の情報を更新
    /// </summary>
    public void UpdateScroll()
    {
        // Touches are read first so ApplyToCamera uses this frame's delta.
        GetScrollFromInputTouch();

        ApplyToCamera();
    }

    public void UpdateScrollWithoutInput()
    {
        // With a zero delta, ApplyToCamera still clamps, bounces and applies shake.
        m_addRot.x = 0;
        m_addRot.y = 0;
        ApplyToCamera();
    }


    /// <summary>
    /// True only when a ray from the UI camera through the screen point hits a collider tagged
    /// UIButton within UI_BTN_RAY_DIST, so touches that begin on buttons do not grab the camera.
    /// </summary>
    private bool CheckBntHit(Vector2 pos)
    {
        if (m_UICamera == null)
        {
            return false;
        }

        Ray ray = m_UICamera.ScreenPointToRay(pos);
        RaycastHit hit;
        // The return value is not checked; on a miss, hit keeps its default with a null collider,
        // which the next test handles.
        Physics.Raycast(ray, out hit, UI_BTN_RAY_DIST);

        if (hit.collider != null)
        {
            if (hit.collider.tag.Equals("UIButton"))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Either follows the tracked finger and averages its deltas, or looks for a new finger while
    /// multiplying the old average by 0.9 each frame. An average of 10 becomes 9 after one frame
    /// and about 3.5 after ten, so the camera coasts after release. The average is then negated,
    /// multiplied by TOUCH_TO_REAL_RATE and by NGUIUtilAspectCheck.GetScale() into m_addRot. An
    /// average x of -1 gives an m_addRot.x of 0.15 times that scale.
    /// </summary>
    private void GetScrollFromInputTouch()
    {
        if (this.isInvalid)
        {
            // While invalid, the tracked finger is dropped every frame. The tracking branch never
            // runs; a finger found by the search is dropped again on the next frame, so only the
            // decay of the average remains.
            m_FingerId = -1;
        }

        // 既に操作中の場合
        if (m_FingerId != -1)
        {
            bool isTouch = false;

            // 指の操作を取得
            if (Input.touchCount > 0)
            {
                // 操作中の指がタッチされているか調べる
                bool isFound = false;
                int foundIndex = 0;
                for (int i = 0; i < Input.touchCount; i++)
                {
                    Touch touch = Input.GetTouch(i);
                    if (m_FingerId == touch.fingerId)
                    {
                        isFound = true;
                        foundIndex = i;
                        break;
                    }
                }

                // タッチ中の場合
                if (isFound && Input.touchCount == 1 && isShoot)
                {
                    isFound = false;
                }
                if (isFound)
                {
                    // 前回の位置を更新
                    Touch touch = Input.GetTouch(foundIndex);
                    switch (touch.phase)
                    {
                        case TouchPhase.Ended:
                        case TouchPhase.Canceled:
                            isTouch = true;

                            m_PrePos = m_CurrPos;
                            m_CurrPos = touch.position;

                            break;

                        default:
                            m_PrePos = m_CurrPos;
                            m_CurrPos = touch.position;

                            break;
                    }
                }
                else
                {
                    // タッチされていなければ無効
                    m_FingerId = -1;
                }
            }
            else
            {
                // タッチされていなければ無効
                m_FingerId = -1;
            }

            // 移動量を計算
            if (m_FingerId != -1 || isTouch)
            {
                // The delta is previous minus current, so a drag to the right gives negative x. A
                // step longer than 300 pixels is zeroed, and the rest is scaled by 0.3: a drag
                // from (100,0) to (120,0) gives (-6,0).
                m_MoveValue = m_PrePos - m_CurrPos;
                if (m_MoveValue.magnitude > VALID_MOVE_VALUE)
                {
                    m_MoveValue = Vector2.zero;
                }
                m_MoveValue *= MIN_SCALE; // スケール調整
            }
            else
            {
                m_MoveValue = Vector2.zero;
            }

            // 移動履歴取っておく
            m_MoveValueLog[m_MoveValueLogCount] = m_MoveValue;
            // The six entries form a ring buffer; the index wraps back to 0 after 5.
            m_MoveValueLogCount++;
            m_MoveValueLogCount %= MOVE_VALUE_LOG_NUM;

            // 移動量の履歴から平均を割り出す
            m_MoveValueAverage = Vector2.zero;
            // All six entries are averaged, zeros included: one (-6,0) entry and five zeros give
            // (-1,0).
            for (int i = 0; i < MOVE_VALUE_LOG_NUM; i++)
            {
                m_MoveValueAverage += m_MoveValueLog[i];
            }
            m_MoveValueAverage.x /= MOVE_VALUE_LOG_NUM;
            m_MoveValueAverage.y /= MOVE_VALUE_LOG_NUM;
        }
        else
        {
            // 指で操作し始めた瞬間を探す
            for (int i = 0; i < Input.touchCount; i++)
            {
                // The first touch that is not on a UIButton and is in an accepted phase becomes
                // the tracked finger.
                Touch touch = Input.GetTouch(i);

                // ボタンをタッチしたらやめる
                if (CheckBntHit(touch.position))
                {
                    continue;
                }

                // カーソルが乗ってきた時に残った値に動いて酔うので
                switch (touch.phase)
                {
                    // Ended and Canceled touches are never taken, so a finger lifting this frame
                    // cannot start tracking.
                    case TouchPhase.Began:
                    case TouchPhase.Moved:
                    case TouchPhase.Stationary:
                        // 現在の位置と、前回の位置を記録しておく
                        m_CurrPos = touch.position;
                        m_PrePos = touch.position;

                        // 操作する指を記憶しておく
                        m_FingerId = touch.fingerId;

                        // 前回の移動量を記録した履歴クリア
                        for (int j = 0; j < MOVE_VALUE_LOG_NUM; j++)
                        {
                            // The log is cleared so the new drag's average is built from its own
                            // deltas only.
                            m_MoveValueLog[j] = Vector2.zero;
                        }
                        break;
                }

                // Stops at the first finger taken.
                if (m_FingerId != -1)
                {
                    break;
                }
            }

            // 指を離しても、カメラはしばらく止まらないように
            m_MoveValueAverage.Scale(
                new Vector2(
                    MOVE_ATTENUATION_RATE,
                    MOVE_ATTENUATION_RATE));
        }

        // 左右にスクロールした場合の移動量を決定
        m_addRot.x = -m_MoveValueAverage.x * TOUCH_TO_REAL_RATE * NGUIUtilAspectCheck.GetScale();

        // 上下にスクロールした場合の移動量を決定
        m_addRot.y = -m_MoveValueAverage.y * TOUCH_TO_REAL_RATE * NGUIUtilAspectCheck.GetScale();
    }

    private void GetScrollFromInputPSP2()
    {
    }
    private readonly InputScrollForHunt m_scrollPSP2 = new InputScrollForHunt();

    /// <summary>
    /// カメラにパラメータを適用して、注視点を更新
    /// </summary>
    private void ApplyToCamera()
    {
		// bTouching is true only when neither the left mouse button nor any touch is held, so
		// !bTouching means something is pressed.
		var bTouching = !Input.GetMouseButton(0) && Input.touchCount == 0; // 非 // Input.GetMouseButton(0) ( 左クリック ) Input.touchCount ( タッチ正 )
        // The reverse scope setting flips both axes; with no app instance, the normal direction is
        // used.
        if ( ZALDENEXApp.SharedInstance != null && ZALDENEXApp.SharedInstance.LocalData.Config.Scope == GameDefine.EConfigScope.eReverse ) {
            // Yaw is rebuilt each frame from the last written yaw plus the delta scaled by
            // getRotPower, while pitch accumulates in m_rotation.y.
            m_rotation.x = m_LocalEulerAngles.y - m_addRot.x * getRotPower(!bTouching, m_rotation.x, _bounceY, -m_addRot.x );
            m_rotation.y -= m_addRot.y;
        } else {
            m_rotation.x = m_LocalEulerAngles.y + m_addRot.x * getRotPower(!bTouching, m_rotation.x, _bounceY, m_addRot.x);
            m_rotation.y += m_addRot.y;
        }

        // Pitch is kept within ±60 and written negated as the x angle.
        m_rotation.y = Mathf.Clamp(m_rotation.y, MINIMUM_Y, MAXIMUM_Y);
        m_LocalEulerAngles = new Vector3(-m_rotation.y, m_rotation.x, 0);

		m_MainCamera.transform.localEulerAngles = m_LocalEulerAngles;

		// Bounce-back runs only when nothing is pressed.
		if ( _bounceY.enable && bTouching ) 
		{
            // The bounced angles become the new base, so the pull-back continues over the
            // following frames.
            m_LocalEulerAngles = GetBounced(m_MainCamera.transform.localEulerAngles);
			m_MainCamera.transform.localEulerAngles = m_LocalEulerAngles;
		}

        // Recorded before shake is added.
        this.CameraAngleWithOutDamageShake = this.m_MainCamera.transform.localRotation.eulerAngles;

        // Only the larger shake, compared by squared length, is added, so the two never stack.
        if (this.m_CameraVibrate.Shake.sqrMagnitude > this.m_CameraVibrateForShot.Shake.sqrMagnitude)
        {
            m_MainCamera.transform.localEulerAngles += this.m_CameraVibrate.Shake;
        }
        else
        {
            m_MainCamera.transform.localEulerAngles += this.m_CameraVibrateForShot.Shake;
        }

	}

    /// <summary>
    /// Returns 1 unless bounce is enabled and input is pressed. Yaw above 180 is checked against
    /// min and yaw at or below 180 against max. Strength falls linearly with the distance past the
    /// edge, but only while the drag still moves outward. With max 30, yaw 35 and a positive delta,
    /// power is 5/10, so it returns 0.5; at 40 or beyond it returns 0.
    /// </summary>
    private float getRotPower(bool pressed, float rotation, Bounce bounce, float addAngle)
    {
        if (!bounce.enable) return 1f;
        if (!pressed) return 1f;

        rotation = Bounce.round(rotation);
        float power = 0f;

        if (rotation - 180f > 0f)
        {
            if (rotation < bounce.min && addAngle < 0f)
            {
                power = (bounce.min - rotation) / LimitAngle;
            }
        }
        else
        {
            if (rotation > bounce.max && addAngle > 0f)
            {
                power = (rotation - bounce.max) / LimitAngle;
            }
        }

        return Mathf.Max(1f - power, 0);
    }

    #endregion Opertion

    #region Bounce

	/// <summary>
	/// Stores y as the yaw range that getRotPower and GetBounced read.
	/// </summary>
	public void SetBounce( Bounce x, Bounce y )
	{
        _bounceY = y;
	}

	/// <summary>
	/// Moves yaw back toward the crossed edge by diff × _bouncePower × deltaTime while more than
	/// 0.1 degree out, then snaps onto it. With max 30, yaw 40, power 15 and a frame time of 1/60,
	/// yaw moves by -2.5 to 37.5.
	/// </summary>
	public Vector3 GetBounced (Vector3 eulerAngle)
	{
        if (_bounceY.enable)
        {
            if (eulerAngle.y - 180f > 0f)
            {
                if (eulerAngle.y < _bounceY.min)
                {
                    float diff = _bounceY.min - eulerAngle.y;
                    if (diff > 0.1f)
                    {
                        eulerAngle.y += diff * _bouncePower * Time.deltaTime;
                    }
                    else
                    {
                        eulerAngle.y += diff;
                    }
                }
            }
            else
            {
                if (eulerAngle.y > _bounceY.max)
                {
                    float diff = _bounceY.max - eulerAngle.y;
                    if (-diff > 0.1f)
                    {
                        eulerAngle.y += diff * _bouncePower * Time.deltaTime;
                    }
                    else
                    {
                        eulerAngle.y += diff;
                    }
                }
            }
        }

        return eulerAngle;
	}
	/// <summary>
	/// Default is disabled until SetBounce is called.
	/// </summary>
	private Bounce _bounceY;
    /// <summary>
    /// Share of the remaining overshoot recovered per second, scaled by frame time in GetBounced.
    /// </summary>
    [SerializeField]
    private float _bouncePower = 15f;

    #endregion Bounce
}
