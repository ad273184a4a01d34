/*
 * Shows a trade that another player sent. Both lists are read-only, the add buttons stay disabled,
 * and completion and request depend on the trade manager reporting items and cards complete.
 * CreateList fetches the trade, sets those buttons, loads the icon atlas once, and fills listL
 * with the other side's send list and listR with their request list. Completing may first open a
 * card picker that suspends this window, and removal and completion each end in a dialog and
 * Btn_Return.
 */
using UnityEngine;

public class UIAcTradeWndReceive : IUIAcTradeWnd
{
	public static UIAcTradeWndReceive Open( TradeListInfo info )
	{
		GameObject prefab = Instantiate( MCSceneAssets.Load( AccessDefine.PrefabRoot + "Trade/Window/UITradeWndReceive") ) as GameObject;
		UIAcTradeWndReceive trade = prefab.AddComponent<UIAcTradeWndReceive>();
		trade.Init( info );
		
		return trade;
	}


	protected override void Init( TradeListInfo info )
	{
		base.Init( info );

		SetListTitle( TradeListInfo.EState.eRecieve );
		SetState( ListInfo );
		InitInternalPSP2Cursor();
		
		Lists[ "listR" ].Init( false );
		Lists[ "listL" ].Init( false );

		UIButtonExtension.SetEnable( Buttons[ "Button_AddL" ], false );
		UIButtonExtension.SetEnable( Buttons[ "Button_AddR" ], false );
		UIButtonExtension.SetEnable( Buttons[ "Button_Completion" ], false );
		UIButtonExtension.SetEnable( Buttons[ "Button_Request" ], false );
		
		RemakeList();
	}
	

	protected override void CreateList()
	{
		GameMng.Inst.TradeMng.RequestGetTradeInfo( ListInfo, success => 
		{
			// A successful fetch that arrives after the window has changed is dropped. A failure
			// still falls through to the checks below.
			if( success && IsChangeWindow() ){ return; }

			if( m_Atlas.isInit )
			{
				// When the atlas is already loaded, the button state is not refreshed.
				if( success == false ){ return; }
				SetPanel();
				return;
			}

			if( !GameMng.Inst.TradeMng.IsItemComplete()
			||  !GameMng.Inst.TradeMng.IsCardComplete() )
			{
				UIButtonExtension.SetEnable( Buttons[ "Button_Completion" ], false );
				UIButtonExtension.SetEnable( Buttons[ "Button_Request"    ], false );
			}
			else
			{
				UIButtonExtension.SetEnable( Buttons[ "Button_Completion" ], true );
				UIButtonExtension.SetEnable( Buttons[ "Button_Request"    ], true );
			}

			// The buttons are set even on failure, but the panel is filled only after the atlas
			// finishes loading and the fetch succeeded.
			m_Atlas.Init( () => 
			{
				if( success == false ){ return; }
				SetPanel();
			});
		});
	}


	private void SetPanel()
	{
		Info = GameMng.Inst.TradeMng.TradeInfo;
		Lists[ "listL" ].RemakeList( Info.OtherSendList   .GetInfoArray(), m_Atlas );
		Lists[ "listR" ].RemakeList( Info.OtherRequestList.GetInfoArray(), m_Atlas );
	}


	private void Update()
	{
		// Runs every frame. Once the trade has timed out, the three buttons are disabled, and
		// nothing here re-enables them.
		SetState( ListInfo );
		
		if( ListInfo.isTimeOut )
		{
			UIButtonExtension.SetEnable( Buttons[ "Button_Breaking"   ], false );
			UIButtonExtension.SetEnable( Buttons[ "Button_Completion" ], false );
			UIButtonExtension.SetEnable( Buttons[ "Button_Request"    ], false );
		}
	}


	private void RequestRemove()
	{
		GameMng.Inst.TradeMng.RequestTradeRemove( ListInfo, ( success, reload ) =>
		{
			if( success == false )
			{
				// A failure returns without a dialog and passes the manager's reload flag through
				// IsReload.
				IsReload = reload;
				Btn_Return();
				return;
			}

			Dialog_SystemOk wnd = Dialog_SystemOk.Open( "SYSTEMPOP_ACCESS_TRADE_09", true, true, true );
			
			wnd.DidOk += () =>
			{
				wnd.Dispose();
				Btn_Return();
			};
		});
	}


	private void RequestComplete( bool isEnter )
	{
		// False means the card picker returned without DidEnter firing, so only the list is
		// rebuilt.
		if( !isEnter )
		{
			RemakeList();
			return;
		}

		Dialog_SystemYesNo confirm = Dialog_SystemYesNo.Open( "SYSTEMPOP_ACCESS_TRADE_10", true, true, false );

		confirm.DidNo += () =>
		{
			confirm.Dispose();
			RemakeList();
		};

		confirm.DidYes += () =>
		{
			confirm.Dispose();

			GameMng.Inst.TradeMng.RequestTradeComplete( ListInfo, ( success, reload ) =>
			{
				if( success == false )
				{
					IsReload = reload;
					Btn_Return();
					return;
				}

				Dialog_SystemOk complete = Dialog_SystemOk.Open( "SYSTEMPOP_ACCESS_TRADE_11", true, true, true);

				complete.DidOk += () =>
				{
					complete.Dispose();
					Btn_Return();
				};
			});
		};
	}


	private void onRemove()
	{
		Dialog_SystemYesNo wnd = Dialog_SystemYesNo.Open( "SYSTEMPOP_ACCESS_TRADE_07", true, true, false );
		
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


	private void onEnter()
	{
		if( AccessMng.IsTradeLimit( true ) ){ return; }

		if( GameMng.Inst.TradeMng.IsCardRequest() == false )
		{
			RequestComplete( true );
			return;
		}

		// Captured by both callbacks: DidEnter sets it, and DidReturn passes it to
		// RequestComplete.
		bool isEnter = false;

		ChangeLayout( true, () =>
		{
			UIAcCardS wnd = UIAcCardS.OpenSendSelect( GameMng.Inst.TradeMng.GetRequestSelectCardList() );

			wnd.DidEnter = () =>
			{
				isEnter = true;
			};

			wnd.DidReturn = () =>
			{
				Standby<UIAcTradeWndReceive>();
				IUIAcDeviceContents.ChangeLayout();
				SetAcDeviceCtrl( true );
				RequestComplete( isEnter );
			};

			// Hidden only after its callbacks are wired; DidReturn brings it back with Standby and
			// restores device control.
			Suspend<UIAcTradeWndReceive>();
			IUIAcDeviceContents.ChangeLayout();
		});
	}


	private void onRequest()
	{
		UIAcTradeWndReRequest trade = UIAcTradeWndReRequest.Open( ListInfo );
		// Hands its own close and return callbacks to the new window, so this window's owner is
		// notified from there.
		trade.DidClose	 = DidClose;
		trade.DidReturn = DidReturn;
		IUIAcDeviceContents.ChangeLayout();
	}
}
