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
	/// the medal exchange), the ranking window and its rows, the item icon atlas and the medal shop's offer row. "MedalExchange": see
	/// BuildMedalExchange.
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
				Placeholders.Wire(row, "m_SoldOut", root.transform.FindChild("SoldOut").gameObject);
				Placeholders.Wire(row, "m_CardIcon", root.transform.FindChild("CardIcon").gameObject);
				Placeholders.Wire(row, "m_ItemIcon", root.transform.FindChild("ItemIcon").gameObject);
				Placeholders.Wire(row, "m_ItemIconScale", root.transform.FindChild("ItemIcon").GetComponent<UIButtonScale>());
				Placeholders.Wire(row, "m_ExChangeButton", exchange);
				Placeholders.Wire(row, "m_Ta", root.GetComponent<TweenAlpha>());
			});
			foreach (string language in new[] { "", "Eng/" })
			{
				Placeholders.Register("Colosseum/" + language + "UIColTitle", TITLE_BAR);
			}
			Placeholders.Register("Colosseum/UIColOption", root =>
			{
				Placeholders.Build(root, "Anchor:UIAnchor", "Anchor/Label_Ticket:UILabel");
				Placeholders.Button(root, "Anchor/Button_Rule", root, "Btn_Rule");
			});
			Placeholders.Register("Colosseum/UI_ArenaRanking", root =>
			{
				Placeholders.Build(root, "Root/scale/Grid:UIGrid", "Root/scale/Label_League:UILabel");
				RankingWnd window = root.AddComponent<RankingWnd>();
				Placeholders.Wire(window, "grid", root.transform.FindChild("Root/scale/Grid").GetComponent<UIGrid>());
				Placeholders.Wire(window, "lableLeagueSelect", root.transform.FindChild("Root/scale/Label_League").GetComponent<UILabel>());
			});
			Placeholders.Register("Colosseum/List_Ranking_Panel", root =>
			{
				string[] parts = { "TextPosition1st", "TextPosition2nd", "TextPosition3rd", "MyFrame", "spriteTextPosition:UISprite",
					"spriteBG:UISprite", "spritePlayerIcon:UISprite", "spriteRankingIcon:UISprite", "labelArenaPoint:UILabel",
					"labelPlayerName:UILabel", "labelRankingNum:UILabel", "iconFrame:IconFrameApply" };
				Placeholders.Build(root, "iconFrame:UISprite");
				Placeholders.Build(root, parts);
				RankingListPanel row = root.AddComponent<RankingListPanel>();
				foreach (string part in parts)
				{
					string[] named = part.Split(':');
					GameObject go = root.transform.FindChild(named[0]).gameObject;
					Placeholders.Wire(row, named[0], named.Length > 1 ? (object)go.GetComponent(named[1]) : go);
				}
			});
		}

		private static void BuildColosseum()
		{
			GameObject ui = SceneTable.Root("UI Colosseum", typeof(UIRoot));
			Placeholders.Build(ui, "Camera:Camera,UICamera", "Camera/Anchor:UIAnchor", PANEL + ":UIPanel",
				PANEL + "/TweenBase", PANEL + "/LeaguePanel:ColosseumPanelRoot", PANEL + "/Cover:BoxCollider",
				PANEL + "/Button_Ranking/Text_Ranking:UISprite", PANEL + "/Chara_Anchor/chara01:TweenPosition");
			UIButton ranking = Placeholders.Button(ui, PANEL + "/Button_Ranking", null, "OnRankingWindowOpen");

			GameObject scene = new GameObject("SceneColosseum");
			scene.SetActive(false);
			SceneColosseum sceneColosseum = scene.AddComponent<SceneColosseum>();
			sceneColosseum.INFO_BAR = Placeholders.Load("Scene/InfoBar");
			Placeholders.Wire(sceneColosseum, "UIGameObject", ui);
			Placeholders.Wire(sceneColosseum, "m_TweenBase", Find(ui, "TweenBase").gameObject);
			Placeholders.Wire(sceneColosseum, "m_PanelBase", Find(ui, "LeaguePanel").GetComponent<ColosseumPanelRoot>());
			Placeholders.Wire(sceneColosseum, "coverCollider", Find(ui, "Cover").GetComponent<BoxCollider>());
			Placeholders.Wire(sceneColosseum, "m_AtlasLoader", scene.AddComponent<AtlasLoader>());
			Placeholders.Wire(sceneColosseum, "m_ButtonRanking", ranking.GetComponent<UIButtonMessage>());
			Placeholders.Wire(sceneColosseum, "m_BtnRankingTxt", Find(ui, "Button_Ranking/Text_Ranking").GetComponent<UISprite>());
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
			GameObject list = Find(ui, "List").gameObject;
			MEUIList meList = list.AddComponent<MEUIList>();
			Placeholders.Wire(meList, "m_Grid", Find(ui, "List/Scroll/Grid").GetComponent<UIGrid>());
			Placeholders.Wire(meList, "m_ListBase", Find(ui, "List/Scroll").GetComponent<UIDraggablePanel>());
			Placeholders.Wire(meList, "m_tween", list.GetComponent<TweenPosition>());
			Placeholders.Wire(list.AddComponent<MEUIListManager>(), "grid", Find(ui, "List/Scroll/Grid").GetComponent<UIGrid>());
			MEUIMng mng = Find(ui, "").gameObject.AddComponent<MEUIMng>();
			Placeholders.Wire(mng, "m_InfoBarBase", Find(ui, "InfoBar").gameObject);
			Placeholders.Wire(mng, "m_List", meList);
			Placeholders.Wire(mng, "m_Chara", Find(ui, "Chara").gameObject.AddComponent<MEUIChara>());
			Placeholders.Wire(mng, "m_Detail", Find(ui, "Detail").gameObject.AddComponent<MEUICardDetail>());
			Placeholders.Wire(mng, "m_MedalNumObj", Find(ui, "Medal").gameObject);
			Placeholders.Wire(mng, "m_MedalNum", Find(ui, "Medal/Label_Medal").GetComponent<UILabel>());
			Placeholders.Wire(mng, "m_AtlasLoader", scene.AddComponent<AtlasLoader>());
			Placeholders.Wire(sceneMedal, "m_UIMng", mng);
			scene.SetActive(true);
		}

		private static Transform Find(GameObject ui, string path)
		{
			return ui.transform.FindChild(path.Length > 0 ? PANEL + "/" + path : PANEL);
		}
	}
}
