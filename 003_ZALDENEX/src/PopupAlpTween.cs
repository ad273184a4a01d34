/*
 * Fades a GameObject in or out with a TweenAlpha that it finds or adds, then reports the end
 * through one-shot callbacks. Open fades from 0 to 1 after the set delay, and Close fades from 1
 * to 0 with no delay; both reset the tween and play it again. When it finishes, the tween calls
 * AnimEnd by message, which disables it and runs whichever callback the last Open or Close stored.
 */
using UnityEngine;
using System;

public class PopupAlpTween : MonoBehaviour {

	/// <summary>
	/// When true, Init enables the tween and starts the fade-in at once.
	/// </summary>
	public bool START_ALPHA_ANIM;
	public float m_fDuration = 0.2f;
	public float m_fDelay;

	bool m_bInit	= false;
	
	public float alpha
	{
		get{ return GetTA().alpha;}
		set{ GetTA().alpha = value;}
	}

	public float duration
	{
		get{ return m_fDuration; }
		set{ m_fDuration = value; }
	}
	
	public float delay
	{
		get{ return m_fDelay; }
		set{ m_fDelay = value; }
	}

	public System.Action m_DidOpenEnd	= null;
	public System.Action m_DidCloseEnd	= null;

	// Use this for initialization
	void Start () {
		Init();
	}
	
	public void Init()
	{
		if(m_bInit)
		{
			return;
		}
		
		TweenAlpha TA = GetTA();
		
		TA.enabled = START_ALPHA_ANIM;
		TA.duration = duration;
		TA.style  = UITweener.Style.Once;
		TA.eventReceiver = this.gameObject;
		// AnimEnd is reached by this name through the event receiver, so renaming the method stops
		// the end callbacks.
		TA.callWhenFinished = "AnimEnd";
		
		if(START_ALPHA_ANIM)
		{
			Open ();
		}
		
		m_bInit = true;
	}
	
	public void Open()
	{
		Open (null);
	}

	public void Open(System.Action didOpenEnd)
	{
		m_DidOpenEnd	= didOpenEnd;
		// Each call clears the other callback, so only the latest fade reports its end.
		m_DidCloseEnd	= null;
		
		// 既に付いている
		TweenAlpha TA = GetComponent<TweenAlpha>();
		// If no tween exists yet, Init sets one up (unless it already ran) before it is fetched.
		if(TA == null)
		{
			// まだ初期化してない
			Init();
			TA = GetTA();
		}
		
		TA.enabled = true;
		TA.from = 0;
		TA.to   = 1;
		TA.delay= delay;
		TA.duration = duration;
		
		TA.Reset();
		TA.Play(true);
	}
	
	public void Close()
	{
		Close (null);
	}
	public void Close(System.Action didCloseEnd)
	{
		m_DidOpenEnd	= null;
		m_DidCloseEnd	= didCloseEnd;
	
		// 初期化
		TweenAlpha TA = GetTA();
		
		TA.enabled = true;
		TA.from = 1;
		TA.to   = 0;
		// Close ignores the delay and keeps whatever duration was last set.
		TA.delay= 0;
		
		TA.Reset();
		TA.Play(true);
	}
	
	// 再生中のアニメーションが終了した
	public void AnimEnd()
	{
		TweenAlpha TA = GetTA();
		
		TA.enabled = false;
		
		if(m_DidOpenEnd != null)
		{
			m_DidOpenEnd();
		}
		if(m_DidCloseEnd != null)
		{
			m_DidCloseEnd();
		}
	}
	
	TweenAlpha GetTA()
	{
		TweenAlpha TA = GetComponent<TweenAlpha>();
		if(TA == null)
		{
			TA = gameObject.AddComponent<TweenAlpha>();
		}
		return TA;
	}
}
