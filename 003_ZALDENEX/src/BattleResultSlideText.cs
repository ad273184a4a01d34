/*
 * Animates one row of the battle result screen. The row slides in from the right, fades in, and
 * can then play child item animations. Init adds a TweenPosition, a UIPanel and a TweenAlpha,
 * leaving them prepared but stopped. Open starts them. Each row's delay grows with its index, so
 * the rows arrive one after another. When the slide ends, onEndTweenAnim reports the row type
 * through DidEnd and starts any LabelCountAnim children. For item rows, StartItemAnim counts the
 * child tweens it starts, and onEndItemAnim counts them down until ChildEnd fires. Close slides
 * the row out to the left, and forceEnd jumps straight to the final state.
 */
using System;
using UnityEngine;

/// <summary>
/// Battleが終了して戻ってきてスライドして出現するテキスト全般
/// </summary>
public class BattleResultSlideText : MonoBehaviour 
{
	public enum EType
	{
		eNone,
		eChain,
		eExp,
		eGold,
		eItem,
		eResult,
		eWins,
	}
	
	/// <summary>
	/// The slide-in starts at +1000 and Close slides out to -1000.
	/// </summary>
	private const float slideFromPositionX = 1000f;
	
	public System.Action<EType> DidEnd;
	public System.Action ChildEnd;

	private EType m_Type;
	
	private int m_Index;
	private int m_AnimEndCount;
	private int m_ChildCount = 0;

	/// <summary>
	/// True once every counted child animation has finished, or before any were started.
	/// </summary>
	public bool isChildEnd	{ get{ return m_ChildCount == 0; } }
	
	private float PositionDuration;
	private float PositionDelay;
	
	public void Init(int id, EType type)
	{
		m_Index = id;
		m_Type = type;
		
		Vector3 orgPos = transform.localPosition;

		TweenPosition tween = gameObject.AddComponent<TweenPosition>();
		
		PositionDuration = 0.55f;
		// Stagger per row: index 2 waits 0.7 s before sliding.
		PositionDelay = 0.35f * m_Index;
		
		tween.from = new Vector3(slideFromPositionX, orgPos.y, orgPos.z);
		tween.to = orgPos;
		tween.duration = PositionDuration;
		tween.delay = PositionDelay;
		tween.method = UITweener.Method.EaseOut;
		tween.eventReceiver = gameObject;
		tween.callWhenFinished = "onEndTweenAnim";
		tween.ignoreTimeScale = false;

		// Enabling, resetting and disabling again leaves the tween set up but not running until
		// Open enables it.
		tween.enabled = true;
		tween.Reset();
		tween.enabled = false;

		
		// フェードイン用
		UIPanel panel = gameObject.AddComponent<UIPanel>();
		TweenAlpha fade = gameObject.AddComponent<TweenAlpha>();
		fade.from = 0f;
		fade.to = 1f;
		// The fade starts 0.185 s after the slide, e.g. index 1 gives 0.35 + 0.185 = 0.535 s.
		fade.delay = tween.delay + 0.185f;
		fade.duration = 0.25f;
		fade.ignoreTimeScale = false;
		
		fade.enabled = true;
		fade.Reset();
		fade.enabled = false;
	
		// Keeps the row invisible until the fade plays.
		panel.alpha = 0f;
	}

	public void Open()
	{
		UITweener[] tweens = GetComponents<UITweener>();

		foreach(UITweener t in tweens)
		{
			if(t.gameObject.name != gameObject.name)
			{
				continue;
			}
			
			t.enabled = true;
			t.Reset();
			t.Play(true);
		}
	}

	public void Close()
	{
		TweenPosition tween = GetComponent<TweenPosition>();
		
		tween.duration = PositionDuration;
		tween.delay = PositionDelay;
		
		// Reverses the slide from the resting position to -1000. The finish callback is removed so
		// onEndTweenAnim does not fire a second time.
		tween.from = tween.to;
		tween.to = new Vector3(-slideFromPositionX, tween.from.y, tween.from.z);
		tween.method = UITweener.Method.EaseIn;
		tween.eventReceiver = null;
		tween.callWhenFinished = string.Empty;

		tween.enabled = true;
		tween.Reset();
		tween.Play(true);
	}
	
