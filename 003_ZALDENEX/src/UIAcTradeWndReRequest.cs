/*
 * Window for sending a revised trade back. The player edits OtherSendList on the left, where
 * entries are removable, while the right list is read-only. CreateList redraws from the manager's
 * TradeInfo without a server request. onAddL opens item or card pickers, and onEnter may pass
 * through card selection before SendReRequest confirms and sends the encoded list. Declining calls
 * RevertList, which refetches the trade from the server and discards local edits.
 */
using UnityEngine;

public class UIAcTradeWndReRequest : IUIAcTradeWnd
{
	public static UIAcTradeWndReRequest Open(TradeListInfo info)
	{
		GameObject go = Instantiate(MCSceneAssets.Load(AccessDefine.PrefabRoot + "Trade/Window/UITradeWndReRequest")) as GameObject;
		UIAcTradeWndReRequest instance = go.AddComponent<UIAcTradeWndReRequest>();
		instance.Init(info);
		return instance;
	}

	protected override void Init(TradeListInfo info)
	{
		base.Init(info);

		SetListTitle(TradeListInfo.EState.eRecieve);
		// Passing isResend true forces the resend subtitle, whatever the state.
		SetState(ListInfo.State, ListInfo.Limit, true);
		Lists["listL"].Init(true);
		Lists["listR"].Init();

		// A removal edits the manager's shared TradeInfo directly and then redraws the lists.
		Lists["listL"].DidRemove = (item) => {
			GameMng.Inst.TradeMng.TradeInfo.OtherSendList.RemoveInfo(item);
			RemakeList();
		};

		Buttons["Button_AddL"].SetEnable(false);
		Buttons["Button_AddR"].SetEnable(false);
		Buttons["Button_Enter"].SetEnable(false);

		RemakeList();
	}

	protected override void CreateList()
	{
		// There is no fetch here, so TradeInfo must already hold this trade.
		if (m_Atlas.isInit)
		{
			SetPanel();
			return;
		}
		m_Atlas.Init(() => {
			SetPanel();
		});
	}

	private void RevertList()
	{
		// On failure the window returns. If the state has changed, IsChangeWindow opens the right
		// window; otherwise the server copy is redrawn.
		GameMng.Inst.TradeMng.RequestGetTradeInfo(ListInfo, (success) => {
			if (success == false)
			{
				Btn_Return();
				return;
			}
			if (IsChangeWindow() == true)
			{
				return;
			}
			RemakeList();
		});
	}

	private void SetPanel()
	{
		Info = GameMng.Inst.TradeMng.TradeInfo;
		Lists["listL"].RemakeList(Info.OtherSendList.GetInfoArray(), m_Atlas);
		Lists["listR"].RemakeList(Info.OtherRequestList.GetInfoArray(), m_Atlas);

		bool isEnable = GameMng.Inst.TradeMng.TradeInfo.IsResendEnable();
		// Enter needs resend to be allowed and at least one entry; for example, an allowed resend
		// with 0 entries keeps it disabled. AddL stays enabled while the count is below
		// List_Limit.
		Buttons["Button_Enter"].SetEnable(isEnable && Info.OtherSendList.InfoNum > 0);
		Buttons["Button_AddL"].SetEnable(Info.OtherSendList.InfoNum < AttachmentMng.List_Limit);
	}

	private void SendReRequest(bool isEnter)
	{
		if (!isEnter)
		{
			RevertList();
			return;
		}
		// 確認ダイアログ
		Dialog_SystemYesNo confirm = Dialog_SystemYesNo.Open("SYSTEMPOP_ACCESS_TRADE_12", true);
		confirm.DidNo += () =>
		{
			// no
			confirm.Dispose();
			RevertList();
		};
		confirm.DidYes += () =>
		{
			// yes
			confirm.Dispose();
			// TradeInfo is re-read so the encoder reflects the current edits.
			Info = GameMng.Inst.TradeMng.TradeInfo;
			GameMng.Inst.TradeMng.RequestTradeResend(ListInfo, Info.OtherSendList.GetEncoder(), (success, reload) =>
			{
				if (!success)
				{
					IsReload = reload;
					Btn_Return();
					return;
				}
				// 成功ダイアログを出す
				Dialog_SystemOk wnd = Dialog_SystemOk.Open("SYSTEMPOP_ACCESS_TRADE_13", true);
				wnd.DidOk += () =>
				{
					// OKボタンを押して破棄する
					wnd.Dispose();

					Btn_Return();
				};
			});
		};
	}

	// 「＋」タッチ
	private void onAddL()
	{
		// The selection mode is set before the picker opens.
		GameMng.Inst.TradeMng.Mode = TradeMng.ETradeSelMode.eOtherSend;

		UIAcWndItemSelect wnd = UIAcWndItemSelect.Open("SYSTEMPOP_ACCESS_TRADE_03");

		wnd.DidCard = () =>
		{
			wnd.Dispose();

			UIAcTradeReqWndCard wnd2 = UIAcTradeReqWndCard.Open();
			// Closing restores this window without a rebuild, while returning also rebuilds the
			// lists.
			wnd2.DidClose = () =>
			{
				this.Standby<UIAcTradeWndReRequest>();
				IUIAcDeviceContents.ChangeLayout();
				InitPSP2CursorForAdd();
			};
			wnd2.DidReturn = () =>
			{
				this.Standby<UIAcTradeWndReRequest>();
				IUIAcDeviceContents.ChangeLayout();
				RemakeList();
				InitPSP2CursorForAdd();
			};

					
			this.Suspend<UIAcTradeWndReRequest>();
			IUIAcDeviceContents.ChangeLayout();
		};

		wnd.DidItem = () =>
		{
			wnd.Dispose();

			UIAcTradeReqWndItem wnd2 = UIAcTradeReqWndItem.Open();
			wnd2.DidClose = () =>
			{
				this.Standby<UIAcTradeWndReRequest>();
				IUIAcDeviceContents.ChangeLayout();
				InitPSP2CursorForAdd();
			};
			wnd2.DidReturn = () =>
			{
				this.Standby<UIAcTradeWndReRequest>();
				IUIAcDeviceContents.ChangeLayout();
				RemakeList();
				InitPSP2CursorForAdd();
			};

					
			this.Suspend<UIAcTradeWndReRequest>();
			IUIAcDeviceContents.ChangeLayout();
			
		};	
	}

	private void InitPSP2CursorForAdd()
	{
	}

	private void onEnter()
	{
		// Without a card request, it goes straight to the send confirmation.
		if (GameMng.Inst.TradeMng.IsCardRequest() == false)
		{
			SendReRequest(true);
			return;
		}

		// Set by DidEnter and read when DidReturn runs, deciding between sending and reverting.
		bool isEnter = false;

		this.ChangeLayout(true, () => {
			UIAcCardS wnd = UIAcCardS.OpenSendSelect(GameMng.Inst.TradeMng.GetRequestSelectCardList());
			wnd.DidEnter = () => {
				isEnter = true;
			};
			wnd.DidReturn = () => {
				this.Standby<UIAcTradeWndReRequest>();
				IUIAcDeviceContents.ChangeLayout();
				SetAcDeviceCtrl(true);
				
				// 交換を送る処理
				SendReRequest(isEnter);
			};
					
			this.Suspend<UIAcTradeWndReRequest>();
			IUIAcDeviceContents.ChangeLayout();		
		});




	}




}
