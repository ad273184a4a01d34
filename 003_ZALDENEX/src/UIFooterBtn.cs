/*
 * Drives a footer button's badge, ticket sprite and badge number label. Init finds these children,
 * and the setters do nothing while the parts they need are missing.
 */
using System;
using UnityEngine;

public class UIFooterBtn : MonoBehaviour
{
	private const float UNENABLE_COLOR_RATIO = 0.5f;

	private const float ENABLE_COLOR_RATIO = 1f;

	private GameObject m_Batch;

	private UISprite m_Tickets;

	private UILabel m_TxtTicketNum;

	public void Init()
	{
		m_Batch = base.transform.FindChild("Batch").gameObject;
		if (base.gameObject.name.Equals("Button_deadman"))
		{
			m_Batch.SetActive(false);
		}
		if (base.transform.FindChild("Text_Tickets") != null)
		{
			m_Tickets = base.transform.FindChild("Text_Tickets").gameObject.GetComponent<UISprite>();
		}
		if (m_Batch.transform.FindChild("Label_BatchNO") != null)
		{
			m_TxtTicketNum = m_Batch.transform.FindChild("Label_BatchNO").gameObject.GetComponent<UILabel>();
		}
		// The badge and ticket sprite start hidden until a positive ticket count arrives.
		SetTicketEnable(false);
	}

	/// <summary>
	/// This method and SetTicketEnable both toggle m_Batch, so whichever runs last decides whether
	/// the badge shows.
	/// </summary>
	public void SetInfomark(int num)
	{
		if (!(m_Batch == null))
		{
			if (num > 0)
			{
				m_Batch.SetActive(true);
			}
			else
			{
				m_Batch.SetActive(false);
			}
		}
	}

	public void SetTicketNum(int num)
	{
		if (!(m_Tickets == null) && !(m_TxtTicketNum == null))
		{
			// A count of 0 or less hides the badge and sprite but still writes the number; for
			// example, 0 leaves the hidden label reading "0".
			SetTicketEnable(num > 0);
			m_TxtTicketNum.text = num.ToString();
		}
	}

	private void SetTicketEnable(bool bEnable)
	{
		if (!(m_Batch == null) && !(m_Tickets == null))
		{
			m_Batch.SetActive(bEnable);
			m_Tickets.enabled = bEnable;
		}
	}
}
