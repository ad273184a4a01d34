/*
 * Counter-attack reaction. The card draws back slightly while a color mask pulses over it, waits a
 * charge time, lunges toward the opponent along a curve, and then eases back. GetAtkWait lets a
 * caller time the hit so it lands at the end of the lunge.
 */
using UnityEngine;
using System.Collections;

public class CRCounterAtk : ICardReaction
{
	//=================================================================================
	//フィールド
	//=================================================================================
	[SerializeField]
	private UISprite		m_MainSprite;
	[SerializeField]
	private TweenColorContext	m_Color;
	[SerializeField]
	private AnimationCurve m_AtkCurve;
	[SerializeField]
	private float m_ChargeTime;

	private Vector3			m_BasePos		= Vector3.zero;

	[SerializeField]
	private float			m_BackTime		= 0.015625f;
	[SerializeField]
	private float			m_AtackTime		= 0.125f;
	
	//=================================================================================
	//メソッド
	//=================================================================================
	public float GetAtkWait()
	{
		// Total time from the start of the draw-back to the end of the lunge. With the default
		// times and a charge of 0.1 it is 0.015625 + 0.1 + 0.125 = 0.240625 s, not counting any
		// start delay.
		return (m_BackTime + m_ChargeTime + m_AtackTime);
	}
	
	protected override void Init()
	{
		base.Init();
		m_BasePos = transform.localPosition;
		if( m_MainSprite == null )
		{
			m_MainSprite = GetComponent<UISprite>();
		}
		if( m_MainSprite == null )
		{
			m_MainSprite = GetComponentInChildren<UISprite>();
		}
	}
	protected override IEnumerator SetAnim( bool isQuick, float delay = 0, params object[] args )
	{
		if( delay > 0f )
		{
			yield return new WaitForSeconds( delay );
		}
		
		// 背景のサイズ取得
		float cardSclX = m_MainSprite.transform.localScale.x;
		cardSclX		*= (m_Dir == EDir.Left) ? -1 : 1;
		
		// 引く
		TweenPosition tp = gameObject.AddComponent<TweenPosition>();
		tp.from				= m_BasePos;
		// The draw-back is one sixteenth of the sprite's x scale, away from the opponent.
		tp.to				= tp.from + new Vector3(cardSclX*0.0625f, 0f, 0f);
		tp.method			= UITweener.Method.Linear;
		tp.duration			= m_BackTime;
		tp.ignoreTimeScale	= true;
		tp.Play( true );
		TweenColor effectC	= BattleEffectMask.SetMask(transform);
		// The mask covers the draw-back, the charge and half a draw-back. For example, 0.015625 +
		// 0.1 + 0.0078125 = 0.1234375 s.
		effectC.duration		= tp.duration + m_ChargeTime + tp.duration * 0.5f;
		effectC.ignoreTimeScale	= true;
		effectC.from            = m_Color._fromColor;
		effectC.to              = m_Color._toColor;
		effectC.animationCurve =  m_Color._AnimCurve;
		effectC.Reset();
		effectC.Play( true );
		
		yield return new WaitForSeconds( tp.duration );
		
		if( m_ChargeTime > 0f )
		{
			yield return new WaitForSeconds( m_ChargeTime );
		}

		// 攻撃
		transform.localPosition = tp.to;
		// Flipping the sign turns the motion toward the opponent. The target is measured from the
		// base position, not from the drawn-back point. For example, on the right side with scale
		// 200, the card draws back to +12.5 and lunges to -50.
		cardSclX	*= -1f;
		tp.from		= transform.localPosition;
		tp.to		= m_BasePos + new Vector3(cardSclX*0.25f, 0f, 0f);
		tp.animationCurve	= m_AtkCurve;
		tp.duration	= m_AtackTime;
		tp.Reset();
		tp.Play( true );
		
		yield return new WaitForSeconds( tp.duration );
		
		

		// 引く
		tp.from		= transform.localPosition;
		tp.to		= m_BasePos;
		// The return reuses the attack's duration because the duration is not changed here.
		tp.method	= UITweener.Method.EaseOut;
		tp.Reset();
		tp.Play( true );
		yield return new WaitForSeconds( tp.duration );
		
		Destroy( tp );
		transform.localPosition = tp.to;
		AnimEnd();
	}
	private void Start () {
	
	}
	private void Update () {
	
	}
}
