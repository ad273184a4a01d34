/*
 * Shows the quest's end timer countdown; Init hides the object when that timer is invalid, and
 * Update redraws it every frame.
 */
using UnityEngine;

public class MUITimeLimit : MCView
{
	TimeLimitCounter	m_Counter;

	/// <summary>
	/// 作成＆初期化
	/// </summary>
	public void Init(QuestInfo info)
	{
		InitInternalLabel(false);
		InitInternalSprite();

		// 表示切換
		gameObject.SetActive(info.EndTimer.isValid);

		// 情報取得
		m_Counter	= info.EndTimer.Limit;
		SetTimer();
	}

	void Start(){}

	/// <summary>
	/// 毎フレーム更新
	/// </summary>
	void Update()
	{
		if(m_Counter == null)	return;
		SetTimer();
	}

	/// <summary>
	/// 時間計測
	/// </summary>
	void SetTimer()
	{
		// 1時間以上あるか？
		if(m_Counter.RestNetHour > 0 || m_Counter.RestMin > 0)
		{
			Labels["Label_Hour"].text		= m_Counter.RestNetHour.ToString("00");
			Labels["Label_Minute"].text		= m_Counter.RestMin.ToString("00");
		}
		else
		{
			// With no hours or minutes left, the hour label and separator are hidden and the
			// seconds show in the minute label, so 45 seconds left reads 45.
			Sprites["Text_TimeLimit_Comma"].enabled	= false;
			Labels["Label_Hour"].enabled			= false;
			Labels["Label_Minute"].text				= m_Counter.RestSec.ToString("00");
		}	
	}
}
