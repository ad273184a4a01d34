// Scene table of 003_ZALDENEX: "Colosseum" (the arena that Home's footer opens after colosseum_get) and "MedalExchange" (its medal shop).
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// The arena scene, holding only what its scripts look up: "UI Colosseum" (UIRoot, its UI camera, "Camera/Anchor/Panel"
	/// where the info bar goes, the tween base, the league panel root, the cover, the ranking button and the character anchor
	/// "Chara_Anchor/chara01" whose slide-in starts the information text) and the SceneColosseum object (with its atlas loader).
	/// Placeholder prefabs: the arena background and face atlases, the title bar, the option panel (its rule button leads to
	/// the medal exchange), the ranking window and its rows, the item icon atlas, the medal shop's offer row and gear details,
	/// and the page buttons of the ranking and the medal shop. "MedalExchange": see BuildMedalExchange.
	/// </summary>
	internal static class Scenes003Colosseum
	{
		private const string PANEL = "Camera/Anchor/Panel";

		/// <summary>The title bar: its title window, time limits and the sprites and labels it finds by name.</summary>
		private static readonly string[] TITLE_BAR =
		{
			"Panel/WindowColosseumTitle/Coliseum_Title:UISprite", "Panel/WindowColosseumTitle/Text_Holding:UISprite",
			"Panel/TimeLimit_Anchor/TimeLimit", "Panel/TimeLimit_Anchor/TimeLimit/Text_CountDown_Middle:UISprite",
			"Panel/TimeLimit_Anchor/TimeLimit/Label_Middle_Dey:UILabel", "Panel/TimeLimit_Anchor/TimeLimit/Label_Middle_TimeL:UILabel,TweenAlpha",
			"Panel/TimeLimit_Anchor/TimeLimit/Label_Middle_TimeR:UILabel,TweenAlpha", "Panel/TimeLimit_Anchor/TimeLimit/Text_Middle_Time:UILabel",
			"Panel/TimeLimit_Anchor/End/Label_End_Dey:UILabel", "Panel/TimeLimit_Anchor/End/Label_End_TimeL:UILabel,TweenAlpha",
			"Panel/TimeLimit_Anchor/End/Label_End_TimeR:UILabel,TweenAlpha", "Panel/TimeLimit_Anchor/End/Text_End_Time:UILabel",
			"Panel/State/Husanka_BG:UISprite", "Panel/State/Text_Husanka:UISprite", "Panel/State/Syuukeityu_BG:UISprite",
			"Panel/State/Text_Shuukeityu:UISprite", "Panel/State/Rank:UISprite", "Panel/State/Text_TyuukanHyouka:UISprite"
		};

		[ModuleInitializer]
		internal static void Register()
		{
			SceneTable.Register("Colosseum", BuildColosseum);
			SceneTable.Register("MedalExchange", BuildMedalExchange);
			// The arena background atlas and the character face atlas of the server's icon packs (bundles naming these prefabs).
			Placeholders.Register("At_UIbg_Coliseum.prefab", ":UIAtlas");
			Placeholders.Register("AT_Chara_face.prefab", ":UIAtlas");
			Placeholders.Register("At_ItemIcon.prefab", ":UIAtlas");
			Placeholders.Register("Medal/List/MEUIItemList", root =>
			{
				Placeholders.Build(root, "Label_item:UILabel", "Label_ItemNum:UILabel", "Label_limit:UILabel", "Label_limittime:UILabel",
					"Label_medal:UILabel", "SoldOut", "CardIcon:UISprite", "ItemIcon:UISprite,UIButtonScale", ":TweenAlpha");
				UIButton exchange = Placeholders.Button(root, "ButtonExChange", root, "onExchangeButtonClick");
				MEUIListPanel row = root.AddComponent<MEUIListPanel>();
				Placeholders.WireAll(row, root, "m_SoldOut:SoldOut", "m_CardIcon:CardIcon", "m_ItemIcon:ItemIcon", "m_ItemIconScale:ItemIcon", "m_Ta:");
				Placeholders.Wire(row, "m_ExChangeButton", exchange);
			});
			// The page buttons of the ranking and the medal shop (QUIListMove: its back and next buttons, one shown, send it onClick).
			foreach (string move in new[] { "Colosseum/List_Ranking_Move", "Medal/List/MedalList_Move" })
			{
				Placeholders.Register(move, root =>
				{
					QUIListMove listMove = root.AddComponent<QUIListMove>();
					Placeholders.Wire(listMove, "_BtnPrev", Placeholders.Button(root, "Button_Prev", root, "onClick"));
					Placeholders.Wire(listMove, "_BtnNext", Placeholders.Button(root, "Button_Next", root, "onClick"));
				});
			}
			// A gear offer's details (MEUIEquipDialog): name, level and text labels, the gear's icon, the opening scale object and
			// the close button.
			Placeholders.Register("Medal/List/Dialog_GearInfo", root =>
			{
				Placeholders.Build(root, "Root/scale/Label_GearName:UILabel", "Root/scale/Label_GearLevel:UILabel", "Root/scale/Label_GearInfo:UILabel",
					"Root/scale/Icon_Gear:UISprite");
				Placeholders.Buttons(root, root, "Root/scale/Button_Close:onClose");
				root.AddComponent<MEUIEquipDialog>();
			});
			foreach (string language in new[] { "", "Eng/" })
			{
				Placeholders.Register("Colosseum/" + language + "UIColTitle", TITLE_BAR);
			}
			Placeholders.Register("Colosseum/UIColOption", root =>
			{
				Placeholders.Build(root, "Anchor:UIAnchor", "Anchor/Label_Ticket:UILabel");
				Placeholders.Button(root, "Anchor/Button_Rule", root, "Btn_Rule");
				foreach (string button in new[] { "Btn_Chara", "Btn_Edit", "Btn_Ticket" })
				{
					Placeholders.Button(root, "Anchor/" + button, root, button);
				}
			});
			Placeholders.Register("Colosseum/UIColGrade", root =>
			{
				Placeholders.Build(root, "Anchor:UIAnchor", "Anchor/Label_Rank:UILabel", "Anchor/Label_Point:UILabel", "Anchor/Label_Win:UILabel",
					"Anchor/Label_Lose:UILabel");
				Placeholders.Button(root, "Anchor/Btn_Deck", null, "Btn_Deck");
			});
			Placeholders.Register("Colosseum/UIColDeckSelect", BuildDeckSelect);
			Placeholders.Register("Colosseum/UIColDeckSelectPanel", BuildDeckSelectPanel);
			Placeholders.Register("Colosseum/UIColRivalList", root =>
			{
				Placeholders.Build(root, "Anchor/Panel/Popup_MatuhingList/BG:UISprite", "Anchor/Panel/Popup_MatuhingList/Rank_Label/coliseum_List_LankLow:UISprite",
					"Anchor/Panel/Popup_MatuhingList/Rank_Label/Text_Lank_Low:UISprite", "Anchor/Panel/Popup_MatuhingList/Chain/Label_Battle:UILabel",
					"Anchor/Panel/Popup_MatuhingList/Scroll/Grid:UIGrid");
				UIColMatchingList list = root.AddComponent<UIColMatchingList>();
				Placeholders.WireAll(list, root, "_BgSprite:Anchor/Panel/Popup_MatuhingList/BG");
				AtlasLoader loader = Placeholders.Child(root, "Anchor/Panel/Popup_MatuhingList/Rank_Label").AddComponent<AtlasLoader>();
				loader._Widgets = new[] { new AtlasLoader.Widget(), new AtlasLoader.Widget() };
				Placeholders.Wire(list, "_AtlasLoader", loader);
			});
			Placeholders.Register("Colosseum/UIColRivalPanel", BuildRivalPanel);
			Placeholders.Register("Colosseum/UIColShop", BuildTicketShop);
			// The league choice of the running colosseum (the deck editor's arena auto edit, the ranking's league button): a
			// button a league (its atlas loader's two widgets; a press calls back through ButtonMessageReaction).
			Placeholders.Register("DeckEdit/EditWnd/UILeagueVariableWnd", BuildLeagueWindow);
			Placeholders.Register("DeckEdit/EditWnd/UIVariableLeagueBtn", root =>
			{
				Placeholders.Build(root, ":BoxCollider,UIButtonMessage,UIButton,ButtonMessageReaction");
				AtlasLoader loader = root.AddComponent<AtlasLoader>();
				loader._Widgets = new[] { new AtlasLoader.Widget(), new AtlasLoader.Widget() };
				Placeholders.Wire(root.AddComponent<UIVariableLeagueBtn>(), "_AtlasLoader", loader);
			});
			Placeholders.Register("Colosseum/UI_ArenaRanking", BuildRanking);
			Placeholders.Register("Colosseum/List_Ranking_Panel", root =>
			{
				string[] parts = { "TextPosition1st", "TextPosition2nd", "TextPosition3rd", "MyFrame", "spriteTextPosition:UISprite",
					"spriteBG:UISprite", "spritePlayerIcon:UISprite", "spriteRankingIcon:UISprite", "labelArenaPoint:UILabel",
					"labelPlayerName:UILabel", "labelRankingNum:UILabel", "iconFrame:IconFrameApply" };
				Placeholders.Build(root, "iconFrame:UISprite");
				Placeholders.Build(root, parts);
				Placeholders.Build(root, "spritePlayerIcon:CharaIconLoadApply");
				RankingListPanel row = root.AddComponent<RankingListPanel>();
				foreach (string part in parts)
				{
					string[] named = part.Split(':');
					GameObject go = root.transform.FindChild(named[0]).gameObject;
					Placeholders.Wire(row, named[0], named.Length > 1 ? (object)go.GetComponent(named[1]) : go);
				}
			});
		}

		/// <summary>
		/// The ranking window (RankingWnd): its list (panel, draggable panel, grid), the league, tips and closed-message labels,
		/// and its buttons (close, own rank, league choice, this and the last colosseum's tabs, each with its "Background").
		/// </summary>
		private static void BuildRanking(GameObject root)
		{
			Placeholders.Build(root, "Root/scale/List:UIPanel,UIDraggablePanel", "Root/scale/List/Grid:UIGrid", "Root/scale/Label_League:UILabel",
				"Root/scale/Label_Tips:UILabel", "Root/scale/CloseMessage/Label_CloseMessage:UILabel",
				"Root/scale/Button_Current/Background:UISprite", "Root/scale/Button_Before/Background:UISprite");
			RankingWnd window = root.AddComponent<RankingWnd>();
			string[] buttons = { "buttonClose:Button_Close:onClose", "buttonMyRank:Button_MyRank:OnMyRankClick",
				"buttonLeagueSelect:Button_League:OnLeagueSelectClick", "buttonCurrentRanking:Button_Current:OnDisplayModeChangeClick",
				"buttonBeforeRanking:Button_Before:OnDisplayModeChangeClick" };
			foreach (string entry in buttons)
			{
				string[] parts = entry.Split(':');
				UIButton button = Placeholders.Button(root, "Root/scale/" + parts[1], root, parts[2]);
				Placeholders.Wire(window, parts[0], parts[0].StartsWith("buttonCurrent") || parts[0].StartsWith("buttonBefore")
					? (object)button.gameObject : button.GetComponent<UIButtonMessage>());
			}
			Placeholders.WireAll(window, Placeholders.Child(root, "Root/scale"), "grid:List/Grid", "rankingListPanel:List", "draggablePanel:List",
				"panelCloseMessage:CloseMessage", "labelUpdataTips:Label_Tips", "labelCloseMessage:CloseMessage/Label_CloseMessage", "lableLeagueSelect:Label_League");
		}

		/// <summary>
		/// The arena deck choice (UIColDeckSelect): its opening scale root, the scrolled deck list (panel, draggable panel, grid),
		/// the deck row prefab and a close button.
		/// </summary>
		private static void BuildDeckSelect(GameObject root)
		{
			Placeholders.Build(root, "Root/Scroll:UIPanel,UIDraggablePanel", "Root/Scroll/Grid:UIGrid");
			UIColDeckSelect select = root.AddComponent<UIColDeckSelect>();
			Placeholders.WireAll(select, root, "m_grid:Root/Scroll/Grid", "m_drag:Root/Scroll", "m_panel:Root/Scroll", "m_RootScaleObject:Root");
			Placeholders.Wire(select, "m_panelPrefab", Placeholders.Load("Colosseum/UIColDeckSelectPanel"));
			Placeholders.Wire(select, "m_dispAction", root.AddComponent<Dialog_DispAction>());
			Placeholders.Button(root, "Root/Button_Close", root, "onClickClose");
		}

		/// <summary>
		/// One deck row of the deck choice (UIColDeckSelectPanel): ten card places (icon and frame), the "in use" and "unusable"
		/// marks, the deck name and the use button (a press sends OnSelectDeck to the row).
		/// </summary>
		private static void BuildDeckSelectPanel(GameObject root)
		{
			Placeholders.Build(root, "Use", "Unusable", "Label_DeckName:UILabel", "Button_Use:BoxCollider");
			UIColDeckSelectPanel panel = root.AddComponent<UIColDeckSelectPanel>();
			UISprite[] icons = new UISprite[10];
			UISprite[] frames = new UISprite[10];
			for (int i = 0; i < icons.Length; i++)
			{
				Placeholders.Build(root, "Card" + i + "/Icon:UISprite", "Card" + i + "/Frame:UISprite");
				icons[i] = Placeholders.Find<UISprite>(root, "Card" + i + "/Icon");
				frames[i] = Placeholders.Find<UISprite>(root, "Card" + i + "/Frame");
			}
			Placeholders.Wire(panel, "m_cardIcon", icons);
			Placeholders.Wire(panel, "m_frameSprite", frames);
			Placeholders.WireAll(panel, root, "m_ObjForUse:Use", "m_ObjForUnusable:Unusable", "m_DeckNameLabel:Label_DeckName");
			Placeholders.Wire(panel, "m_useButton", Placeholders.Button(root, "Button_Use", root, "OnSelectDeck"));
		}

		/// <summary>
		/// One rival row (UIColRivalPnl): face, frame, rank, name and attack labels, the official marks, the bonus labels and
		/// icon, the result text and the battle button (its background and its localized "fight" text).
		/// </summary>
		private static void BuildRivalPanel(GameObject root)
		{
			Placeholders.Build(root, "Player_Face:UISprite", "ArenaRanker_BG:UISprite,IconFrameApply", "Label_Attack:UILabel", "Label_Rank:UILabel",
				"Label_Name:UILabel", "Label_NameOfficial:UILabel", "Tex_Official", "Window_Official", "Window_Official_bg", "Tex_Result:UISprite",
				"Bonus/Icon_Bonus:UISprite", "Button_Battle:BoxCollider", "Button_Battle/Background:UISlicedSprite", "Button_Battle/Text:UISprite");
			for (int i = 1; i <= 5; i++)
			{
				Placeholders.Build(root, "Bonus/Label_Bonus_" + i + ":UILabel");
			}
			Placeholders.Button(root, "Button_Battle", null, "BtnBattle");
			Placeholders.Child(root, "Button_Battle/Text").AddComponent<UILocalize>().key = "TEX_COLISEUM_SB_002";
			root.AddComponent<UIColRivalPnl>();
		}

		/// <summary>
		/// The ticket shop (UIColTicketShop): its view (coin, purchase limit and limit text labels, the opening action) with the
		/// product list (one product place: its button, price and name labels) and a close button.
		/// </summary>
		private static void BuildTicketShop(GameObject root)
		{
			Placeholders.Build(root, "Anchor/Label_num:UILabel", "Anchor/Label_Limit:UILabel", "Anchor/Label_LimitWord:UILabel",
				"Anchor/List/Item0/Label_Price:UILabel", "Anchor/List/Item0/Label_Name:UILabel");
			GameObject list = Placeholders.Child(root, "Anchor/List");
			UIRecoverShopList shopList = list.AddComponent<UIRecoverShopList>();
			Placeholders.Wire(shopList, "m_Buttons", new[] { Placeholders.Button(root, "Anchor/List/Item0", list, "onClickItem") });
			Placeholders.Wire(shopList, "m_PriceLabels", new[] { Placeholders.Find<UILabel>(list, "Item0/Label_Price") });
			Placeholders.Wire(shopList, "m_NameLabels", new[] { Placeholders.Find<UILabel>(list, "Item0/Label_Name") });
			UIColTicketShopView view = root.AddComponent<UIColTicketShopView>();
			Placeholders.Wire(view, "_Action", root.AddComponent<Dialog_DispAction>());
			Placeholders.Wire(view, "_ShopList", shopList);
			Placeholders.Wire(root.AddComponent<UIColTicketShop>(), "_View", view);
			Placeholders.Button(root, "Anchor/Button_Close", root, "onClickClose");
		}

		/// <summary>
		/// The league window (UIVariablLeagueWnd): its panel, the opening scale object with the background "bg", the header and
		/// the grid the league buttons go in, and a close button.
		/// </summary>
		private static void BuildLeagueWindow(GameObject root)
		{
			const string OBJ = "Anchor/Panel/Obj/";
			Placeholders.Build(root, "Anchor:UIAnchor", "Anchor/Panel:UIPanel", OBJ + "bg:UISprite", OBJ + "Header", OBJ + "Grid:UIGrid");
			Placeholders.Button(root, OBJ + "Button_Close", null, "onClose");
			UIVariablLeagueWnd window = root.AddComponent<UIVariablLeagueWnd>();
			Placeholders.Wire(window, "_BtnPrefab", Placeholders.Load("DeckEdit/EditWnd/UIVariableLeagueBtn").GetComponent<UIVariableLeagueBtn>());
			Placeholders.WireAll(window, root, "_Grid:" + OBJ + "Grid", "_Header:" + OBJ + "Header");
			Placeholders.Wire(window, "_AtlasLoader", root.AddComponent<AtlasLoader>());
		}

		private static void BuildColosseum()
		{
			GameObject ui = SceneTable.Root("UI Colosseum", typeof(UIRoot));
			Placeholders.Build(ui, "Camera:Camera,UICamera", "Camera/Anchor:UIAnchor", PANEL + ":UIPanel",
				PANEL + "/TweenBase", PANEL + "/LeaguePanel:ColosseumPanelRoot", PANEL + "/Cover:BoxCollider",
				PANEL + "/Button_Ranking/Text_Ranking:UISprite", PANEL + "/Chara_Anchor/chara01:TweenPosition");
			UIButton ranking = Placeholders.Button(ui, PANEL + "/Button_Ranking", null, "OnRankingWindowOpen");
			// The league list's panels (as many as the closed colosseum shows): a tap enters the league at that place.
			for (int i = 0; i < ColosseumDefine.CLOSE_LEAGUE_NUM; i++)
			{
				GameObject league = Placeholders.Child(ui, PANEL + "/LeaguePanel/League_" + i);
				league.AddComponent<BoxCollider>();
				league.AddComponent<UIColosseumLeaguePnl>().Index = i;
			}

			GameObject scene = new GameObject("SceneColosseum");
			scene.SetActive(false);
			SceneColosseum sceneColosseum = scene.AddComponent<SceneColosseum>();
			sceneColosseum.INFO_BAR = Placeholders.Load("Scene/InfoBar");
			Placeholders.Wire(sceneColosseum, "UIGameObject", ui);
			GameObject panel = Placeholders.Child(ui, PANEL);
			Placeholders.WireAll(sceneColosseum, panel, "m_TweenBase:TweenBase", "m_PanelBase:LeaguePanel", "coverCollider:Cover", "m_ButtonRanking:Button_Ranking",
				"m_BtnRankingTxt:Button_Ranking/Text_Ranking");
			// The cover blocks input only while an entry is checked (EntryLeague turns it on).
			Placeholders.Find<BoxCollider>(panel, "Cover").enabled = false;
			Placeholders.Wire(sceneColosseum, "m_AtlasLoader", scene.AddComponent<AtlasLoader>());
			ranking.GetComponent<UIButtonMessage>().target = scene;
			scene.SetActive(true);
		}

		/// <summary>
		/// "MedalExchange": "UI_Medal" (UIRoot, its UI camera and panel with the info bar base, the medal count, the offer list
		/// with its grid, draggable panel and tween, the character's tweens and the card detail) and the SceneMedalExchange object.
		/// </summary>
		private static void BuildMedalExchange()
		{
			GameObject ui = SceneTable.Root("UI_Medal", typeof(UIRoot));
			Placeholders.Build(ui, "Camera:Camera,UICamera", "Camera/Anchor:UIAnchor", PANEL + ":UIPanel", PANEL + "/InfoBar",
				PANEL + "/Medal/Label_Medal:UILabel", PANEL + "/List:TweenPosition", PANEL + "/List/Scroll:UIPanel,UIDraggablePanel",
				PANEL + "/List/Scroll/Grid:UIGrid", PANEL + "/Chara:TweenPosition,TweenAlpha", PANEL + "/Detail");
			GameObject scene = new GameObject("SceneMedalExchange");
			scene.SetActive(false);
			SceneMedalExchange sceneMedal = scene.AddComponent<SceneMedalExchange>();
			sceneMedal.INFO_BAR = Placeholders.Load("Scene/InfoBar");
			GameObject panel = Placeholders.Child(ui, PANEL);
			GameObject list = Placeholders.Child(panel, "List");
			MEUIList meList = list.AddComponent<MEUIList>();
			Placeholders.WireAll(meList, list, "m_Grid:Scroll/Grid", "m_ListBase:Scroll", "m_tween:");
			Placeholders.WireAll(list.AddComponent<MEUIListManager>(), list, "grid:Scroll/Grid");
			MEUIMng mng = panel.AddComponent<MEUIMng>();
			Placeholders.Child(panel, "Chara").AddComponent<MEUIChara>();
			Placeholders.Child(panel, "Detail").AddComponent<MEUICardDetail>();
			Placeholders.WireAll(mng, panel, "m_InfoBarBase:InfoBar", "m_Chara:Chara", "m_Detail:Detail", "m_MedalNumObj:Medal", "m_MedalNum:Medal/Label_Medal");
			Placeholders.Wire(mng, "m_List", meList);
			Placeholders.Wire(mng, "m_AtlasLoader", scene.AddComponent<AtlasLoader>());
			Placeholders.Wire(sceneMedal, "m_UIMng", mng);
			scene.SetActive(true);
		}
	}
}
