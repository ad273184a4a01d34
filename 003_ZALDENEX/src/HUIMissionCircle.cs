/*
 * Fades the ring of a mission icon in and out. Init, which runs once, takes half the x scale of
 * the child "circle" as the ring radius and attaches a TweenAlpha that starts transparent and
 * disabled. SetAlpha replays that tween from the current alpha toward 0 or 1, and the tween's
 * finish callback disables it again.
 */
using UnityEngine;

//-------------------------------------------------------------------
// ミッションアイコンの要素:リングの追加.
//-------------------------------------------------------------------
public class HUIMissionCircle : MonoBehaviour
{
	private enum EStep
	{
		eIdle = 0,
		eFadeIn,
		eFadeOut,
	}

	/// <summary>
	/// Fade-out length in seconds; fading in uses 0.3 seconds, set in SetAlpha.
	/// </summary>
	private const float ALPHA_DURATION = 0.1f;

	private TweenAlpha m_CircleAlpha;
	private bool m_Init = false;
	private bool m_IsActive = false;
	private float m_CircleRadius = 0.0f;

	/// <summary>
	/// [外部用]表示初期化処理.
	/// </summary>
	/// <param name="isActive">trueなら表示初期化を行う.</param>
	public void Init( bool isActive )
	{
		if ( m_Init )
		{
			return;
		}

		m_IsActive = isActive;

		GameObject circleObj = this.transform.FindChild( "circle" ).gameObject;
		// The radius is half the ring's x scale, e.g. a scale of 64 gives 32.
		m_CircleRadius = circleObj.transform.localScale.x * 0.5f;
		m_CircleAlpha = base.gameObject.AddComponent<TweenAlpha>();
		InitCircleAlpha();

		m_Init = true;
	}

	/// <summary>
	/// 外部用アルファ設定処理.
	/// </summary>
	/// <param name="isDisp">trueなら表示する.</param>
	public void SetAlpha( bool isDisp )
	{
		// Skips only when Init has not run and isActive is false.
		if ( !m_Init && !m_IsActive )
		{
			return;
		}

		if ( m_CircleAlpha == null )
		{
			return;
		}

		if ( isDisp == false )
		{
			// デフォルトに戻す.
			m_CircleAlpha.from = m_CircleAlpha.alpha;	// 現在値.
			m_CircleAlpha.to = 0.0f;	// 目標値.
			m_CircleAlpha.duration = ALPHA_DURATION;
		}
		else
		{
			m_CircleAlpha.from = m_CircleAlpha.alpha;	// 現在値.
			m_CircleAlpha.to = 1.0f;	// 目標値.
			m_CircleAlpha.duration = 0.3f;
		}

		m_CircleAlpha.enabled = true;
		// Reset rewinds the tween so Play runs from the from value just set, which is the current
		// alpha.
		m_CircleAlpha.Reset();
		m_CircleAlpha.Play( true );
	}

	/// <summary>
	/// 外部用円弧の半径取得処理.
	/// </summary>
	public float GetCircleRadius()
	{
		return m_CircleRadius;
	}

	void Start()
	{
	}

	void Update()
	{
	}

	/// <summary>
	/// サークルアルファ初期化.
	/// </summary>
	private void InitCircleAlpha()
	{
		if ( m_CircleAlpha == null )
		{
			return;
		}
		m_CircleAlpha.alpha = 0.0f;
		m_CircleAlpha.from = 0.0f;
		m_CircleAlpha.to = 0.0f;
		m_CircleAlpha.delay = 0.0f;
		m_CircleAlpha.duration = 0.3f;
		m_CircleAlpha.method = UITweener.Method.EaseInOut;
		m_CircleAlpha.eventReceiver = base.gameObject;
		m_CircleAlpha.callWhenFinished = "CallAlphaFinished";
		m_CircleAlpha.Reset();
		m_CircleAlpha.enabled = false;
	}

	/// <summary>
	/// アルファ終了通知.
	/// </summary>
	private void CallAlphaFinished()
	{
		// Called by name through callWhenFinished on eventReceiver once a fade ends; the tweener
		// stays off until the next SetAlpha.
		m_CircleAlpha.enabled = false;
	}
}
