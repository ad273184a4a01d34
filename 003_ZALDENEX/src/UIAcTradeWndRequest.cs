/*
 * Builds a new trade offer to a friend. listL holds what is asked for (RequstList) and listR what
 * is offered (SendList), and entries can be removed or added. The add buttons set the trade
 * manager's selection mode, open a card or item picker and suspend this window; the picker
 * callbacks restore it with Standby and rebuild the lists on return. SetPanel allows adding while
 * a list is below the limit and sending only when both lists have entries, and onEnter asks for
 * confirmation before RequestSend posts both lists to the server.
 */
using UnityEngine;
using ZALDENEX;

public class UIAcTradeWndRequest : IUIAcTradeWnd
{
	public static UIAcTradeWndRequest Open( FriendInfo info )
	{
		GameObject prefab = Instantiate( MCSceneAssets.Load( AccessDefine.PrefabRoot + "Trade/Window/UITradeWndRequest") ) as GameObject;
		UIAcTradeWndRequest trade = prefab.AddComponent<UIAcTradeWndRequest>();
		trade.Init( info );
		
		return trade;
	}


	private void Init( FriendInfo friendInfo )
	{
		// Wraps the friend in a fresh TradeListInfo and runs the shared setup. Open reaches this
		// overload because its argument is a FriendInfo.
		Init( new TradeListInfo( friendInfo ) );
	}


	protected override void Init( TradeListInfo info )
	{
		base.Init( info );
		
		SetListTitle( TradeListInfo.EState.eNone );
		SetState( info );
		InitInternalPSP2Cursor();
		
		Lists[ "listR" ].Init( true );
		Lists[ "listL" ].Init( true );
		
		Lists[ "listL" ].DidRemove = ( AttachmentInfo itemL ) =>
		{
			// A removal edits the manager's list and then rebuilds the panels.
			Info.RequstList.RemoveInfo( itemL );
			RemakeList();
		};
		
		Lists[ "listR" ].DidRemove = ( AttachmentInfo itemR ) =>
		{
			Info.SendList.RemoveInfo( itemR );
			RemakeList();
		};
		
		UIButtonExtension.SetEnable( Buttons[ "Button_AddL"  ], true );
		UIButtonExtension.SetEnable( Buttons[ "Button_AddR"  ], true );
		UIButtonExtension.SetEnable( Buttons[ "Button_Request" ], false );
		
		RemakeList();
	}

	private void InitPSP2Cursor()
	{
	}
	

	protected override void CreateList()
	{
		// With the atlas already loaded, the panel is filled at once; otherwise it is filled after
		// loading finishes.
		if( m_Atlas.isInit )
		{
			SetPanel();
			return;
		}

		m_Atlas.Init( () => SetPanel() );
	}


	private void SetPanel()
	{
		Info = GameMng.Inst.TradeMng.TradeInfo;
		Lists[ "listL" ].RemakeList( Info.RequstList.GetInfoArray(), m_Atlas );
		Lists[ "listR" ].RemakeList( Info.SendList.GetInfoArray(), m_Atlas );
		
		UIButtonExtension.SetEnable( Buttons[ "Button_AddL" ],  Info.RequstList.InfoNum < AttachmentMng.List_Limit );
		UIButtonExtension.SetEnable( Buttons[ "Button_AddR" ],  Info.SendList.InfoNum    < AttachmentMng.List_Limit );
		// For example, 2 offered and 0 requested leaves Button_Request disabled.
		UIButtonExtension.SetEnable( Buttons[ "Button_Request" ],  Info.SendList.InfoNum > 0 && Info.RequstList.InfoNum > 0 );
	}


	private void RequestSend()
	{
		if( AccessMng.IsTradeLimit( true ) ){ return; }

		Info = GameMng.Inst.TradeMng.TradeInfo;

		GameMng.Inst.TradeMng.RequestTradeSend(
				ListInfo.PlayerId,
				Info.SendList   .GetEncoder(),
				Info.RequstList .GetEncoder(),
				( success, reload ) =>
				{
					// IsReload is taken from the response on success and on failure alike.
					IsReload = reload;

					if( success == false )
					{
						Btn_Return();
						return;
					}
					else
					{
						Dialog_SystemOk wnd = Dialog_SystemOk.Open( "SYSTEMPOP_ACCESS_TRADE_06", true, true, true );
						
						wnd.DidOk += () =>
						{
							wnd.Dispose();
							Btn_Return();
						};
					}
				});
	}


