/*
 * Shows the remaining time of a limited-period quest. Quests without a limit hide the object at
 * Start; otherwise, once total remaining hours, Day * 24 + Hour, drop below 12, the panel slides
 * in by tween and Update redraws the label each frame.
 */
using UnityEngine;

public class MUILeftTime : MonoBehaviour
{

	private const int DISP_START_HOUR = 12;
	private const int FONT_RED_START_HOUR = 1;

	// 表示アニメーション
	[SerializeField]
	private TweenPosition	m_tweenPosition;

	// 期間内制限ラベル
	[SerializeField]
	private UILabel			m_labelLeftTime;

	// 期間ギリギリ制限ラベル
	[SerializeField]
	private UILabel			m_labelLeftTimeBlink;

	
	private QuestOrderTermInfo	m_Term;
	private QuestInfo			m_QuestInfo;

	void Start()
	{
		m_QuestInfo = GameMng.Inst.MissionInfo.QuestInfo;
		m_Term = m_QuestInfo.GetOrderTerm();

		// 期間内クエストでなければ非表示
		if (!m_QuestInfo.isLimitedQuest)
		{
			gameObject.SetActive(false);
		}
		else
		{
			// 12時間前になったら表示アニメーション
			if (m_Term.Hour + m_Term.Day * 24 < DISP_START_HOUR)
			{
				m_tweenPosition.enabled = true;
			}
		}
	}

	void Update()
	{
		if (!m_QuestInfo.isLimitedQuest)
		{
			return ;
		}

		// 12時間より後なら早期リターン
		if (m_Term.Hour + m_Term.Day * 24 >= DISP_START_HOUR)
		{
			return ;
		}

		// 表示位置に到達していなければ移動アニメーション
		if (transform.localPosition.x != m_tweenPosition.to.x)
		{
			// Re-enables the tween each frame until the panel reaches its target x.
			m_tweenPosition.enabled = true;
		}
		
		SetLimitedText();
		
	}

	private void SetLimitedText()
	{
		if(m_Term == null) { return; }
		if(!m_Term.isEnd)
		{
			// 期間外まで
			m_labelLeftTime.enabled = true;
			m_labelLeftTimeBlink.enabled = false;

			GetLimitTime(m_labelLeftTime);

			// Yellow while at least one hour remains, red below that; Day 0 Hour 0 shows red.
			if( m_Term.Hour + m_Term.Day * 24 >= FONT_RED_START_HOUR ) {
				m_labelLeftTime.color = Color.yellow;
			}
			else {
				m_labelLeftTime.color = Color.red;
			}
		}
		else
		{
			// After the term ends, the blink label takes over from the normal one.
			m_labelLeftTime.enabled = false;
			m_labelLeftTimeBlink.enabled = true;

			GetLimitTime(m_labelLeftTimeBlink);
		}
	}

	/// <summary>
	/// クエスト制限時間
	/// </summary>
	private void GetLimitTime( UILabel label )
	{
		if (label == null)
		{
			return;
		}

		if (!m_QuestInfo.isLimitedQuest)
		{
			label.text = System.String.Empty;
			return;
		}

		label.Localize(System.String.Empty);

		m_Term.SetTextWithoutDay(label);
	}

}
