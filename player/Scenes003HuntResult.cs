// Scene table of 003_ZALDENEX's hunt result: "HuntResult" (SceneHuntResult and the UI_HuntResult screen HRUIMng sets up)
// and the placeholder prefabs it loads (a won card of the grid, the present window and its friend row, the back button's arrow).
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// "HuntResult": "UI_HuntResult" (UIRoot, its camera and panel with what HRUIMng and its parts find: the money and sale
	/// labels and their tween, the auto-sell toggle pressed as "Button_CardAutoSell_R_SP/Button_CardAutoSell_SP" with
	/// its Animator, the result popup's counts by rarity and its "new" mark, the card row "CardSample/Grid" with its
	/// drag panel and the two scroll marks) and the SceneHuntResult object (INFO_BAR = the info bar placeholder, CARD =
	/// the card prefab). Placeholder prefabs: "HuntResult/Card" (HRUICard with its card and new-mark sprites and the gear
	/// parts), "HuntResult/UI_HuntPresent" and "HuntResult/List/FriendList" (the window that sends a rare card to a friend,
	/// and one friend of its list) and "Tutorial/Icon_Triangle_Return" (the arrow at the back button); the scroll bar
	/// "Merge/UIScrollbar" is the card menu's (Scenes003CardMenu).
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
		}

		private static void BuildHuntResult()
		{
			GameObject ui = SceneTable.Root("UI_HuntResult", typeof(UIRoot));
			Placeholders.Build(ui, "Camera:Camera,UICamera", "Camera/Anchor:UIAnchor", "Camera/Anchor/Panel:UIPanel",
				PANEL + "BoltNum_Anchor/BoltNum_Tween:TweenPosition", PANEL + "BoltNum_Anchor/BoltNum_Tween/BoltNum/Label_BoltNum:UILabel",
				PANEL + "BoltNum_Anchor/BoltNum_Tween/SellResult/Label_BoltNum:UILabel", PANEL + "Button_CardAutoSell_R",
				PANEL + "Button_CardAutoSell_R_SP/Button_CardAutoSell_SP/Button_CardAutoSell_SP:Animator",
				PANEL + "Popup_HuntResult/Text_NewGet", PANEL + "Popup_HuntResult/Goukei/Label_get:UILabel",
				PANEL + "CardSample:UIPanel,UIDraggablePanel", PANEL + "CardSample/Grid", PANEL + "ScrollOK_L:UISprite", PANEL + "ScrollOK_R:UISprite");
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
			scene.SetActive(true);
		}
	}
}
