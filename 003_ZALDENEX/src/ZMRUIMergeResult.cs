/*
 * Drives the merge-result EXP gauge and the level-up and EXP-up texts as a per-frame step machine.
 * Init records the gauge's base scale and starting ratio, and SetExp supplies the target width.
 * The caller then starts one animation at a time with ExpAnim, LevelUpAnim, ExpUpAnim or
 * ResultAnim and polls IsAnimEnd until Update has returned the step to eWait. Each step adds
 * Time.deltaTime to m_TimeCounter until its fixed duration passes. TouchExp and TouchResult cut a
 * step short, and TouchExp also snaps the gauge to its target.
 */
using UnityEngine;

public class ZMRUIMergeResult : MonoBehaviour 
{
	private enum EStep
	{
		eWait,

		eExp,
		eLevelUp,
		eExpUp,
		eResult,
	}


	/// <summary>
	/// Durations in seconds, compared against m_TimeCounter by the matching step method.
	/// </summary>
	private const float EXP_ANIM_TIME		= 0.5f;
	private const float LEVEL_UP_ANIM_TIME	= 2f;
	private const float EXP_UP_ANIM_TIME	= 2f;
	private const float RESULT_ANIM_TIME	= 1f;

	[SerializeField] private GameObject m_objTxtExp			= null;
	[SerializeField] private GameObject m_objTxtLv			= null;
	[SerializeField] private GameObject m_objGaugeExp		= null;
	[SerializeField] private GameObject m_objGaugeExpGround	= null;

	private EStep m_Step	= EStep.eWait;
	private Vector3	m_BaseExpScale	= Vector3.one;

	/// <summary>
	/// Gauge width when the EXP animation starts, equal to the initial ratio times the base x
	/// scale; LevelUp sets it to 0 so that a later Exp grows from empty.
	/// </summary>
	private float	m_ExpGaugeBaseScaleX	= 0f;
	private float	m_ExpRatio				= 0f;
	private Vector3 m_ExpGaugeBaseScale		= new Vector3();

	/// <summary>
	/// Target x scale for the gauge, written by SetExp.
	/// </summary>
	private float	m_ExpGaugeScaleX		= 1f;
	private float	m_TimeCounter			= 0f;
	/// <summary>
	/// DispExpup and DispLvup share this flag, so each sound plays once while its text stays shown,
	/// and any hide call re-arms it.
	/// </summary>
	private bool	m_IsAlermSE				= false;	// 警告到達フラグ
	private bool	m_IsLevelUp				= false;	// レベルアップのフラグ
	private bool	m_DispExpUp				= false;


	/// <summary>
	/// 初期化.
	/// </summary>
	public void Init( float expRatio )
	{
		m_Step 			= EStep.eWait;
		m_BaseExpScale	= m_objGaugeExpGround.transform.localScale;

		m_objTxtExp.SetActive(false);
		m_objTxtLv.SetActive(false);
		m_objGaugeExp.SetActive(false);

		// EXPバーを初期化.
		m_ExpRatio = expRatio;
		m_ExpGaugeBaseScale	= m_BaseExpScale;
		// For example, a ratio of 0.4 with a base x of 2 gives a starting width of 0.8.
		m_ExpGaugeBaseScaleX	= m_ExpRatio * m_ExpGaugeBaseScale.x;

		// The target stays at zero until SetExp supplies one.
		m_ExpGaugeScaleX = 0f * m_ExpGaugeBaseScale.x;
	}


	/// <summary>
	/// 経験値を入手.
	/// </summary>
	public void ExpAnim()
	{
		m_TimeCounter = 0f;
		m_Step = EStep.eExp;
	}

	
	/// <summary>
	/// レベルアップ.
	/// </summary>
	public void LevelUpAnim()
	{
		m_IsLevelUp = true;
		m_TimeCounter = 0f;
		m_Step = EStep.eLevelUp;
	}


	/// <summary>
	/// 経験値が規定値以下.
	/// </summary>
	public void ExpUpAnim( bool disp )
	{
		m_DispExpUp = disp;
		m_TimeCounter = 0f;
		m_Step = EStep.eExpUp;
	}


	/// <summary>
	/// 結果を表示.
	/// </summary>
	public void ResultAnim()
	{
		m_TimeCounter = 0f;
		m_Step = EStep.eResult;
	}


	/// <summary>
	/// スキップ.
	/// </summary>
	public void TouchResult()
	{
		m_Step = EStep.eWait;
	}
	/// <summary>
	/// Jumps the gauge straight to the SetExp target and ends the current step.
	/// </summary>
	public void TouchExp()
	{
		SetExpGauge(m_ExpGaugeScaleX);
		m_Step = EStep.eWait;
	}


	/// <summary>
	/// 終了フラグ.
	/// </summary>
	public bool IsAnimEnd()
	{
		return ( m_Step == EStep.eWait );
	}


	/// <summary>
	/// 経験値ゲージのスケール値設定.
	/// </summary>
	public void SetExp( float expRatio )
	{
		m_ExpRatio = expRatio;

		// A ratio of exactly 0 sets a zero target and leaves the gauge object's active state
		// unchanged.
		if ( m_ExpRatio != 0 )
		{
			DispGauge( true );

			m_ExpGaugeScaleX = m_ExpRatio * m_ExpGaugeBaseScale.x;
		}
		else
		{
			m_ExpGaugeScaleX = 0f;
		}
	}


