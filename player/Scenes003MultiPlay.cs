// Scene table of 003_ZALDENEX's multiplay (co-op hunt): the "MultiPlay" scene that Home's multi button leads to, and the
// placeholder prefabs of its prepare part (operations, rooms, the matching room and their dialogs).
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// "MultiPlay": the SceneMultiCommon object with its SceneMultiCommonView (the UI hidden during the hunt, the scene's camera
	/// and UI camera, the atlas loader). Placeholder prefabs: the map downloader, the campaign background and guide atlases,
	/// the prepare scene (header, operation list, room list, matching room, operation window), its list rows, dialogs and
	/// guide, the chat, reward and operation pull-down windows, the ammunition recovery window, and the Photon controller.
	/// </summary>
	internal static class Scenes003MultiPlay
	{
		private const string PREPARE = "MultiHunt/Prepare/";
		private const string DIALOG = "MultiHunt/Dialog/";

		[ModuleInitializer]
		internal static void Register()
		{
			SceneTable.Register("MultiPlay", BuildMultiPlay);

			Placeholders.Register("Common/MultiDownload/MultiDownLoader");
			Placeholders.Register("AT_UIbg_Campaign.prefab", ":UIAtlas");
			Placeholders.Register("MultiHuntGuide_001.prefab", ":UIAtlas");
			Placeholders.Register(PREPARE + "SceneMultiHuntPrepare", BuildPrepare);
			Placeholders.Register(PREPARE + "Parts/UIMultiHuntGuide", root =>
			{
				Placeholders.Build(root, "DragRoot:UIPanel", "DragRoot/Sprite0:UISprite", "DragRoot/Sprite1:UISprite");
				MultiHuntGuide guide = root.AddComponent<MultiHuntGuide>();
				Placeholders.Wire(guide, "_btnClose", Placeholders.Button(root, "Button_Close", root, "onClose"));
				Placeholders.Wire(guide, "_pnlDragRoot", Placeholders.Find<UIPanel>(root, "DragRoot"));
				Placeholders.Wire(guide, "m_Sprites", new[] { Placeholders.Find<UISprite>(root, "DragRoot/Sprite0"), Placeholders.Find<UISprite>(root, "DragRoot/Sprite1") });
			});
			// One operation of the list: pressing it chooses the operation.
			Placeholders.Register(PREPARE + "Parts/List_operation", root =>
			{
				Placeholders.Build(root, "Label_Name:UILabel", "Label_TimeLimit:UILabel", "Label_Vitality:UILabel", "ClearMark", "SelectedMarker",
					"Icon:UISprite", "Icon_Limit:UISprite", ":BoxCollider,UIButtonMessage,UIButton");
				UIButtonMessage message = root.GetComponent<UIButtonMessage>();
				message.target = root;
				message.functionName = "onClick";
				MultiHuntOperationListBtn row = root.AddComponent<MultiHuntOperationListBtn>();
				Placeholders.WireAll(row, root, "m_LabelOperationName:Label_Name", "m_LabelTimeLimit:Label_TimeLimit", "m_LabelVitality:Label_Vitality",
					"m_ObjClearMark:ClearMark", "m_SelectedMarker:SelectedMarker", "m_SpriteOperationIcon:Icon", "m_SpriteLimitOperationIcon:Icon_Limit");
				Placeholders.Wire(row, "m_Sprite", new[] { Placeholders.Find<UISprite>(root, "Icon"), Placeholders.Find<UISprite>(root, "Icon_Limit") });
				Placeholders.Wire(row, "m_Label", new[] { Placeholders.Find<UILabel>(root, "Label_Name"), Placeholders.Find<UILabel>(root, "Label_Vitality") });
			});
			// One room of the search list: its leader's name and face, trend, members, friend and password marks; pressing it
			// chooses the room.
			Placeholders.Register(PREPARE + "Parts/List_room", root =>
			{
				Placeholders.Build(root, "Label_Name:UILabel", "Label_Trend:UILabel", "Label_Member:UILabel", "Icon:UISprite,CharaIconLoadApply",
					"Icon_Friend", "Icon_Pass", "DeathBG", "SelectedMarker", ":BoxCollider,UIButtonMessage,UIButton");
				UIButtonMessage message = root.GetComponent<UIButtonMessage>();
				message.target = root;
				message.functionName = "onClick";
				MultiHuntListRoom row = root.AddComponent<MultiHuntListRoom>();
				Placeholders.WireAll(row, root, "m_LabelPlayerName:Label_Name", "m_LabelTrend:Label_Trend", "m_LabelMemberNum:Label_Member", "m_CILACharaIcon:Icon",
					"m_ObjIconFriend:Icon_Friend", "m_ObjIcon_Pass:Icon_Pass", "m_ObjDeathBG:DeathBG", "m_SelectedMarker:SelectedMarker");
				Placeholders.Wire(row, "m_Sprite", new[] { Placeholders.Find<UISprite>(root, "Icon") });
				Placeholders.Wire(row, "m_Label", new[] { Placeholders.Find<UILabel>(root, "Label_Name"), Placeholders.Find<UILabel>(root, "Label_Trend") });
			});
			// The search conditions: the room-search and leader-search tabs, the leader's name, the friend, trend, friend-limit
			// and password lists, the operation (its button opens the pull-down); OK searches.
			Placeholders.Register(DIALOG + "Dialog_Search", root =>
			{
				Placeholders.Build(root, ":Dialog_DispAction", "Scale", "Name:UIInput", "Name/Label:UILabel", "Label_Operation:UILabel", "TabReader", "TabRoom",
					"Label_OperationTitle:UILabel", "Label_Friend:UILabel", "Label_PlayerName:UILabel", "Label_Trend:UILabel", "Label_FriendLimit:UILabel",
					"Label_Password:UILabel");
				MultiHuntDialogSearch dialog = root.AddComponent<MultiHuntDialogSearch>();
				foreach (string popup in new[] { "Friend", "Trend", "FriendLimit", "Password" })
				{
					Placeholders.Build(root, "List_" + popup + ":UIPopupList,FixedMessageApply", "List_" + popup + "/Label:UILabel");
					UIPopupList list = Placeholders.Find<UIPopupList>(root, "List_" + popup);
					list.textLabel = Placeholders.Find<UILabel>(root, "List_" + popup + "/Label");
					Placeholders.Find<FixedMessageApply>(root, "List_" + popup)._PopupList = list;
				}
				Placeholders.Find<UIInput>(root, "Name").label = Placeholders.Find<UILabel>(root, "Name/Label");
				UIButton ok = Placeholders.Button(root, "Button_Search", root, "onSearch");
				Placeholders.Build(ok.gameObject, "Back:UISprite", "Text:UISprite");
				Placeholders.WireAll(dialog, root, "m_DialogDispAction:", "m_ObjRootScale:Scale", "m_OKButtonMessage:Button_Search", "m_OKButtonBackSprite:Button_Search/Back",
					"m_OKButtonTextSprite:Button_Search/Text", "m_InputName:Name", "m_UILabelName:Name/Label", "m_UILabelOperationName:Label_Operation",
					"m_ObjTabReaderSearch:TabReader", "m_ObjTabRoomSearch:TabRoom", "m_FriendFixedMessageApply:List_Friend",
					"m_TrendFixedMessageApply:List_Trend", "m_FriendLimitFixedMessageApply:List_FriendLimit", "m_PasswordCheckFixedMessageApply:List_Password",
					"m_FriendPopupList:List_Friend", "m_TrendPopupList:List_Trend", "m_FriendLimitPopupList:List_FriendLimit", "m_PasswordPopupList:List_Password",
					"m_UILabelOperation:Label_OperationTitle", "m_UILabelFriend:Label_Friend", "m_UILabelPlayerName:Label_PlayerName", "m_UILabelTrend:Label_Trend",
					"m_UILabelFriendLimit:Label_FriendLimit", "m_UILabelPassword:Label_Password");
				Placeholders.Button(root, "Button_TabRoom", root, "onTabRoomSearch");
				Placeholders.Button(root, "Button_TabReader", root, "onTabReaderSearch");
				Placeholders.Button(root, "Button_Close", root, "onClose");
				Placeholders.Button(root, "Button_Operation", root, "onPullDownOperation");
			});
			// The chat's phrases (the matching room's and the hunt's chat): the list (its rows List_ChatWord, each sending its
			// phrase) with its arrows, the anchored part placed at the matching room's or the hunt's position, and the close button.
			Placeholders.Register(DIALOG + "ChatWindow", root =>
			{
				Placeholders.Build(root, "Anchor:UIAnchor", "Anchor/Root/List:UIPanel,UIDraggablePanel", "Anchor/Root/List/Grid:UIGrid", "Anchor/Root/ArrowUp",
					"Anchor/Root/ArrowDown", "Anchor/RoomPosition", "Anchor/HuntPositionR", "Anchor/HuntPositionL");
				Placeholders.Button(root, "Anchor/Root/Button_Close", root, "onClose");
				Placeholders.WireAll(root.AddComponent<MultiHuntChatWindow>(), root, "m_Anchor:Anchor", "m_UIGridChatWindow:Anchor/Root/List/Grid",
					"m_UIDraggablePanelChatWindow:Anchor/Root/List", "m_UIPanelWithDraggablePanel:Anchor/Root/List", "m_ObjeArrowUp:Anchor/Root/ArrowUp",
					"m_ObjeArrowDown:Anchor/Root/ArrowDown", "m_PositioningRoot:Anchor/Root", "m_MutcingRoomPosition:Anchor/RoomPosition",
					"m_HuntPositionForRight:Anchor/HuntPositionR", "m_HuntPositionForLeft:Anchor/HuntPositionL");
			});
			Placeholders.Register(DIALOG + "List_ChatWord", root => WordRow<MultiHuntListChatWord>(root, "m_LabelChat"));
			// The search's operation pull-down: the list (its rows PullDownList, each choosing its operation) and the close button.
			Placeholders.Register(DIALOG + "PullDown", root =>
			{
				Placeholders.Build(root, "List:UIPanel,UIDraggablePanel", "List/Grid:UIGrid");
				Placeholders.Button(root, "Button_Close", root, "onClose");
				Placeholders.WireAll(root.AddComponent<MultiHuntPullDownWindow>(), root, "m_UIGrid:List/Grid", "m_UIDraggablePanel:List");
			});
			Placeholders.Register(DIALOG + "PullDownList", root => WordRow<MultiHuntPullDownList>(root, "m_Label"));
			// An operation's rewards: the list (a grid in a draggable panel) of the reward blocks (List_Reward) and the close button.
			Placeholders.Register(PREPARE + "Parts/UIRewardInfo", root =>
			{
				Placeholders.Build(root, "List:UIPanel,UIDraggablePanel", "List/Grid:UIGrid");
				Placeholders.Button(root, "Button_Close", root, "onClose");
				Placeholders.WireAll(root.AddComponent<MultiHuntRewardWindow>(), root, "m_UIGridRewardWindow:List/Grid", "m_UIDraggablePanelRewardWindow:List");
			});
			Placeholders.Register(PREPARE + "Parts/List_Reward", BuildRewardBlock);
			// The header's ammunition recovery: the packs held and the ammunition, the use and close buttons.
			Placeholders.Register(PREPARE + "UIMH_VitalityRecoverShop", root =>
			{
				Placeholders.Build(root, "Label_PackNum:UILabel", "Label_Vitality:UILabel");
				Placeholders.WireAll(root.AddComponent<UIMHVitalityRecoverShop>(), root, "m_LabelPackNum:Label_PackNum", "m_LabelVitality:Label_Vitality");
				Placeholders.Button(root, "Button_Use", root, "onClickUse");
				Placeholders.Button(root, "Button_Close", root, "onClickClose");
			});
			// One member slot of the matching room: name, face, leader/member text, sight colour (the fifth sprite), chat balloon.
			Placeholders.Register(PREPARE + "Parts/List_member", root =>
			{
				Placeholders.Build(root, "Label_Name:UILabel", "Icon:UISprite,CharaIconLoadApply", "IconBG", "DeathBG", "Text_Leader", "Text_Member",
					"Frame:UISprite", "Back:UISprite", "Text_LeaderSprite:UISprite", "Text_MemberSprite:UISprite", "SightColor:UISprite",
					"Chat:TweenScale", "Chat/Label:UILabel");
				MultiHuntListMember row = root.AddComponent<MultiHuntListMember>();
				Placeholders.WireAll(row, root, "m_LabelPlayerName:Label_Name", "m_CILACharaIcon:Icon", "m_ObjIconBG:IconBG", "m_ObjDeathBG:DeathBG",
					"m_ObjTextLeader:Text_Leader", "m_ObjTextMember:Text_Member", "m_ObjectChat:Chat", "m_LabelChat:Chat/Label", "m_Tween:Chat");
				Placeholders.Wire(row, "m_ObjChatButton", Placeholders.Button(root, "Button_Chat", root, "onChatButton").gameObject);
				TweenScale close = root.transform.FindChild("Chat").gameObject.AddComponent<TweenScale>();
				close.eventReceiver = root;
				close.callWhenFinished = "OnChatClosed";
				Placeholders.Wire(row, "m_TweenClose", close);
				string[] sprites = { "Frame", "Back", "Text_LeaderSprite", "Text_MemberSprite", "SightColor" };
				Placeholders.Wire(row, "m_Sprite", System.Array.ConvertAll(sprites, name => Placeholders.Find<UISprite>(root, name)));
				Placeholders.Wire(row, "m_Label", new[] { Placeholders.Find<UILabel>(root, "Label_Name"), Placeholders.Find<UILabel>(root, "Chat/Label") });
			});
			// The room conditions (who may join, play style, password): OK opens or changes the room.
			Placeholders.Register(DIALOG + "Dialog_Recruitment", root =>
			{
				Placeholders.Build(root, ":Dialog_DispAction", "Scale", "Target:UIPopupList,FixedMessageApply", "Target/Label:UILabel",
					"Trend:UIPopupList,FixedMessageApply", "Trend/Label:UILabel", "Pass:UIInput", "Pass/Label:UILabel",
					"Label_Target:UILabel", "Label_Trend:UILabel", "Label_Password:UILabel");
				MultiHuntDialogRecruitment dialog = root.AddComponent<MultiHuntDialogRecruitment>();
				foreach (string popup in new[] { "Target", "Trend" })
				{
					UIPopupList list = Placeholders.Find<UIPopupList>(root, popup);
					list.textLabel = Placeholders.Find<UILabel>(root, popup + "/Label");
					Placeholders.Find<FixedMessageApply>(root, popup)._PopupList = list;
				}
				Placeholders.Find<UIInput>(root, "Pass").label = Placeholders.Find<UILabel>(root, "Pass/Label");
				Placeholders.WireAll(dialog, root, "m_DialogDispAction:", "m_ObjRootScale:Scale", "m_TargetFixedMessageApply:Target", "m_TrendFixedMessageApply:Trend",
					"m_LabelPassInput:Pass/Label", "m_InputPass:Pass", "m_TargetPopupList:Target", "m_TrendPopupList:Trend",
					"m_UILabelTarget:Label_Target", "m_UILabelTrend:Label_Trend", "m_UILabelPassword:Label_Password");
				Placeholders.Wire(dialog, "m_OKButtonMessage", Placeholders.Button(root, "Button_OK", root, "onRecruitment").GetComponent<UIButtonMessage>());
				Placeholders.Button(root, "Button_Close", root, "onClose");
			});
			// Join a room: at random or by the room list.
			Placeholders.Register(DIALOG + "Dialog_Join", root =>
			{
				Placeholders.Build(root, ":Dialog_DispAction", "Scale");
				MultiHuntDialogJoin dialog = root.AddComponent<MultiHuntDialogJoin>();
				Placeholders.WireAll(dialog, root, "m_DialogDispAction:", "m_ObjRootScale:Scale");
				Placeholders.Wire(dialog, "m_RandomButtonMessage", Placeholders.Button(root, "Button_Random", root, "onRandom").GetComponent<UIButtonMessage>());
				Placeholders.Wire(dialog, "m_SearchButtonMessage", Placeholders.Button(root, "Button_Search", root, "onSearch").GetComponent<UIButtonMessage>());
				Placeholders.Button(root, "Button_Close", root, "onClose");
			});
			// The room's RPC object (PhotonNetwork.Instantiate by the master client) and the network quality log it measures with.
			Placeholders.Register("MultiPlay/ZALDENEXPhotonRPCCtrl", ":PhotonView,ZALDENEXPhotonRPCCtrl");
			Placeholders.Register("MultiHunt/Hunt/MultiPlayQualityControl", ":MultiPlayQualityControl,MultiPlayQualityMng");
			Placeholders.Register("MultiHunt/Photon/PhotonController", root =>
			{
				PhotonConnectCtrlView view = root.AddComponent<PhotonConnectCtrlView>();
				Placeholders.Wire(root.AddComponent<PhotonConnectCtrl>(), "_View", view);
			});
		}

		/// <summary>
		/// A row of a word list (the chat's phrases, the pull-down's operations): the row T with its label (labelField) and
		/// its button (onChat, sent to the row).
		/// </summary>
		private static void WordRow<T>(GameObject root, string labelField) where T : MonoBehaviour
		{
			Placeholders.Build(root, "Label:UILabel");
			Placeholders.Buttons(root, root, ":onChat");
			Placeholders.WireAll(root.AddComponent<T>(), root, labelField + ":Label", "m_LabelMessage:");
		}

		/// <summary>
		/// A block of an operation's rewards (MultiHuntListReward): its category's title (one of four, with its line) and
		/// sub-title (one of two), the cleared mark, four reward slots under "Items" (each a card or an item; held down, it shows
		/// its name on the block's "Infomation" label) and that label.
		/// </summary>
		private static void BuildRewardBlock(GameObject root)
		{
			Placeholders.Build(root, "LargeTitle/Label:UILabel", "LargeTitle/Line", "LittleTitle/Label:UILabel", "Cleared", "Cleared/Label:UILabel",
				"Infomation/Label:UILabel");
			MultiHuntListReward block = root.AddComponent<MultiHuntListReward>();
			Placeholders.WireAll(block, root, "m_LargeLabel:LargeTitle/Label", "m_LittleLabel:LittleTitle/Label", "m_LabelCleared:Cleared/Label",
				"m_ObjectCleared:Cleared", "m_ObjectLine:LargeTitle/Line", "m_ObjectLabelLargePosition:LargeTitle", "m_ObjectLabelLittlePosition:LittleTitle",
				"m_ObjectItemRoot:Items", "m_ObjectInfomation:Infomation", "m_LabelInfomation:Infomation/Label");
			for (int i = 0; i < 4; i++)
			{
				Placeholders.WireAll(block, root, "m_ObjectLargeTitle" + i + ":LargeTitle/Title" + i);
			}
			Placeholders.WireAll(block, root, "m_ObjectLittleTitle0:LittleTitle/Title0", "m_ObjectLittleTitle1:LittleTitle/Title1");
			MultiHuntRewardItem[] items = new MultiHuntRewardItem[4];
			for (int i = 0; i < items.Length; i++)
			{
				GameObject slot = Placeholders.Child(root, "Items/Item" + i);
				Placeholders.Build(slot, "Card/Sprite:UISprite", "Card/Frame0", "Card/Frame1", "Card/Frame2", "Item/Sprite:UISprite");
				Placeholders.Button(slot, "", slot, "onPress").GetComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnPress;
				UIButtonMessage release = slot.AddComponent<UIButtonMessage>();
				release.target = slot;
				release.functionName = "onRelease";
				release.trigger = UIButtonMessage.Trigger.OnRelease;
				items[i] = slot.AddComponent<MultiHuntRewardItem>();
				Placeholders.WireAll(items[i], slot, "m_CardRoot:Card", "m_ItemRoot:Item", "m_CardSprite:Card/Sprite", "m_ItemSprite:Item/Sprite",
					"m_CardFrame0:Card/Frame0", "m_CardFrame1:Card/Frame1", "m_CardFrame2:Card/Frame2");
			}
			Placeholders.Wire(block, "m_Item", items);
		}

		/// <summary>
		/// "MultiPlay": "UI_MultiPlay" (UIRoot, its camera with the UI camera) hidden during the hunt, and the SceneMultiCommon
		/// object with its view (camera, UI camera, atlas loader).
		/// </summary>
		private static void BuildMultiPlay()
		{
			GameObject ui = SceneTable.Root("UI_MultiPlay", typeof(UIRoot));
			Placeholders.Build(ui, "Camera:Camera,UICamera", "Camera/Anchor:UIAnchor", "Camera/Anchor/Panel:UIPanel");
			GameObject scene = new GameObject("SceneMultiCommon");
			scene.SetActive(false);
			SceneMultiCommonView view = scene.AddComponent<SceneMultiCommonView>();
			Placeholders.Wire(view, "_HideObject", ui);
			Placeholders.Wire(view, "_SceneMainCamera", Placeholders.Find<Camera>(ui, "Camera"));
			Placeholders.Wire(view, "_SceneMainUICam", Placeholders.Find<UICamera>(ui, "Camera"));
			Placeholders.Wire(view, "_AtlasLoader", scene.AddComponent<AtlasLoader>());
			Placeholders.Wire(scene.AddComponent<SceneMultiCommon>(), "_CommonView", view);
			scene.SetActive(true);
		}

		/// <summary>
		/// The prepare scene: "Common" (the header: info bar root, coin and ammunition labels, shop and recovery buttons, guide
		/// button), "SelectOperation" (the operation list and its open-room and join buttons), "RoomSelect" (the room list and
		/// its join, search and search-window buttons), "MatchingRoom" (the members, start, change-condition and close buttons)
		/// and "OperationInfo" (the chosen operation's window sliding left and right, its reward button), each list fading on
		/// its own panel; the lag simulation object the scene destroys.
		/// </summary>
		private static void BuildPrepare(GameObject root)
		{
			Placeholders.Build(root, "LagSimulation:PhotonLagSimulationGui",
				"Common:UIAnchor", "Common/InfobarRoot", "Common/Label_Coin:UILabel", "Common/Label_Vitality:UILabel", "Common/Label_VitalityMax:UILabel",
				"Common/Label_RecoverTime:UILabel", "Common/ApOver");
			UIMHCommon common = root.transform.FindChild("Common").gameObject.AddComponent<UIMHCommon>();
			GameObject commonGo = common.gameObject;
			Placeholders.WireAll(common, commonGo, "m_InfobarRoot:InfobarRoot", "m_UILabelCoin:Label_Coin", "m_UILabelVitarity:Label_Vitality",
				"m_UILabelVitarityMax:Label_VitalityMax", "m_UILabelVitarityRecoverTime:Label_RecoverTime", "m_IconApOver:ApOver", "m_Anchor:");
			Placeholders.Wire(common, "m_BtnMessageBuy", Placeholders.Button(commonGo, "Button_Buy", commonGo, "OnPay").GetComponent<UIButtonMessage>());
			Placeholders.Wire(common, "m_BtnMessageRecover", Placeholders.Button(commonGo, "Button_Recover", commonGo, "OnRecover").GetComponent<UIButtonMessage>());
			Placeholders.Wire(common, "m_ObjectGuideButton", Placeholders.Button(commonGo, "Button_Guide", commonGo, "onButtonGuide").gameObject);

			UIMHSelectOperation select = ListPart<UIMHSelectOperation>(root, "SelectOperation", "m_UIGridOperation", "m_UIDraggablePanelOperation");
			Placeholders.Button(select.gameObject, "Button_CreateRoom", select.gameObject, "onButtonCreateRoom");
			Placeholders.Button(select.gameObject, "Button_Join", select.gameObject, "onButtonJoin");

			UIMHRoomSelect rooms = ListPart<UIMHRoomSelect>(root, "RoomSelect", "m_UIGridRoom", "m_UIDraggablePanelRoom");
			Placeholders.Button(rooms.gameObject, "Button_Join", rooms.gameObject, "onButtonJoin");
			Placeholders.Button(rooms.gameObject, "Button_Search", rooms.gameObject, "onButtonSearch");
			Placeholders.Button(rooms.gameObject, "Button_SearchWindow", rooms.gameObject, "onButtonSearchWindow");

			UIMHMatchingRoom room = ListPart<UIMHMatchingRoom>(root, "MatchingRoom", "m_UIGridMatchingRoom", "m_UIDraggablePanelMatchingRoom");
			GameObject roomGo = room.gameObject;
			Placeholders.Build(roomGo, "BG_Host", "BG_Guest");
			Placeholders.WireAll(room, roomGo, "m_ObjBGForHost:BG_Host", "m_ObjBGForGuest:BG_Guest");
			Placeholders.Wire(room, "m_ObjButtonStartOperation", Placeholders.Button(roomGo, "Button_Start", roomGo, "onStartButton").gameObject);
			Placeholders.Wire(room, "m_ObjButtonChangeCondition", Placeholders.Button(roomGo, "Button_ChangeCondition", roomGo, "onChangeConditionButton").gameObject);
			Placeholders.Button(roomGo, "Button_Close", roomGo, "onClose");

			Placeholders.Build(root, "OperationInfo:UIAnchor,UIPanel,TweenPosition,TweenAlpha", "OperationInfo/Label_Name:UILabel", "OperationInfo/Label_Area:UILabel",
				"OperationInfo/Label_Overview:UILabel", "OperationInfo/Password", "OperationInfo/Password/Label:UILabel", "OperationInfo/RightPosition",
				"OperationInfo/LeftPosition", "OperationInfo/Image:UITexture", "OperationInfo/BackCancel");
			GameObject infoGo = root.transform.FindChild("OperationInfo").gameObject;
			MultiHuntImageLoader image = infoGo.transform.FindChild("Image").gameObject.AddComponent<MultiHuntImageLoader>();
			Placeholders.Wire(image, "m_Texture", image.GetComponent<UITexture>());
			UIMHOperationInfomationWindow info = infoGo.AddComponent<UIMHOperationInfomationWindow>();
			Placeholders.WireAll(info, infoGo, "m_LabelOperationName:Label_Name", "m_LabelOperationArea:Label_Area", "m_LabelOperationOverview:Label_Overview",
				"m_ObjPassword:Password", "m_LabelPassword:Password/Label", "m_TweenPosition:", "m_TweenAlpha:", "m_RightPosition:RightPosition",
				"m_LeftPosition:LeftPosition", "m_ImageLoader:Image", "m_Anchor:", "m_ObjectBackCancel:BackCancel");
			TweenPosition slide = infoGo.GetComponent<TweenPosition>();
			slide.eventReceiver = infoGo;
			slide.callWhenFinished = "OnTweenEnd";
			TweenAlpha fade = infoGo.GetComponent<TweenAlpha>();
			fade.eventReceiver = infoGo;
			fade.callWhenFinished = "OnTweenAlphaEnd";
			Placeholders.Button(infoGo, "Button_Reward", infoGo, "onButtonReward");

			SceneMultiHuntPrepare prepare = root.AddComponent<SceneMultiHuntPrepare>();
			Placeholders.Wire(info, "m_SceneMHP", prepare);
			Placeholders.Wire(prepare, "m_UIMHCommon", common);
			Placeholders.Wire(prepare, "m_UIMHSelectOperation", select);
			Placeholders.Wire(prepare, "m_UIMHRoomSelect", rooms);
			Placeholders.Wire(prepare, "m_UIMHMatchingRoom", room);
			Placeholders.Wire(prepare, "m_UIMHOperationInfomationWindow", info);
			Placeholders.Wire(prepare, "m_PhotonLagSimulation", Placeholders.Find<PhotonLagSimulationGui>(root, "LagSimulation"));
		}

		/// <summary>
		/// A part of the prepare scene at name: the list component T on an anchored panel that fades (its tween tells the part
		/// OnEndFadeTween), the list's draggable panel "List" and grid "List/Grid" wired to the given fields.
		/// </summary>
		private static T ListPart<T>(GameObject root, string name, string gridField, string panelField) where T : MonoBehaviour
		{
			Placeholders.Build(root, name + ":UIAnchor,UIPanel,TweenAlpha", name + "/List:UIPanel,UIDraggablePanel", name + "/List/Grid:UIGrid");
			GameObject go = root.transform.FindChild(name).gameObject;
			TweenAlpha fade = go.GetComponent<TweenAlpha>();
			fade.duration = 0.2f;
			fade.eventReceiver = go;
			fade.callWhenFinished = "OnEndFadeTween";
			T part = go.AddComponent<T>();
			Placeholders.WireAll(part, go, gridField + ":List/Grid", panelField + ":List", "m_FadeAlpha:", "m_FadePanel:", "m_Anchor:");
			go.SetActive(false);
			return part;
		}
	}
}
