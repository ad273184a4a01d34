// Placeholder prefabs of 003_ZALDENEX's first-play tutorial: the parts the tutorial's own classes load over the scenes of
// the other areas (Home's tutorial overlay, ...).
using System.Runtime.CompilerServices;
using UnityEngine;

namespace Player
{
	/// <summary>
	/// "Home/UI_Tutorial_Home": HomeUITutorial with its four footer arrows (hunt, arena, bar, card menu), the quest icon's
	/// message and the three backgrounds (black, the character's, the opening's) wired. "Hunt000.prefab": the first
	/// ground's map with its roof spawn points. "CardBattle/UI_Tutorial_Battle": CBUITutorial's fast-forward mark. "Quest/UI_Tutorial_Quest": the
	/// quest board's tutorial; "Quest/Icon_Triangle_Quest": its arrow at the front's quest button.
	/// "DeckOrganize/Tutorial/*": the deck screen's tutorial arrows and league window. "Mission/Tutorial/UI_Tutorial_Mission": the dungeon's
	/// tutorial highlight. "Merge/UI/Icon_Triangle_CocktailList": the cocktail tutorial's arrow.
	/// "Colosseum/UI_Tutorial_Coliseum", "Colosseum/Icon_Triangle_Nyuujou" and "Colosseum/Tutorial_RivalPointFrame": the arena
	/// tutorial's overlay, battle arrow and rival bonus frame.
	/// </summary>
	internal static class Scenes003Tutorial
	{
		[ModuleInitializer]
		internal static void Register()
		{
			Placeholders.Register("Home/UI_Tutorial_Home", BuildHomeTutorial);
			Placeholders.Register("Hunt000.prefab", BuildHuntMap);
			Placeholders.Register("Quest/UI_Tutorial_Quest", BuildQuestTutorial);
			Placeholders.Register("Quest/Icon_Triangle_Quest");
			// The deck screen's tutorial arrows: at the arena deck button, at the auto edit button, and the slide arrow.
			Placeholders.Register("DeckOrganize/Tutorial/Icon_Triangle_ArenaButton");
			Placeholders.Register("DeckOrganize/Tutorial/Icon_Triangle_AutoButton");
			Placeholders.Register("DeckOrganize/Tutorial/Icon_SlideArrow");
			Placeholders.Register("DeckOrganize/Tutorial/Icon_Triangle_AutoEdit");
			// The deck screen's league window while the tutorial runs (UIColosseumTypeWnd) and its arrow at the beginner league.
			Placeholders.Register("DeckOrganize/Tutorial/UI_TutorialLeagureWind", BuildTutorialLeagueWindow);
			Placeholders.Register("DeckOrganize/Tutorial/Icon_Triangle_Beginner");
			// The merge screen's tutorial arrow at the cocktail window's gem list.
			Placeholders.Register("Merge/UI/Icon_Triangle_CocktailList");
			// The arena's tutorial: the arrows at the deck and character buttons, and the panel over the arena that
			// UIColosseumTutorial shows and hides; its arrow at a rival's battle button.
			Placeholders.Register("Colosseum/UI_Tutorial_Coliseum", "Panel/Anchor/Icon/Icon_Triangle_Party", "Panel/Anchor/Icon/Icon_Triangle_Chara",
				"Panel/ColiPanel");
			Placeholders.Register("Colosseum/Icon_Triangle_Nyuujou");
			// The blinking frame over a tutorial rival's bonus points.
			Placeholders.Register("Colosseum/Tutorial_RivalPointFrame", ":UISprite");
			// The dungeon's tutorial highlight (MUITutorial puts it under the header's energy gauge).
			Placeholders.Register("Mission/Tutorial/UI_Tutorial_Mission");
			// The card battle's tutorial mark (the fast-forward arrow and text), under an anchor given the battle's 2D camera.
			Placeholders.Register("CardBattle/UI_Tutorial_Battle", "Anchor:UIAnchor", "Anchor/Panel:CBUITutorial", "Anchor/Panel/Icon_Triangle_Hayaokuri",
				"Anchor/Panel/Text_Fast:UISprite");
		}

		/// <summary>
		/// The map of the first ground (the tutorial's first hunt plays on it, ParamManager.GetTmHuntList_tutorial): its two
		/// roof spawn points, the second of which the tutorial's last enemy comes from (HEnemyEmitter.GetCreateTutorialPos),
		/// on the ground ahead of the player.
		/// </summary>
		private static void BuildHuntMap(GameObject root)
		{
			for (int i = 0; i < 2; i++)
			{
				GameObject roof = Placeholders.Child(root, "EnemyEmitRoofPos" + i);
				roof.tag = "EnemyEmitRoofPos";
				roof.transform.localPosition = new Vector3(i == 0 ? -4f : 4f, 0f, 13f);
			}
		}

