/*
 * Shows a trade the player has already sent. The lists are read-only, the add buttons are
 * disabled, and the one action offered is cancelling the trade after confirmation, which removes
 * it on the server and returns. The PSP2 cursor layer is Trunk while the window is open and Window
 * on close.
 */
using UnityEngine;

public class UIAcTradeWndSend : IUIAcTradeWnd
{
	public static UIAcTradeWndSend Open( TradeListInfo info )
	{
		GameObject prefab = Instantiate( MCSceneAssets.Load( AccessDefine.PrefabRoot + "Trade/Window/UITradeWndSend") ) as GameObject;
		UIAcTradeWndSend trade = prefab.AddComponent<UIAcTradeWndSend>();
		trade.Init( info );
		
		return trade;
	}


	protected override void Init( TradeListInfo info )
	{
		base.Init( info );
		
		SetListTitle( info.State );
		SetState( ListInfo );

		Lists[ "listR" ].Init( false );
		Lists[ "listL" ].Init( false );
		
		UIButtonExtension.SetEnable( Buttons[ "Button_AddL"  ], false );
		UIButtonExtension.SetEnable( Buttons[ "Button_AddR"  ], false );
		
		RemakeList();
		InitPSP2Cursor();
	}

	private void InitPSP2Cursor()
	{
		PSP2KeyInput.SetCurrentLayerID(SCE.PSP2.Util.EnumLayer.Trunk);
	}
	


	protected override void CreateList()
	{
		GameMng.Inst.TradeMng.RequestGetTradeInfo( ListInfo, success => 
		{
			if( success == false || IsChangeWindow() ){ return; }
			// If the atlas is already loaded, the lists are not refilled here.
			if( m_Atlas.isInit ){ return; }
			
			m_Atlas.Init( () => 
			{
				Info = GameMng.Inst.TradeMng.TradeInfo;
				Lists[ "listL" ].RemakeList( Info.RequstList.GetInfoArray(), m_Atlas );
				Lists[ "listR" ].RemakeList( Info.SendList.GetInfoArray(), m_Atlas );
			});
		});
	}


	private void RequestRemove()
	{
		GameMng.Inst.TradeMng.RequestTradeRemove( ListInfo, ( success, reload ) =>
		{
			if( success == false )
			{
				IsReload = reload;
				Btn_Return();
				return;
			}

			Dialog_SystemOk wnd = Dialog_SystemOk.Open( "SYSTEMPOP_ACCESS_TRADE_08", true, true, true );
			
			wnd.DidOk += () =>
			{
				wnd.Dispose();
				Btn_Return();
			};
		});
	}


	private void onEnter()
	{
		Dialog_SystemYesNo wnd = Dialog_SystemYesNo.Open( "SYSTEMPOP_ACCESS_TRADE_07", true, true, false );

		wnd.DidNo += () =>
		{
			wnd.Dispose();
			// Invoke looks up the method by name after 0.3 seconds, so renaming InitPSP2Cursor
			// stops this call without a compile error.
			Invoke("InitPSP2Cursor", 0.3f);
		};
		
		wnd.DidYes += () =>
		{
			wnd.Dispose();
			RequestRemove();
		};
	}


	public override void onClose()
	{
		PSP2KeyInput.SetCurrentLayerID(SCE.PSP2.Util.EnumLayer.Window);

		base.onClose();
	}
}
