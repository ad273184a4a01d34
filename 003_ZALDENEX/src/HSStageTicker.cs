/*
 * Scrolls a sequence of ticker strings in one text scroller. Init runs once and picks the list:
 * the active event hunt's list for limited events, the stage's list when displayed, or none. The
 * object stays active only when the list is non-empty and display is requested. Update then shows
 * the next string each time the scroller reports that it is done, wrapping back to the first.
 */
using UnityEngine;


public class HSStageTicker : MCView
{
	[SerializeField]
	private UIInfobarScroll m_TextScroll;

	// DB で定義されているティッカー情報の文字列のリスト
	private string[] m_TickerList;

	private bool m_Init = false;

	private int m_DispTickerIndex;

	public bool isInfoDisp{
		get{return m_TextScroll.isDisp; }
		set{
			// Setting the value to true also restarts the scroller's alpha.
			m_TextScroll.isDisp = value;
			if(value)
			{
				m_TextScroll.RestartAlpha();
			}
		}
	}

	public void Init(int idx, bool isDisp = true, bool isLimitedEvent = false)
	{
		// Later calls are ignored, so the first call's arguments decide the list for the object's
		// lifetime.
		if( m_Init == true )
		{
			return;
		}

		InitInternalLabel(false);

		// 限定開催中はティッカーに開催中イベント用のテキストを設定する
		if (isLimitedEvent) {
			// When no event hunt is valid, an empty list is used, which hides the ticker below.
			if (GameMng.Inst.HuntInfo.IsValidEventHunt) {
				m_TickerList = GameMng.Inst.HuntInfo.GetActiveEventHuntStageInfo().TickerID;
			} else {
				m_TickerList = new string[0];
			}
		} else if (isDisp) {
			m_TickerList = GameMng.Inst.HuntInfo.GetHuntStageInfo(idx).TickerID;
		}

		if( m_TickerList == null )
		{
			this.gameObject.SetActive(false);
		}
		else if( m_TickerList.Length <= 0 )
		{
			this.gameObject.SetActive(false);
		}
		else
		{
			this.gameObject.SetActive(isDisp);
		}

		m_DispTickerIndex = 0;

		m_TextScroll.Init(null);

		// The post-increment leaves the index at 1, so the first Update rollover shows the second
		// string.
		if( (m_TickerList != null) && (m_TickerList.Length > 0) )
		{
			m_TextScroll.SetText(m_TickerList[m_DispTickerIndex++], true);
			m_TextScroll.ResetTextPos(25.0f);
		}

		m_Init = true;
	}

	public void SetDisplay(bool bDisp)
	{
		if( bDisp )
		{
			// A request to show is refused when the list is empty; a request to hide always
			// applies.
			if( (m_TickerList == null) || (m_TickerList.Length <= 0) )
			{
				return;
			}
		}

		this.gameObject.SetActive(bDisp);
		m_TextScroll.gameObject.SetActive(bDisp);
	}

	public void CallTickerAlphaEnd()
	{
		if( m_TextScroll != null )
		{
			m_TextScroll.SetAlphaCallback(false);
			m_TextScroll.EndAlpha();
		}
	}

	private void Start()
	{
	}

	private void Update()
	{
		if( !m_Init )
		{
			return;
		}

		if( m_TickerList == null )
		{
			return;
		}

		if( m_TickerList.Length <= 0 )
		{
			return;
		}

		if( m_TextScroll.UpdateScroll() )
		{
			// With three strings, the order is 0 (from Init), then 1, 2, and then index 3 resets
			// to 0.
			if( m_TickerList.Length <= m_DispTickerIndex )
			{
				m_DispTickerIndex = 0;
			}

			m_TextScroll.SetText(m_TickerList[m_DispTickerIndex++], true);
			m_TextScroll.ResetTextPos(25.0f);
		}
	}
}
