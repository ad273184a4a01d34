/*
 * Event-course window with a normal course and a special course that is paid for with either an
 * event special ticket or coins. Init stores the hunt id and wires the buttons; BtnInit runs
 * CheckSpecialHuntType, which sets m_evmode and m_huntype before SetTicket lays out the count
 * labels. After the atlas is set, it fills the tip texts and plays the open animation, and buttons
 * stay disabled until that ends. Callers read the chosen payment through GetSpecialHuntType and
 * GetEventSpecialTicketTemplateId.
 */
using System;
using UnityEngine;

public class UICourseWndEventVer2 : UICourseWndBase
{
	[SerializeField]
	private GameObject _ScaleObj;

	private int m_huntid;

	private int m_evspttid;

	private int m_evmode;

	/// <summary>
	/// Starts as coin; CheckSpecialHuntType recomputes it each time BtnInit runs.
	/// </summary>
	private HuntDefine.EHuntType m_huntype = HuntDefine.EHuntType.eEventSpCoin;

	public event Action DidNormal;

	public event Action DidSpecial;

	public static UICourseWndEventVer2 Open(GameObject prefab)
	{
		PSP2KeyInput.PushCurrentCursor();
		GameObject gameObject = UnityEngine.Object.Instantiate(prefab) as GameObject;
		return gameObject.GetComponent<UICourseWndEventVer2>();
	}

	public void Close()
	{
		onClose();
	}

	/// <summary>
	/// m_isClose makes only the first call close the display action and reset the key-input layer
	/// to 0; later calls do nothing.
	/// </summary>
	public void Dispose()
	{
		if (!m_isClose)
		{
			m_isClose = true;
			Dialog_DispAction component = base.gameObject.GetComponent<Dialog_DispAction>();
			component.Close();
			PSP2KeyInput.SetCurrentLayerID(0);
		}
	}

	public void Init(int huntid, UIAtlas atlas)
	{
		m_huntid = huntid;
		InitInternalButton(true);
		InitInternalSprite();
		InitInternalLabel(false);
		InitInternalPSP2Cursor();
		SetBtn(true);
		// BtnInit must run before SetTicket. It calls CheckSpecialHuntType, which sets the
		// m_evmode bits that SetTicket's layout switch reads.
		BtnInit();
		// The coin count shows 0 until a caller passes the real value to SetTicket.
		SetTicket(0);
		foreach (UIButtonMessage value in Buttons.Values)
		{
			value.SetEnable(false);
		}
		// The tip texts and the open animation wait for the atlas; until it is set, buttons remain
		// disabled.
		SetAtlas(atlas, delegate
		{
			SetText();
			Dialog_DispAction component = base.gameObject.GetComponent<Dialog_DispAction>();
			component.Init(_ScaleObj);
			component.DidOpen = DidOpenedWindow;
			component.DidClose = delegate
			{
				Destroy();
			};
			component.Open();
		});
	}

	protected virtual void DidOpenedWindow()
	{
		foreach (UIButtonMessage value in Buttons.Values)
		{
			value.SetEnable(true);
		}
	}

	public virtual bool IsTutorial()
	{
		return false;
	}

	public virtual void SetTicket(int coinNum)
	{
		Labels["Label_N"].text = Localization.Localize("ACCESS_FRIEND_002", GetNormalHuntTicketCount());
		Labels["Label_SP"].text = Localization.Localize("ACCESS_FRIEND_002", GetSpecialHuntTicketCount());
		Labels["Label_Coin"].text = PresentName.GetQuantity(8, coinNum, -1);
		// In m_evmode, bit 1 means this hunt has a special-ticket entry and bit 2 a coin entry.
		// Mode 1 (ticket only) stacks the normal and special counts and blanks the coin label.
		// Mode 2 (coin only) moves coin into the second row and blanks the special count. Modes 0
		// and 3 keep both ticket labels in place and move coin down to y -215.
		switch (m_evmode)
		{
		case 1:
			Labels["Label_N"].transform.localPosition = new Vector3(-10f, -174f, -6f);
			Labels["Label_SP"].transform.localPosition = new Vector3(-10f, -200f, -6f);
			Labels["Label_Coin"].text = " ";
			break;
		case 2:
			Labels["Label_N"].transform.localPosition = new Vector3(-10f, -174f, -6f);
			Labels["Label_Coin"].transform.localPosition = new Vector3(-10f, -200f, -6f);
			Labels["Label_SP"].text = " ";
			break;
		default:
			Labels["Label_Coin"].transform.localPosition = new Vector3(-10f, -215f, -6f);
			break;
		}
	}

