// Scene table of 003_ZALDENEX's hunt result: "HuntResult" (SceneHuntResult and the UI_HuntResult screen HRUIMng sets up)
// and the placeholder prefabs it loads (a won card of the grid, the present window and its friend row, the back button's arrow, the
// stars of the fever gauge).
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// "HuntResult": "UI_HuntResult" (UIRoot, its camera and panel with what HRUIMng and its parts find: the money and sale
	/// labels and their tween, the auto-sell toggle pressed as "Button_CardAutoSell_R_SP/Button_CardAutoSell_SP" with its
	/// Animator, the result popup's counts by rarity and its "new" mark, the card row "CardSample/Grid" with its drag panel, the
	/// two scroll marks and the fever gauge) and the SceneHuntResult object (INFO_BAR = the info bar placeholder, CARD = the card
	/// prefab, m_FeverGauge = the fever gauge). Placeholder prefabs: "HuntResult/Card" (HRUICard with its card and new-mark
	/// sprites and the gear parts), "HuntResult/UI_HuntPresent" and "HuntResult/List/FriendList" (the window that sends a rare
	/// card to a friend, and one friend of its list), "Tutorial/Icon_Triangle_Return" (the arrow at the back button) and
	/// "HuntResult/GaugeUpRare3" and "4" (the stars that fly into the fever gauge); the scroll bar "Merge/UIScrollbar" is the
	/// card menu's (Scenes003CardMenu).
	/// </summary>
	internal static class Scenes003HuntResult
	{
		private const string PANEL = "Camera/Anchor/Panel/";

		[ModuleInitializer]
		internal static void Register()
		{
			SceneTable.Register("HuntResult", BuildHuntResult);

			Placeholders.Register("HuntResult/Card", root =>
			{
				Placeholders.Build(root, ":EditCardTex", "Sprite_card:UISprite", "NewMark:UISprite", "Gear", "Gear/BG:UISprite",
					"Gear/GearBase:UISprite", "Gear/GearBase2:UISprite", "Gear/GearIcon:UISprite", "Gear/Favorite:UISprite",
					"Gear/Label_Name:UILabel", "Gear/Label_LV:UILabel");
				HRUICard card = root.AddComponent<HRUICard>();
				Placeholders.WireAll(card, root, "m_UISprite_Card:Sprite_card", "m_UISprite_NewMark:NewMark");
				Placeholders.WireAll(Placeholders.New(card, "m_Gear"), root, "m_GameObject:Gear", "m_UISprite_BG:Gear/BG",
					"m_UISprite_GearBase:Gear/GearBase", "m_UISprite_GearBase2:Gear/GearBase2", "m_UISprite_GearIcon:Gear/GearIcon",
					"m_UISprite_FavoriteMark:Gear/Favorite", "m_UILabel_GearName:Gear/Label_Name", "m_UILabel_LV:Gear/Label_LV");
			});
			// The present window (its friend list and its gold/silver titles) and one friend of it (name, count, face, button).
			Placeholders.Register("HuntResult/UI_HuntPresent", "Panel/List_SendSlime:UIPanel,UIDraggablePanel", "Panel/List_SendSlime/Grid:UIGrid",
				"Panel/Text_Gold:UISprite", "Panel/Text_silber:UISprite");
			Placeholders.Register("HuntResult/List/FriendList", ":HRUIPresentList", "Label_Name:UILabel", "Label_Prezent:UILabel",
				"Button_Present:UIButton", "Sprite_Face:UISprite");
			Placeholders.Register("Tutorial/Icon_Triangle_Return");
			// The stars that fly from the ★★★ and ★★★★ points into the fever gauge.
			Placeholders.Register("HuntResult/GaugeUpRare3", ":TweenPosition");
			Placeholders.Register("HuntResult/GaugeUpRare4", ":TweenPosition");
		}

		/// <summary>
		/// The fever gauge of a fever hunt's result (HRUIFeverGauge): the ground's gauge ("Frame/Gauge", its bar, light, level
		/// text, MAX mark and time, and the bar's end "Frame/Gauge/Progress/Bar"), the points the stars fly from, the honeycomb,
		/// the level change effect, the break animation, the slide of "Frame" (whose end tells the gauge), the light's and the
		/// background's fades, and the skip button "Skip".
		/// </summary>
		private static HRUIFeverGauge BuildFeverGauge(GameObject root)
		{
			const string GAUGE = "Frame/Gauge/";
			Placeholders.Build(root, "Frame:TweenPosition", "Frame/Gauge:UIProbabilityGaugeView", GAUGE + "Progress:UISlider", GAUGE + "Progress/Bar",
				GAUGE + "FillLight:UISprite,TweenAlpha", GAUGE + "Text:UISprite", GAUGE + "Max", GAUGE + "Time:UILabel", "Frame/Bg:TweenAlpha",
				"Points/Rare3", "Points/Rare4", "Points/Rare5", "Honeycomb", "ChangeEffect", "Break:Animation");
			Placeholders.WireAll(Placeholders.Find<UIProbabilityGaugeView>(root, "Frame/Gauge"), root, "_ProgressGage:" + GAUGE + "Progress",
				"_sprGageFillLight:" + GAUGE + "FillLight", "_sprTxt_sprProbability:" + GAUGE + "Text", "_maxRoot:" + GAUGE + "Max",
				"_lblTimeLimit:" + GAUGE + "Time");
			Placeholders.Find<TweenPosition>(root, "Frame").eventReceiver = root;
			// The skip button, the honeycomb, the level change effect and the break show once the gauge has started (or broken).
			Placeholders.Button(root, "Skip", root, "SkipDirection");
			foreach (string hidden in new[] { "Skip", "Honeycomb", "ChangeEffect", "Break" })
			{
				root.transform.FindChild(hidden).gameObject.SetActive(false);
			}
			HRUIFeverGauge gauge = root.AddComponent<HRUIFeverGauge>();
			Placeholders.WireAll(gauge, root, "m_GaugeView:Frame/Gauge", "m_effectPointRare3:Points/Rare3", "m_effectPointRare4:Points/Rare4",
				"m_effectPointRare5:Points/Rare5", "m_skipField:Skip", "m_honeycomb:Honeycomb", "m_feverChangeEff:ChangeEffect",
				"m_ProgressBar:" + GAUGE + "Progress/Bar", "m_breakAnim:Break", "m_gaugeInTween:Frame", "m_gaugeLight:" + GAUGE + "FillLight", "m_gaugeBgFadeOff:Frame/Bg");
			return gauge;
		}

		private static void BuildHuntResult()
		{
			GameObject ui = SceneTable.Root("UI_HuntResult", typeof(UIRoot));
			Placeholders.Build(ui, "Camera:Camera,UICamera", "Camera/Anchor:UIAnchor", "Camera/Anchor/Panel:UIPanel",
				PANEL + "BoltNum_Anchor/BoltNum_Tween:TweenPosition", PANEL + "BoltNum_Anchor/BoltNum_Tween/BoltNum/Label_BoltNum:UILabel",
				PANEL + "BoltNum_Anchor/BoltNum_Tween/SellResult/Label_BoltNum:UILabel", PANEL + "Button_CardAutoSell_R",
				PANEL + "Button_CardAutoSell_R_SP/Button_CardAutoSell_SP/Button_CardAutoSell_SP:Animator",
				PANEL + "Popup_HuntResult/Text_NewGet", PANEL + "Popup_HuntResult/Goukei/Label_get:UILabel",
				PANEL + "CardSample:UIPanel,UIDraggablePanel", PANEL + "CardSample/Grid", PANEL + "ScrollOK_L:UISprite", PANEL + "ScrollOK_R:UISprite",
				PANEL + "FeverGauge");
			for (int i = 1; i <= 5; i++)
			{
				Placeholders.Build(ui, PANEL + "Popup_HuntResult/Star" + i + "/Label_get:UILabel", PANEL + "Popup_HuntResult/Star" + i + "/text_tan:UISprite");
			}
			// The toggle's message goes to HRUIMng, which sets itself as its target.
			Placeholders.Button(ui, PANEL + "Button_CardAutoSell_R_SP/Button_CardAutoSell_SP", null, "OnClick");

			GameObject scene = new GameObject("SceneHuntResult");
			scene.SetActive(false);
			SceneHuntResult sceneHuntResult = scene.AddComponent<SceneHuntResult>();
			sceneHuntResult.INFO_BAR = Placeholders.Load("Scene/InfoBar");
			sceneHuntResult.CARD = Placeholders.Load("HuntResult/Card");
			Placeholders.Wire(sceneHuntResult, "m_FeverGauge", BuildFeverGauge(ui.transform.FindChild(PANEL + "FeverGauge").gameObject));
			scene.SetActive(true);
		}
	}
}
