/*
 * Animates the redeath point bar after a merge and shows the gain or redeath notices. Init sets
 * the bar to the starting ratio, zeroes the labels and hides everything. PlayAddPointAnim shows
 * the bar, writes the before and after values, and puts Update into ePointAnim, which fills the
 * bar linearly over one second. The redeath notice then gets a 4-second pause and the gain notice
 * a 0.5-second pause. The IntervalAnim coroutine finally returns the step to eIdle, which IsEnd
 * reports.
 */
using System.Collections;
using UnityEngine;

public class ZMRUIReDeathResult : MCView
{
	/// <summary>
	/// ポイント表示アニメ時間.
	/// </summary>
	private const float	POINT_ANIM_TIME	= 1f;

	private enum EStep
	{
		eIdle			= 0,

		eInterVal		= 1,
		ePointAnim		= 2,
	}
	[SerializeField] private GameObject m_PointStatusObj	= null;
	[SerializeField] private GameObject m_PointGainObj		= null;
	[SerializeField] private GameObject m_PointReDeathObj	= null;
	[SerializeField] private GameObject m_ReDeathObj		= null;
	[SerializeField] private ParticleSystem m_KiraEffect	= null;

	[SerializeField] private UISlider m_PointBar = null;

	/// <summary>
	/// m_IsReDeath becomes true once afterPoint reaches 1, and this class never clears it.
	/// </summary>
	private EStep   m_Step;
	private bool    m_IsReDeath;
	private float	m_Time;
	private float	m_DiffBarSize;
	private float	m_BaseGaugeValue;


	/// <summary>
	/// 初期化.
	/// </summary>
	public void Init( float pointRatio )
	{
		InitInternalLabel(false);

		// バーを初期化.
		m_PointBar.sliderValue = ( pointRatio <= 0.0f ) ? 0.01f : pointRatio;
		m_BaseGaugeValue = m_PointBar.sliderValue;
		SetPoint( 0, 0 );

		// 表示を初期化.
		InvalidDisplay();
	}


	/// <summary>
	/// 表示を初期化.
	/// </summary>
	public void InvalidDisplay()
	{
		m_PointStatusObj.SetActive( false );

		SetDisplayGain    ( false );
		SetDisplayReDeath ( false );
		SetDisplayBar     ( false );
	}


	/// <summary>
	/// アニメ開始.
	/// </summary>
	public void PlayAddPointAnim( float beforePoint, float afterPoint )
	{
		SetDisplayBar( true );

		// The bar grows from the Init value by this difference, not from beforePoint, while the
		// labels get both values times 100. For example, 0.25 and 0.4 give labels of 25 and 40 and
		// a growth of 0.15.
		m_DiffBarSize = ( afterPoint - beforePoint );
		SetPoint( ( beforePoint * 100f ), ( afterPoint * 100f ) );
		SoundMng.Inst.SE.Play( SoundDefine.SE.SND3005 , false , false );

		// 輪廻確定？.
		if ( afterPoint >= 1.0 )
		{
			m_IsReDeath = true;
		}

		m_Time = 0f;
		m_Step = EStep.ePointAnim;
	}


	/// <summary>
	/// Barのアクティブ状態設定.
	/// </summary>
	public void SetDisplayBar( bool bDisp )
	{
		m_PointBar.gameObject.SetActive( bDisp );
	}


	/// <summary>
	/// Gainのアクティブ状態設定.
	/// </summary>
	public void SetDisplayGain( bool bDisp )
	{
		if ( bDisp ) 
		{
			SoundMng.Inst.SE.Play( SoundDefine.SE.SND3006 , false , false );
		}
		m_PointGainObj.SetActive   ( bDisp ); // ポイント獲得.
		m_PointReDeathObj.SetActive( bDisp ); // 機能: 輪廻権消費でポイント追加
		m_PointStatusObj.SetActive ( bDisp ); // [30] -> [ 0]
	}


	/// <summary>
	/// ReDeathのアクティブ状態設定.
	/// </summary>
	public void SetDisplayReDeath( bool bDisp )
	{
		m_ReDeathObj.SetActive( bDisp );

		if ( bDisp )
		{
			//輪廻桃発生SE
			SoundMng.Inst.SE.Play( SoundDefine.SE.SND3007 , false , false );
			//輪廻桃発生Particle
			m_KiraEffect.Play();
		}
		else
		{
			m_KiraEffect.Stop();
		}
	}


	/// <summary>
	/// 終了フラグ.
	/// </summary>
	public bool IsEnd()
	{
		// eInterVal also counts as unfinished, so IsEnd stays false through the pause.
		return ( m_Step == EStep.eIdle );
	}


	/// <summary>
	/// ポイントを設定.
	/// </summary>
	public void SetPoint( float beforePoint, float afterPoint )
	{
		Labels[ "Label_Before" ].text = PercentFormat.FormatToString(beforePoint, 3, "0.000");
		Labels[ "Label_After"  ].text = PercentFormat.FormatToString(afterPoint,  3, "0.000");
	}

	
	/// <summary>
	/// Use this for initialization.
	/// </summary>
	void Start () 
	{
	}
	
	/// <summary>
	/// Update is called once per frame.
	/// </summary>
	void Update () 
	{
		switch ( m_Step )
		{
		case EStep.eIdle:		break;
		case EStep.eInterVal:	break;
		case EStep.ePointAnim:	PointAnim();		break;
		}
	}


	/// <summary>
	/// ポイントを小数点以下2桁に切り捨て.
	/// </summary>
	private float SetRoundPoint( float point )
	{
		// Truncates to two decimals: 3.14159 splits into 3 and 14 and returns 3.14; negative
		// values truncate toward zero.
		int intPoint	= (int)point;
		int selfPoint	= (int)( ( point - intPoint ) * 100f );
			
		return ( intPoint + ( selfPoint / 100f ) );
	}


	/// <summary>
	///　インターバル.
	/// </summary>
	private IEnumerator IntervalAnim( float interval )
	{
		// The interval arrives as the argument of the named StartCoroutine call.
		yield return new WaitForSeconds( interval );

		if ( m_IsReDeath )
		{
			SetDisplayBar( false );
		}

		m_Step = EStep.eIdle;
	}

	
	/// <summary>
	/// ポイントバーアニメ.
	/// </summary>
	private void PointAnim()
	{
		// Advances by AppMng.DeltaTime rather than Unity's Time.deltaTime.
		m_Time += AppMng.DeltaTime;
		if ( POINT_ANIM_TIME <= m_Time )
		{
			// Snaps to the exact final value, so the partial last frame does not leave the bar
			// short.
			m_PointBar.sliderValue = m_BaseGaugeValue + m_DiffBarSize;
			if ( m_IsReDeath )
			{
				m_PointStatusObj.SetActive( true );
				SetDisplayReDeath( true );

				StartCoroutine( "IntervalAnim", 4.0f );
				m_Step = EStep.eInterVal;
			}
			else
			{
				SetDisplayGain( true );

				StartCoroutine( "IntervalAnim", 0.5f );
			}

			// Both branches end in eInterVal, so Update stops calling PointAnim while the
			// coroutine waits.
			m_Step = EStep.eInterVal;
			m_Time = 0f;

			return;
		}

		// Linear fill: with a difference of 0.15 and 0.5 s elapsed, the bar sits at base + 0.075.
		float fMoveGauge	= m_DiffBarSize * ( m_Time / POINT_ANIM_TIME );
			
		m_PointBar.sliderValue = m_BaseGaugeValue + fMoveGauge;
	}
}