	private void Destroy()
	{
		DidNormal = null;
		DidSpecial = null;
		base.Destroy();
		UnityEngine.Object.Destroy(base.gameObject);
	}

	protected virtual void BtnInit()
	{
		Buttons["Button_Close"].target = base.gameObject;
		Buttons["Button_Close"].functionName = "onClose";
		Sprites["Text_Button_NormalTicket"].enabled = true;
		Buttons["Button_NomalCourse"].target = base.gameObject;
		Buttons["Button_NomalCourse"].functionName = "onNormal";
		// The special button's caption follows the chosen payment: the coin caption for
		// eEventSpCoin, the special-ticket caption for anything else.
		switch (CheckSpecialHuntType())
		{
		default:
			Sprites["Text_Button_Coin"].enabled = false;
			Sprites["Text_Button_SpecialTicket"].enabled = true;
			break;
		case HuntDefine.EHuntType.eEventSpCoin:
			Sprites["Text_Button_Coin"].enabled = true;
			Sprites["Text_Button_SpecialTicket"].enabled = false;
			break;
		}
		Buttons["Button_SpecialCourse"].target = base.gameObject;
		Buttons["Button_SpecialCourse"].functionName = "onSpecial";
		Buttons["Button_ZombieKakunin"].target = base.gameObject;
		Buttons["Button_ZombieKakunin"].functionName = "onRare";
	}

	private void SetBtn(bool isEnable)
	{
		UIButton[] componentsInChildren = base.transform.GetComponentsInChildren<UIButton>();
		UIButton[] array = componentsInChildren;
		foreach (UIButton uIButton in array)
		{
			uIButton.isEnabled = isEnable;
		}
	}

	private void SetText()
	{
		Labels["Label_EventHunt_Tips"].text = Localization.Localize("HUNT_SELECT_SPECIAL_01_" + m_huntid.ToString("x8"));
		Labels["Label_EventHunt_N_Tips"].text = Localization.Localize("HUNT_SELECT_SPECIAL_02_" + m_huntid.ToString("x8"));
		Labels["Label_EventHunt_S_Tips"].text = Localization.Localize("HUNT_SELECT_SPECIAL_03_" + m_huntid.ToString("x8"));
	}

	private void onNormal()
	{
		if (this.DidNormal != null)
		{
			this.DidNormal();
		}
	}

	private void onSpecial()
	{
		if (this.DidSpecial != null)
		{
			this.DidSpecial();
		}
	}

	/// <summary>
	/// Returns the held count of the first event-ticket entry for this hunt, or 0 when there is
	/// none; the entry list is fetched again on each call.
	/// </summary>
	private int GetNormalHuntTicketCount()
	{
		int num = 0;
		ZALDENEX.Net.Tm_hunt_ticket_list[] tmHuntTicketLists = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntTicketLists(m_huntid);
		for (int i = 0; i < tmHuntTicketLists.Length; i++)
		{
			if (tmHuntTicketLists[i].use_type == (int)ZALDENEX.Net.ServerDefine.HUNT_USETYPE_EVENTTICKET)
			{
				num = GameMng.Inst.PlayerInfo.Value.Item.GetCnt(tmHuntTicketLists[i].ticket_template_id);
				break;
			}
		}
		return num;
	}

	/// <summary>
	/// Uses the same first-match search for the special-ticket entry. Unlike CheckSpecialHuntType,
	/// it ignores priority and the required count.
	/// </summary>
	private int GetSpecialHuntTicketCount()
	{
		int num = 0;
		ZALDENEX.Net.Tm_hunt_ticket_list[] tmHuntTicketLists = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntTicketLists(m_huntid);
		for (int i = 0; i < tmHuntTicketLists.Length; i++)
		{
			if (tmHuntTicketLists[i].use_type == (int)ZALDENEX.Net.ServerDefine.HUNT_USETYPE_EVENTSPECIALTICKET)
			{
				num = GameMng.Inst.PlayerInfo.Value.Item.GetCnt(tmHuntTicketLists[i].ticket_template_id);
				break;
			}
		}
		return num;
	}

