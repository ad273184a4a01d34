// Scene table of 003_ZALDENEX, Quest area: "Quest" (the quest board), "ZombieSelect" (the card menu) and their placeholder prefabs.
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// "Quest": "UI_Quest" (UIRoot, its UI camera and the root panel with QUIMng and the views its fields name: the front
	/// screen QUIFront, the list QUIList with its tab buttons, lists and grids, the detail QUIDetail, the fame level-up
	/// direction and the cover) and the SceneQuest object. "ZombieSelect": "UI_ZombieSelect" (ZombieSelectUIMng, its mode
	/// buttons in ZombieMergeDefine.EMode order and Button_Back) and the SceneZombieSelect object. Placeholder prefabs: the
	/// limited list "Quest/UIQuest_Limited", a random-reward quest's reward window and its drawn lot.
	/// </summary>
	internal static class Scenes003Quest
	{
		private const string LIMITED = "Anchor/Panel/UILimitList/SELDs_List_Limited/";

		[ModuleInitializer]
		internal static void Register()
		{
			SceneTable.Register("Quest", BuildQuest);
			SceneTable.Register("ZombieSelect", BuildZombieSelect);

			// The list row in both languages (LocalizeObject), with the parts QUIListBtn names; a press sends Btn to the row.
			Placeholders.Register("Quest/UIQuest_Panel", root =>
			{
				GameObject row = Placeholders.Child(root, "UIQuest_ListBtn");
				Placeholders.Build(row, ":BoxCollider", "Questlist_Icon_Dummy:UISprite,CharaIconLoadApply", "TimeLimit:QUITimeLimit",
					"TimeLimit/Text_TimeLimit:UILabel", "TimeLimit/Label_Time:UILabel", "SubQuest/Label_subQuestNum:UILabel",
					"Label_Name:UILabel", "Label_Num:UILabel", "Label_Term:UILabel");
				row.transform.FindChild("Questlist_Icon_Dummy").GetComponent<CharaIconLoadApply>().QUEST_ICON = true;
				QUIListBtn button = row.AddComponent<QUIListBtn>();
				Placeholders.Wire(button, "Questlist_Icon_Dummy", row.transform.FindChild("Questlist_Icon_Dummy").gameObject);
				Placeholders.Wire(button, "TimeLimit", row.transform.FindChild("TimeLimit").gameObject);
				Placeholders.Wire(button, "SubQuest", row.transform.FindChild("SubQuest").gameObject);
				string[] marks = { "m_text_Tassei", "m_text_NEW", "m_text_received", "mark_Pending", "m_text_Notreceived" };
				foreach (string mark in marks)
				{
					Placeholders.Build(row, mark + ":UISprite");
					Placeholders.Wire(button, mark, row.transform.FindChild(mark).gameObject);
				}
				UIButtonMessage message = row.AddComponent<UIButtonMessage>();
				message.target = row;
				message.functionName = "Btn";
				LocalizeObject panel = root.AddComponent<LocalizeObject>();
				Placeholders.Wire(panel, "_Japanese", row);
				Placeholders.Wire(panel, "_English", row);
			});
			// The quest detail (UIQuestDetail is added when it opens and finds its labels and buttons by name).
			Placeholders.Register("Quest/UIQuestDetail", root =>
			{
				Placeholders.Build(root, "Anchor/Panel/QuestDitail/scale/SubQuest", "Anchor/Panel/QuestDitail/scale/chara_face:UISprite",
					"Anchor/Panel/QuestDitail/scale/TimeLimit/Text_TimeLimit:UILabel", "Anchor/Panel/QuestDitail/scale/TimeLimit/Label_Time:UILabel");
				string[] labels = { "Label_Category", "Label_Messege", "Label_QuestDitail", "Label_QuestName", "Label_QuestNum", "Label_RequestOwner",
					"Label_Term_LimitedQuest", "Label_targetName_1", "Label_targetName_2", "Label_target_growth_1", "Label_target_growth_2",
					"Label_Reward_00", "Label_Reward_01", "Label_RewardNum_00", "Label_RewardNum_01", "SubQuest/Label_subQuestNum" };
				foreach (string label in labels)
				{
					Placeholders.Build(root, "Anchor/Panel/QuestDitail/scale/" + label + ":UILabel");
				}
				for (int star = 1; star <= 5; star++)
				{
					Placeholders.Child(root, "Anchor/Panel/QuestDitail/scale/Mark_Star_" + star);
				}
				string[] buttons = { "Button_ReceiveOrder", "Button_ReceiveReward", "Button_RewardInfo", "Button_Annulement", "Button_Noreceive", "Button_Erase" };
				foreach (string button in buttons)
				{
					Placeholders.Button(root, "Anchor/Panel/QuestDitail/scale/" + button, null, "");
				}
			});
			// A random-reward quest's possible rewards (UIRewardInfo): the opening scale object with the caption, the grid of the
			// lots and the close button; a lot (List_Reward): its name, lucky tag and three rewards (name, item and card icons).
			Placeholders.Register("Quest/UIRewardInfo", root =>
			{
				Placeholders.Build(root, "scale/Label:UILabel", "scale/List/Grid:UIGrid");
				Placeholders.Buttons(root, root, "scale/Button_Close:DidTapOk");
				Placeholders.WireAll(root.AddComponent<UIRewardInfo>(), root, "m_ScaleTarget:scale", "m_UIGrid:scale/List/Grid", "m_UILabel:scale/Label");
			});
			Placeholders.Register("Quest/List_Reward", root =>
			{
				Placeholders.Build(root, "Label_PkgName:UILabel", "Tag:UISprite");
				UILabel[] names = new UILabel[3];
				UISprite[] items = new UISprite[3];
				UISprite[] cards = new UISprite[3];
				for (int i = 0; i < names.Length; i++)
				{
					string reward = "Reward" + i + "/";
					Placeholders.Build(root, reward + "Label_ItemName:UILabel", reward + "Item_Dummy:UISprite", reward + "Card_Dummy:UISprite");
					names[i] = Placeholders.Find<UILabel>(root, reward + "Label_ItemName");
					items[i] = Placeholders.Find<UISprite>(root, reward + "Item_Dummy");
					cards[i] = Placeholders.Find<UISprite>(root, reward + "Card_Dummy");
				}
				List_Reward lot = root.AddComponent<List_Reward>();
				Placeholders.WireAll(lot, root, "m_UILabel_PkgName:Label_PkgName", "m_UISprite_Tag:Tag");
				Placeholders.Wire(lot, "m_UILabel_ItemName", names);
				Placeholders.Wire(lot, "m_UISprite_Item", items);
				Placeholders.Wire(lot, "m_UISprite_Card", cards);
			});
			// The start direction in both languages (PrefabRoot.QuestLoc): its quest name label; no animations, so it ends at once.
			Placeholders.Register("Quest/UIQuestStart", "Label_questname:UILabel");
			Placeholders.Register("Quest/Eng/UIQuestStart", "Label_questname:UILabel");
			// The completion direction of a received reward: no animations, so it ends at once (a quest with no reward lot).
			Placeholders.Register("Quest/UIQuestComplete");
			// A random-reward quest's drawn lot (UIRewardGet, normal and lucky): its effect's animator and a root for one, two and
			// three rewards (ItemRoot: the root, its reward icons, item and card, and its tween).
			Placeholders.Register("Quest/UIRewardGet_Normal", BuildRewardGet);
			Placeholders.Register("Quest/UIRewardGet_Special", BuildRewardGet);
			Placeholders.Register("Quest/UIQuest_Limited", root =>
			{
				Placeholders.Build(root,
					LIMITED + "Image Button_L_quest_off:UIButtonScale,UIButton", LIMITED + "Image Button_L_quest_on:UIButtonScale,UIButton",
					LIMITED + "Image Button_L_cleared_off:UIButtonScale,UIButton", LIMITED + "Image Button_L_cleared_on:UIButtonScale,UIButton",
					LIMITED + "Quest_List_Quest:UIPanel,UIDraggablePanel", LIMITED + "Quest_List_Quest/Quest_List_Grid:UIGrid",
					LIMITED + "Quest_List_Cleared:UIPanel,UIDraggablePanel", LIMITED + "Quest_List_Cleared/Quest_List_Grid:UIGrid",
					LIMITED + "Scroll Bar:UIScrollBar");
				Placeholders.Wire(root.AddComponent<QUILimitList>(), "QuestTabButtons", new UIPSP2TabSwitch[0]);
			});
		}

		/// <summary>The drawn lot's screen: UIRewardGet with its effect's animator and a root for each count of rewards (1 to 3).</summary>
		private static void BuildRewardGet(GameObject root)
		{
			Placeholders.Build(root, "Effect:Animator");
			UIRewardGet.ItemRoot[] roots = new UIRewardGet.ItemRoot[3];
			for (int j = 0; j < roots.Length; j++)
			{
				GameObject item = Placeholders.Child(root, "Item" + (j + 1));
				roots[j] = new UIRewardGet.ItemRoot();
				roots[j].m_Root = item;
				roots[j].m_Tween = item.AddComponent<TweenScale>();
				roots[j].m_UISprite_Item = new UISprite[j + 1];
				roots[j].m_UISprite_Card = new UISprite[j + 1];
				for (int i = 0; i <= j; i++)
				{
					roots[j].m_UISprite_Item[i] = Placeholders.Child(item, "Reward" + i + "/Item").AddComponent<UISprite>();
					roots[j].m_UISprite_Card[i] = Placeholders.Child(item, "Reward" + i + "/Card").AddComponent<UISprite>();
				}
			}
			UIRewardGet get = root.AddComponent<UIRewardGet>();
			Placeholders.Wire(get, "m_ItemRoot", roots);
			Placeholders.WireAll(get, root, "m_effRootAnimator:Effect");
		}

		/// <summary>"Quest": "UI_Quest" with the root panel (QUIMng and its views) and the SceneQuest object.</summary>
		private static void BuildQuest()
		{
			GameObject ui = Placeholders.UiRoot("UI_Quest");
			GameObject panel = Placeholders.Child(ui, "Camera/Anchor/Panel");

			GameObject front = Placeholders.Child(panel, "Front");
			Placeholders.Build(front, "FLevelAnchor_L/Label_FameLevel:UILabel", "BRoot_LimitedQ/LimitedQmark", "MainQmark",
				"Button_Quest:TweenPosition", "BRoot_LimitedQ/Button_LimitedQuest:TweenPosition");
			Placeholders.Button(front, "Button_Quest", front, "BtnQuest");
			Placeholders.Button(front, "BRoot_LimitedQ/Button_LimitedQuest", front, "BtnLimitedQuest");
			QUIFront quiFront = front.AddComponent<QUIFront>();
			Placeholders.Wire(quiFront, "FLevelAnchor_L", front.transform.FindChild("FLevelAnchor_L").gameObject);
			Placeholders.Wire(quiFront, "BRoot_LimitedQ", front.transform.FindChild("BRoot_LimitedQ").gameObject);
			Placeholders.Wire(quiFront, "LimitedQmark", front.transform.FindChild("BRoot_LimitedQ/LimitedQmark").gameObject);
			Placeholders.Wire(quiFront, "MainQmark", front.transform.FindChild("MainQmark").gameObject);

			GameObject list = Placeholders.Child(panel, "List");
			QUIList quiList = list.AddComponent<QUIList>();
			string[] buttons = { "Button_quest_off", "Button_quest_on", "Button_special_off", "Button_special_on", "Button_cleared_off", "Button_cleared_on" };
			foreach (string button in buttons)
			{
				Placeholders.Build(list, button + ":UIButtonScale,UIButton");
				Placeholders.Wire(quiList, button, list.transform.FindChild(button).gameObject);
			}
			Placeholders.Wire(quiList, "BtnSpecialOffQmark2", Placeholders.Child(list, "Button_special_off/Qmark2"));
			Placeholders.Wire(quiList, "BtnSpecialOnQmark2", Placeholders.Child(list, "Button_special_on/Qmark2"));
			string[] lists = { "Quest", "Special", "Cleared" };
			foreach (string name in lists)
			{
				Placeholders.Build(list, "Quest_List_" + name + ":UIPanel,UIDraggablePanel", "Quest_List_" + name + "/" + name + "_Grid:UIGrid");
				Placeholders.Wire(quiList, "Quest_List_" + name, list.transform.FindChild("Quest_List_" + name).gameObject);
				Placeholders.Wire(quiList, name + "_Grid", list.transform.FindChild("Quest_List_" + name + "/" + name + "_Grid").gameObject);
			}
			Placeholders.Wire(quiList, "_PanelPrefab", Placeholders.Load("Quest/UIQuest_Panel").GetComponent<LocalizeObject>());
			Placeholders.Wire(quiList, "QuestTabButton", Placeholders.Child(list, "QuestTab").AddComponent<UIPSP2TabSwitch>());

			QUIMng mng = panel.AddComponent<QUIMng>();
			Placeholders.Wire(mng, "m_Front", quiFront);
			Placeholders.Wire(mng, "m_List", quiList);
			Placeholders.Wire(mng, "m_Detail", Placeholders.Child(panel, "Detail").AddComponent<QUIDetail>());
			Placeholders.Wire(mng, "m_CoverColi", Placeholders.Child(panel, "Cover").AddComponent<BoxCollider>());
			Placeholders.Wire(mng, "m_FameLvUp", Placeholders.Child(panel, "FameLvup").AddComponent<QUIDirFameLvup>());

			GameObject scene = new GameObject("SceneQuest");
			scene.SetActive(false);
			SceneQuest sceneQuest = scene.AddComponent<SceneQuest>();
			sceneQuest.INFO_BAR = Placeholders.Load("Scene/InfoBar");
			Placeholders.Wire(sceneQuest, "RootPanel", panel);
			scene.SetActive(true);
		}

		/// <summary>"ZombieSelect": "UI_ZombieSelect" (the menu and its buttons) and the SceneZombieSelect object (no atlas loaders).</summary>
		private static void BuildZombieSelect()
		{
			GameObject ui = Placeholders.UiRoot("UI_ZombieSelect");
			GameObject panel = Placeholders.Child(ui, "Camera/Anchor/Panel");
			// In ZombieMergeDefine.EMode order: the menu numbers its mode buttons in child order.
			string[] modes = { "Button_Merge", "Button_Deck", "Button_Sell", "Button_Gear", "Button_Scrap", "Button_Zukan" };
			foreach (string mode in modes)
			{
				Placeholders.Build(panel, mode + ":UIButton,BoxCollider,TweenPosition,ZSModeBtn");
			}
			Placeholders.Build(panel, "Button_Back:UIButton");
			ZombieSelectUIMng mng = ui.AddComponent<ZombieSelectUIMng>();

			GameObject scene = new GameObject("SceneZombieSelect");
			scene.SetActive(false);
			SceneZombieSelect sceneZombieSelect = scene.AddComponent<SceneZombieSelect>();
			sceneZombieSelect.INFO_BAR = Placeholders.Load("Scene/InfoBar");
			Placeholders.Wire(sceneZombieSelect, "_AtlasLoader", new AtlasLoader[0]);
			Placeholders.Wire(sceneZombieSelect, "UI_ZombieSelect", mng.gameObject);
			scene.SetActive(true);
		}
	}
}
