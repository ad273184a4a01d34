/*
 * Window for a cancelled or timed-out trade, built from the Complete prefab. Init sets the title,
 * subtitle and an icon that depends on isTimeOut, and disables both add buttons. CreateList then
 * fetches the trade info, initializes the icon atlas on first use, and fills both lists. onEnter
 * takes back the listed items, and it shows the success dialog only when at least one entry
 * existed.
 */
using UnityEngine;

public class UIAcTradeWndCancel : IUIAcTradeWnd
{
	private bool m_isSendPresent = false;

	public static UIAcTradeWndCancel Open(TradeListInfo info)
	{
		GameObject go = Instantiate(MCSceneAssets.Load(AccessDefine.PrefabRoot + "Trade/Window/UITradeWndComplete")) as GameObject;
		UIAcTradeWndCancel instance = go.AddComponent<UIAcTradeWndCancel>();
		instance.Init(info);
		return instance;
	}

	protected override void Init(TradeListInfo info)
	{
		base.Init(info);

		SetListTitle(ListInfo.State);
		SetState(ListInfo);
		
		if (ListInfo.isTimeOut)
		{
			Sprites["Icon_Trade"].spriteName = Localization.Localize("TEX_ACSES_TRADE_005");
		}
		else
		{
			Sprites["Icon_Trade"].spriteName = Localization.Localize("TEX_ACSES_TRADE_003");
		}

		Lists["listR"].Init();
		Lists["listL"].Init();
		
		Buttons["Button_AddL"].SetEnable(false);
		Buttons["Button_AddR"].SetEnable(false);

		RemakeList();
	}

	protected override void CreateList()
	{
		GameMng.Inst.TradeMng.RequestGetTradeInfo(ListInfo, (success) => {
			// The atlas is initialized only on the first load; later refreshes go straight to
			// SetPanel.
			if (m_Atlas.isInit)
			{
				if (success == false)
				{
					return;
				}
				SetPanel();
				return;
			}
			m_Atlas.Init(() => {
				if (success == false)
				{
					return;
				}
				SetPanel();
			});
		});
	}

	private void SetPanel()
	{
		Info = GameMng.Inst.TradeMng.TradeInfo;
		Lists["listL"].RemakeList(Info.RequstList.GetInfoArray(), m_Atlas);
		Lists["listR"].RemakeList(Info.SendList.GetInfoArray(), m_Atlas);
		// Example: 0 requested and 2 sent gives 2 > 0, so the flag is true.
		m_isSendPresent = Info.RequstList.InfoNum + Info.SendList.InfoNum > 0;
	}

	// 受け取り
	private void onEnter()
	{
		GameMng.Inst.TradeMng.RequestTradeGain(ListInfo, (success, reload) => {
			if (!success)
			{
				IsReload = reload;
				Btn_Return();
				return;
			}
			// With nothing listed there is nothing to report, so it returns without a dialog.
			if (!m_isSendPresent)
			{
				Btn_Return();
				return;
			}

			// 成功ダイアログを出す
			Dialog_SystemOk wnd = Dialog_SystemOk.Open("SYSTEMPOP_ACCESS_TRADE_15", true);
			wnd.DidOk += () => {
				// OKボタンを押して破棄する
				wnd.Dispose();

				Btn_Return();
			};
		});
	}
}
