/*
 * Plays the sacrifice-and-door sequence on the merge map and finishes by moving the result card
 * forward. Init works once per instance: it sets up the base card at the back, hides the effects,
 * reads the sacrifice count, and finds the map's Animator and particle systems. Play starts one of
 * two named coroutines, either the full redeath sequence or the point-only one. Each coroutine
 * replays the sacrifice animation per card, times sounds with fixed waits, tweens the card to the
 * front and sets m_bEnd. SetSkip speeds up the animator, stops the coroutines and finishes the
 * card tween in 0.05 seconds.
 */
using UnityEngine;
using System.Collections;

public class ZMRUIReDeathCard : ZMRUICardBase
{
	/// <summary>
	/// MapBaseObject.
	/// </summary>
	[SerializeField] private GameObject m_MapBaseObj;

	/// <summary>
	/// TweenObject.
	/// </summary>
	[SerializeField] private GameObject m_TweenObj;
	
	/// <summary>
	/// カードポイント時のエフェクトオブジェクト.
	/// </summary>
	[SerializeField] private GameObject m_CardPointEffectObj;

	/// <summary>
	/// カード輪廻時のエフェクトオブジェクト.
	/// </summary>
	[SerializeField] private GameObject m_CardReDeathEffectObj;

	/// <summary>
	/// カードメッシュ.
	/// </summary>
	[SerializeField] private MeshRenderer m_MeshCard;

	/// <summary>
	/// カードパーティクル.
	/// </summary>
	[SerializeField] private ParticleSystem m_CardPs;

	
	/// <summary>
	///  Animator.
	/// </summary>
	private Animator m_Animator;

	/// <summary>
	///  MapParticleSystem.
	/// </summary>
	private ParticleSystem[] m_MapPs;

	/// <summary>
	///  Initialized　flag.
	/// </summary>
	private bool m_Init;

	/// <summary>
	///  SacrificeCount.
	/// </summary>
	private int m_SacrificeCount;


	/// <summary>
	/// Reset
	/// </summary>
	public void Init( int baseCardID, bool isEnableRedeath )
	{
		// m_Init is set only at the end, so an early return when no Animator is found lets a later
		// call run the setup again.
		if ( m_Init ) { return ; }

		// ベースクラスのInit.
		Init( baseCardID, m_TweenObj, m_MeshCard );

		// ベースのポジション.
		SetCardPosition( ETween.eBack );

		// カードのエフェクト非表示.
		InValidEffect();

		// SacrificeCard.
		m_SacrificeCardAnim.Stop();
		m_SacrificeCardAnim.gameObject.SetActive( false );
		// The count controls how many times the sacrifice animation plays, and the base class's
		// m_CardTotal gets the same value.
		m_SacrificeCount = GameMng.Inst.ZombieMergeInfo.SacrificeNum;
		m_CardTotal = m_SacrificeCount;
		
		// 輪廻回数がすでに最大値を超えている場合、扉を開いておく.
		m_Animator = m_MapBaseObj.GetComponentInChildren<Animator>();
		if ( m_Animator == null ) { return ; }
		m_MapPs = m_MapBaseObj.GetComponentsInChildren<ParticleSystem>();
		if ( m_MapPs == null ) { return ; }
		StopParticle( m_MapPs );
		// With redeath enabled and no sacrifices left, the door starts open.
		if( isEnableRedeath && m_SacrificeCount <= 0 )
		{
			m_Animator.SetBool( "ReDeathDoorOpen", true );
		}

		m_Init = true;
	}


	/// <summary>
	///  演出開始.
	/// </summary>
	public void Play( bool isEnableRedeath )
	{
		// Restores normal speed in case SetSkip raised it to 15. The coroutines are started by
		// name so that SetSkip can stop them by the same names.
		m_Animator.speed = 1f;
		if ( isEnableRedeath )
		{
			StartCoroutine( "RedeathAnim" );
		}
		else
		{
			StartCoroutine( "RedeathPointAnim" );
		}

		// The coroutine's first step is a timed wait, so m_bEnd becomes true only after the
		// sequence finishes.
		m_bEnd = false;
	}

	/// <summary>
	///  演出停止.
	/// </summary>
	public override void Stop()
	{
		// Do not override
	}
	
	/// <summary>
	/// カードのエフェクト非表示.
	/// </summary>
	public void InValidEffect()
	{
		m_CardPointEffectObj.SetActive( false );
		m_CardReDeathEffectObj.SetActive( false );
		m_CardPs.Stop();
	}