	/// <summary>
	/// 経験値バーのサイズ設定
	/// </summary>
	public void SetExpGauge( float fScaleX )
	{
		// Widths below 0.01 are raised to 0.01, so 0 becomes 0.01; y and z keep the base scale.
		if ( fScaleX < 0.01f ) fScaleX = 0.01f;

		m_objGaugeExpGround.transform.localScale = new Vector3( fScaleX, m_BaseExpScale.y, m_BaseExpScale.z );
	}


	/// <summary>
	/// 経験値が規定値以下.
	/// </summary>
	public void DispExpup( bool bDisp )
	{
		m_objTxtExp.SetActive( bDisp );
		
		// SEを鳴らす
		if ( bDisp )
		{
			if( !m_IsAlermSE )
			{
				SoundMng.Inst.SE.Play( SoundDefine.SE.SND3006 , false , false );
				m_IsAlermSE = true;
			}
		}
		else
		{
			m_IsAlermSE = false;
		}
	}


	/// <summary>
	/// レベルアップ表示.
	/// </summary>
	public void DispLvup( bool bDisp )
	{
		m_objTxtLv.SetActive( bDisp );

		// SEを鳴らす
		if ( bDisp )
		{
			if( !m_IsAlermSE )
			{
				SoundMng.Inst.SE.Play( SoundDefine.SE.SND3007 , false , false );
				m_IsAlermSE = true;
			}
		}
		else
		{
			m_IsAlermSE = false;
		}
	}


	/// <summary>
	/// ゲージ表示.
	/// </summary>
	public void DispGauge( bool bDisp )
	{
		m_objGaugeExp.SetActive( bDisp );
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
		case EStep.eWait:		break;
		case EStep.eExp:		Exp();		break;
		case EStep.eLevelUp:	LevelUp();	break;
		case EStep.eExpUp:		ExpUp();	break;
		case EStep.eResult:		Result();	break;
		}
	}

	
	/// <summary>
	/// 経験値アニメ.
	/// </summary>
	private void Exp()
	{
		m_TimeCounter += Time.deltaTime;
		// On timeout the gauge stays where the last frame put it, except that a ratio of exactly 1
		// snaps it to the full base width.
		if ( EXP_ANIM_TIME <= m_TimeCounter )
		{
			if ( m_ExpRatio == 1f )
			{
				SetExpGauge( m_ExpGaugeBaseScale.x );
			}

			m_Step = EStep.eWait;
			return;
		}

		// 経験値ゲージ計算.
		float fBaseScale	= m_ExpGaugeBaseScaleX;
		// Linear interpolation from the start width to the target: with start 0.8, target 1.6 and
		// 0.25 s of 0.5 s elapsed, the width is 0.8 + 0.8 × 0.5 = 1.2.
		float fDiffScale	= m_ExpGaugeScaleX - fBaseScale;
		float fAddScale		= fDiffScale * ( m_TimeCounter / EXP_ANIM_TIME );

		float fScale = fBaseScale + fAddScale;

		// A width below 1 floors to 0 and is set to 0, which SetExpGauge raises to 0.01. A width
		// whose ceiling equals the target snaps to it. Tracing 1.2 against a target of 1.6: the
		// floor is 1 and the ceiling is 2, so 1.2 is kept.
		if ( Mathf.Floor( fScale ) == 0 )
		{
			fScale = 0;
		}
		else if ( Mathf.Ceil( fScale ) == m_ExpGaugeScaleX )
		{
			fScale = m_ExpGaugeScaleX;
		}

		SetExpGauge( fScale );
	}


	/// <summary>
	/// レベルアップのアニメ.
	/// </summary>
	private void LevelUp()
	{
		m_TimeCounter += Time.deltaTime;
		if ( LEVEL_UP_ANIM_TIME <= m_TimeCounter )
		{
			// After 2 seconds this hides the text and zeroes the start width, so the next Exp
			// animation grows from empty.
			DispLvup( false );
			m_ExpGaugeBaseScaleX = 0f;
			m_Step = EStep.eWait;
			return;
		}

		// Runs every frame during the step, and the shared sound flag lets the sound play only on
		// the first call.
		DispLvup( true );
	}


	/// <summary>
	/// 入手XPが規定値以下.
	/// </summary>
	private void ExpUp()
	{
		m_TimeCounter += Time.deltaTime;
		if ( EXP_UP_ANIM_TIME <= m_TimeCounter )
		{
			// DispLvup(false) hides the level-up text and re-arms the shared sound flag.
			DispLvup( false );

			m_Step = EStep.eWait;
			return;
		}

		DispExpup( m_DispExpUp );
	}


	/// <summary>
	/// 結果を表示.
	/// </summary>
	private void Result()
	{
		m_TimeCounter += Time.deltaTime;
		// Uses a strict comparison, so the step ends on the first frame after one second.
		// m_IsLevelUp is set by LevelUpAnim and never cleared, so any level-up earlier in this
		// object's life brings the text back.
		if ( RESULT_ANIM_TIME < m_TimeCounter )
		{
			// レベルアップしてたらTEXT表示.
			if ( m_IsLevelUp )
			{
				DispLvup( true );
			}

			m_Step = EStep.eWait;
			return;
		}

		// Keeps the gauge hidden on every frame of the wait.
		DispGauge( false );
	}
}
