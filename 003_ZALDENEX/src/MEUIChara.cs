/*
 * Plays a character entrance followed by an exit. Init caches the child TweenPosition and
 * TweenAlpha and disables both, so Init must run before PlayTweenMove. PlayTweenMove starts the
 * move and opens an event dialog. When that dialog closes, PlayTweenAlpha fades the character out
 * over 0.1 s, and CheckEnd deactivates the GameObject once that time has passed.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MEUIChara : MCView 
{
	#region parameter
	private bool m_Init = false;
	private bool m_IsEndAnim = false;
	private float m_Time = 0.0f;

	private TweenPosition	m_Tp;
	private TweenAlpha		m_Ta;
	#endregion

	#region public
	public void Init()
	{
		if( m_Init ) { return; }
		m_Tp = GetComponentInChildren<TweenPosition>();
		m_Tp.enabled = false;
		m_Ta = GetComponentInChildren<TweenAlpha>();
		m_Ta.enabled = false;

		m_Tp.enabled = false;

		m_Init = true;
	}

	public void PlayTweenMove()
	{
		m_Tp.enabled = true;
		m_Tp.Reset();
		m_Tp.Play( true );

		EventSimpleInfo info = new EventSimpleInfo("ICON_NAME_0f000075", "MEDAL_EVENT_00", string.Empty, false, 1, EventStageDefine.EPos.eLeft);
		UIEvent com = UIEvent.Open(info, true);
		com.DidClose += new System.Action(() =>
		{
			PlayTweenAlpha();
			com.Dispose();
		});
	}
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	#endregion //End public


	#region PRIVATE
	private void PlayTweenAlpha()
	{
		// m_IsEndAnim lets the fade and its end check start only once.
		if( m_IsEndAnim ) { return; }
		m_Ta.delay = 0.0f;
		m_Ta.duration = 0.1f;
		m_Ta.from = 1.0f;
		m_Ta.to = 0.0f;
		m_Ta.enabled = true;

		// onEventFinished is also reached from CheckEnd, so deactivation does not rest on this
		// callback alone.
		m_Ta.callWhenFinished = "onEventFinished";
		m_Ta.Reset();
		m_Ta.Play( true );
		m_IsEndAnim = true;
		StartCoroutine( "CheckEnd" );
	}

	/// <summary>
	/// アニメーションの終了を待ち、CallBackを呼ぶ
	/// </summary>
	/// <returns></returns>
	private IEnumerator CheckEnd()
	{
		do
		{
			// m_Time starts at 0 and is never reset, which fits the single run. At 60 fps a 0.1 s
			// fade takes about six or seven frames before the loop exits.
			m_Time += Time.deltaTime;
			yield return null;
		} while( m_Time <= m_Ta.duration );
		onEventFinished();
		yield return null;
	}


	/// <summary>
	/// CallBack（終了時）
	/// </summary>
	private void onEventFinished()
	{
		gameObject.SetActive( false );
	}

	#endregion //End PRIVATE
}