	/// <summary>
	/// Skip.
	/// </summary>
	public void SetSkip( bool isReDeath, System.Action didEnd )
	{
		// 既に演出終了している場合.
		if ( m_bEnd ) { return ; }

		// Cuts off every sound effect, including those the coroutines already started.
		AppMng.Inst.SoundMng.SE.StopAll();
		
		// Set EndDelegate
		m_DidEnd = didEnd;

		// Speed.
		m_Animator.speed = 15f;

		// On a point-only skip the sacrifice card is hidden at once.
		if ( !isReDeath )
		{
			Inactive_CardIn();
		}
		
		// 演出中のコルーチン停止.
		StopAllCoroutines();
		StopCoroutine( "RedeathAnim" );
		StopCoroutine( "RedeathPointAnim" );
		
		// カードのエフェクト表示.
		if( !isReDeath )
		{
			m_CardPointEffectObj.SetActive( true );
		}
		else
		{
			m_CardReDeathEffectObj.SetActive( true );
			// Turns off emission and clears live particles, including child systems, so the fire
			// effect vanishes immediately.
			foreach ( ParticleSystem ps in m_MapPs )
			{
				ps.enableEmission = false;
				ps.Clear( true );
			}
		}
		
		// Durationを変更.
		m_Ts.duration = 0.05f;
		// Both tweens shrink to 0.05 s, and m_Ts names onSkipRedeathPositioning as the call to
		// make when it finishes.
		m_Tp.duration = 0.05f;
		m_Ts.callWhenFinished = "onSkipRedeathPositioning";
		PlayTween( true );

		// Once set, later SetSkip calls return immediately.
		m_bEnd = true;
	}

	
	/// <summary>
	///  演出終了.
	/// </summary>
	public bool IsEnd()
	{
		return ( m_bEnd );
	}

	
	#region MonoBehaviour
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
	}
	#endregion // MonoBehaviour
	
	#region Coroutine
	/// <summary>
	/// カードポイント演出.
	/// </summary>
	private IEnumerator RedeathPointAnim()
	{
		// Sound.
		SoundMng.Inst.SE.Play( SoundDefine.SE.SND3000 , false , false );
		
		// 扉 アニメ.
		m_Animator.SetBool( "DoorOpen", true );
		yield return new WaitForSeconds( 0.3f );
		
		// 生贄消滅アニメ.
		SetAnim_CardIn();

		// 複数の生贄がいる場合のアニメ.
		do
		{
			// While the sacrifice clip plays, the loop waits a frame; when the clip stops, it
			// plays again and the count drops. With a count of 3 the clip runs three times: once
			// before the loop, then twice as the count falls to 2 and 1. The loop exits once the
			// count is 1 and the clip has stopped, so a count of 0 or 1 gives a single play.
			if ( m_SacrificeCardAnim.IsPlaying( "Take 001" ) )
			{
				yield return null;
			}
			else
			{
				SetAnim_CardIn();
				m_SacrificeCount--;
			}
		} while ( ( 0 < m_SacrificeCount - 1 ) || ( m_SacrificeCardAnim.IsPlaying( "Take 001" ) ) );
		
		Inactive_CardIn();

		// Sound.
		SoundMng.Inst.SE.Play( SoundDefine.SE.SND3002 , false , false );

		// 輪廻桃回復 アニメ.
		m_Animator.SetBool( "ReDeathPoint", true );
		yield return new WaitForSeconds( 0.5f );
		
		SoundMng.Inst.SE.Play( SoundDefine.SE.SND3003 , false , false );

		yield return new WaitForSeconds( 2f );

		SoundMng.Inst.SE.Play( SoundDefine.SE.SND3004 , false , false );

		yield return new WaitForSeconds( 1f );
		
		// カードのエフェクト表示.
		m_CardPointEffectObj.SetActive( true );
		
		// カードの移動.
		SetTween( ETween.eFront );
		// SetTween sets the front target first, and the tweens then restart from their start
		// values.
		PlayTween( true );
		
		// 演出の終了待ち.
		do
		{
			// Exits as soon as either the scale or the position tween reports done, because the
			// loop needs both flags false to continue.
			yield return null;
		}while ( m_bScaled == false && m_bPosition == false );
		
		// カードアニメの開始.
		StartAnim_Card();

		// 演出終了.
		m_bEnd = true;
	}

	
	/// <summary>
	/// 輪廻演出.
	/// </summary>
	private IEnumerator RedeathAnim()
	{
		// Sound.
		SoundMng.Inst.SE.Play( SoundDefine.SE.SND3000 , false , false );

		// 扉 アニメ.
		m_Animator.SetBool( "ReDeathDoorOpen", true );
		yield return new WaitForSeconds( 1f );
		
		// 生贄消滅アニメ.
		if ( m_SacrificeCount > 0 )
		{
			// Unlike the point sequence, a count of 0 skips the sacrifice animation entirely.
			SetAnim_CardIn();
			
			// 複数の生贄がいる場合のアニメ.
			do
			{
				if ( m_SacrificeCardAnim.IsPlaying( "Take 001" ) )
				{
					yield return null;
				}
				else
				{
					SetAnim_CardIn();
					m_SacrificeCount--;
				}
			} while ( ( 0 < m_SacrificeCount - 1 ) || ( m_SacrificeCardAnim.IsPlaying( "Take 001" ) ) );
		}

		// カード非表示.
		Inactive_CardIn();

		// 扉 アニメ.
		m_Animator.SetBool( "ReDeathExec", true );

		// 炎のエフェクト.
		SoundMng.Inst.SE.Play( SoundDefine.SE.SND3004 , false , false );

		// Restarts the map particle systems that Init stopped.
		PlayParticle( m_MapPs );

		yield return new WaitForSeconds( 0.5f );

		//-------------扉　開く.
		SoundMng.Inst.SE.Play( SoundDefine.SE.SND3011 , false , false );
		yield return new WaitForSeconds( 2.2f );

		//-------------扉　二回目.
		SoundMng.Inst.SE.Play( SoundDefine.SE.SND3002 , false , false );
		yield return new WaitForSeconds( 0.6f );

		//-------------扉　衝撃.
		SoundMng.Inst.SE.Play( SoundDefine.SE.SND3012 , false , false );
		yield return new WaitForSeconds( 1.7f );
		
		SoundMng.Inst.SE.Play( SoundDefine.SE.SND3004 , false , false );
		yield return new WaitForSeconds( 1f );
		
		// カード表示.
		m_CardReDeathEffectObj.SetActive( true );
		m_CardPs.Play();

		// カードの移動.
		SetTween( ETween.eFront );
		PlayTween( true );
		
		// 演出の終了待ち.
		do
		{
			yield return null;
		}while ( m_bScaled == false && m_bPosition == false );
		
		// カードアニメの開始.
		StartAnim_Card();

		// 演出終了.
		m_bEnd = true;
	}
	#endregion // Coroutine

	/// <summary>
	///  カードアイテムの位置を設定.
	/// </summary>
	private void SetCardPosition( ETween tween )
	{   
	    // The front pose uses the base-class constants, while the back pose returns to m_BasePos
	    // at a fixed scale of 4.
	    switch ( tween )
	    {
		case ETween.eFront:
	    	m_TweenObj.transform.localPosition 	= CARD_FROT_POS;
	    	m_TweenObj.transform.localScale 	= CARD_FROMT_SCL;
			break;
		case ETween.eBack:
	    	m_TweenObj.transform.localPosition 	= m_BasePos;
	    	m_TweenObj.transform.localScale 	= new Vector3( 4f, 4f, 4f );  
			break;
		}
	}
	
	/// <summary>
	/// TweenPlay.
	/// </summary>
	private void PlayTween( bool isReset = false )
	{
 		// With isReset, both tweens rewind to their from values before being enabled and played
 		// forward.
 		if( isReset )
		{
			m_Ts.Reset();
			m_Tp.Reset();
		}
		m_Ts.enabled 	= true;
		m_Ts.Play( true );
		m_Tp.enabled 	= true;
		m_Tp.Play( true );
	}

	/// <summary>
	/// TweenStop.
	/// </summary>
	private void StopTween( bool isReset = false )
	{
 		if( isReset )
		{
			m_Ts.Reset();
			m_Tp.Reset();
		}
		m_Ts.enabled 	= false;
		m_Tp.enabled 	= false;
	}
	
	/// <summary>
	/// PlayParticle.
	/// </summary>
	private void PlayParticle( ParticleSystem[] ps )
	{
		for( int cnt = 0; cnt < ps.Length; cnt++ )
		{
			ps[cnt].Play();
		}
	}
	
	/// <summary>
	/// StopParticle.
	/// </summary>
	private void StopParticle( ParticleSystem[] ps )
	{
		for( int cnt = 0; cnt < ps.Length; cnt++ )
		{
			ps[cnt].Stop();
		}
	}
}
