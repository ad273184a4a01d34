/*
 * Scrolls a text transform one line at a time as log lines arrive. Add queues a line, restarts the
 * timer and, once more lines are queued than fit, raises the target offset by one line height.
 * Update eases the current offset toward that target. When the offset is within 0.1 of the target,
 * the oldest lines are dropped down to capacity and both offsets return to zero. Capacity is fixed
 * at 3 on the first Update.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

//n行分を一つずつスクロールさせる
public class CBUILogAnim
{
	private const float SCROLL_TIME = 0.2625f;		//スクロール開始からスクロール終了までの時間.
	private const int LINE_SIZE = 38;				//ロセットもとのNGUIに書いてある大きさ.
	private const float DEF_POS = 84f;				//テキストの初期位置.
	private const float MOVE_COMP_VAL = 0.2f;

	private int LINE_CAPACITY = -1;	//最大表示可能行数.

	private int LINE_DISP = -1;
	
	private Queue<string> m_LogQueue = new Queue<string>();
	/// <summary>移動先の位置.</summary>
	private float m_NextPos = 0f;
	/// <summary>移動中のフレームの位置.</summary>
	private float m_scrollOffset = 0f;
	/// <summary>スクロールタイマー.</summary>
	private Timer m_Timer = new Timer(false, SCROLL_TIME);

	/// <summary>アニメ開始のトリガー.</summary>
	/// <param name="m_trans"></param>
	public bool Update(Transform m_trans)
	{
		if (LINE_CAPACITY == -1) {
			LINE_CAPACITY = 3; //Font.GetLineHeighもう使えなくなっていたので3に改変.
			LINE_DISP = 3;
		}
		// After the timer ends, no position is touched and the scroll counts as finished.
		if (m_Timer.End) {
			return true;
		}
		m_Timer.Update();
		bool isScroll = m_LogQueue.Count - LINE_DISP > 0;
		if (isScroll == false)
		{
			// With three or fewer lines, the text sits at y = 0. isScrollEnd then returns true,
			// and DeleteLog removes nothing.
			m_trans.localPosition = new Vector3(-300f, 0f, 0f);
			return isScrollEnd();
		}
		ScrollUpdate(m_trans);
		bool isEnd = isScrollEnd();
		m_trans.localPosition = new Vector3(-300f, m_scrollOffset, 0f);
		return isEnd;
	}

	/// <summary>ログ追加.</summary>
	/// <param name="txt"></param>
	public bool Add(string txt)
	{
		if (string.IsNullOrEmpty(txt))
		{
			return false;
		}
		
		m_LogQueue.Enqueue(txt);
		m_Timer.Reset();
		
		// Before the first Update, capacity is still -1, so this test fails and every Add raises
		// the target.
		if (m_LogQueue.Count <= LINE_CAPACITY)
		{
			m_NextPos = 0f;
			return true;
		}
		
		m_NextPos += LINE_SIZE;
		return true;
	}

	/// <summary>ログの文字列を取得する</summary>
	/// <returns>ログの全体の文字列.</returns>
	public string GetText()
	{
		string [] arry = m_LogQueue.ToArray();
		string result = string.Empty;
		foreach (string log in arry)
		{
			// Each line gets a trailing newline: "a" and "b" give "a\nb\n".
			result += log + "\n";
		}
		return result;
	}
	
	/// <summary>スクロールの時の処理.</summary>
	/// <param name="trans"></param>
	private void ScrollUpdate(Transform trans)
	{
		float rate = m_Timer.PastRate;
		// The step grows with the squared timer rate: at rate 0.5 with target 38 and offset 0, the
		// offset moves to 9.5.
		m_scrollOffset += (m_NextPos - m_scrollOffset) * rate * rate;
	}

	/// <summary>スクロールの終了判定.</summary>
	/// <returns></returns>
	private bool isScrollEnd()
	{
		bool isEnd = m_NextPos - m_scrollOffset < 0.1f;
		if (isEnd) {
			DeleteLog();
			m_NextPos = 0f;
			m_scrollOffset = 0f;
		}
		return isEnd;
	}
	
	/// <summary>ログを消すとこ.</summary>
	private void DeleteLog()
	{
		// Removes Count minus capacity lines: five queued lines with capacity 3 drop the two
		// oldest.
		for (int i = m_LogQueue.Count - LINE_CAPACITY, n = 0; n < i; n++)
		{
			m_LogQueue.Dequeue();
		}
	}
}
