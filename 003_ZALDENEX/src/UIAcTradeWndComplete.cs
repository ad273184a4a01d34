/*
 * Window for a finished trade. CreateList fetches the trade info and shows what the other side
 * sent and requested. onEnter claims the result and shows a success dialog whose OK button
 * returns.
 */
using UnityEngine;

public class UIAcTradeWndComplete : IUIAcTradeWnd
{
	public static UIAcTradeWndComplete Open(TradeListInfo info)
	{
		GameObject go = Instantiate(MCSceneAssets.Load(AccessDefine.PrefabRoot + "Trade/Window/UITradeWndComplete")) as GameObject;
		UIAcTradeWndComplete instance = go.AddComponent<UIAcTradeWndComplete>();
		instance.Init(info);
		return instance;
	}

	protected override void Init(TradeListInfo info)
	{
		base.Init(info);

		SetListTitle(TradeListInfo.EState.eEnd);
		SetState(ListInfo);

		Lists["listR"].Init();
		Lists["listL"].Init();

		Sprites["Icon_Trade"].spriteName = Localization.Localize("TEX_ACSES_TRADE_004");
		
		Buttons["Button_AddL"].SetEnable(false);
		Buttons["Button_AddR"].SetEnable(false);

		RemakeList();
	}
	protected override void CreateList()
	{
		GameMng.Inst.TradeMng.RequestGetTradeInfo(ListInfo, (success) => {
			// When the atlas is already loaded, SetPanel runs without checking success; only the
			// first-load path checks it.
			if (m_Atlas.isInit)
			{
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
		// Left shows OtherSendList and right shows OtherRequestList, the same layout as the
		// re-receive window.
		Lists["listL"].RemakeList(Info.OtherSendList.GetInfoArray(), m_Atlas);
		Lists["listR"].RemakeList(Info.OtherRequestList.GetInfoArray(), m_Atlas);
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

			// 成功ダイアログを出す
			Dialog_SystemOk wnd = Dialog_SystemOk.Open("SYSTEMPOP_ACCESS_TRADE_14", true);
			wnd.DidOk += () => {
				// OKボタンを押して破棄する
				wnd.Dispose();

				Btn_Return();
			};
		});
	}
}