	private void onAddL()
	{
		// The mode is set before the picker opens; onAddR uses eMySend for the offered side.
		GameMng.Inst.TradeMng.Mode = TradeMng.ETradeSelMode.eMyRequest;
		UIAcWndItemSelect wnd = UIAcWndItemSelect.Open( "SYSTEMPOP_ACCESS_TRADE_03" );

		wnd.DidCard = () =>
		{
			wnd.Dispose();

			PSP2KeyInput.SetCurrentCursor( null );

			UIAcTradeReqWndCard selectWindow = UIAcTradeReqWndCard.Open();
			// Closing restores this window without rebuilding, while DidReturn below also rebuilds
			// the lists.
			selectWindow.DidClose  = () =>
			{
				Standby<UIAcTradeWndRequest>();
				IUIAcDeviceContents.ChangeLayout();
				InitPSP2Cursor();
			};
			selectWindow.DidReturn = () =>
			{
				Standby<UIAcTradeWndRequest>();
				IUIAcDeviceContents.ChangeLayout();
				RemakeList();
				InitPSP2Cursor();
			};
			// Suspended after the callbacks are wired, which hides this window until Standby.
			Suspend<UIAcTradeWndRequest>();
			IUIAcDeviceContents.ChangeLayout();
		};

		wnd.DidItem = () => 
		{
			wnd.Dispose();

			PSP2KeyInput.SetCurrentCursor( null );

			UIAcTradeReqWndItem selectWindow = UIAcTradeReqWndItem.Open();
			selectWindow.DidClose  = () =>
			{
				Standby<UIAcTradeWndRequest>();
				IUIAcDeviceContents.ChangeLayout();
				InitPSP2Cursor();
			};
			selectWindow.DidReturn = () =>
			{
				Standby<UIAcTradeWndRequest>();
				IUIAcDeviceContents.ChangeLayout();
				RemakeList();
				InitPSP2Cursor();
			};
			Suspend<UIAcTradeWndRequest>();
			IUIAcDeviceContents.ChangeLayout();
		};
	}


	private void onAddR()
	{
		GameMng.Inst.TradeMng.Mode = TradeMng.ETradeSelMode.eMySend;
		UIAcWndItemSelect wnd = UIAcWndItemSelect.Open( "SYSTEMPOP_ACCESS_TRADE_04" );

		wnd.DidCard = () =>
		{
			wnd.Dispose();

			// The offered side opens the card and item selection screens inside ChangeLayout, and
			// restores device control with SetAcDeviceCtrl on return.
			ChangeLayout( true, () => 
			{
				UIAcCardS selectWindow = UIAcCardS.Open( AJUICardSelect.EOpenTarget.eTrade );

				selectWindow.DidReturn = () =>
				{
					Standby<UIAcTradeWndRequest>();
					IUIAcDeviceContents.ChangeLayout();
					SetAcDeviceCtrl( true );
					RemakeList();
					InitPSP2Cursor();
				};

				Suspend<UIAcTradeWndRequest>();
				IUIAcDeviceContents.ChangeLayout();
			});
		};

		wnd.DidItem = () => 
		{
			wnd.Dispose();

			ChangeLayout( true, () => 
			{
				UIAcItemS selectWindow = UIAcItemS.Open( AJUICocktailList.EMode.eSend );
				
				selectWindow.DidReturn = () =>
				{
					Standby<UIAcTradeWndRequest>();
					IUIAcDeviceContents.ChangeLayout();
					SetAcDeviceCtrl( true );
					RemakeList();
					InitPSP2Cursor();
				};

				Suspend<UIAcTradeWndRequest>();
				IUIAcDeviceContents.ChangeLayout();
			});
		};
	}


	private void onEnter()
	{
		Dialog_SystemYesNo wnd = Dialog_SystemYesNo.Open( "SYSTEMPOP_ACCESS_TRADE_05", true, true, false );

		wnd.DidNo += () =>
		{
			wnd.Dispose();
			InitPSP2Cursor();
		};

		wnd.DidYes += () =>
		{
			wnd.Dispose();
			RequestSend();
		};
	}
}
