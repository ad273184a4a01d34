/*
 * Base class for the trade detail windows. Init sets up the UI, adds a UITradeAttachmentList to
 * each draggable panel, and shows the partner's name and icon. A subclass then sets titles and
 * state text and calls RemakeList, which clears the grids and runs the overridable CreateList.
 * IsChangeWindow compares the manager's current trade state with this window's state. When they
 * differ, it refetches the trade list and opens the window for the new state, handing over
 * DidClose and DidReturn. Btn_Return and onClose report IsReload through those callbacks.
 */
using UnityEngine;
using System.Collections.Generic;

public class IUIAcTradeWnd : IUIAcDeviceContents
{
	/// <summary>
	/// Both callbacks receive IsReload. RemakeWindow copies them onto a replacement window so the
	/// opener's handlers still fire after the window changes.
	/// </summary>
	public System.Action<bool> DidReturn = null;
	public System.Action<bool> DidClose = null;

	private TradeListInfo m_ListInfo = null;
	public TradeListInfo ListInfo { get { return m_ListInfo; } }

	private TradeInfo m_Info = null;
	public TradeInfo Info { get { return m_Info; } protected set { m_Info = value; } }

	/// <summary>
	/// Starts true. Subclasses overwrite it with the reload flag from a failed request just before
	/// calling Btn_Return.
	/// </summary>
	private bool m_isReload = true;
	protected bool IsReload { get { return m_isReload; } set { m_isReload = value; } }

	protected ItemIconAtlas m_Atlas = new ItemIconAtlas();
	/// <summary>
	/// Keyed by the draggable panel's GameObject name, such as "listL" and "listR", which the
	/// subclasses look up.
	/// </summary>
	protected Dictionary<string, UITradeAttachmentList> Lists = new Dictionary<string, UITradeAttachmentList>();

	protected virtual void Init(TradeListInfo info)
	{
		InitInternalButton();
		InitInternalLabel();
		InitInternalSprite();
		InitInternalDrags();

		gameObject.AddComponent<ListPanelClearner>();

		// A name already in Lists is skipped, so when two panels share a name only the first gets
		// a list. Drags is then cleared, so subclasses must reach panels through Lists.
		foreach (UIDraggablePanel drag in Drags.Values)
		{
			if (Lists.ContainsKey(drag.gameObject.name))
			{
				continue;
			}
			UITradeAttachmentList list = drag.gameObject.AddComponent<UITradeAttachmentList>();
			Lists.Add(drag.gameObject.name, list);
		}
		Drags.Clear();

		// Stored before the null check, so a null info leaves ListInfo null and skips the name and
		// icon setup.
		m_ListInfo = info;

		if (info == null)
		{
			return;
		}

		AvatarInfo test = AvatarInfo.GetInfoByID(info.IconId);

		CharaIconLoadApply icon = transform.GetComponentInChildren<CharaIconLoadApply>();
		icon.CHARA_NO   = test.No;
		icon.MY_CHARA	= false;
	
		Labels["Label_Name"].text = info.PlayerName;
		Labels["Label_SubTitle"].text = string.Empty;
	}

	/// <summary> ウィンドウ切り替え</summary>
	protected bool IsChangeWindow()
	{
		// Returns false when the state is unchanged. True means a refetch has started, and the
		// caller should drop its own refresh.
		if (GameMng.Inst.TradeMng.TradeInfo.State == m_ListInfo.RocState)
		{
			return false;
		}

		// On failure the window leaves through DidReturn. On success it builds the replacement
		// window and then updates the layout.
		GameMng.Inst.TradeMng.RequestGetTradeList((success) => {
			if (success == false)
			{
				Btn_Return();
				return;
			}
			RemakeWindow();
			IUIAcDeviceContents.ChangeLayout();
		});

		return true;
	}

	private void RemakeWindow()
	{
		// Replaces ListInfo with the manager's refreshed entry. Only re-receive, timeout, cancel
		// and end states open a window; any other state leaves wnd null, and nothing changes.
		m_ListInfo = GameMng.Inst.TradeMng.GetTrade(m_ListInfo);

		IUIAcTradeWnd wnd = null;
		switch (m_ListInfo.State)
		{
		case TradeListInfo.EState.eRerecieve:
			wnd = UIAcTradeWndReReceive.Open(m_ListInfo);
			break;
		case TradeListInfo.EState.eTimeOut:
		case TradeListInfo.EState.eCancel:
			wnd = UIAcTradeWndCancel.Open(m_ListInfo);
			break;
		case TradeListInfo.EState.eEnd:
			wnd = UIAcTradeWndComplete.Open(m_ListInfo);
			break;
		}
		if (wnd == null)
		{
			return;
		}

		wnd.DidClose = DidClose;
		wnd.DidReturn = DidReturn;
	}

