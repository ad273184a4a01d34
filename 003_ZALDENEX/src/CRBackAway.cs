/*
 * Reaction animation that pulls the card back away from the opponent and returns it to its resting
 * position. Init records that position at Awake. SetAnim uses it as the start and end of the
 * motion, then calls AnimEnd.
 */
using UnityEngine;
using System.Collections;

public class CRBackAway : ICardReaction
{
	//=================================================================================
	//フィールド
	//=================================================================================
	[SerializeField]
	private UISprite		m_MainSprite;
	private Vector3			m_BasePos		= Vector3.zero;
	
	//=================================================================================
	//メソッド
	//=================================================================================
	protected override void Init()
	{
		base.Init();
		// The resting position is captured at Awake. Every animation starts from it and snaps back
		// to it.
		m_BasePos = transform.localPosition;
		if( m_MainSprite == null )
		{
			m_MainSprite = GetComponent<UISprite>();
		}
		if( m_MainSprite == null )
		{
			m_MainSprite = transform.GetComponentInChildren<UISprite>();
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
		// A left-side card moves in negative x, a right-side card in positive x.
		cardSclX		*= (m_Dir == EDir.Left) ? -1 : 1;
		
		// 引く
		TweenPosition tp = gameObject.AddComponent<TweenPosition>();
		tp.ignoreTimeScale	= true;
		tp.duration			= 0.125f;
		tp.method			= UITweener.Method.EaseOut;
		tp.from				= m_BasePos;
		// The card moves a quarter of the sprite's x scale. For example, with a scale of 200 on
		// the left side it moves to the base position plus (-50, 0, 0) over 0.125 s.
		tp.to				= m_BasePos + new Vector3(cardSclX*0.25f, 0f, 0f);
		tp.Reset();
		yield return new WaitForSeconds( tp.duration );
		// 元に戻る
		tp.from		= tp.to;
		tp.to		= m_BasePos;
		tp.method	= UITweener.Method.Linear;
		tp.duration	= 0.125f;
		tp.Reset();
		tp.Play( true );
		yield return new WaitForSeconds( tp.duration );

		Destroy( tp );
		// Snaps exactly to the base position after the tween is removed, so repeated reactions do
		// not drift.
		transform.localPosition = m_BasePos;
		AnimEnd();
	}
	private void Start () {
	
	}
	private void Update () {
	
	}
}
