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
	/// machine (the map "Gear000").
	/// </summary>
	internal static class Scenes003CardMenu
	{
		[ModuleInitializer]
		internal static void Register()
		{
			SceneTable.Register("Equip", BuildEquip);
			SceneTable.Register("Zukan", BuildZukan);

			Placeholders.Register("Accessory/UIEquipListPanel", ":BoxCollider,UIButton,UIButtonMessage");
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
				Placeholders.Build(root, "Camera:Camera,UICamera", "Camera/Anchor/Panel:UIPanel", "Camera/Anchor/Panel/Button_Screen:BoxCollider");
				Placeholders.Button(root, "Camera/Anchor/Panel/Button_Screen", root, "OnBtnClick");
			});
			Placeholders.Register("Equip/UIEquipItemEffect_Sub/BG");
			Placeholders.Register("Equip/UIEquipItemEffect_Sub/EquipItem", "Icon_Item:UISprite");
			Placeholders.Register("Equip/UIEquipItemEffect_Sub/SacrificeItem", "Icon_Item:UISprite");
			Placeholders.Register("Equip/UIEquipItemEffect_Sub/Text_LvInfo", "Label_BeforeLv:UILabel", "Label_AfterLv:UILabel");
			// The mixing machine, the asset of the map pack "Gear000": its animator and the places the effect's parts go.
			Placeholders.Register("Gear000.prefab", ":Animator", "BG", "EquipItem", "SacrificeItem", "Text_LvInfo");
		}

		/// <summary>
		/// "Equip": the gear menu (buttons, list, info and effect views), the card scrap and the info bar's panel under the UI
		/// root, and the SceneEquip object wired to them. The objects are built inactive and wired before their scripts wake.
		/// </summary>
		private static void BuildEquip()
		{
			GameObject ui = UiRoot("UI_Equip");
			GameObject panel = Placeholders.Child(ui, "Camera/Anchor/Panel");
			panel.SetActive(false);
			Placeholders.Build(panel, "Infobar:UIPanel", "BG");

			GameObject menu = Placeholders.Child(panel, "Menu");
			CEquipMenuController controller = menu.AddComponent<CEquipMenuController>();
			GameObject buttons = Placeholders.Child(menu, "Buttons");
			CEquipMenuBtnView buttonView = buttons.AddComponent<CEquipMenuBtnView>();
			UIButton mixing = Placeholders.Button(buttons, "Button_Mixing", buttons, "onMixing");
			Placeholders.Build(buttons, "Button_Mixing:BoxCollider", "Button_Mixing/Label_Locked:UILabel", "Button_Mixing/Locked:UISprite",
				"Button_Mixing/Batch", "Button_Equip:BoxCollider", "Button_Scrap:BoxCollider");
			CEquipMenuBtnMixing mixingSwitch = mixing.gameObject.AddComponent<CEquipMenuBtnMixing>();
			Placeholders.Wire(mixingSwitch, "_LockedText", Placeholders.Find<UILabel>(mixing.gameObject, "Label_Locked"));
			Placeholders.Wire(mixingSwitch, "_LockedWidgets", new UIWidget[] { Placeholders.Find<UISprite>(mixing.gameObject, "Locked") });
			Placeholders.Wire(mixingSwitch, "_TutorialBatch", Placeholders.Child(mixing.gameObject, "Batch"));
			Placeholders.Wire(buttonView, "_MixingBtnSwitch", mixingSwitch);
			Placeholders.Wire(buttonView, "_btnMixing", mixing);
			Placeholders.Wire(buttonView, "_btnEquip", Placeholders.Button(buttons, "Button_Equip", buttons, "onEquip"));
			Placeholders.Wire(buttonView, "_btnScrap", Placeholders.Button(buttons, "Button_Scrap", buttons, "onScrap"));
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
			UIEquipListView view = list.AddComponent<UIEquipListView>();
			Placeholders.Wire(view, "_PanelPrefab", Placeholders.Load("Accessory/UIEquipListPanel"));
			Placeholders.Wire(view, "_Grid", Placeholders.Child(list, "Grid").AddComponent<UIGrid>());
			UIEquipListController controller = list.AddComponent<UIEquipListController>();
			Placeholders.Wire(controller, "m_Mode", mode);
			Placeholders.Wire(controller, "m_Model", list.AddComponent<UIEquipListModel>());
			Placeholders.Wire(controller, "m_View", view);
			return controller;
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
				Placeholders.Wire(view, "_btnFavorite", Placeholders.Button(info, "Button_Favorite", favoriteTarget, "onFavorite"));
				Placeholders.Build(info, "Button_Favorite:BoxCollider");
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
			GameObject list = Placeholders.Child(viewObject, "List");
			UIEquipListView listView = list.AddComponent<UIEquipListView>();
			Placeholders.Wire(listView, "_PanelPrefab", Placeholders.Load("Accessory/UIEquipListPanel"));
			Placeholders.Wire(listView, "_Grid", Placeholders.Child(list, "Grid").AddComponent<UIGrid>());
			Placeholders.Wire(view, "_ListView", listView);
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
			Placeholders.Wire(cost, "_btnDecision", Placeholders.Button(costObject, "Button_OK", costObject, "onSelectOk"));
			Placeholders.Build(costObject, "Button_OK:BoxCollider");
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
			GameObject ui = UiRoot("UI_Zukan");
			GameObject scene = new GameObject("SceneZukan");
			scene.AddComponent<SceneZukan>();
			Placeholders.Button(ui, "Camera/Anchor/Panel/Button_Back", scene, "BtnReturn");
		}

		/// <summary>A scene's NGUI root: UIRoot, its UI camera, the anchor and the root panel.</summary>
		private static GameObject UiRoot(string name)
		{
			GameObject ui = SceneTable.Root(name, typeof(UIRoot));
			Placeholders.Build(ui, "Camera:Camera,UICamera", "Camera/Anchor:UIAnchor", "Camera/Anchor/Panel:UIPanel");
			return ui;
		}
	}
}
