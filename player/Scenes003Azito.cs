// Scene table of 003_ZALDENEX, the my-room scene "Azito" (SceneAzito), the placeholder prefabs of its device menu tabs and of the
// title's account transfer.
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// "Azito": "UI_Azito" with the panel for the info bar, and the SceneAzito object (INFO_BAR = the info bar placeholder). Placeholder prefabs: the device menu
	/// "Access/UIDevice" (its panel with the blocking collider and the tab buttons sending to the device), and the tabs it opens.
	/// </summary>
	internal static class Scenes003Azito
	{
		private const string ACCESS = "Access/";

		[ModuleInitializer]
		internal static void Register()
		{
			SceneTable.Register("Azito", BuildAzito);
			WebViewWindow.Shown = url => EngineRuntime.Output.WriteLine("[WebView] " + url);

			Placeholders.Register(ACCESS + "UIDevice", root =>
			{
				Placeholders.Build(root, "Anchor/Panel:UIPanel,BoxCollider");
				Placeholders.Buttons(Placeholders.Child(root, "Anchor/Panel"), root, "btn_profile:onProfile", "btn_mail:onMail", "btn_trade:onTrade",
					"btn_present:onPresent", "btn_friend:onFriend", "btn_info:onInfo", "btn_config:onConfig");
				root.AddComponent<UIAcDevice>();
			});
			// The info tab's own page is empty: it opens the web page window.
			Placeholders.Register(ACCESS + "UIDummy", new string[0]);
			// The web page window: the panel its open/close animation scales, the corners the page and its close button lie
			// between, and the close button (BtnClose).
			Placeholders.Register("Common/WebView/UIWebView", root =>
			{
				Placeholders.Build(root, "Anchor/Panel:UIPanel", "Anchor/Panel/webview/ViewRightTop", "Anchor/Panel/webview/ViewLeftBottom",
					"Anchor/Panel/webview/CloseButton/CloseButtonRT", "Anchor/Panel/webview/CloseButton/CloseButtonLB");
				Placeholders.Buttons(root, root, "Anchor/Panel/webview/CloseButton:BtnClose");
			});
			// The title's account transfer (change device): the name and password inputs, each showing its text on its label
			// (Label_Name, Label_Code) and read through a message counter under it, the character, and the start button.
			Placeholders.Register("Title/TUI_CHangeDevice", root =>
			{
				Placeholders.Build(root, "Anchor/Panel:UIPanel", "Anchor/Panel/Chara:CharaLoadApply");
				foreach (string input in new[] { "Input01_Name:Label_Name", "Input02_Code:Label_Code" })
				{
					string[] part = input.Split(':');
					string path = "Anchor/Panel/Screen03b_Conv/" + part[0];
					Placeholders.Build(root, path + ":UIInput", path + "/" + part[1] + ":UILabel", path + "/Counter:AJUIMessageCounter");
					UIInput field = Placeholders.Find<UIInput>(root, path);
					field.label = Placeholders.Find<UILabel>(root, path + "/" + part[1]);
					Placeholders.Wire(Placeholders.Find<AJUIMessageCounter>(root, path + "/Counter"), "m_Input", field);
				}
				Placeholders.Buttons(root, root, "Anchor/Panel/Screen03b_Conv/Button_ConvStart:onStart");
			});
			// The profile tab (opened on arrival) and other players' profiles: the title sprites SetLayout switches, the labels and
			// icon parts SetPlayerData fills, and the deck, remove-friend and ask-to-be-friends buttons (the profile takes their
			// messages; one's own profile hides them).
			Placeholders.Register(ACCESS + "UIProfile", root =>
			{
				Placeholders.Build(root,
					"Back_Title:UISprite", "Text_MyData:UISprite", "Text_FriendData:UISprite", "Text_Tallying:UISprite",
					"Rank_Icon:UISprite", "Rank_Icon_Before:UISprite", "Icon:UISprite,CharaIconLoadApply", "Icon/Frame:UISprite,IconFrameApply",
					"Label_Name:UILabel", "Label_Lavel:UILabel", "Label_Lavel_Meisei:UILabel", "Label_NextLavel:UILabel",
					"Label_ColiseumType_Before:UILabel", "Label_ColiseumLank_Before:UILabel", "Label_ColiseumType_Now:UILabel",
					"Label_ColiseumLank_Now:UILabel", "Label_Coliseumwin:UILabel");
				Placeholders.Buttons(root, null, "btn_deckInfo:onDeck", "btn_friendRemove:onRemove", "btn_friendRequest:onRequest");
			});
			// The config tab: the message, BGM and SE sliders and the scope/position buttons.
			Placeholders.Register(ACCESS + "UIConfig", root =>
			{
				Placeholders.Build(root, "MsgSlider:UISlider", "BgmSlider:UISlider", "SeSlider:UISlider");
				Placeholders.Buttons(root, root, "btn_scopeN:onScopeN", "btn_scopeR:onScopeR", "btn_L:onBtnPosL", "btn_R:onBtnPosR");
			});
			// The present tab: the list (Present_List with its grid), the empty message and the tab, receive-all and send buttons.
			Placeholders.Register(ACCESS + "Present/UIPresentRecieve", root =>
			{
				Placeholders.Build(root, "Present_List:UIPanel,UIDraggablePanel", "Present_List/Grid:UIGrid", "_label_emptyMsg:UILabel");
				Placeholders.Buttons(root, root, "Tab_Present:onPresent", "Button_AllGet:onAllRecieve", "Button_Send:onNewSend");
				Placeholders.Wire(root.AddComponent<UIAcPresentRecieve>(), "Present_List", Placeholders.Find<UIDraggablePanel>(root, "Present_List"));
			});
			// One present of the list: pressing it opens the present (onEnter); sender, subject, New mark, time limit, face.
			Placeholders.Register(ACCESS + "Panel/AcPanel_PresentR", root =>
			{
				Placeholders.Build(root, "Label_Name:UILabel", "Label_subject:UILabel", "Label_TimeLimit:UILabel",
				"Mark_New:UISprite", "Face_BG:UISprite", "Chara_Face:UISprite");
				Placeholders.Buttons(root, root, ":onEnter");
			});
			// What the receive-all gave (the window gets its script on opening): the gained and empty messages, the rows' list
			// (a grid in a draggable panel) and the OK button (BtnOk); a row (UIAcWndPanel_PresentGained): name, count, icons.
			Placeholders.Register(ACCESS + "Present/UIPresentGained", root =>
			{
				Placeholders.Build(root, "_label_gainedMsg:UILabel", "_label_emptyMsg:UILabel", "List:UIPanel,UIDraggablePanel", "List/Grid:UIGrid");
				Placeholders.Buttons(root, root, "Button_OK:BtnOk");
			});
			Placeholders.Register(ACCESS + "Panel/AcPanel_PresentGain", ":UIAcWndPanel_PresentGained", "Label_Item_Name:UILabel", "Label_Item_Num:UILabel",
				"Item_Dummy:UISprite", "Card_Dummy:UISprite", "Face_Card_BG_S:UISprite");
			// The friend tab: its tabs and buttons, the search input, the count labels (localized by key), the cheer block
			// (Label_CheerPoint's parent) and the two lists, each a draggable panel with its grid under a parent the tabs show.
			Placeholders.Register(ACCESS + "Friend/UIFriend", root =>
			{
				Placeholders.Build(root, "Input:UIAcInputRoot", "Label_NowTradeNum:UILabel,UILocalize", "Label_CollTradeNum:UILabel,UILocalize", "_label_emptyMsg:UILabel",
					"Cheer/Label_CheerPoint:UILabel", "Cheer/Label_RemainOuen:UILabel",
					"Friend/SearchFriend_List:UIPanel,UIDraggablePanel", "Friend/SearchFriend_List/Grid:UIGrid",
					"Notice/Notice_List:UIPanel,UIDraggablePanel", "Notice/Notice_List/Grid:UIGrid");
				Placeholders.Buttons(root, null, "Tab_Friend:onFriend", "Tab_Notice:onNotice", "Tab_Request:onRequest", "Tab_Search:onSearchList",
					"Button_Lot:onLot", "Button_AutoSearch:onAutoSearch", "Button_Search:onSearch");
				Placeholders.TextInput(root, "Input/Input");
			});
			// One friend of the list: name, face, level, friend and cheer counts; pressing it opens the profile (onEnter), its cheer
			// button cheers (onCheer).
			Placeholders.Register(ACCESS + "Panel/AcPanel_Friend", root =>
			{
				FriendRow(root, "Label_Level:UILabel", "Label_FriendNum:UILabel", "Label_CheerNum:UILabel", "Label_CheerNum_Today:UILabel");
				Placeholders.Buttons(root, root, "Button_Cheer:onCheer");
			});
			// A request received (New mark), a request sent, and a player found (level, friend count, button caption): pressing opens it.
			Placeholders.Register(ACCESS + "Panel/AcPanel_FriendRequest", root => FriendRow(root, "Mark_New:UISprite"));
			Placeholders.Register(ACCESS + "Panel/AcPanel_FriendApplied", root => FriendRow(root));
			Placeholders.Register(ACCESS + "Panel/AcPanel_Other", root => FriendRow(root, "Label_PlayerLevel:UILabel", "Label_FriendNum:UILabel", "btn_text:UISprite"));
			// The windows of a request received (accept/refuse), a request sent (withdraw) and a request to send (its fixed
			// message list under the top part, AzitoV2/Friend/UIFriend_WndTop, that goes at Anchor/Panel/Root): name, level, buttons.
			Placeholders.Register(ACCESS + "Friend/UIFriend_WndR", root => FriendWindow(root, "Button_Refuse:Btn_Refuse"));
			Placeholders.Register(ACCESS + "Friend/UIFriend_WndA", root => FriendWindow(root));
			Placeholders.Register(ACCESS + "Friend/UIFriend_WndS", root =>
			{
				FriendWindow(root);
				Placeholders.Build(root, "Anchor/Panel/Root", "Anchor/Panel/Message:FixedMessageApply");
				Placeholders.Wire(Placeholders.Find<FixedMessageApply>(root, "Anchor/Panel/Message"), "_PopupList", Placeholders.PopupList(root, "Anchor/Panel/Message"));
			});
			Placeholders.Register("AzitoV2/Friend/UIFriend_WndTop", "Label_Name:UILabel", "Label_Level:UILabel", "Chara_Face:UISprite");
			// The cheer-point draw: the point label, the prizes (UIAcLotRoot) and the draw button; the draw's result shows its prize
			// on a label and ends on a touch.
			Placeholders.Register(ACCESS + "Friend/UILot", root =>
			{
				Placeholders.Build(root, "Label_CheerPoint:UILabel", "Prizes:UIAcLotRoot");
				Placeholders.Buttons(root, null, "Button_Lot:onLot");
			});
			Placeholders.Register(ACCESS + "Lot/UILotDirection", root =>
			{
				Placeholders.Build(root, ":UIAcLotDirection", "Label_Prize:UILabel");
				Placeholders.Buttons(root, root, "Touch:onPanelTouch");
			});
			// The mail tab: the inbox list (draggable panel and grid), the empty message and the tab/new-mail buttons.
			Placeholders.Register(ACCESS + "Mail/UIMailRecieve", root =>
			{
				Placeholders.Build(root, "Mail_List:UIPanel,UIDraggablePanel", "Mail_List/Grid:UIGrid", "_label_emptyMsg:UILabel");
				Placeholders.Buttons(root, root, "Tab_Present:onRecieve", "Button_New:onNew");
				root.AddComponent<UIAcMailRecieve>();
			});
			// One mail of the inbox: sender, subject, New mark, face; pressing it opens the mail (onEnter).
			Placeholders.Register(ACCESS + "Panel/AcPanel_MailR", root =>
			{
				Placeholders.Build(root, "Label_Name:UILabel", "Label_subject:UILabel", "Mark_New:UISprite",
					"Face_BG:UISprite", "Chara_Face:UISprite");
				Placeholders.Buttons(root, root, ":onEnter");
			});
			// New mail: the friend and search tabs, the name input with its search button, the empty message and the two lists
			// (each a draggable panel and grid under a parent the tabs show); a row is a friend or a player found.
			Placeholders.Register(ACCESS + "Mail/UIMailSend", root =>
			{
				Placeholders.Build(root, "Input:UIAcInputRoot", "_label_emptyMsg:UILabel",
					"Friend/SendFriend_List:UIPanel,UIDraggablePanel", "Friend/SendFriend_List/Grid:UIGrid",
					"Search/SearchFriend_List:UIPanel,UIDraggablePanel", "Search/SearchFriend_List/Grid:UIGrid");
				Placeholders.Buttons(root, null, "Tab_Friend:onFriendList", "Tab_Search:onSearchList", "Button_Search:onSearch");
				Placeholders.TextInput(root, "Input/Input");
			});
			Placeholders.Register(ACCESS + "Panel/AcPanel_MailS", root => FriendRow(root, "Label_PlayerLevel:UILabel", "Label_FriendNum:UILabel", "btn_text:UISprite"));
			// A mail read (reply, delete), a mail to a friend (typed text) and a mail to another player (a fixed message): sender,
			// face, subject and text, and the buttons; the window takes their messages.
			Placeholders.Register(ACCESS + "Mail/UIMail_WndR", root =>
			{
				MailWindow(root, "Label_Message:UILabel");
				Placeholders.Buttons(root, null, "Button_Remove:onRemove");
				root.AddComponent<UIAcMailWndR>();
			});
			Placeholders.Register(ACCESS + "Mail/UIMail_WndF", root =>
			{
				MailWindow(root, "Label_Message:UILabel");
				Placeholders.TextInput(root, "Input");
				root.AddComponent<UIAcMailWndSF>();
			});
			Placeholders.Register(ACCESS + "Mail/UIMail_WndS", root =>
			{
				MailWindow(root, "Message:FixedMessageApply");
				Placeholders.Wire(Placeholders.Find<FixedMessageApply>(root, "Message"), "_PopupList", Placeholders.PopupList(root, "Message"));
				root.AddComponent<UIAcMailWndSO>();
			});
			// The trades under way: the day's counts, the empty message, the list (draggable panel and grid) and the tab/new
			// buttons; a row (UIAcPanelTrade) shows the other player, the New/detail marks and the state, and pressing it opens it.
			Placeholders.Register(ACCESS + "Trade/UITradeBehaving", root =>
			{
				Placeholders.Build(root, "Label_NowTradeNum:UILabel,UILocalize", "Label_CollTradeNum:UILabel,UILocalize", "_label_emptyMsg:UILabel",
					"Trade_List:UIPanel,UIDraggablePanel", "Trade_List/Grid:UIGrid");
				Placeholders.Buttons(root, root, "Tab_Trade:onTrade", "Button_New:onNew");
			});
			Placeholders.Register(ACCESS + "Trade/UITradeB", root =>
			{
				Placeholders.Build(root, ":UIAcPanelTrade", "Face:UISprite,CharaIconLoadApply",
					"Mark_Detail:UISprite", "Mark_New:UISprite", "Label_Name:UILabel", "Label_Status:UILabel");
				Placeholders.Buttons(root, root, ":onEnter");
			});
			// A new trade: the day's counts, the name input and its search button, the friend and search tabs and lists; a row
			// (AcPanel_TradeF) is a friend or a player found, pressing it opens the new trade's window.
			Placeholders.Register(ACCESS + "Trade/UITradeRequest", root =>
			{
				Placeholders.Build(root, "Label_NowTradeNum:UILabel,UILocalize", "Label_CollTradeNum:UILabel,UILocalize", "_label_emptyMsg:UILabel",
					"Input:UIAcInputRoot", "Friend/listFriend:UIPanel,UIDraggablePanel", "Friend/listFriend/Grid:UIGrid",
					"Search/listSearch:UIPanel,UIDraggablePanel", "Search/listSearch/Grid:UIGrid");
				Placeholders.Buttons(root, null, "Tab_Friend:onFriend", "Tab_Search:onSearchList", "Button_Search:onSearch");
				Placeholders.TextInput(root, "Input/Input");
			});
			Placeholders.Register(ACCESS + "Panel/AcPanel_TradeF", root => FriendRow(root, "Label_PlayerLevel:UILabel", "Label_FriendNum:UILabel"));
			// Asking for an item in a new trade: the item list (a grid in a draggable panel; a row, UIRequestPanel, picks its item),
			// the item's name and the count with its minus, plus and decide buttons.
			Placeholders.Register(ACCESS + "Request/UIItemRequest", root =>
			{
				Placeholders.Build(root, "Item_List:UIPanel,UIDraggablePanel", "Item_List/Grid:UIGrid", "Label_ItemName:UILabel", "Label_Num:UILabel");
				Placeholders.Buttons(root, null, "Button_L:onSub", "Button_R:onAdd", "Button_Decision:onEnter", "Button_Close:onClose");
			});
			// Asking for a card in a new trade: the rank tabs (Tab_0 ... Tab_4: onRare1 ... onRare5), the personality and level
			// lists (FixedMessageApply popups), the card list (a grid in a draggable panel; a row, UIRequestPanel, picks its card),
			// the picked card's stats (UITradeReqWndCardState: its name, stats and stat captions) and the decide and close buttons.
			Placeholders.Register(ACCESS + "Request/UICardRequest", root =>
			{
				Placeholders.Build(root, "Card_List:UIPanel,UIDraggablePanel", "Card_List/Grid:UIGrid", "State:UITradeReqWndCardState");
				foreach (string label in new[] { "Label_Name", "Label_HP", "Label_MP", "Label_Atk", "Label_Def", "Label_Spd", "Label_Int" })
				{
					Placeholders.Build(root, "State/" + label + ":UILabel");
				}
				foreach (string caption in new[] { "Text_HP_S", "Text_Mp_S", "Text_Attack_S", "Text_Defense_S", "Text_Speed_S", "Text_Int_S" })
				{
					Placeholders.Build(root, "State/" + caption + ":UISprite");
				}
				foreach ((string name, FixedMessageApply.EInitMode mode) in new[]
				{
					("Popup_List_L", FixedMessageApply.EInitMode.eRequestCardParsonal), ("Popup_List_R", FixedMessageApply.EInitMode.eRequestCardLevel)
				})
				{
					FixedMessageApply messages = Placeholders.Child(root, name).AddComponent<FixedMessageApply>();
					Placeholders.Wire(messages, "_PopupList", Placeholders.PopupList(root, name));
					Placeholders.Wire(messages, "_Mode", mode);
				}
				Placeholders.Buttons(root, null, "Tab_0:onRare1", "Tab_1:onRare2", "Tab_2:onRare3", "Tab_3:onRare4", "Tab_4:onRare5",
					"Button_Enter:onEnter", "Button_Close:onClose");
			});
			Placeholders.Register(ACCESS + "Request/UIRequestPanel", root =>
			{
				Placeholders.Build(root, ":UITradeReqWndPanel", "Label_Name:UILabel", "Item_Dummy:UISprite",
					"Card_Dummy:UISprite", "Face_Card_BG_S:UISprite");
				Placeholders.Buttons(root, root, ":onEnter");
			});
			// The page buttons of the mail and present lists (the list adds UIListMoveBtn: its 50-row back and next buttons, one
			// shown, send it onEnter) and of the trade's card and item lists (the list adds NextBackButton, which takes the press).
			Placeholders.Register(ACCESS + "Panel/List_BackNext_2line",
				root => Placeholders.Buttons(root, root, "Button_Back50:onEnter", "Button_Next50:onEnter"));
			Placeholders.Register(ACCESS + "Request/UIRequestPanel_NextBack25", new string[0]);
			// A trade's window: the other player, the state line, the two lists of goods (listL, listR) with their titles, and
			// the buttons (the window takes their messages): a new trade (offer it), an offer received (finish, ask back, turn
			// down), one asked back (send it back; finish it or turn it down), one sent (call it off) and a trade done or called
			// off (take out).
			Placeholders.Register(ACCESS + "Trade/Window/UITradeWndRequest", root => TradeWindow(root, "Button_Request:onEnter"));
			Placeholders.Register(ACCESS + "Trade/Window/UITradeWndReRequest", root => TradeWindow(root, "Button_Enter:onEnter"));
			Placeholders.Register(ACCESS + "Trade/Window/UITradeWndSend", root => TradeWindow(root, "Button_Enter:onEnter"));
			Placeholders.Register(ACCESS + "Trade/Window/UITradeWndReReceive", root => TradeWindow(root, "Button_Enter:onEnter", "Button_Breaking:onRemove"));
			Placeholders.Register(ACCESS + "Trade/Window/UITradeWndReceive", root =>
				TradeWindow(root, "Button_Completion:onEnter", "Button_Request:onRequest", "Button_Breaking:onRemove"));
			Placeholders.Register(ACCESS + "Trade/Window/UITradeWndComplete", root =>
			{
				TradeWindow(root, "Button_Enter:onEnter");
				Placeholders.Build(root, "Icon_Trade:UISprite");
			});
			// One good of a trade or a present being sent (UIAcAttachmentS: the trade's kind with its remove button, and the
			// present's), and one good of a present received (UIAcAttachment): name, count or level, icons.
			Placeholders.Register(ACCESS + "UIAcAttachmentS", root =>
			{
				Placeholders.Build(root, "Label_Item_Name:UILabel", "Label_Type:UILabel", "Label_Num:UILabel", "Item_Dummy:UISprite",
					"Card_Dummy:UISprite", "Face_Card_BG_S:UISprite", "Text_Level_S:UISprite", "Text_Type:UISprite", "ReDeath");
				Placeholders.Buttons(root, null, "Button_Delete:onEnter");
				foreach (IUIAcAttachment attachment in new IUIAcAttachment[] { root.AddComponent<UIPanelAttachmentS>(), root.AddComponent<UIPanelAttachmentT>() })
				{
					Placeholders.WireAll(attachment, root, "Label_Item_Name:Label_Item_Name", "Item_Dummy:Item_Dummy", "Card_Dummy:Card_Dummy",
						"Face_Card_BG_S:Face_Card_BG_S", "reDeathMark:ReDeath");
				}
			});
			Placeholders.Register(ACCESS + "UIAcAttachment", root =>
			{
				Placeholders.Build(root, "Name", "Name/Label_Item_Name:UILabel", "Label_Item_Num:UILabel", "Item_Dummy:UISprite",
					"Card_Dummy:UISprite", "Face_Card_BG_S:UISprite", "ReDeath");
				Placeholders.WireAll(root.AddComponent<UIAcWndPanel_PresentR>(), root, "Item_Name_Scaling:Name", "Label_Item_Name:Name/Label_Item_Name",
					"Label_Item_Num:Label_Item_Num", "Item_Dummy:Item_Dummy", "Card_Dummy:Card_Dummy", "Face_Card_BG_S:Face_Card_BG_S", "reDeathMark:ReDeath");
			});
			// Sending a present: the day's counts, the name input and its search button, the friend and search tabs and lists
			// (under the panel's Root, beside the friend options that the friend tab shows); a row is a friend or a player found.
			Placeholders.Register(ACCESS + "Present/UIPresentSend", root =>
			{
				Placeholders.Build(root, "Panel:UIPanel", "Panel/Root/root_friendOpt", "Panel/Label_NowTradeNum:UILabel,UILocalize",
					"Panel/Label_CollTradeNum:UILabel,UILocalize", "Panel/_label_emptyMsg:UILabel",
					"Panel/Input:UIAcInputRoot", "Panel/Root/Friend/SendFriend_List:UIPanel,UIDraggablePanel", "Panel/Root/Friend/SendFriend_List/Grid:UIGrid",
					"Panel/Root/Search/SearchFriend_List:UIPanel,UIDraggablePanel", "Panel/Root/Search/SearchFriend_List/Grid:UIGrid");
				Placeholders.Buttons(Placeholders.Child(root, "Panel"), root, "Tab_Friend:onFriendList", "Tab_Search:onSearchList", "Button_Search:onSearch");
				Placeholders.TextInput(root, "Panel/Input/Input");
				root.AddComponent<UIAcPresentSend>();
			});
			// The present being sent: the friend, the subject, the message input, the goods (a grid in a draggable panel) and
			// the add (a card or an item: UIAcWnd_Select), send and close buttons.
			Placeholders.Register(ACCESS + "Present/UIPresentWndSF", root =>
			{
				Placeholders.Build(root, "Label_Name:UILabel", "Label_Subject:UILabel", "Face:UISprite,CharaIconLoadApply",
					"Item_List:UIPanel,UIDraggablePanel", "Item_List/Grid:UIGrid");
				Placeholders.Buttons(root, null, "Button_Add:onSelect", "Button_Enter:onEnter", "Button_Close:onClose");
				Placeholders.TextInput(root, "Input");
				root.AddComponent<UIAcPresentWndS>();
			});
			Placeholders.Register(ACCESS + "UIAcWnd_Select", root =>
			{
				Placeholders.Build(root, "Panel:UIPanel", "Panel/scale/Label_Message:UILabel");
				Placeholders.Buttons(Placeholders.Child(root, "Panel/scale"), root, "Button_Card:onCard", "Button_Item:onItem", "Button_Close:onClose");
			});
			// The opened present: sender, subject, message and limit, the contents list (Item_List) and the receive button (onEnter).
			Placeholders.Register(ACCESS + "Present/UIPresentWndR", root =>
			{
				Placeholders.Build(root, "Label_Name:UILabel", "Label_Subject:UILabel", "Label_ReceiveLimit:UILabel",
					"Message:BoxCollider,UIGrid", "Message/Label_Message:UILabel", "Face_BG_S:UISprite", "Chara_Face:UISprite,CharaIconLoadApply",
					"Item_List:UIPanel,UIDraggablePanel", "Item_List/Grid:UIGrid");
				Placeholders.Buttons(root, root, "Button_Enter:onEnter", "Button_Close:onClose");
				UIAcPresentWndR wnd = root.AddComponent<UIAcPresentWndR>();
				Placeholders.Wire(wnd, "m_MsgGrid", Placeholders.Find<UIGrid>(root, "Message"));
				Placeholders.Wire(wnd, "m_MsgCollider", Placeholders.Find<BoxCollider>(root, "Message"));
			});
		}

		/// <summary>
		/// A row of a friend list (IAcPanelFriend): pressing it sends onEnter to the row; its name label and face, and the
		/// parts of the layout.
		/// </summary>
		private static void FriendRow(GameObject root, params string[] layout)
		{
			Placeholders.Build(root, "Label_Name:UILabel", "Chara_Face:UISprite");
			Placeholders.Build(root, layout);
			Placeholders.Buttons(root, root, ":onEnter");
		}

		/// <summary>
		/// A friend window (IUIAcFriendWnd): name and level labels, the enter (Btn_Enter) and close (onClose) buttons and any
		/// more "name:function" buttons; the window takes their messages.
		/// </summary>
		private static void FriendWindow(GameObject root, params string[] buttons)
		{
			Placeholders.Build(root, "Anchor/Panel/Label_Name:UILabel", "Anchor/Panel/Label_Level:UILabel");
			Placeholders.Buttons(Placeholders.Child(root, "Anchor/Panel"), null, "Button_Enter:Btn_Enter", "Button_Close:onClose");
			Placeholders.Buttons(Placeholders.Child(root, "Anchor/Panel"), null, buttons);
		}

		/// <summary>
		/// A mail window (IUIAcMailWnd): sender name, subject, face (with its icon loader) and the parts of the layout; the send
		/// (onEnter) and close (onClose) buttons.
		/// </summary>
		private static void MailWindow(GameObject root, params string[] layout)
		{
			Placeholders.Build(root, "Label_Name:UILabel", "Label_SubTitle:UILabel", "Face_BG_S:UISprite", "Chara_Face:UISprite,CharaIconLoadApply");
			Placeholders.Build(root, layout);
			Placeholders.Buttons(root, null, "Button_Send:onEnter", "Button_Close:onClose");
		}

		/// <summary>
		/// A trade window (IUIAcTradeWnd): the other player's name and face, the state line, the list titles, the two lists of
		/// goods (each a draggable panel with its grid), the add and close buttons and the window's own "name:function" buttons.
		/// </summary>
		private static void TradeWindow(GameObject root, params string[] buttons)
		{
			Placeholders.Build(root, "Label_Name:UILabel", "Label_SubTitle:UILabel", "Face:UISprite,CharaIconLoadApply",
				"Text_SendItem:UISprite", "Text_RecieveItem:UISprite",
				"listL:UIPanel,UIDraggablePanel", "listL/Grid:UIGrid", "listR:UIPanel,UIDraggablePanel", "listR/Grid:UIGrid");
			Placeholders.Buttons(root, null, "Button_AddL:onAddL", "Button_AddR:onAddR", "Button_Close:onClose");
			Placeholders.Buttons(root, null, buttons);
		}

		/// <summary>"Azito": "UI_Azito" (UIRoot, its UI camera and the panel the scene puts its info bar on), and the SceneAzito object.</summary>
		private static void BuildAzito()
		{
			Placeholders.UiRoot("UI_Azito");
			GameObject scene = new GameObject("SceneAzito");
			scene.SetActive(false);
			SceneAzito sceneAzito = scene.AddComponent<SceneAzito>();
			sceneAzito.INFO_BAR = Placeholders.Load("Scene/InfoBar");
			scene.SetActive(true);
		}
	}
}