	protected void SetListTitle(TradeListInfo.EState state)
	{
		// Received and finished states use the PRESENT text sprites. All other states, such as
		// send and resend, use the TRADE ones.
		switch (state)
		{
		case TradeListInfo.EState.eRecieve:
		case TradeListInfo.EState.eRerecieve:
		case TradeListInfo.EState.eCancel:
		case TradeListInfo.EState.eTimeOut:
		case TradeListInfo.EState.eEnd:
			Sprites["Text_SendItem"].spriteName		= Localization.Localize("TEX_ACSES_PRESENT_004");
			Sprites["Text_RecieveItem"].spriteName	= Localization.Localize("TEX_ACSES_PRESENT_003");
			break;

		default:
			Sprites["Text_SendItem"].spriteName		= Localization.Localize("TEX_ACSES_TRADE_011");
			Sprites["Text_RecieveItem"].spriteName	= Localization.Localize("TEX_ACSES_TRADE_010");
			break;
		}
		Sprites["Text_SendItem"].MakePixelPerfect();
		Sprites["Text_RecieveItem"].MakePixelPerfect();
	}

	protected void SetState(TradeListInfo info)
	{
		SetState(info.State, info.Limit);
	}

	protected void SetState(TradeListInfo.EState state, TimeLimitCounter timer, bool isResend = false)
	{
		// An unmatched state leaves the key empty, which clears the subtitle. isResend overrides
		// whatever key the state picked.
		string key = string.Empty;
		switch (state)
		{
		case TradeListInfo.EState.eNone:
			key = "ACCESS_WINDOW_SUBJECT_11";
			break;
		case TradeListInfo.EState.eSend:
			key = "ACCESS_WINDOW_SUBJECT_07";
			break;
		case TradeListInfo.EState.eRecieve:
			key = "ACCESS_WINDOW_SUBJECT_02";
			break;
		case TradeListInfo.EState.eResend:
			key = "ACCESS_WINDOW_SUBJECT_08";
			break;
		case TradeListInfo.EState.eRerecieve:
			key = "ACCESS_WINDOW_SUBJECT_03";
			break;
		case TradeListInfo.EState.eCancel:
			key = "ACCESS_WINDOW_SUBJECT_04";
			break;
		case TradeListInfo.EState.eTimeOut:
			key = "ACCESS_WINDOW_SUBJECT_06";
			break;
		case TradeListInfo.EState.eEnd:
			key = "ACCESS_WINDOW_SUBJECT_05";
			break;
		default:
			break;
		}
		if (isResend == true)
		{
			key = "ACCESS_WINDOW_SUBJECT_10";
		}
		if (string.IsNullOrEmpty(key))
		{
			Labels["Label_SubTitle"].text = string.Empty;
			return;
		}
		Labels["Label_SubTitle"].text = Localization.Localize(key);
		// The localized text is used as a format string. Placeholders {0} to {3} take the
		// remaining days, hours, minutes and seconds.
		Labels["Label_SubTitle"].text = string.Format(Labels["Label_SubTitle"].text, timer.RestDay, timer.RestHour, timer.RestMin, timer.RestSec);
	}

	protected void RemakeList()
	{
		// ListClean clears every child grid and only then calls CreateList, so list building never
		// sees leftover cards.
		this.GetComponent<ListPanelClearner>().ListClean(this.transform.GetComponentsInChildren<UIGrid>(), () =>
		{
			CreateList();
		});
	}

	protected virtual void CreateList()	{}

	protected override void SelfDispose()
	{
		DidReturn = null;
		DidClose = null;

		// Each attachment list is disposed before the base disposal runs.
		if (Lists != null)
		{
			foreach (UITradeAttachmentList list in Lists.Values)
			{
				list.Dispose();
			}
			Lists.Clear();
		}

		base.SelfDispose();
	}

	// 遷移から戻ってきた時に呼ばれます。
	protected override void Btn_EntryReturn(bool isEntry)
	{
		// Always passes false, whatever isEntry is.
		base.Btn_EntryReturn(false);
		
		SetInfoText("RECENT_FIX_MESSAGE_023");
	}

	// 「戻る」押下
	protected override void Btn_Return()
	{
		if (DidReturn != null)
		{
			DidReturn(IsReload);
		}
	}
	
	//「閉じる」ボタン
	public virtual void onClose()
	{
		if (DidClose != null)
		{
			DidClose(IsReload);
		}
	}
}
