// Scene table of 003_ZALDENEX's hunt: "HuntSelectV2" (the hunting-ground selection that Home's hunt button leads to).
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// The hunt's scenes and placeholder prefabs, holding only what its scripts look up. "HuntSelectV2": "UI_HuntSelect"
	/// (UIRoot, camera, panel) and the SceneHuntSelect object with its SceneHuntSelectView (the infobar root, the greeting
	/// character's fade, the field map). Placeholder prefabs: the infobar, the ground selector, its header and banner, the
	/// course windows of a ground and of an event ground, a ground's rare cards and collection, and the running quest's panel.
	/// </summary>
	internal static class Scenes003Hunt
	{
		/// <summary>The course sprites of UICourseWndView (and its tutorial window).</summary>
		internal static readonly string[] COURSE_SPRITES =
		{
			"_texNTicket", "_sprFree", "_sprNHunt", "_spr1stSpHunt", "_sprSpTicket", "_sprSpHunt", "_texSpTicket", "_texCoin", "_sprFieldTitle", "_sprFieldImage"
		};

		[ModuleInitializer]
		internal static void Register()
		{
			SceneTable.Register("HuntSelectV2", BuildHuntSelect);

			Placeholders.Register("Common/Infobar", root =>
			{
				Placeholders.Build(root, ":UIInfobar,UIInfobarScroll",
					"Right_Anchor_Battery:UIAnchor", "Right_Anchor_Battery/Button_Back:UIButtonMessage,UIButton,UISprite",
					"Right_Anchor_Battery/battery/icon_battery_1", "Right_Anchor_Battery/battery/icon_battery_2",
					"Right_Anchor_Battery/battery/icon_battery_3",
					"Right_Anchor_Battery/text_line name:UILabel", "Right_Anchor_Battery/time_connect time:UILabel",
					"Left_Anchor_Recent:UIAnchor", "Left_Anchor_Recent/Panel:UIPanel", "Left_Anchor_Recent/Panel/Label:UILabel");
				// The back button's sprite, greyed and whitened with the button (UIInfobar.DisableReturn / EnableReturn).
				Placeholders.Wire(root.GetComponent<UIInfobar>(), "_UISpriteReturn",
					new[] { Placeholders.Find<UISprite>(root, "Right_Anchor_Battery/Button_Back") });
			});
			Placeholders.Register("HuntSelectV2/UIRevolverHuntField", BuildFieldSelector);
			Placeholders.Register("HuntSelectV2/UIHuntFieldHeader", root =>
			{
				Placeholders.Build(root, "CardNum:UILabel", "CardLimit:UILabel", "CoinNum:UILabel");
				UIHuntFieldHeaderView view = root.AddComponent<UIHuntFieldHeaderView>();
				Placeholders.WireAll(view, root, "_CardNum:CardNum", "_CardLimit:CardLimit", "_CoinNum:CoinNum");
				Placeholders.Wire(view, "_BtnPay", Placeholders.Button(root, "Button_Pay", root, "onTapPay").GetComponent<UIButtonMessage>());
				Placeholders.Wire(root.AddComponent<UIHuntFieldHeader>(), "_View", view);
			});
			Placeholders.Register("HuntSelectV2/UICoursePopup", BuildCoursePopup);
			Placeholders.Register("HuntSelectV2/UICoursePopup_Event_Ver2", BuildEventCoursePopup);
			Placeholders.Register("HuntSelectV2/UIHuntFieldBanner", root =>
			{
				Placeholders.Build(root, "Revolver:UIRevolverRootView,UIRevolverRoot", "Arrows:UIPanel", "Revolver/Banner_L:UITexture,UIHuntBannerScroll",
					"Revolver/Banner_C:UITexture,UIHuntBannerScroll", "Revolver/Banner_R:UITexture,UIHuntBannerScroll", "EndDate:UISprite", "EndDate/Label:UILabel");
				UIHuntBannerView view = root.AddComponent<UIHuntBannerView>();
				Placeholders.WireAll(view, root, "_Revolver:Revolver", "_RevolverView:Revolver", "_panelArrows:Arrows", "_Banner_L:Revolver/Banner_L",
					"_Banner_C:Revolver/Banner_C", "_Banner_R:Revolver/Banner_R", "_lblEndDate:EndDate/Label", "_sprEndDate:EndDate");
				Placeholders.Wire(root.AddComponent<UIHuntBanner>(), "_View", view);
			});
			// A ground's rare cards (a course window's rare-card button): the strip (HSUIRareCard) with its caution, its arrows
			// (shown once the cards are in) and the grid the cards (Sprite_card) go in, in a draggable panel that slides in; the
			// close button.
			Placeholders.Register("HuntSelect/UI_RareCards", root =>
			{
				Placeholders.Build(root, "Cards:HSUIRareCard", "Cards/Label_caution:UILabel", "Cards/Right_Anchor/Scroll_L:UISprite", "Cards/Right_Anchor/Scroll_R:UISprite",
					"Cards/List:UIPanel,UIDraggablePanel,TweenPosition", "Cards/List/Grid:UIGrid");
				Placeholders.WireAll(Placeholders.Find<HSUIRareCard>(root, "Cards"), Placeholders.Child(root, "Cards"), "m_Right_Anchor:Right_Anchor",
					"m_UISprite_Scroll_L:Right_Anchor/Scroll_L", "m_UISprite_Scroll_R:Right_Anchor/Scroll_R", "m_DragPanel:List", "m_Panel:List");
				Placeholders.WireAll(root.AddComponent<UIRareList>(), root, "m_RareCard:Cards", "m_DraggablePanel:Cards/List");
				Placeholders.Buttons(root, root, "Button_Close:onClose");
			});
			Placeholders.Register("HuntSelect/Sprite_card", ":UISprite");
			// A ground's collection (a course window's collection button): a column (page) of card names for each collection page
			// in a draggable panel's grid, the ground's title sprite, the no-page alert and the close button.
			Placeholders.Register("HuntSelectV2/UI_HuntAreaCollection", root =>
			{
				Placeholders.Build(root, "View:UIHuntAppearListView", "View/List:UIPanel,UIDraggablePanel", "View/List/Grid:UIGrid", "View/FieldName:UISprite",
					"View/Label_Alert:UILabel");
				GameObject page = Placeholders.Asset("Page", ":UIHuntAppearListItem", "Title:UILabel", "Names:UILabel", "Bg:UISprite");
				Placeholders.WireAll(page.GetComponent<UIHuntAppearListItem>(), page, "_Title:Title", "_Names:Names", "_sprBg:Bg");
				UIHuntAppearListView view = Placeholders.Find<UIHuntAppearListView>(root, "View");
				Placeholders.Wire(view, "_prefabItem", page.GetComponent<UIHuntAppearListItem>());
				Placeholders.WireAll(view, Placeholders.Child(root, "View"), "_pnlDrag:List", "_Grid:List/Grid", "_sprFieldName:FieldName", "_lblAlert:Label_Alert");
				Placeholders.Wire(root.AddComponent<UIHuntAppearListCtrl>(), "_View", view);
				Placeholders.Buttons(root, root, "Button_Close:onClose");
			});
			// The running hunt quest on the selection: its name and progress, and the button that reports it once cleared.
			Placeholders.Register("HuntSelect/HSUIQuestInfo", root =>
			{
				Placeholders.Build(root, "Label_Quest:UILabel");
				Placeholders.Buttons(root, null, "Button_Quest:Btn_Quest");
			});
		}

		/// <summary>
		/// The ground selector: its model, its view on a revolver ("Revolver") with the seven ground buttons
		/// (focus -3 to +3, "_Center" selects) and the spotlight.
		/// </summary>
		private static void BuildFieldSelector(GameObject root)
		{
			Placeholders.Build(root, "Revolver:UIRevolverRootView,UIRevolverRoot", "SpotLight:UISprite");
			// The grounds turn only when the player turns them (no auto move), so the centre ground stays the one chosen.
			Placeholders.Wire(Placeholders.Find<UIRevolverRootView>(root, "Revolver"), "_AutoMoveInterval", 0f);
			UIHuntFieldSelectModel model = root.AddComponent<UIHuntFieldSelectModel>();
			UIHuntFieldSelectView view = root.AddComponent<UIHuntFieldSelectView>();
			Placeholders.Wire(view, "_Model", model);
			Placeholders.WireAll(view, root, "m_Revolver:Revolver", "m_RevolverView:Revolver", "m_SpotLight:SpotLight");
			object buttons = Placeholders.New(view, "m_Buttons");
			string[] names = { "_Center_p3", "_Center_p2", "_Center_p1", "_Center", "_Center_n1", "_Center_n2", "_Center_n3" };
			for (int i = 0; i < names.Length; i++)
			{
				GameObject go = Placeholders.Child(root, "Revolver/" + names[i]);
				Placeholders.Build(go, "Title:UISprite", "Unlock/Lock:UISprite", "Unlock/Level:UILabel", "Unlock:UIHuntFieldState_Unlock", "Quest:UISprite", "EvQuest:UISprite",
					"Team:UISprite", "EventBg:UISprite", "Event:UISprite", "Reccomend:UISprite",
					"Info:UIInfobarScroll", "Info/Panel:UIPanel", "Info/Panel/Label:UILabel", "Fever/Frame:UISprite,TweenAlpha", "Fever/Text:UISprite,TweenAlpha");
				Placeholders.Wire(Placeholders.Find<UIHuntFieldState_Unlock>(go, "Unlock"), "_Level", Placeholders.Find<UILabel>(go, "Unlock/Level"));
				// Only the centre button selects its ground; the others turn the revolver to theirs.
				Placeholders.Button(root, "Revolver/" + names[i], go, i == 3 ? "OnClick_SelectField" : "OnClick_MoveFocus");
				UIHuntFieldButton button = go.AddComponent<UIHuntFieldButton>();
				Placeholders.Wire(button, "_Destination", i - 3);
				Placeholders.WireAll(button, go, "_FieldTitle:Title", "_Unlock:Unlock", "_icnQuest:Quest", "_icnEvQuest:EvQuest", "_icnTeam:Team",
					"_bgEvent:EventBg", "_icnEvent:Event", "_bgReccomend:Reccomend", "_scrollInfo:Info");
				Placeholders.WireAll(Placeholders.New(button, "_probability"), go, "_sprFrame:Fever/Frame", "_sprText:Fever/Text");
				Placeholders.Wire(buttons, names[i], button);
			}
			UIHuntFieldSelector selector = root.AddComponent<UIHuntFieldSelector>();
			Placeholders.Wire(selector, "_Model", model);
			Placeholders.Wire(selector, "_View", view);
		}

		/// <summary>
		/// The course window of a ground: the window (its open/close action on "Window"), the course sprites, the ticket counts,
		/// the fever gauge and the normal, special, close, rare-card and collection buttons.
		/// </summary>
		private static void BuildCoursePopup(GameObject root)
		{
			GameObject window = Placeholders.Child(root, "Window");
			Placeholders.Build(root, ":Dialog_DispAction", "Window/Label_NormalTicketNum:UILabel", "Window/Label_SpeciallTicketNum:UILabel");
			Placeholders.Button(root, "Window/Button_Normal", root, "OnSelectNormal");
			Placeholders.Button(root, "Window/Button_Special", root, "OnSelectSpecial");
			Placeholders.Button(root, "Window/Button_Close", root, "onClose");
			Placeholders.Button(root, "Window/Button_Rare", root, "onRare");
			Placeholders.Button(root, "Window/Button_Collection", root, "onCollection");
			UICourseWndView view = window.AddComponent<UICourseWndView>();
			WireCourseView(root, window, view, COURSE_SPRITES);
			Placeholders.Wire(root.AddComponent<UICourseWndCtrl>(), "_View", view);
			Scenes003Tutorial.BuildCourseTutorialView(root);
		}

		/// <summary>
		/// The course window of an event ground: the window (its open/close action on "Window"), the course buttons' grid
		/// with the normal, special and movie buttons, the close, rare-card and collection buttons, the ticket and coin sprites
		/// and labels, the ground's title, tips, time limit and play counts, and the fever gauge.
		/// </summary>
		private static void BuildEventCoursePopup(GameObject root)
		{
			GameObject window = Placeholders.Child(root, "Window");
			Placeholders.Build(root, ":Dialog_DispAction", "Window/Grid:UIGrid", "Window/Label_NormalTicketNum:UILabel", "Window/Label_SpecialTicketNum:UILabel",
				"Window/Label_Tips:UILabel", "Window/Label_TimeLimit:UILabel,TweenAlpha", "Window/Text_TimeLimit:UILabel",
				"Window/NPlayCount/Label:UILabel", "Window/SpPlayCount/Label:UILabel");
			Placeholders.Button(root, "Window/Grid/Button_Normal", root, "onNoramlCourse");
			Placeholders.Button(root, "Window/Grid/Button_Special", root, "onSpecialCourse");
			Placeholders.Button(root, "Window/Button_Movie", root, "onPlayMovie");
			Placeholders.Button(root, "Window/Button_Close", root, "onClose");
			Placeholders.Button(root, "Window/Button_Rare", root, "onRare");
			Placeholders.Button(root, "Window/Button_Collection", root, "onCollection");
			UIEvCourseWndView view = window.AddComponent<UIEvCourseWndView>();
			WireCourseView(root, window, view, "_sprSpCoin", "_sprSpCoinMsg", "_sprSpTicket", "_sprSpTicketMsg", "_sprNTicket", "_sprNTicketMsg", "_icnNTicket",
				"_icnSpTicket", "_sprFieldName");
			Placeholders.WireAll(view, window, "_grid:Grid", "_btnNormal:Grid/Button_Normal", "_btnSpecial:Grid/Button_Special", "_btnMovie:Button_Movie",
				"_lblNTicket:Label_NormalTicketNum", "_lblSpTicket:Label_SpecialTicketNum", "_lblEvTips:Label_Tips", "_lblTimeLimit:Label_TimeLimit",
				"_alpTimeLimit:Label_TimeLimit", "_txtTimeLimit:Text_TimeLimit", "_lblNPlayCountLimit:NPlayCount/Label", "_lblSpPlayCountLimit:SpPlayCount/Label");
			Placeholders.Wire(root.AddComponent<UIEvCourseWndCtrl>(), "_View", view);
		}

		/// <summary>
		/// Wires the view of a course window (window under the popup root): each sprite field to a sprite on a child named as
		/// the field without its "_", the fever gauge on "Gauge", the popup's open/close action and the window as the scaling root.
		/// </summary>
		internal static void WireCourseView(GameObject root, GameObject window, IUICourseWndView view, params string[] sprites)
		{
			Placeholders.Build(window, "Gauge/Progress:UISlider", "Gauge/FillLight:UISprite", "Gauge/Text:UISprite", "Gauge/Max", "Gauge/Time:UILabel");
			UIProbabilityGaugeView gauge = Placeholders.Child(window, "Gauge").AddComponent<UIProbabilityGaugeView>();
			Placeholders.WireAll(gauge, window, "_ProgressGage:Gauge/Progress", "_sprGageFillLight:Gauge/FillLight", "_sprTxt_sprProbability:Gauge/Text",
				"_maxRoot:Gauge/Max", "_lblTimeLimit:Gauge/Time");
			foreach (string sprite in sprites)
			{
				Placeholders.Wire(view, sprite, Placeholders.Child(window, sprite.Substring(1)).AddComponent<UISprite>());
			}
			Placeholders.Wire(view, "_action", root.GetComponent<Dialog_DispAction>());
			Placeholders.Wire(view, "_ScalingRoot", window);
			Placeholders.Wire(view, "_GaugeView", gauge);
		}

		private static void BuildHuntSelect()
		{
			GameObject ui = SceneTable.Root("UI_HuntSelect", typeof(UIRoot));
			Placeholders.Build(ui, "Camera:Camera,UICamera", "Camera/Panel:UIPanel", "Camera/Panel/Infobar", "Camera/Panel/Welcome:TweenAlpha",
				"Camera/Panel/FieldMap:UIHuntFieldMapCtrl");
			GameObject scene = new GameObject("SceneHuntSelect");
			scene.SetActive(false);
			SceneHuntSelect sceneHuntSelect = scene.AddComponent<SceneHuntSelect>();
			SceneHuntSelectView view = Placeholders.Child(scene, "View").AddComponent<SceneHuntSelectView>();
			Placeholders.WireAll(view, ui, "_InfobarRoot:Camera/Panel/Infobar", "_WelcomCharaAlpha:Camera/Panel/Welcome", "m_MapController:Camera/Panel/FieldMap");
			Placeholders.Wire(sceneHuntSelect, "m_View", view);
			scene.SetActive(true);
		}
	}
}
