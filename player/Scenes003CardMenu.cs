// Scene table of 003_ZALDENEX, card menu area: the scenes ZombieSelect's routes lead to ("ZombieMergeEmpower",
// "ZombieMergeResult", "DeckOrganize", "Equip", "Zukan") and their placeholder prefabs.
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// The card menu's scenes, holding only what their scripts look up. "Equip": "UI_Equip" (the info bar's panel, the
	/// background, the gear menu CEquipMenuController with its buttons, gear list, info and effect views, and the card scrap
	/// CardScrap) and the SceneEquip object. "Zukan": "UI_Zukan" (UIRoot, camera, panel and the return button, sent to the
	/// scene's BtnReturn) and the SceneZukan object (the first commit has no collection view). Placeholder prefabs: the gear
	/// panel of the gear lists, the mixing (level-up) and disposal screens with their selected lists, the mixing effect and its
	/// machine (the map "Gear000"), the card scroll and its cards, sort windows and status windows, the deck pages and menus, a
	/// deck card's details, an ability's details, the merge screen's windows, the merge result's maps and the card pack's atlases.
	/// </summary>
	internal static class Scenes003CardMenu
	{
		[ModuleInitializer]
		internal static void Register()
		{
			SceneTable.Register("DeckOrganize", BuildDeckOrganize);
			SceneTable.Register("Equip", BuildEquip);
			SceneTable.Register("ZombieMergeEmpower", BuildMergeEmpower);
			SceneTable.Register("ZombieMergeResult", BuildMergeResult);
			SceneTable.Register("Zukan", BuildZukan);

			Placeholders.Register("Accessory/UIEquipListPanel", ":BoxCollider,UIButton,UIButtonMessage");
			Placeholders.Register("Common/UICardScroll", BuildCardScroll);
			Placeholders.Register("Azito/CardSelect/UICard", BuildScrollCard);
			Placeholders.Register("Azito/CardSelect/UISortParamator", root => BuildSortWindow(root, typeof(CardSort.ESortOrder)));
			Placeholders.Register("Azito/CardSelect/UISortType", root => BuildSortWindow(root, typeof(CardSort.ESortAttr)));
			Placeholders.Register("Merge/UIScrollbar", "Panel:UIPanel", "Panel/Scrollbar:UIScrollBar", "Panel/Arrow_L:UISprite", "Panel/Arrow_R:UISprite");
			// The large status also has the ability reset button (shown when the merge screen opens it with the reset on).
			Placeholders.Register("Merge/CardStatus/MUICardStatusL", root =>
			{
				BuildStatus(root, 3);
				Placeholders.Buttons(root, root, "Anchor/Panel/Button_AbilityReset:OnAbilityReset");
				Placeholders.WireAll(root.GetComponent<MUIStatus>(), root, "m_AbilityReset:Anchor/Panel/Button_AbilityReset");
			});
			Placeholders.Register("Merge/CardStatus/MUICardStatusS", root => BuildStatus(root, 0));
			Placeholders.Register("Merge/CardStatus/MUICardStatusCocktail", root =>
			{
				Placeholders.Child(root, "Anchor/Panel/Status_Empower").AddComponent<UISprite>();
				BuildStatus(root, 3);
			});
			Placeholders.Register("DeckOrganize/Item/DeckListItem", BuildDeckPanel);
			Placeholders.Register("Merge/UI/UI_Tutorial_Gousei", root =>
			{
				Placeholders.Build(root, "Icon_Scrollarrow", "Scale/Icon_Triangle_Gousei", "Scale/Icon_Triangle_Kettei", "Scale/Icon_Triangle_Cocktail",
					"Cost/Icon_Triangle_OK", "Text_Pick:UISprite", "PanelColi:BoxCollider");
				ZMEUITutorial tutorial = root.AddComponent<ZMEUITutorial>();
				Placeholders.WireAll(tutorial, root, "m_uiTextSelectCard:TextSelectCard", "m_uiTextConfirm:TextConfirm", "m_uiScrollArrow:ScrollArrow",
					"m_PSP2ScrollArrowAnchor:ScrollArrowAnchor", "PSP2InfoDialog:InfoDialog");
			});
			Placeholders.Register("ZombieMerge/MergeList", "Name:UILabel", "sort_window:UISlicedSprite");
			// The gem panel of the empower's cocktail list (a press calls its reaction).
			Placeholders.Register("Merge/UI/UICocktailPanel", ":BoxCollider,UIButton,UIButtonMessage,ButtonMessageReaction");
			Placeholders.Register("Merge/UI/UICocktail", root =>
			{
				Placeholders.Build(root, ":ZMEUICocktail", "Anchor/Panel/Label_Num:UILabel");
				Placeholders.Buttons(Placeholders.Child(root, "Anchor/Panel"), root, "Btn_Plus:Btn_Plus", "Btn_Minus:Btn_Minus", "Btn_OK:Btn_OK",
					"Btn_Cancel:Btn_Cancel");
			});
			Placeholders.Register("Merge/Sell/UISellConfirm", root =>
			{
				Placeholders.Build(root, "Anchor/Panel/UI_Sell:UIPanel,UIDraggablePanel", "Anchor/Panel/UI_Sell/Label_Sum:UILabel", "Anchor/Panel/UI_Sell/Grid:UIGrid");
				Placeholders.Buttons(Placeholders.Child(root, "Anchor/Panel/UI_Sell"), root, "Button_OK:onOk", "Button_Cancel:onCnacel");
			});
			Placeholders.Register("Merge/Sell/SellCardList", "Name:UILabel", "Money:UILabel");
			Placeholders.Register("MergeEmpower/UI_AbilityReset", BuildAbilityReset);
			// The slot choice when a new ability comes to a card with three: a button per slot (picks it), OK and cancel.
			Placeholders.Register("Merge/MUINewAbilityWnd", root =>
			{
				Placeholders.Build(root, "Anchor:UIAnchor", "Anchor/Panel:UIPanel", "Anchor/Panel/lbl_NAName:UILabel");
				for (int i = 1; i <= 3; i++)
				{
					GameObject select = Placeholders.Child(root, "Anchor/Panel/Button_Select" + i);
					Placeholders.Build(select, "Label:UILabel");
					Placeholders.Buttons(select, select, ":onSelect");
				}
				Placeholders.Buttons(Placeholders.Child(root, "Anchor/Panel"), root, "Button_Ok:onOk", "Button_Cancel:onCancel");
			});
			Placeholders.Register("Equip/UIEquipment", BuildEquipment);
			Placeholders.Register("MergeEmpower/UI_AbilityResetConfirmWnd", root =>
			{
				Placeholders.Build(root, "Anchor/Panel:UIPanel", "Anchor/Panel/Label_Main:UILabel");
				ZMEUIAbilityResetConfirmWnd window = root.AddComponent<ZMEUIAbilityResetConfirmWnd>();
				Placeholders.Wire(window, "m_mainText", Placeholders.Find<UILabel>(root, "Anchor/Panel/Label_Main"));
				AbilityInfoBtn[] abilities = new AbilityInfoBtn[3];
				for (int i = 0; i < abilities.Length; i++)
				{
					abilities[i] = AbilityButton(root, "Anchor/Panel/Ability" + (i + 1), root, "onAbility" + (i + 1));
				}
				Placeholders.Wire(window, "m_detailAbilityButton", abilities);
				Placeholders.Buttons(Placeholders.Child(root, "Anchor/Panel"), root, "Button_OK:onOk", "Button_Cancel:onCancel");
			});
			// An ability's details: the text naming it and the close button, in the part its open and close scale ("Root/scale").
			Placeholders.Register("Common/Dialog/Dialog_AbilityDetails", root =>
			{
				Placeholders.Build(root, "Root/scale/Label:UILabel");
				Placeholders.Buttons(root, root, "Root/scale/Button_Close:onClose");
				Placeholders.WireAll(root.AddComponent<AbilityInfoWnd>(), root, "lavel:Root/scale/Label", "ButtonClose:Root/scale/Button_Close");
			});
			Placeholders.Register("DeckOrganize/UI_DeckCardDetail", BuildDeckCardDetail);
			Placeholders.Register("DeckOrganize/UI_DeckTopMenu", BuildDeckTopMenu);
			Placeholders.Register("DeckOrganize/Eng/UI_DeckTopMenu", BuildDeckTopMenu);
			// The auto-edit window: its popup (the stats before and after) with the OK and cancel buttons, sent to the window.
			Placeholders.Register("DeckOrganize/AutoEdit/UIAutoEdit", root =>
			{
				Placeholders.Build(root, "Anchor/Panel:UIPanel", "Anchor/Panel/AutoEditPopup:AutoEditPopup",
					"Anchor/Panel/AutoEditPopup/prev_params:UILabel", "Anchor/Panel/AutoEditPopup/new_params:UILabel");
				root.AddComponent<UIAutoEdit>();
				Placeholders.Buttons(Placeholders.Child(root, "Anchor/Panel/AutoEditPopup"), root, "Ok:OnOk", "Cancel:OnNo");
			});
			Placeholders.Register("Accessory/UIEquipItemList_Merge", BuildMixingSelect);
			Placeholders.Register("Accessory/UIEquipItemSelectedList_Merge", BuildMixingList);
			Placeholders.Register("Accessory/UIEquipItemList_dispose", root =>
			{
				CERemoveSelectController controller = root.AddComponent<CERemoveSelectController>();
				Placeholders.Wire(controller, "_SelectCtrl", EquipList(root, "List", EquipDefine.ESelectedMode.eMulti));
				Placeholders.Wire(controller, "_InfoView", EquipInfoView(root, "InfoView", null));
			});
			Placeholders.Register("Accessory/UIEquipItemSelectedList_dispose", root =>
			{
				CERemoveSelectListController controller = root.AddComponent<CERemoveSelectListController>();
				GameObject panel = Placeholders.Child(root, "Selected");
				CERemoveSelectListView view = panel.AddComponent<CERemoveSelectListView>();
				Placeholders.Wire(view, "_Prefab", Placeholders.Load("Accessory/UIEquipListItem").GetComponent<CEMixingListItem>());
				Placeholders.Wire(view, "_Enter", Placeholders.Button(root, "Button_Enter", root, "onSelectOk"));
				Placeholders.Wire(view, "_DragPanel", panel.AddComponent<UIDraggablePanel>());
				Placeholders.Wire(view, "_Grid", Placeholders.Child(panel, "Grid").AddComponent<UIGrid>());
				panel.AddComponent<UIPanel>();
				Placeholders.Wire(controller, "_View", view);
			});
			Placeholders.Register("Accessory/UIEquipListItem", BuildMixingListItem);
			// The mixing effect: its screen button (a first press skips to the result, one after it closes the effect).
			Placeholders.Register("Equip/UIEquipItemEffect", root =>
			{
				root.AddComponent<UIEquipItemEffect>();
				Placeholders.Build(root, "Camera:Camera,UICamera", "Camera/Anchor/Panel:UIPanel");
				Placeholders.Buttons(root, root, "Camera/Anchor/Panel/Button_Screen:OnBtnClick");
			});
			Placeholders.Register("Equip/UIEquipItemEffect_Sub/BG");
			Placeholders.Register("Equip/UIEquipItemEffect_Sub/EquipItem", "Icon_Item:UISprite");
			Placeholders.Register("Equip/UIEquipItemEffect_Sub/SacrificeItem", "Icon_Item:UISprite");
			Placeholders.Register("Equip/UIEquipItemEffect_Sub/Text_LvInfo", "Label_BeforeLv:UILabel", "Label_AfterLv:UILabel");
			// The card atlases of the card pack (the seed's cards 0x65 to 0x6a): the card's sprite on a 512-pixel texture.
			for (int card = 0x65; card <= 0x6a; card++)
			{
				string file = CardResources.MakeFileName(card);
				Placeholders.Register(file + ".prefab", root =>
				{
					UIAtlas atlas = root.AddComponent<UIAtlas>();
					atlas.spriteMaterial = new Material((Shader)null);
					atlas.spriteMaterial.mainTexture = new Texture2D(512, 512);
					UIAtlas.Sprite sprite = new UIAtlas.Sprite();
					sprite.name = file;
					sprite.outer = new Rect(0f, 0f, 512f, 512f);
					atlas.spriteList.Add(sprite);
				});
			}
			// The merge result's backgrounds, the assets of the map packs "Merge000" (merge) and "Merge001" (re-death, with the
			// animator its door opens with).
			Placeholders.Register("Merge000.prefab");
			Placeholders.Register("Merge001.prefab", "Door:Animator");
			// The mixing machine, the asset of the map pack "Gear000": its animator and the places the effect's parts go.
			Placeholders.Register("Gear000.prefab", ":Animator", "BG", "EquipItem", "SacrificeItem", "Text_LvInfo");
		}

		/// <summary>
		/// "ZombieMergeEmpower": "UI_ZombieMergeEmpower" with ZMEUIMng (the info bar goes under it) and, under its panel, the
		/// material list (the single and multiple pick buttons, its labels), the card buttons (merge, re-death, empower, sent to
		/// the scene), the cost panel (select and exec buttons), the sell panel (its OK button, sent to the scene), the outlines
		/// and the cocktail list; the anchor's re-death tutorial object. The SceneZombieMergeEmpower object, wired to them.
		/// </summary>
		private static void BuildMergeEmpower()
		{
			GameObject ui = SceneTable.Root("UI_ZombieMergeEmpower", typeof(UIRoot));
			Placeholders.Build(ui, "Camera:Camera,UICamera", "Camera/Panel:UIPanel", "Camera/Anchor:UIAnchor", "Camera/Anchor/ZMEtutorial");
			ui.SetActive(false);
			GameObject panel = Placeholders.Child(ui, "Camera/Panel");
			GameObject scene = new GameObject("SceneZombieMergeEmpower");
			scene.SetActive(false);

			GameObject sacrifice = Placeholders.Child(panel, "SacrificeList");
			Placeholders.Build(sacrifice, "Single:BoxCollider,UIButton,ZMEUISacrificeBtn", "Multi:BoxCollider,UIButton,ZMEUISacrificeBtn", "Select", "Card",
				"Label_Number:UILabel", "Label_CardName:UILabel", "Label_BaseName:UILabel", ":ZMEUISacrificeList");

			GameObject buttons = Placeholders.Child(panel, "Buttons");
			buttons.AddComponent<ZMEUIButton>();
			Placeholders.Buttons(buttons, scene, "Button_Merge:BtnMerge_OnClick", "Button_ReDeath:BtnTransfer_OnClick", "Button_Empower:BtnEmpower_OnClick");

			GameObject cost = Placeholders.Child(panel, "Mergecost");
			cost.AddComponent<ZMEUIMergecost>();
			Placeholders.Build(cost, "Label_Cost:UILabel");
			Placeholders.Buttons(cost, cost, "Button_Select:OnSelect", "Button_Exec:OnExec");

			GameObject sell = Placeholders.Child(panel, "Sell");
			sell.AddComponent<ZMEUISell>();
			Placeholders.Buttons(sell, scene, "Button_Sell:BtnSellOK_OnClick");

			GameObject outline = Placeholders.Child(panel, "Outline");
			Placeholders.Build(outline, "All:ZMEUIOutline_All", "All/LabelAllCard:UILabel", "Select:ZMEUIOutline_Select", "Select/LabelSelect:UILabel",
				"Base:ZMEUIOutline_Base", "Base/Num:UILabel", "Base/Gauge:UISlider", "ReDeath:ZMEUIOutline_ReDeath", "ReDeath/LabelReDeathNum:UILabel",
				"ReDeath/LabelReDeathPer:UILabel", "ReDeath/Gauge:UISlider");
			Placeholders.Wire(Placeholders.Find<ZMEUIOutline_Base>(outline, "Base"), "m_UISlider_ExpGauge", Placeholders.Find<UISlider>(outline, "Base/Gauge"));
			Placeholders.Wire(Placeholders.Find<ZMEUIOutline_ReDeath>(outline, "ReDeath"), "m_UISlider_ExpGauge", Placeholders.Find<UISlider>(outline, "ReDeath/Gauge"));
			Placeholders.WireAll(outline.AddComponent<ZMEUIOutlineMng>(), outline, "m_Outline_All:All", "m_Outline_Select:Select", "m_Outline_Base:Base",
				"m_Outline_ReDeath:ReDeath");
			// The cocktail list; the merge tutorial finds it as the ZMEUICocktail shown with the empower and puts its arrow
			// in its "Anchor/Panel" (ZMEUITutorial.CocktailExec).
			Placeholders.Build(panel, "CocktailList:ZMEUICocktail", "CocktailList/Anchor/Panel");

			ZMEUIMng mng = ui.AddComponent<ZMEUIMng>();
			Placeholders.WireAll(mng, panel, "m_UIOutlineMng:Outline", "m_UIButton:Buttons", "m_UIMergecost:Mergecost", "m_UISell:Sell");

			SceneZombieMergeEmpower sceneMerge = scene.AddComponent<SceneZombieMergeEmpower>();
			sceneMerge.INFO_BAR = Placeholders.Load("Scene/InfoBar");
			Placeholders.Wire(sceneMerge, "m_UIMng", mng);
			Placeholders.Wire(sceneMerge, "m_TutorialObject", Placeholders.Child(ui, "Camera/Anchor/ZMEtutorial"));
			ui.SetActive(true);
			scene.SetActive(true);
		}

		/// <summary>
		/// "ZombieMergeResult": "UI_ZombieMergeResult" with ZMRUIMng (the 2D and 3D tween objects, the merge result gauge and
		/// texts, the merge card, the result parameters, the new abilities, the re-death result and card, and the touch panel
		/// sent to the scene) and the SceneMergeResult object with the map's base (where the map is put; the re-death card's
		/// door animator is found there).
		/// </summary>
		private static void BuildMergeResult()
		{
			GameObject ui = SceneTable.Root("UI_ZombieMergeResult", typeof(UIRoot));
			Placeholders.Build(ui, "Camera:Camera,UICamera", "Camera/Panel:UIPanel");
			ui.SetActive(false);
			GameObject panel = Placeholders.Child(ui, "Camera/Panel");
			GameObject scene = new GameObject("SceneMergeResult");
			scene.SetActive(false);
			GameObject mapBase = Placeholders.Child(scene, "Map3DBase");

			GameObject result = Placeholders.Child(panel, "MergeResult");
			Placeholders.Build(result, "TxtExp", "TxtLv", "GaugeExp", "GaugeExp/Ground");
			ZMRUIMergeResult mergeResult = result.AddComponent<ZMRUIMergeResult>();
			Placeholders.WireAll(mergeResult, result, "m_objTxtExp:TxtExp", "m_objTxtLv:TxtLv", "m_objGaugeExp:GaugeExp", "m_objGaugeExpGround:GaugeExp/Ground");

			GameObject card = Placeholders.Child(panel, "MergeCard");
			Placeholders.Build(card, "eff_kira", "Card:TweenScale,TweenPosition", "Card/Mesh:MeshRenderer");
			ZMRUIMergeCard mergeCard = card.AddComponent<ZMRUIMergeCard>();
			Placeholders.Wire(mergeCard, "m_SacrificeCardAnim", CardInAnimation(card, "white_card"));
			Placeholders.WireAll(mergeCard, card, "m_TweenObj:Card", "m_MeshCard:Card/Mesh");

			GameObject parameters = Placeholders.Child(panel, "ResultParams");
			Placeholders.Build(parameters, ":TweenPosition,TweenAlpha", "Slider:UISlider", "Title_Merge:UISprite", "Title_ReDeath:UISprite");
			string[] stats = { "lv", "type", "hp", "mp", "atk", "def", "spd", "int" };
			foreach (string stat in stats)
			{
				Placeholders.Build(parameters, "Before_" + stat + ":UILabel", "After_" + stat + ":UILabel", "Arrow_" + stat + ":UISprite");
				if (stat != "lv" && stat != "type")
				{
					Placeholders.Build(parameters, "Text_Boost_" + stat + ":UILabel");
				}
			}
			ZMRUIResultParams resultParams = parameters.AddComponent<ZMRUIResultParams>();
			Placeholders.Wire(resultParams, "m_Slider", Placeholders.Find<UISlider>(parameters, "Slider"));

			GameObject ability = Placeholders.Child(panel, "NewAbility");
			Placeholders.Build(ability, ":TweenPosition,TweenAlpha", "Label_NewAbilityName_1:UILabel", "Label_NewAbilityName_2:UILabel", ":ZMRUINewAbility");

			GameObject reDeath = Placeholders.Child(panel, "ReDeathResult");
			Placeholders.Build(reDeath, "PointStatus", "PointGain", "PointReDeath", "ReDeath", "Kira:ParticleSystem", "PointBar:UISlider",
				"Label_Before:UILabel", "Label_After:UILabel");
			ZMRUIReDeathResult reDeathResult = reDeath.AddComponent<ZMRUIReDeathResult>();
			Placeholders.WireAll(reDeathResult, reDeath, "m_PointStatusObj:PointStatus", "m_PointGainObj:PointGain", "m_PointReDeathObj:PointReDeath",
				"m_ReDeathObj:ReDeath", "m_KiraEffect:Kira", "m_PointBar:PointBar");

			GameObject reDeathCardObject = Placeholders.Child(panel, "ReDeathCard");
			Placeholders.Build(reDeathCardObject, "Card:TweenScale,TweenPosition", "Card/Mesh:MeshRenderer", "PointEffect", "ReDeathEffect", "Particle:ParticleSystem");
			ZMRUIReDeathCard reDeathCard = reDeathCardObject.AddComponent<ZMRUIReDeathCard>();
			Placeholders.Wire(reDeathCard, "m_SacrificeCardAnim", CardInAnimation(reDeathCardObject, "white_card"));
			Placeholders.Wire(reDeathCard, "m_MapBaseObj", mapBase);
			Placeholders.WireAll(reDeathCard, reDeathCardObject, "m_TweenObj:Card", "m_CardPointEffectObj:PointEffect", "m_CardReDeathEffectObj:ReDeathEffect",
				"m_MeshCard:Card/Mesh", "m_CardPs:Particle");

			Placeholders.Build(panel, "Tween2D", "Tween3D");
			Placeholders.Buttons(panel, scene, "PanelTouch:PanelTouch_OnClick");
			ZMRUIMng mng = ui.AddComponent<ZMRUIMng>();
			Placeholders.WireAll(mng, panel, "m_Tween2DObj:Tween2D", "m_Tween3DObj:Tween3D", "m_MergeResult:MergeResult", "m_MergeCard:MergeCard",
				"m_UIResultParams:ResultParams", "m_UINewAbility:NewAbility", "m_ReDeathResult:ReDeathResult", "m_ReDeathCard:ReDeathCard", "m_Panel:PanelTouch");

			SceneMergeResult sceneResult = scene.AddComponent<SceneMergeResult>();
			Placeholders.Wire(sceneResult, "m_UIMng", mng);
			Placeholders.Wire(sceneResult, "m_Map3DBase", mapBase);
			ui.SetActive(true);
			scene.SetActive(true);
		}

		/// <summary>The card going into the machine at path under root: its animation with the one-second clip "Take 001".</summary>
		private static Animation CardInAnimation(GameObject root, string path)
		{
			Animation anim = Placeholders.Clips(Placeholders.Child(root, path), 1f, "Take 001");
			anim.playAutomatically = false;
			return anim;
		}

		/// <summary>
		/// The equipment of a card (opened from the deck edit): the card's status (its ability buttons sent to the window), the
		/// gear list (a gear panel pressed shows the gear in the detail) and the detail with its equip button (puts the gear on
		/// the card or takes it off).
		/// </summary>
		private static void BuildEquipment(GameObject root)
		{
			UIEquipmentController controller = root.AddComponent<UIEquipmentController>();
			GameObject status = Placeholders.Child(root, "Status");
			BuildStatus(status, 3);
			GameObject window = Placeholders.Child(root, "Window");
			GameObject detail = Placeholders.Child(window, "Detail");
			Placeholders.Build(detail, "Label_EquipName:UILabel", "Label_EquipLV:UILabel", "Label_EquipInfo:UILabel", "Item_Equip_EquipList:UISprite",
				"Text_Equip:UISprite", "Mark_Equip_Favorite:UISprite", "Mark_Equip_other:UISprite", "Mark_Equip_selected:UISprite");
			UIEquipmentDetail equipDetail = detail.AddComponent<UIEquipmentDetail>();
			Placeholders.Buttons(detail, detail, "Button_Equip:OnEquipExec");
			UIEquipmentWindow equipWindow = window.AddComponent<UIEquipmentWindow>();
			Placeholders.Wire(equipWindow, "_EquipController", EquipList(window, "List", EquipDefine.ESelectedMode.eSingle));
			Placeholders.Wire(equipWindow, "_EquipDetail", equipDetail);
			Placeholders.Wire(controller, "_UIStatus", status.GetComponent<MUIStatus>());
			Placeholders.Wire(controller, "_EquipWnd", equipWindow);
			PSP2CursorBase[] cursors = new PSP2CursorBase[3];
			for (int i = 0; i < cursors.Length; i++)
			{
				cursors[i] = Placeholders.Child(status, "Anchor/Panel/Ability" + (i + 1)).AddComponent<PSP2CursorBase>();
				// The status's ability buttons show their details through the window (DispAbility1..3).
				cursors[i].GetComponent<UIButtonMessage>().target = root;
			}
			Placeholders.Wire(controller, "_AbirityCursorList", cursors);
		}

		/// <summary>
		/// The ability reset window: the card's status with its six ability buttons (a press picks or unpicks the slot), their
		/// detail buttons and selected texts, the ticket count and coins, the notice, and the ticket and coin reset buttons.
		/// </summary>
		private static void BuildAbilityReset(GameObject root)
		{
			GameObject status = Placeholders.Child(root, "Status");
			BuildStatus(status, 0);
			AbilityInfoBtn[] abilities = new AbilityInfoBtn[6];
			UIButton[] details = new UIButton[6];
			GameObject[] selected = new GameObject[6];
			for (int i = 0; i < abilities.Length; i++)
			{
				abilities[i] = AbilityButton(status, "Anchor/Panel/Ability" + i, root, "onAbility" + i);
				Placeholders.Build(root, "Detail" + i + ":BoxCollider");
				details[i] = Placeholders.Button(root, "Detail" + i, root, "DispAbility" + i);
				selected[i] = Placeholders.Child(root, "Selected" + i);
			}
			Placeholders.Wire(status.GetComponent<MUIStatus>(), "m_dispAbilityButton", abilities);
			Placeholders.Build(root, "Label_ItemNum:UILabel", "Label_Coin:UILabel", "Label_Notice:UILabel");
			Placeholders.Buttons(root, root, "Button_Item:onAbilityReset", "Button_Coin:onAbilityReset");
			ZMEUIAbilityReset reset = root.AddComponent<ZMEUIAbilityReset>();
			Placeholders.Wire(reset, "m_detailAbilityButton", details);
			Placeholders.Wire(reset, "m_textSelected", selected);
			Placeholders.WireAll(reset, root, "m_status:Status", "m_labelItemnum:Label_ItemNum", "m_labelCoin:Label_Coin", "m_retrainNotice:Label_Notice",
				"m_btnItem:Button_Item", "m_btnCoin:Button_Coin");
		}

		/// <summary>
		/// "DeckOrganize": the info bar's root, the deck top (the deck pages' list with its grid, centring and arrows; the deck's
		/// name and attack with the name button and its input; the tweens) and the card edit with its equipment icon under the
		/// UI root, and the SceneDeckOrganize object with its view (on the same object) wired to them. Built inactive, wired, then woken.
		/// </summary>
		private static void BuildDeckOrganize()
		{
			GameObject ui = Placeholders.UiRoot("UI_DeckOrganize");
			GameObject panel = Placeholders.Child(ui, "Camera/Anchor/Panel");
			panel.SetActive(false);
			Placeholders.Build(panel, "Infobar");

			GameObject top = Placeholders.Child(panel, "DeckTop");
			UIDeckTop deckTop = top.AddComponent<UIDeckTop>();
			GameObject list = Placeholders.Child(top, "List");
			Placeholders.Build(list, ":UIPanel", "Grid:UIGrid,UICenterOnChild", "Arrows/Arrow_L:UISprite,TweenAlpha", "Arrows/Arrow_R:UISprite,TweenAlpha");
			UIDeckTopView topView = list.AddComponent<UIDeckTopView>();
			Placeholders.Wire(topView, "m_ListBase", list.AddComponent<UIDraggablePanel>());
			Placeholders.Wire(topView, "m_Grid", Placeholders.Find<UIGrid>(list, "Grid"));
			Placeholders.Wire(topView, "m_CenterOnChild", Placeholders.Find<UICenterOnChild>(list, "Grid"));
			UIDeckScrollArrow arrow = Placeholders.Child(list, "Arrows").AddComponent<UIDeckScrollArrow>();
			Placeholders.Wire(arrow, "_UISpriteArrow", new[] { Placeholders.Find<UISprite>(list, "Arrows/Arrow_L"), Placeholders.Find<UISprite>(list, "Arrows/Arrow_R") });
			Placeholders.Wire(arrow, "_TweenAlpha", new[] { Placeholders.Find<TweenAlpha>(list, "Arrows/Arrow_L"), Placeholders.Find<TweenAlpha>(list, "Arrows/Arrow_R") });
			Placeholders.Wire(topView, "_ScrollArrow", arrow);
			GameObject info = Placeholders.Child(top, "Info");
			Placeholders.Build(info, "Label_DeckName:UILabel", "Label_HeikinAP:UILabel");
			Placeholders.Buttons(info, info, "Button_Name:OnClick_DeckNameEdit");
			UIDeckTopInfoView infoView = info.AddComponent<UIDeckTopInfoView>();
			Placeholders.WireAll(infoView, info, "_InputObject:Input", "_UIButtonName:Button_Name");
			Placeholders.Wire(deckTop, "_View", topView);
			Placeholders.Wire(deckTop, "_InfoView", infoView);
			Placeholders.Wire(deckTop, "_TweenPos", top.AddComponent<TweenPosition>());
			Placeholders.Wire(deckTop, "_TweenAlpha", new[] { top.AddComponent<TweenAlpha>() });

			GameObject edit = Placeholders.Child(panel, "DeckEdit");
			UIDeckEditCard deckEdit = edit.AddComponent<UIDeckEditCard>();
			GameObject equipView = Placeholders.Child(edit, "EquipView");
			UIDeckEquipView deckEquipView = equipView.AddComponent<UIDeckEquipView>();
			Placeholders.Wire(deckEquipView, "_DeckEquipIcon", DeckEquipIcon(equipView, "Icon"));
			Placeholders.Wire(deckEquipView, "_PSP2EquippedText", Placeholders.Child(equipView, "EquippedText"));
			Placeholders.Buttons(equipView, equipView, "Button_Equip:onEditEquipButton");
			Placeholders.Wire(deckEdit, "_DeckEquipView", deckEquipView);

			GameObject scene = new GameObject("SceneDeckOrganize");
			scene.SetActive(false);
			SceneDeckOrganize sceneDeck = scene.AddComponent<SceneDeckOrganize>();
			sceneDeck.INFO_BAR = Placeholders.Load("Scene/InfoBar");
			// The view sends the info bar's return to its own object: the scene's (OnReturn).
			SceneDeckOrganizeView view = scene.AddComponent<SceneDeckOrganizeView>();
			Placeholders.Wire(view, "_InfobarRoot", Placeholders.Child(panel, "Infobar"));
			Placeholders.Wire(view, "_DeckTopCtrl", deckTop);
			Placeholders.Wire(view, "_DeckEditCtrl", deckEdit);
			Placeholders.Wire(sceneDeck, "_View", view);
			panel.SetActive(true);
			scene.SetActive(true);
		}

		/// <summary>
		/// A deck page (dragged sideways, it slides the deck pages): a card item for each of the deck's places (DeckInfo.Capacity),
		/// named "Card" and the place (two digits). Each item: its number and select sprites, the card (pressed: selected for a
		/// swap; released after a drag up: taken out), the card and equipment edit buttons, the card picture (held down: the card's
		/// details), the card's parameters and its equipment icon.
		/// </summary>
		private static void BuildDeckPanel(GameObject root)
		{
			Placeholders.Build(root, ":BoxCollider,UIDragPanelContents");
			UIDeckTopCardItem[] items = new UIDeckTopCardItem[DeckInfo.Capacity];
			for (int i = 0; i < items.Length; i++)
			{
				GameObject item = Placeholders.Child(root, "Card" + i.ToString("00"));
				Placeholders.Build(item, "tx_number:UISprite", "Select:UISlicedSprite", "CardTex/Background:UISprite",
					"Param/param_num:UILabel", "Param/param_sub:UILabel", "Param/mask:UISprite");
				Placeholders.Buttons(item, item, "Card:OnClick_SelectCard", "CardButton:OnClick_CardEdit", "EquipButton:OnClick_EquipEdit");
				Placeholders.Build(item, "CardTex:EditCardTex", "Param:EditTopCardParam", "CardBase:PopupAlpTween", "EquipBase:PopupAlpTween",
					"CardButton:PopupAlpTween", "EquipButton:PopupAlpTween");
				UIButtonMessage release = Placeholders.Child(item, "Card").AddComponent<UIButtonMessage>();
				release.target = item;
				release.functionName = "OnRelease_DragUpCard";
				release.trigger = UIButtonMessage.Trigger.OnRelease;
				// The card's picture held down opens the card's details.
				Placeholders.Button(item, "CardTex", item, "OnPress_DetailCard").GetComponent<UIButtonMessage>().trigger = UIButtonMessage.Trigger.OnPress;
				UIDeckTopCardItem cardItem = item.AddComponent<UIDeckTopCardItem>();
				Placeholders.WireAll(cardItem, item, "_SpriteCardSelect:Select", "_Button:Card", "_ButtonCard:CardButton", "_CardTex:CardTex",
					"_EditTopCardParam:Param");
				EditTopChangeAnim anim = item.AddComponent<EditTopChangeAnim>();
				Placeholders.WireAll(anim, item, "_CardBase:CardBase", "_EquipBase:EquipBase", "_CardButton:CardButton", "_EquipButton:EquipButton",
					"_CardButtonCollider:CardButton", "_EquipButtonCollider:EquipButton", "_CardBaseTween:CardBase", "_EquipBaseTween:EquipBase",
					"_EquipUIButton:EquipButton");
				Placeholders.Wire(anim, "_CardButtonTween", new[] { Placeholders.Find<PopupAlpTween>(item, "CardButton") });
				Placeholders.Wire(anim, "_EquipButtonTween", new[] { Placeholders.Find<PopupAlpTween>(item, "EquipButton") });
				Placeholders.Wire(cardItem, "_EditTopChangeAnim", anim);
				Placeholders.Wire(cardItem, "_DeckEquipIcon", DeckEquipIcon(item, "GearIcon"));
				items[i] = cardItem;
			}
			Placeholders.Wire(root.AddComponent<UIDeckTopCardPanel>(), "_Items", items);
		}

		/// <summary>The equipment icon of a deck card at path under root: its base, icon, favourite mark, level and text.</summary>
		private static UIDeckEquipIcon DeckEquipIcon(GameObject root, string path)
		{
			GameObject go = Placeholders.Child(root, path);
			Placeholders.Build(go, "GearBase2:UISprite", "GearIcon:UISprite", "Mark_Favorite:UISprite", "Label_LV:UILabel", "Text_GearEquip:UISprite");
			UIDeckEquipIcon icon = go.AddComponent<UIDeckEquipIcon>();
			Placeholders.Wire(icon, "_TextGearEquip", Placeholders.Find<UISprite>(go, "Text_GearEquip"));
			Placeholders.Wire(icon, "_IconAnimTween", go.AddComponent<TweenScale>());
			return icon;
		}

		/// <summary>
		/// A deck card's details (UIDeckCardDetail, its view on "Detail"): the card picture, the stat, boost, personality and area
		/// labels, the stat captions, the level and re-death gauges and the three ability buttons (OnTapAbility0..2).
		/// </summary>
		private static void BuildDeckCardDetail(GameObject root)
		{
			GameObject detail = Placeholders.Child(root, "Detail");
			foreach (string stat in new[] { "lv", "hp", "mp", "atk", "def", "agi", "int", "type", "hp_Boost", "mp_Boost", "atk_Boost", "def_Boost", "agi_Boost", "int_Boost" })
			{
				Placeholders.Build(detail, "tx_" + stat + ":UILabel");
			}
			foreach (string caption in new[] { "text_LV", "Sprite (text_Type)", "text_HP", "Sprite (text_MP)", "Sprite (text_attack)", "Sprite (text_Defense)",
				"Sprite (text_speed)", "Sprite (text_Int)" })
			{
				Placeholders.Build(detail, caption + ":UISprite");
			}
			Placeholders.Build(detail, "text_Area:UILabel", "Num_RedeathProgress:UILabel", "ExpGauge:UISlider", "ReDeathGauge:UISlider", "Card:UISprite,EditCardTex");
			UIDeckCardDetailView view = detail.AddComponent<UIDeckCardDetailView>();
			AbilityInfoBtn[] abilities = new AbilityInfoBtn[3];
			for (int i = 0; i < abilities.Length; i++)
			{
				abilities[i] = AbilityButton(detail, "Ability" + i, detail, "OnTapAbility" + i);
			}
			Placeholders.Wire(view, "_DispAbilityButtons", abilities);
			Placeholders.WireAll(view, detail, "_ExpGauge:ExpGauge", "_ReDeathGauge:ReDeathGauge", "_SpriteCard:Card", "_CardTexture:Card");
			Placeholders.Wire(root.AddComponent<UIDeckCardDetail>(), "_View", view);
		}

		/// <summary>
		/// The deck top's menu: the field and arena deck buttons (each with its active form and tween), the status, equipment
		/// mode and auto-edit buttons, and its tweens.
		/// </summary>
		private static void BuildDeckTopMenu(GameObject root)
		{
			UIDeckTopMenu menu = root.AddComponent<UIDeckTopMenu>();
			GameObject decks = Placeholders.Child(root, "Decks");
			UIDeckTopMenuDeckView deckView = decks.AddComponent<UIDeckTopMenuDeckView>();
			string[] kinds = { "Field", "Arena" };
			foreach (string kind in kinds)
			{
				GameObject button = Placeholders.Child(decks, "Button_" + kind);
				Placeholders.Build(button, ":BoxCollider,UIImageButton", "Background:UISprite");
				Placeholders.Button(decks, "Button_" + kind, decks, "OnClick_" + kind);
				Placeholders.Wire(deckView, "_" + kind + "Button", button);
				Placeholders.Wire(deckView, "_UIButton" + kind, button.GetComponent<UIImageButton>());
				GameObject active = Placeholders.Child(decks, "Active" + kind);
				Placeholders.Wire(deckView, "_Active" + kind + "Button", active);
				Placeholders.Wire(deckView, "_Active" + kind + "Tween", active.AddComponent<TweenScale>());
			}
			GameObject others = Placeholders.Child(root, "Others");
			UIDeckTopMenuOtherView otherView = others.AddComponent<UIDeckTopMenuOtherView>();
			Placeholders.Buttons(others, others, "Button_Status:OnClick_Status", "Button_Equip:OnClick_ModeChange", "Button_Auto:OnClick_AutoEdit");
			Placeholders.WireAll(otherView, others, "_DeckEditButton:DeckEdit", "_EquipChangeButton:EquipChange", "_UIButtonStatus:Button_Status",
				"_UIButtonEquip:Button_Equip", "_UIButtonAuto:Button_Auto");
			Placeholders.Wire(menu, "_DeckView", deckView);
			Placeholders.Wire(menu, "_OtherView", otherView);
			Placeholders.Wire(menu, "_TweenPos", root.AddComponent<TweenPosition>());
			Placeholders.Wire(menu, "_TweenAlpha", root.AddComponent<TweenAlpha>());
		}

		/// <summary>
		/// The card scroll (AJUICardScroll): the card count, the heading sprites, the rarity and attribute sort buttons and the
		/// cards' root "ScrollList/grid/Items" (the scroll puts its cards there).
		/// </summary>
		private static void BuildCardScroll(GameObject root)
		{
			Placeholders.Build(root, "ScrollList/grid/Items", "tx_cardNum:UILabel", "Sprite_subject:UISprite", "tx_select:UISprite",
				"Label_status:UISprite,UILocalize", "Label_attr:UISprite");
			root.AddComponent<UICardScroll>();
			root.AddComponent<AJUICardScroll>();
			Placeholders.Buttons(root, root, "Button_Sort_Rare:onSortOrder", "Button_Sort_attribute:onSortAttribute");
		}

		/// <summary>
		/// A sort window of the card scroll: its close button and, in its popup, a panel for each sort (an order or an
		/// attribute of sorts, named "{value}_{name}" without its "e", with its sprite) that picks it.
		/// </summary>
		private static void BuildSortWindow(GameObject root, System.Type sorts)
		{
			GameObject popup = Placeholders.Child(root, "Anchor/Panel/Popup_SortList");
			foreach (object sort in System.Enum.GetValues(sorts))
			{
				string name = sort.ToString();
				if (name == "eMax")
				{
					continue;
				}
				GameObject panel = Placeholders.Child(popup, (int)sort + "_" + name.Substring(1));
				Placeholders.Build(panel, "Sprite:UISprite", ":ZMEUISortPanel");
				Placeholders.Buttons(panel, panel, ":onSelect");
			}
			Placeholders.Buttons(root, root, "Anchor/Panel/Button_Close:onClose");
		}

		/// <summary>
		/// A card of the card scroll (EditScrCardSelect): pressed, it is picked; its loading sprite, picture and marks (the
		/// selected and not-for-trade texts, the re-death mark, the deck icons, the equipment).
		/// </summary>
		private static void BuildScrollCard(GameObject root)
		{
			Placeholders.Build(root, ":BoxCollider", "Loading:UISprite", "CardTex/Background:UISprite", "Mark/Selected:UISprite", "Mark/NoTrade:UISprite",
				"Mark/ReDeath:UISprite", "Mark/Deck/Field:UISprite", "Mark/Deck/Colosseum:UISprite", "Mark/Deck/Deck:UISprite", "Mark/Deck/Num:UISprite",
				"Mark/Gear/Base:UISprite", "Mark/Gear/Base2:UISprite", "Mark/Gear/Icon:UISprite", "Mark/Gear/LV:UILabel", "Mark/Gear/Favorite:UISprite");
			EditScrCardSelect card = root.AddComponent<EditScrCardSelect>();
			UIButtonMessage click = root.AddComponent<UIButtonMessage>();
			click.target = root;
			click.functionName = "Card_OnClick";
			GameObject mark = Placeholders.Child(root, "Mark");
			MarkScaing marks = mark.AddComponent<MarkScaing>();
			Placeholders.Build(mark, "Selected:MarkScaingText", "NoTrade:MarkScaingText", "Deck:MarkScaingDeckIcon", "Gear:MarkScaingGear");
			Placeholders.WireAll(Placeholders.Find<MarkScaingText>(mark, "Selected"), mark, "m_Sprite:Selected");
			Placeholders.WireAll(Placeholders.Find<MarkScaingText>(mark, "NoTrade"), mark, "m_Sprite:NoTrade");
			Placeholders.WireAll(Placeholders.Find<MarkScaingDeckIcon>(mark, "Deck"), mark, "m_IconField:Deck/Field", "m_IconColosseum:Deck/Colosseum",
				"m_IconDeck:Deck/Deck", "m_MarkNum:Deck/Num");
			Placeholders.WireAll(Placeholders.Find<MarkScaingGear>(mark, "Gear"), mark, "m_GearBase:Gear/Base", "m_GearBase2:Gear/Base2", "m_GearIcon:Gear/Icon",
				"m_LavelLV:Gear/LV", "m_MarkFavorite:Gear/Favorite");
			Placeholders.WireAll(marks, mark, "m_SpriteSelectedScript:Selected", "m_SpriteNoTradeScript:NoTrade", "m_SpriteReDeathMark:ReDeath",
				"m_DeckIcon:Deck", "m_Gear:Gear");
			Placeholders.Build(root, "CardTex:EditCardTex");
			Placeholders.WireAll(card, root, "m_LoadingBG:Loading", "m_CardTexture:CardTex", "m_Mark:Mark");
		}

		/// <summary>
		/// A card status window (MUIStatus) under "Anchor/Panel": the level, stats, boosts, personality, profile, rarity stars,
		/// attribute and equipment labels and sprites, the level and re-death bars, the slide and fade tweens, and with
		/// abilities that many ability buttons ("Ability" 1..n, each sending DispAbility n to the window).
		/// </summary>
		private static void BuildStatus(GameObject root, int abilities)
		{
			string panelPath = "Anchor/Panel/";
			string[] labels = { "Num_NowLevel", "Num_MaxLevel", "Num_Hp", "Num_Mp", "Num_Attack", "Num_Defence", "Num_Speed", "Num_Int", "Label_Type_Name",
				"Num_Hp_Boost", "Num_Mp_Boost", "Num_Attack_Boost", "Num_Defence_Boost", "Num_Speed_Boost", "Num_Int_Boost", "Num_RedeathProgress",
				"tx_Attribute", "Name", "Label_EquipName_Status", "Label_EquipLV_Status" };
			foreach (string label in labels)
			{
				Placeholders.Build(root, panelPath + label + ":UILabel");
			}
			string[] sprites = { "Label_Level", "Label_Type", "Label_Hp", "Label_Mp", "Label_Attack", "Label_Defence", "Label_Speed", "Label_Int",
				"face2_dummy", "RareStar1", "RareStar2", "RareStar3", "RareStar4", "RareStar5", "attribute_icon", "Item_Equip_Status" };
			foreach (string sprite in sprites)
			{
				Placeholders.Build(root, panelPath + sprite + ":UISprite");
			}
			Placeholders.Build(root, "Anchor/Panel:UIPanel,TweenPosition", panelPath + "LevelProgress:UISlider", panelPath + "RedeathProgress:UISlider");
			MUIStatus status = root.AddComponent<MUIStatus>();
			Placeholders.Wire(status, "_TweenAlpha", root.AddComponent<TweenAlpha>());
			Placeholders.WireAll(status, root, "LevelProgressBar:" + panelPath + "LevelProgress", "RedeathProgressBar:" + panelPath + "RedeathProgress");
			AbilityInfoBtn[] buttons = new AbilityInfoBtn[abilities];
			for (int i = 0; i < abilities; i++)
			{
				buttons[i] = AbilityButton(root, panelPath + "Ability" + (i + 1), root, "DispAbility" + (i + 1));
			}
			Placeholders.Wire(status, "m_dispAbilityButton", buttons);
		}

		/// <summary>An ability button at path under root: its name label, backgrounds and button (sending function to target).</summary>
		private static AbilityInfoBtn AbilityButton(GameObject root, string path, GameObject target, string function)
		{
			GameObject go = Placeholders.Child(root, path);
			Placeholders.Build(go, "Label:UILabel", "Background:UISprite", "BackgroundNoAbility:UISprite", "BackgroundSprite:UISprite");
			Placeholders.Buttons(go, target, ":" + function);
			AbilityInfoBtn button = go.AddComponent<AbilityInfoBtn>();
			Placeholders.WireAll(button, go, "label:Label", "Button:", "Background:Background", "BackgroundNoAbility:BackgroundNoAbility",
				"BackgroundSprite:BackgroundSprite");
			return button;
		}

		/// <summary>
		/// "Equip": the gear menu (buttons, list, info and effect views), the card scrap and the info bar's panel under the UI
		/// root, and the SceneEquip object wired to them. The objects are built inactive and wired before their scripts wake.
		/// </summary>
		private static void BuildEquip()
		{
			GameObject ui = Placeholders.UiRoot("UI_Equip");
			GameObject panel = Placeholders.Child(ui, "Camera/Anchor/Panel");
			panel.SetActive(false);
			Placeholders.Build(panel, "Infobar:UIPanel", "BG");

			GameObject menu = Placeholders.Child(panel, "Menu");
			CEquipMenuController controller = menu.AddComponent<CEquipMenuController>();
			GameObject buttons = Placeholders.Child(menu, "Buttons");
			CEquipMenuBtnView buttonView = buttons.AddComponent<CEquipMenuBtnView>();
			Placeholders.Buttons(buttons, buttons, "Button_Mixing:onMixing", "Button_Equip:onEquip", "Button_Scrap:onScrap");
			Placeholders.Build(buttons, "Button_Mixing:CEquipMenuBtnMixing", "Button_Mixing/Label_Locked:UILabel", "Button_Mixing/Locked:UISprite", "Button_Mixing/Batch");
			GameObject mixing = Placeholders.Child(buttons, "Button_Mixing");
			CEquipMenuBtnMixing mixingSwitch = mixing.GetComponent<CEquipMenuBtnMixing>();
			Placeholders.WireAll(mixingSwitch, mixing, "_LockedText:Label_Locked", "_TutorialBatch:Batch");
			Placeholders.Wire(mixingSwitch, "_LockedWidgets", new UIWidget[] { Placeholders.Find<UISprite>(mixing, "Locked") });
			Placeholders.WireAll(buttonView, buttons, "_MixingBtnSwitch:Button_Mixing", "_btnMixing:Button_Mixing", "_btnEquip:Button_Equip", "_btnScrap:Button_Scrap");
			Placeholders.Wire(buttonView, "_CursorBase", buttons.AddComponent<PSP2CursorBase>());
			Placeholders.Wire(controller, "_BtnView", buttonView);
			Placeholders.Wire(controller, "_ListCtrl", EquipList(menu, "List", EquipDefine.ESelectedMode.eSingle));
			Placeholders.Wire(controller, "_InfoView", EquipInfoView(menu, "InfoView", menu));
			GameObject effectView = Placeholders.Child(menu, "EffectView");
			UILabel[] effects = new UILabel[EquipDefine.EQUIP_EFFECT_MAX];
			for (int i = 0; i < effects.Length; i++)
			{
				effects[i] = Placeholders.Child(effectView, "Label_Effect" + i).AddComponent<UILabel>();
			}
			CEquipEffectInfoView effectInfo = effectView.AddComponent<CEquipEffectInfoView>();
			Placeholders.Wire(effectInfo, "_lblEffect", effects);
			Placeholders.Wire(controller, "_EffectView", effectInfo);
			Placeholders.Button(menu, "Button_Info", menu, "onInfo");

			GameObject scrap = Placeholders.Child(panel, "Scrap");
			CardScrap cardScrap = scrap.AddComponent<CardScrap>();

			GameObject scene = new GameObject("SceneEquip");
			scene.SetActive(false);
			SceneEquip sceneEquip = scene.AddComponent<SceneEquip>();
			sceneEquip.INFO_BAR = Placeholders.Load("Scene/InfoBar");
			SceneEquipCommonView common = Placeholders.Child(scene, "CommonView").AddComponent<SceneEquipCommonView>();
			Placeholders.Wire(common, "_InfobarRoot", Placeholders.Find<UIPanel>(panel, "Infobar"));
			Placeholders.Wire(sceneEquip, "_CommonView", common);
			Placeholders.Wire(sceneEquip, "_MenuCtrl", controller);
			Placeholders.Wire(sceneEquip, "_ScrapCtrl", cardScrap);
			Placeholders.Wire(sceneEquip, "_objBG", Placeholders.Child(panel, "BG"));
			panel.SetActive(true);
			scene.SetActive(true);
		}

		/// <summary>
		/// A gear list at path under root: its controller (in mode) with the model and the view, whose grid gets a gear panel
		/// (pressed: picks its gear) for each gear shown.
		/// </summary>
		private static UIEquipListController EquipList(GameObject root, string path, EquipDefine.ESelectedMode mode)
		{
			GameObject list = Placeholders.Child(root, path);
			UIEquipListView view = EquipListView(root, path);
			UIEquipListController controller = list.AddComponent<UIEquipListController>();
			Placeholders.Wire(controller, "m_Mode", mode);
			Placeholders.Wire(controller, "m_Model", list.AddComponent<UIEquipListModel>());
			Placeholders.Wire(controller, "m_View", view);
			return controller;
		}

		/// <summary>The view of a gear list at path under root: its grid gets a gear panel for each gear shown.</summary>
		private static UIEquipListView EquipListView(GameObject root, string path)
		{
			GameObject list = Placeholders.Child(root, path);
			UIEquipListView view = list.AddComponent<UIEquipListView>();
			Placeholders.Wire(view, "_PanelPrefab", Placeholders.Load("Accessory/UIEquipListPanel"));
			Placeholders.Wire(view, "_Grid", Placeholders.Child(list, "Grid").AddComponent<UIGrid>());
			return view;
		}

		/// <summary>
		/// The info view of the gear in focus at path under root: its icon, labels and marks, and (with a favourite target, the
		/// gear menu) the favourite button sending onFavorite there.
		/// </summary>
		private static CEquipInfoView EquipInfoView(GameObject root, string path, GameObject favoriteTarget)
		{
			GameObject info = Placeholders.Child(root, path);
			CEquipInfoView view = info.AddComponent<CEquipInfoView>();
			string[] sprites = { "_sprIcon", "_sprFavorite", "_sprEquipMain", "_sprEquipOther" };
			foreach (string sprite in sprites)
			{
				Placeholders.Wire(view, sprite, Placeholders.Child(info, sprite.Substring(1)).AddComponent<UISprite>());
			}
			string[] labels = { "_lblLevel", "_lblName", "_lblInfo" };
			foreach (string label in labels)
			{
				Placeholders.Wire(view, label, Placeholders.Child(info, label.Substring(1)).AddComponent<UILabel>());
			}
			if (favoriteTarget != null)
			{
				Placeholders.Buttons(info, favoriteTarget, "Button_Favorite:onFavorite");
				Placeholders.WireAll(view, info, "_btnFavorite:Button_Favorite");
			}
			return view;
		}

		/// <summary>The mixing screen: its controller, model and view (the material list and the kit counts).</summary>
		private static void BuildMixingSelect(GameObject root)
		{
			CEMixingSelectController controller = root.AddComponent<CEMixingSelectController>();
			CEMixingSelectModel model = root.AddComponent<CEMixingSelectModel>();
			GameObject viewObject = Placeholders.Child(root, "View");
			CEMixingSelectView view = viewObject.AddComponent<CEMixingSelectView>();
			Placeholders.Wire(view, "_ListView", EquipListView(viewObject, "List"));
			string[] kits = { "_KitNum_Low5", "_KitNum_Low10", "_KitNum_Low15", "_KitNum_Low20" };
			foreach (string kit in kits)
			{
				Placeholders.Wire(view, kit, Placeholders.Child(viewObject, kit.Substring(1)).AddComponent<UILabel>());
			}
			Placeholders.Wire(controller, "_View", view);
			Placeholders.Wire(controller, "_Model", model);
		}

		/// <summary>The selected list of the mixing screen: the base gear, five material slots and the cost with its OK button.</summary>
		private static void BuildMixingList(GameObject root)
		{
			CEMixingListController controller = root.AddComponent<CEMixingListController>();
			GameObject listObject = Placeholders.Child(root, "List");
			CEMixingListView list = listObject.AddComponent<CEMixingListView>();
			Placeholders.Wire(list, "_BaseItem", MixingListItem(listObject, "Base"));
			System.Collections.Generic.List<CEMixingListItem> items = new System.Collections.Generic.List<CEMixingListItem>();
			for (int i = 0; i < 5; i++)
			{
				items.Add(MixingListItem(listObject, "Grid/Item" + i));
			}
			Placeholders.Wire(list, "_Items", items);
			listObject.AddComponent<UIPanel>();
			Placeholders.Wire(list, "_DragPanel", listObject.AddComponent<UIDraggablePanel>());
			Placeholders.Wire(list, "_Grid", Placeholders.Child(listObject, "Grid").AddComponent<UIGrid>());
			GameObject costObject = Placeholders.Child(root, "Cost");
			CEMixingCostView cost = costObject.AddComponent<CEMixingCostView>();
			string[] labels = { "_Money", "_CostNum", "_useKitNum" };
			foreach (string label in labels)
			{
				Placeholders.Wire(cost, label, Placeholders.Child(costObject, label.Substring(1)).AddComponent<UILabel>());
			}
			Placeholders.Buttons(costObject, costObject, "Button_OK:onSelectOk");
			Placeholders.WireAll(cost, costObject, "_btnDecision:Button_OK");
			Placeholders.Wire(cost, "_KitImage", Placeholders.Child(costObject, "KitImage").AddComponent<UILocalize>());
			Placeholders.Wire(cost, "_KitNameImage", Placeholders.Child(costObject, "KitNameImage").AddComponent<UILocalize>());
			Placeholders.Wire(controller, "_ListView", list);
			Placeholders.Wire(controller, "_CostView", cost);
		}

		/// <summary>A gear of a selected list (its labels, marks and icon), at path under root.</summary>
		private static CEMixingListItem MixingListItem(GameObject root, string path)
		{
			GameObject go = Placeholders.Child(root, path);
			BuildMixingListItem(go);
			return go.GetComponent<CEMixingListItem>();
		}

		private static void BuildMixingListItem(GameObject go)
		{
			Placeholders.Build(go, "Label_ItemName:UILabel", "Label_LV:UILabel", "EquipMark:UISprite", "ItemSprite:UISprite", "Favorite:UISprite");
			CEMixingListItem item = go.AddComponent<CEMixingListItem>();
			Placeholders.Wire(item, "m_EquipMark", Placeholders.Find<UISprite>(go, "EquipMark"));
			Placeholders.Wire(item, "m_ItemSprite", Placeholders.Find<UISprite>(go, "ItemSprite"));
			Placeholders.Wire(item, "m_Favorite", Placeholders.Find<UISprite>(go, "Favorite"));
		}

		/// <summary>"Zukan": the UI root with its return button, and the SceneZukan object the button is sent to.</summary>
		private static void BuildZukan()
		{
			GameObject ui = Placeholders.UiRoot("UI_Zukan");
			GameObject scene = new GameObject("SceneZukan");
			scene.AddComponent<SceneZukan>();
			Placeholders.Button(ui, "Camera/Anchor/Panel/Button_Back", scene, "BtnReturn");
		}
	}
}