		/// <summary>
		/// The tutorial's window of the hunt's course popup (UICourseWndCtrl._TutoView, used until the tutorial ends):
		/// UICourseWndView_Tutorial on "Window_Tutorial" with the course sprites, ticket labels and fever gauge the
		/// course view fills, its three arrows, and the normal ("Button_NomalCourse", the one it leaves on) and special
		/// course buttons, whose colliders it turns off while it talks; the popup's open/close action.
		/// </summary>
		internal static void BuildCourseTutorialView(GameObject root)
		{
			GameObject window = Placeholders.Child(root, "Window_Tutorial");
			Placeholders.Build(window, "Label_NormalTicketNum:UILabel", "Label_SpeciallTicketNum:UILabel", "Arrow_Normal", "Arrow_Normalx3",
				"Arrow_Special", "Button_NomalCourse:BoxCollider", "Button_SpecialCourse:BoxCollider");
			Placeholders.Button(window, "Button_NomalCourse", root, "OnSelectNormal");
			Placeholders.Button(window, "Button_SpecialCourse", root, "OnSelectSpecial");
			UICourseWndView_Tutorial view = window.AddComponent<UICourseWndView_Tutorial>();
			Scenes003Hunt.WireCourseView(root, window, view, Scenes003Hunt.COURSE_SPRITES);
			Placeholders.WireAll(view, window, "_arrowNormal:Arrow_Normal", "_arrowNormalx3:Arrow_Normalx3", "_arrowSpecial:Arrow_Special");
			Placeholders.Wire(root.GetComponent<UICourseWndCtrl>(), "_TutoView", view);
		}

		/// <summary>
		/// The tutorial's league window (UIColosseumTypeWnd): the opening scale object "Obj" with the beginner, advanced and
		/// senior league buttons (the tutorial leaves only the beginner's on) and a close button, and its atlas loader.
		/// </summary>
		private static void BuildTutorialLeagueWindow(GameObject root)
		{
			const string OBJ = "Anchor/Panel/Obj/";
			Placeholders.Build(root, "Anchor:UIAnchor", "Anchor/Panel:UIPanel");
			Placeholders.Buttons(root, root, OBJ + "Btn_Beginner:onBeginner", OBJ + "Btn_Advanced:onAdvanced", OBJ + "Btn_Senior:onSenior",
				OBJ + "Button_Close:onClose");
			Placeholders.Wire(root.AddComponent<UIColosseumTypeWnd>(), "_AtlasLoader", root.AddComponent<AtlasLoader>());
		}

		/// <summary>
		/// The quest board's tutorial (QUITutorial on "Panel"): the arrows at the order and detail buttons and the
		/// blinking "touch the quest" sprite (and its Vita twin), wired.
		/// </summary>
		private static void BuildQuestTutorial(GameObject root)
		{
			Placeholders.Build(root, "Panel/Icon_Triangle_jutyu", "Panel/Icon_Triangle_Detail", "Panel/TouchQuest:UISprite", "Panel/TouchQuestVita");
			GameObject panel = root.transform.FindChild("Panel").gameObject;
			QUITutorial tutorial = panel.AddComponent<QUITutorial>();
			Placeholders.WireAll(tutorial, panel, "m_TouchQuest:TouchQuest", "TouchQuestVita:TouchQuestVita");
		}

		private static void BuildHomeTutorial(GameObject root)
		{
			Placeholders.Build(root, "Arrow_Hunt", "Arrow_Areana", "Arrow_Bar", "Arrow_Deadman", "QuestIconMes", "QuestIconMesVita",
				"BG_Black:UISprite", "BG_Chara:UISprite", "BG_Opening:UISprite");
			HomeUITutorial tutorial = root.AddComponent<HomeUITutorial>();
			Placeholders.WireAll(Placeholders.New(tutorial, "m_Arrows"), root, "_Hunt:Arrow_Hunt", "_Areana:Arrow_Areana",
				"_Bar:Arrow_Bar", "_Deadman:Arrow_Deadman");
			Placeholders.WireAll(tutorial, root, "m_QuestIconMes:QuestIconMes", "m_QuestIconMesVita:QuestIconMesVita",
				"m_UISprite_Black:BG_Black", "m_UISprite_BG:BG_Chara", "m_UISprite_OpBG:BG_Opening");
		}
	}
}