	/// <summary>
	/// Returns the EHuntType chosen by the last CheckSpecialHuntType as an int, or eEventSpCoin if
	/// that method has not run.
	/// </summary>
	public int GetSpecialHuntType()
	{
		return (int)m_huntype;
	}

	/// <summary>
	/// Scans this hunt's entries. Special-ticket entries set bit 1 of m_evmode, and among those the
	/// player holds at least one of and at least count of, the highest priority is kept with its
	/// held and needed counts and template id. Coin entries set bit 2, and the last coin entry's
	/// priority and template are kept. ticketPriority starts at -1, so with no usable ticket the
	/// result is coin.
	/// </summary>
	private HuntDefine.EHuntType CheckSpecialHuntType()
	{
		int i = 0;
		int ticketHeld = 0;
		int ticketNeed = 0;
		int ticketPriority = -1;
		int coinPriority = 0;
		int coinTemplateId = 0;
		ZALDENEX.Net.Tm_hunt_ticket_list[] tmHuntTicketLists = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntTicketLists(m_huntid);
		m_evmode = 0;
		for (; i < tmHuntTicketLists.Length; i++)
		{
			if (tmHuntTicketLists[i].use_type == (int)ZALDENEX.Net.ServerDefine.HUNT_USETYPE_EVENTSPECIALTICKET)
			{
				m_evmode |= 1;
				if (ticketPriority < tmHuntTicketLists[i].priority)
				{
					int cnt = GameMng.Inst.PlayerInfo.Value.Item.GetCnt(tmHuntTicketLists[i].ticket_template_id);
					int count = tmHuntTicketLists[i].count;
					if (0 < cnt && count <= cnt)
					{
						ticketPriority = tmHuntTicketLists[i].priority;
						ticketHeld = cnt;
						ticketNeed = tmHuntTicketLists[i].count;
						m_evspttid = tmHuntTicketLists[i].ticket_template_id;
					}
				}
			}
			else if (tmHuntTicketLists[i].use_type == (int)ZALDENEX.Net.ServerDefine.HUNT_USETYPE_EVENTCOIN)
			{
				m_evmode |= 2;
				coinPriority = tmHuntTicketLists[i].priority;
				coinTemplateId = tmHuntTicketLists[i].ticket_template_id;
			}
		}
		m_huntype = HuntDefine.EHuntType.eEventSpCoin;
		// A usable ticket at equal or higher priority than coin wins. With no coin entry coinPriority
		// stays 0, so any usable ticket wins.
		if (coinPriority <= ticketPriority)
		{
			m_huntype = HuntDefine.EHuntType.eEventSpTicket;
		}
		else
		{
			// Coin outranks the best ticket, but a usable ticket still wins when the player cannot
			// pay. For example, with coin priority 2, ticket priority 1, price 100 and 40 coins
			// held, plus 3 tickets held and 1 needed, the result is eEventSpTicket.
			int coin = ZALDENEXApp.SharedInstance.ParamManager.GetTmCoinShopList(coinTemplateId).coin;
			if (GameMng.Inst.PlayerInfo.Value.Coin < coin && 0 < ticketHeld && ticketNeed <= ticketHeld)
			{
				m_huntype = HuntDefine.EHuntType.eEventSpTicket;
			}
		}
		return m_huntype;
	}

	/// <summary>
	/// Holds the template of the chosen usable special ticket. It is 0 on a fresh window where no
	/// usable ticket was found, and it is not reset between scans.
	/// </summary>
	public int GetEventSpecialTicketTemplateId()
	{
		return m_evspttid;
	}

	/// <summary>
	/// Runs the same fill-text-and-open sequence as the atlas callback in Init.
	/// </summary>
	private void OpenWindow()
	{
		SetText();
		Dialog_DispAction component = base.gameObject.GetComponent<Dialog_DispAction>();
		component.Init(_ScaleObj);
		component.DidOpen = DidOpenedWindow;
		component.DidClose = delegate
		{
			Destroy();
		};
		component.Open();
	}
}
