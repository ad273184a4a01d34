/*
 * Screen for choosing a trade partner, with a friends tab and a name-search tab. Open instantiates
 * the prefab, and Init wires the search input, shows the trade counts and loads the friends tab.
 * Each load disables the tab button and device control, clears the grids, requests data, builds
 * cards through CreateList, and then re-enables the controls. Choosing a card starts a new trade,
 * opens the request window and suspends this screen. When that window closes or returns, this
 * screen is restored and the matching tab reloads, with m_isLoad taken from the window's reload
 * flag.
 */
using UnityEngine;
using ZALDENEX;

public class UIAcTradeRequest : IUIAcDeviceContents
{
	private UIAcInputRoot m_Input = null;

	/// <summary>
	/// Passed to the friend and search requests. It is set from the child window's reload flag and
	/// reset to true after each request completes.
	/// </summary>
	private bool m_isLoad = true;

	public static UIAcTradeRequest Open()
	{
		GameObject go = Instantiate(MCSceneAssets.Load(AccessDefine.PrefabRoot + "Trade/UITradeRequest")) as GameObject;
		UIAcTradeRequest instance = go.AddComponent<UIAcTradeRequest>();
		instance.Init();

		return instance;
	}

	// ボタン・ラベルなどユーザー参照要素初期化
	// 引数に適用データを設定
	private void Init()
	{
		InitInternalButton();
		InitInternalLabel();
		InitInternalDrags();
		InitInternalPSP2Cursor();

		gameObject.AddComponent<ListPanelClearner>();

		m_Input = transform.GetComponentInChildren<UIAcInputRoot>();
		// Ties the text input to the Button_Search button.
		m_Input.Init(Buttons["Button_Search"], 40);

		
		SetTradeCount();
		
		
		onFriend();
		
		SetInfoText("RECENT_FIX_MESSAGE_023");

	}

	enum EState
	{
		eFriend,
		eOther,
	}

	private void CreateList(EState state, ZALDENEX.FriendInfo[] list)
	{
		// The empty message differs by tab, one key for friends and another for search results.
		if (list == null || list.Length == 0) {
			Labels["_label_emptyMsg"].gameObject.SetActive(true);
			Labels["_label_emptyMsg"].text = Localization.Localize((state == EState.eFriend)? "SYSTEMPOP_ACCESS_TRADE_29" : "SYSTEMPOP_ACCESS_FRIEND_09");
			InitPSP2CursorEmpty(state);
			return;
		}else{
			Labels["_label_emptyMsg"].gameObject.SetActive(false);
		}

		UIDraggablePanel drag = (state == EState.eFriend)? Drags["listFriend"]: Drags["listSearch"];
		UIGrid grid = drag.GetComponentInChildren<UIGrid>();

		GameObject prefab = MCSceneAssets.Load<GameObject>(AccessDefine.PrefabRoot + "Panel/AcPanel_TradeF");
		GameObject card = null;

		// Players flagged by IsAccessLockLevel are skipped, so a non-empty list can still yield no
		// cards. The check after the cursor setup shows the empty message in that case.
		foreach (var info in list)
		{
			if( AccessMng.IsAccessLockLevel(info.PlayerLevel) ){
				continue;
			}
			card = GameObject.Instantiate(prefab) as GameObject;
			card.transform.parent = grid.transform;
			card.transform.localPosition = Vector3.zero;
			card.transform.localScale = Vector3.one;

			SetComponent(card, info);
		}
		// A sorted grid orders its children by name, and SetComponent names each card after the
		// string form of RegisterDate.
		grid.sorted = true;
		grid.Reposition();

		drag.ResetPosition();

		InitPSP2Cursor(state);
		if(grid.GetComponentsInChildren<AcPanelTradeF>().Length > 0){
			return;
		}

		Labels["_label_emptyMsg"].gameObject.SetActive(true);
		Labels["_label_emptyMsg"].text = Localization.Localize((state == EState.eFriend)? "SYSTEMPOP_ACCESS_TRADE_29" : "SYSTEMPOP_ACCESS_FRIEND_09");
	}

	private void InitPSP2Cursor(EState state)
	{
	}

	private void InitPSP2CursorEmpty(EState state)
	{
	}