	public void forceEnd()
	{
		TweenPosition tween = GetComponent<TweenPosition>();	
		
		tween.duration = 0f;
		tween.delay = 0f;
		tween.enabled = false;
		
		TweenAlpha fade = GetComponent<TweenAlpha>();
		
		fade.duration = 0f;
		fade.delay = 0f;
		fade.enabled = false;
		
		UIPanel panel = gameObject.GetComponent<UIPanel>();
		// Puts the final alpha and position in place directly, since both tweens were just
		// disabled.
		panel.alpha = fade.to;
		panel.transform.localPosition = tween.to;
		
		// Fires DidEnd now; because onEndTweenAnim nulls it, it cannot fire again later.
		onEndTweenAnim();
		
		// 子も強制 ?
		if(m_Type == EType.eItem)
		{	
			forceEndChild();
		}
	}
	
	//-----------------------------------------------------
	// アイテムを表示するタイプ
	
	public void StartItemAnim(bool Skiped)
	{
		// Plays every child tweener except the row's own and those on label_Num objects, counting
		// each one started.
		if(!Skiped)
		{
			UITweener[] tweens = transform.GetComponentsInChildren<UITweener>();
			
			foreach(UITweener t in tweens)
			{
				// 最初の背景の分は除外する
				if(t.gameObject.name == gameObject.name)
				{
					continue;
				}
				
				if(t.gameObject.name.IndexOf("label_Num") >= 0)
				{
					continue;
				}
				
				t.enabled = true;
				t.Reset();
				t.Play(true);
				m_ChildCount ++;
			}
			
			// Integer halving: 6 started tweeners give 3, and 5 give 2.
			m_ChildCount = m_ChildCount >> 1;   // label_Numのワンセットで2つ入っているため1/2に補正
		}
		else
		{
			forceEndChild();
		}
	}
	
	/// <summary>
	/// Stops every child TweenScale and snaps each sprite to its end scale and alpha, where those
	/// exist.
	/// </summary>
	private void forceEndChild()
	{
		// 子のアニメを強制終了
		TweenScale[] tweens = transform.GetComponentsInChildren<TweenScale>();
		
		foreach(TweenScale t in tweens)
		{
			t.duration = 0f;
			t.delay = 0f;
			t.enabled = false;
			
			TweenAlpha f = t.transform.GetComponent<TweenAlpha>();

			// あるものだけ強制して出す
			if(f != null)
			{
				f.duration = 0f;
				f.delay = 0f;
				f.enabled = false;
			}
			
			UISprite panel = t.transform.GetComponent<UISprite>();
			
			if(panel != null)
			{// 四角い範囲はサイズを強制しで
				panel.transform.localScale = t.to;
				
				if(f != null)
				{
					panel.alpha = f.to;
				}
			}
		}

		// Set to one, then decremented to zero by onEndItemAnim, so isChildEnd is true after a
		// forced end.
		m_ChildCount = 1;	// 強制解除したので虚無に。
		
		onEndItemAnim();
	}

	//-----------------------------------------------------
	// Tweenアニメが終わったら呼ばれる

	private void onEndTweenAnim()
	{
		if(DidEnd != null)
		{
			DidEnd(m_Type);
		}
		
		DidEnd = null;
		
		// LabelCountAnimがあると呼ぶ
		LabelCountAnim[] anims = GetComponentsInChildren<LabelCountAnim>();
		
		if(anims == null || anims.Length == 0)
		{
			return;
		}
		
		// Count animations start only after the row has slid in.
		foreach(LabelCountAnim a in anims)
		{
			a.Play();
		}
	}
	
	/// <summary>
	/// Each call marks one child as finished. It then plays the tweeners whose name contains
	/// "label_Num" plus m_AnimEndCount. Because m_AnimEndCount rises inside the loop, tweeners
	/// checked after a match are compared against the next index.
	/// </summary>
	private void onEndItemAnim()
	{
		m_ChildCount --;

		UITweener[] tweens = transform.GetComponentsInChildren<UITweener>();
		
		foreach(UITweener t in tweens)
		{	
			if(t.gameObject.name.IndexOf("label_Num" + m_AnimEndCount.ToString()) < 0)
			{
				continue;
			}

			t.enabled = true;
			t.Reset();
			t.Play(true);
			m_AnimEndCount ++;
		}
		
		// ChildEnd fires only when the count has reached zero, and is cleared so it fires once.
		if(isChildEnd == false)
		{
			return;
		}
		
		if(ChildEnd != null)
		{
			ChildEnd();
		}
		
		ChildEnd = null;
	}
}
