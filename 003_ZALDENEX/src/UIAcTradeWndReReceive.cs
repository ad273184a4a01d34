/*
 * Window for a trade the partner sent back, where the player can accept or remove it. Enter starts
 * disabled. CreateList fetches the trade info, hands off to IsChangeWindow if the state has moved
 * on, and on first load enables Enter only when the item and card checks pass. onEnter checks the
 * trade limit and, when cards are requested on both sides, opens card selection while this window
 * is suspended. RequestComplete then confirms with a dialog before sending completion, and
 * declining just rebuilds the list.
 */
using UnityEngine;

public class UIAcTradeWndReReceive : IUIAcTradeWnd
{
	public static UIAcTradeWndReReceive Open(TradeListInfo info)
	{
		GameObject go = Instantiate(MCSceneAssets.Load(AccessDefine.PrefabRoot + "Trade/Window/UITradeWndReReceive")) as GameObject;
		UIAcTradeWndReReceive instance = go.AddComponent<UIAcTradeWndReReceive>();
		instance.Init(info);
		return instance;
	}

	protected override void Init(TradeListInfo info)
	{
		base.Init(info);

		SetListTitle(info.State);
		SetState(ListInfo);
		Lists["listR"].Init();
		Lists["listL"].Init();

		Buttons["Button_AddL"].SetEnable(false);
		Buttons["Button_AddR"].SetEnable(false);

		Buttons["Button_Enter"].SetEnable(false);

		RemakeList();
	}

	protected override void CreateList()
	{
		GameMng.Inst.TradeMng.RequestGetTradeInfo(ListInfo, (success) => {
			// On failure this one stops here; on success, a change in state opens a new window, so
			// this one stops too.
			if (success == false || IsChangeWindow())
			{
				return;
			}

			// Once the atlas is ready, later refreshes only redraw the lists and keep the Enter
			// state set on the first load.
			if (m_Atlas.isInit)
			{
				Info = GameMng.Inst.TradeMng.TradeInfo;
				Lists["listL"].RemakeList(Info.OtherSendList.GetInfoArray(), m_Atlas);
				Lists["listR"].RemakeList(Info.OtherRequestList.GetInfoArray(), m_Atlas);
				return;
			}

			if (GameMng.Inst.TradeMng.IsItemComplete() == false || GameMng.Inst.TradeMng.IsCardComplete() == false)
			{
				Buttons["Button_Enter"].SetEnable(false);
			}
			else
			{
				Buttons["Button_Enter"].SetEnable(true);
			}

			m_Atlas.Init(() => {
				Info = GameMng.Inst.TradeMng.TradeInfo;
				Lists["listL"].RemakeList(Info.OtherSendList.GetInfoArray(), m_Atlas);
				Lists["listR"].RemakeList(Info.OtherRequestList.GetInfoArray(), m_Atlas);
			});
		});
	}

	private void RequestRemove()
	{
		GameMng.Inst.TradeMng.RequestTradeRemove(ListInfo, (success, reload) => {
			if (!success)
			{
				IsReload = reload;
				Btn_Return();
				return;
			}

			// 成功ダイアログを出す
			Dialog_SystemOk wnd = Dialog_SystemOk.Open("SYSTEMPOP_ACCESS_TRADE_09", true);
			wnd.DidOk += () => {
				// OKボタンを押して破棄する
				wnd.Dispose();

				Btn_Return();
			};
		});
	}

	// 受け取り
	private void RequestComplete(bool isEnter)
	{
		// False means card selection was left without confirming, so the list is only rebuilt.
		if (!isEnter)
		{
			RemakeList();
			return;
		}
		// 確認ダイアログ
		Dialog_SystemYesNo confirm = Dialog_SystemYesNo.Open("SYSTEMPOP_ACCESS_TRADE_10", true);
		confirm.DidNo += () => {
			// no
			confirm.Dispose();
			RemakeList();
		};
		confirm.DidYes += () => {
			// yes
			confirm.Dispose();
			GameMng.Inst.TradeMng.RequestTradeComplete(ListInfo, (success, reload) => {
				if (!success)
				{
					IsReload = reload;
					Btn_Return();
					return;
				}
				// 成功ダイアログを出す
				Dialog_SystemOk wnd = Dialog_SystemOk.Open("SYSTEMPOP_ACCESS_TRADE_11", true);
				wnd.DidOk += () => {
					// OKボタンを押して破棄する
					wnd.Dispose();

					Btn_Return();
				};

			});
		};
	}

	// 交換を受け取る押下
	private void onEnter()
	{
		//  交換上限チェック
		if (AccessMng.IsTradeLimit(true))
		{
			return;
		}
		// カードが不足しているかチェック
		if (GameMng.Inst.TradeMng.IsCardRequest() == false)
		{
			// 交換を受け取る処理
			RequestComplete(true);
			return;
		}
		if (GameMng.Inst.TradeMng.IsCardRequestOther() == false)
		{
			RequestComplete(true);
			return;
		}
		
		
		// Captured by both callbacks. DidEnter sets it before DidReturn reads it and passes it to
		// RequestComplete.
		bool isEnter = false;

		this.ChangeLayout(true, () => {
			UIAcCardS wnd = UIAcCardS.OpenSendSelect(GameMng.Inst.TradeMng.GetRequestSelectCardList());
			wnd.DidEnter = () => {
				isEnter = true;
			};

			wnd.DidReturn = () => {
				// Restores this window before the layout change and the completion step.
				this.Standby<UIAcTradeWndReReceive>();
				IUIAcDeviceContents.ChangeLayout();
				SetAcDeviceCtrl(true);
				
				// 交換を受け取る処理
				RequestComplete(isEnter);
			};


					
			this.Suspend<UIAcTradeWndReReceive>();
			IUIAcDeviceContents.ChangeLayout();		
		});
	}

	/// <summary> 交換リストから削除 </summary>
	private void onRemove()
	{
		// Removal goes through a yes/no confirmation; only Yes sends the remove request.
		Dialog_SystemYesNo wnd = Dialog_SystemYesNo.Open("SYSTEMPOP_ACCESS_TRADE_07", true);

		wnd.DidNo += () =>
		{
			wnd.Dispose();
		};
		wnd.DidYes += () =>
		{
			wnd.Dispose();
			RequestRemove();
		};
	}
}