	private void SetComponent(GameObject obj, ZALDENEX.FriendInfo info)
	{
		obj.gameObject.name = info.RegisterDate.ToString();

		AcPanelTradeF com = obj.AddComponent<AcPanelTradeF>();
		com.Init(info);

		
		// Reloads the tab that matches whether the chosen player is a friend.
		System.Action updateList = () => {
			if(com.Info.isFriend){
				onFriend();
			}else{
				onSearch();
			}
		};



		// NewTrade runs before the request window opens, so that window starts from fresh trade
		// data.
		com.DidEnter = () => {
			// 交換情報を作成します
			GameMng.Inst.TradeMng.NewTrade();

			UIAcTradeWndRequest wnd = UIAcTradeWndRequest.Open(com.Info);
			wnd.DidClose = (reload) => {
				m_isLoad = reload;
				this.Standby<UIAcTradeRequest>();
				IUIAcDeviceContents.ChangeLayout();
				updateList();
			};
			wnd.DidReturn = (reload) => {
				m_isLoad = reload;
				this.Standby<UIAcTradeRequest>();
				IUIAcDeviceContents.ChangeLayout();
				updateList();
			};

					
			// Suspends this screen only after both callbacks are attached. The callbacks later
			// restore it with Standby.
			this.Suspend<UIAcTradeRequest>();
			IUIAcDeviceContents.ChangeLayout();
		};
	}

	private void SetListRoot(EState state)
	{
		Drags["listFriend"].transform.parent.gameObject.SetActive(state == EState.eFriend);
		Drags["listSearch"].transform.parent.gameObject.SetActive(state == EState.eOther);
	}

	private void SetTradeCount()
	{
		// Both UILocalize components are disabled, and only their keys are used to format the
		// counts below.
		UILocalize tradeNum = Labels["Label_NowTradeNum"].GetComponent<UILocalize>();
		tradeNum.enabled = false;

		Labels["Label_CollTradeNum"].GetComponent<UILocalize>().enabled = false;


		// Example: 2 trades done today plus 1 pending gives a current count of 3, and 5 - 3 = 2
		// remaining.
		int nowTradeCnt = GameMng.Inst.PlayerInfo.TradeOnedayCount + GameMng.Inst.TradeMng.TradeNum;
		int maximumTradeCnt = 5 - nowTradeCnt;

		Labels["Label_NowTradeNum"].text = Localization.Localize(tradeNum.key, nowTradeCnt);
		Labels["Label_CollTradeNum"].text = Localization.Localize(Labels["Label_CollTradeNum"].GetComponent<UILocalize>().key, maximumTradeCnt);
	}

	// 「戻る」タッチ
	protected override void Btn_Return()
	{
		UIAcTradeBehaving.Open();
		IUIAcDeviceContents.ChangeLayout();		
	}

	// 「友達から」タッチ
	private void onFriend()
	{
		SetBtnEnable(false, "Tab_Friend");
		SetAcDeviceCtrl(false);
		m_Input.isActive = false;

		SetListRoot(EState.eFriend);
		Labels["_label_emptyMsg"].gameObject.SetActive(false);
		this.GetComponent<ListPanelClearner>().ListClean(this.transform.GetComponentsInChildren<UIGrid>(), () => {
			// On failure no list is built, but the counts and controls are still restored.
			GameMng.Inst.FriendMng.RequestAllFriendList((success) => {
				if(success){
					// 交換可能な友達のみ
					CreateList(EState.eFriend, GameMng.Inst.FriendMng.GetEnableTradeFriends());
				}

				SetTradeCount();

				SetBtnEnable(true, "Tab_Friend");
				SetAcDeviceCtrl(true);
				m_isLoad = true;
			}, m_isLoad);
		});
	}

	// 名前検索リスト「名前から」タッチ
	private void onSearchList()
	{
		SetBtnEnable(false, "Tab_Search");
		SetAcDeviceCtrl(false);
		// Only the search tab makes the text input active.
		m_Input.isActive = true;

		SetListRoot(EState.eOther);
		Labels["_label_emptyMsg"].gameObject.SetActive(false);
		this.GetComponent<ListPanelClearner>().ListClean(this.transform.GetComponentsInChildren<UIGrid>(), () => {

			SetBtnEnable(true, "Tab_Search");
			SetAcDeviceCtrl(true);
			
			InitPSP2CursorEmpty(EState.eOther);

		});
	}

	// 名前検索結果「検索」タッチ
	private void onSearch()
	{
		// Invalid text returns before any control is disabled, so the screen stays usable.
		if(!TextProcessing.TextCheck(m_Input.text))
		{
			return;
		}

		SetBtnEnable(false, "Tab_Search");
		SetAcDeviceCtrl(false);

		this.GetComponent<ListPanelClearner>().ListClean(this.transform.GetComponentsInChildren<UIGrid>(), () => {
			GameMng.Inst.AccessMng.TradeMng.RequestTradeSearch(
				m_Input.text, (success) => {
					if(success){
						// Search results come from OtherPlayerMng, filtered to players who can
						// trade.
						CreateList(EState.eOther, GameMng.Inst.OtherPlayerMng.GetEnableTradePlayers());
					}
	
					SetBtnEnable(true, "Tab_Search");
					SetAcDeviceCtrl(true);
					m_isLoad = true;
				}, m_isLoad
			);
		});
	}
}
