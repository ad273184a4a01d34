// The first-play tutorial of 003, on the server started with seed-tutorial.json: from Title a new player plays the fixed
// first hunt, whose result counts the chapter; the second hunt is counted when it starts; the field deck is made on the deck
// screen, and the practice card battle that follows replays its shipped log; the mission quest's dungeon (its start talk, the
// tutorial door) and its reward lead on to the arena chapter (its deck slid over to in the deck editor, its league's three
// battles); and the merge, the cocktail and the prologue end the tutorial, after which Home is the normal one. Each chapter
// counted sends player_increment_tutorial. The second and third tests start from the seed's count, as a player who played
// the chapters before comes back to them, and run the chapters after it in one go.
using System;
using System.Text.Json.Nodes;
using Player;
using Tests.TestSupport;
using UnityEngine;
using Xunit;
using static Tests.TestSupport.GameSession;

using TEvent = TutorialDefine.ETutorialEvent;

namespace Tests.Scenes
{
	[Collection(EngineCollection.Name)]
	public class TutorialTests
	{
		private const string SEED = "seed-tutorial.json";
		private const string INCREMENT = "[API] player_increment_tutorial";
		private const string HOME_TUTORIAL = "UI_Tutorial_Home(Clone)/";
		private const string SHOOT = "UIHunt/UICamera/Anchor/Panel/UI_Main/AnchorR/Button_Shoot";
		private const string MERGE = "UI_ZombieMergeEmpower/Camera/Panel/";
		private const string QUEST_PANEL = "UI_Quest/Camera/Anchor/Panel/";
		private const string QUEST_DETAIL = "UIQuestDetail(Clone)/Anchor/Panel/QuestDitail/scale/";
		private const string DECK = "UI_DeckOrganize/Camera/Anchor/Panel/";
		private const string RIVALS = "UIColRivalList(Clone)/Anchor/Panel/Popup_MatuhingList/Scroll/Grid/";

		[Fact]
		public void ANewPlayerStartsWithTheFixedFirstHuntWhoseResultCountsTheChapter()
		{
			using var game = new GameSession(null, SEED);
			// The tutorial player has its decks: Home asks for none.
			game.Register("Tutee");
			game.RunUntil(() => Application.loadedLevelName == "Hunt");
			Assert.Contains("[API] hunt_get_list", game.Log.ToString());
			ReadTheHuntsGuide();
			// The starter field deck's five cards are hunted one by one: nine shots (the later cards take two and three hits).
			for (int shot = 0; shot < 9; shot++)
			{
				AimAndShoot();
			}
			game.RunUntil(() => Application.loadedLevelName == "HuntResult");
			Assert.DoesNotContain("[API] hunt_end", game.Log.ToString());
			HomeFromTheResult(game);

			Assert.Contains(INCREMENT, game.Log.ToString());
			Assert.Equal(1, GameMng.Inst.PlayerInfo.TutorialCount);
			// Home tells of the second hunt and points at the hunt button, the only footer button on.
			Assert.Equal((int)TEvent.Hunt2Start, TutorialMng.Inst.GetDone());
			Assert.NotNull(GameObject.Find(HOME_TUTORIAL + "Arrow_Hunt"));
			Assert.True(HomeTutorialMng.checkFooterButtonActiveAtTutorial(TutorialDefine.EBtn.eHunt));
			Assert.False(HomeTutorialMng.checkFooterButtonActiveAtTutorial(TutorialDefine.EBtn.eCard));
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		[Fact]
		public void TheSecondHuntIsCountedWhenItStartsTheFieldDeckWhenItIsSentAndThePracticeBattleFollows()
		{
			using var game = new GameSession(seed => seed["new_player"]["TutorialCount"] = 1, SEED);
			game.Register("Tutee");
			ArriveHome(game);
			game.PressToScene("UIFooter(Clone)/Anchor/Offset/Button_hunt", "HuntSelectV2");
			for (int i = 0; i < 4; i++)
			{
				Do("click 10 10", 60);
			}
			Do("press UIRevolverHuntField(Clone)/Revolver/_Center", 200);
			// The course window's tutorial talks, then leaves only the normal course on.
			Do("press UICoursePopup(Clone)/Window_Tutorial/Button_NomalCourse", 100);
			Do("send " + GameSession.DIALOG_YES_NO + " onYes", 0);
			game.RunUntil(() => Application.loadedLevelName == "Hunt");
			string log = game.Log.ToString();
			Assert.True(log.IndexOf(INCREMENT) < log.IndexOf("[API] hunt_start"));
			Assert.Equal(2, GameMng.Inst.PlayerInfo.TutorialCount);
			// A plain hunt (the guide read on, no kill) up to its time and its result; its return goes Home.
			ReadTheHuntsGuide();
			HomeFromTheResult(game);

			// Home's next chapter: the field deck, from the card menu's deck screen.
			Assert.Equal((int)TEvent.eDeckFieldEdit, TutorialMng.Inst.GetDone());
			Assert.NotNull(GameObject.Find(HOME_TUTORIAL + "Arrow_Deadman"));
			game.PressToScene("UIFooter(Clone)/Anchor/Offset/Button_deadman", "ZombieSelect");
			game.PressToScene("UI_ZombieSelect/Camera/Anchor/Panel/Button_Deck", "DeckOrganize");
			// The deck tutorial points at the auto edit; its OK lets the screen be left, which sends the deck and the count.
			Do("press UI_DeckTopMenu(Clone)/Others/Button_Auto", 60);
			Do("press UIAutoEdit(Clone)/Anchor/Panel/AutoEditPopup/Ok", 60);
			Do("press UI_DeckOrganize/Camera/Anchor/Panel/Infobar/Infobar(Clone)/Right_Anchor_Battery/Button_Back", 0);
			game.RunUntil(() => Application.loadedLevelName == "Home");
			Assert.Contains("[API] deck_update", game.Log.ToString());
			Assert.Equal(3, GameMng.Inst.PlayerInfo.TutorialCount);
			// The tutorial auto edit took every card but the two the startup table leaves out (the merge's materials).
			Assert.Equal(GameMng.Inst.PlayerInfo.Card.Num - 2, GameMng.Inst.PlayerInfo.Deck.FieldDeck.DeckNum);

			// Home's talk leads straight to the practice battle.
			game.RunUntil(() => Application.loadedLevelName == "CardBattle");
			Assert.Equal("TUTORIAL_PRACTICE_RIVAL_NAME", TutorialMng.Inst.Colosseum.GetPracticeDeckInfo().enemy_name);
			Assert.Equal(40, TutorialMng.Inst.Colosseum.BattleMng.BattleLog.Length);
			PlayTheBattle();
			ArriveHome(game);
			Assert.Contains(INCREMENT, game.Log.ToString());
			Assert.Equal(4, GameMng.Inst.PlayerInfo.TutorialCount);
			Assert.Equal((int)TEvent.eStartMission, TutorialMng.Inst.GetDone());
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		[Fact]
		public void TheMissionQuestItsDungeonAndRewardLeadToTheArenaAndTheMergeTheCocktailAndThePrologueEndTheTutorial()
		{
			using var game = new GameSession(seed => seed["new_player"]["TutorialCount"] = 4, SEED);
			game.Register("Tutee");
			ArriveHome(game);
			Do("press UIFooter(Clone)/Anchor/Offset/Button_bar", 300);
			Do("press " + QUEST_PANEL + "Front/Button_Quest", 100);
			Do("press " + QUEST_PANEL + "List/Quest_List_Quest/Quest_Grid/uncheck_No0002", 100);
			Do("press " + QUEST_DETAIL + "Button_ReceiveOrder", 30);
			Do("send " + GameSession.DIALOG_YES_NO + " onYes", 0);
			ArriveHome(game);
			Assert.Equal(5, GameMng.Inst.PlayerInfo.TutorialCount);

			// The dungeon: its start talk (two notices), the tutorial door's talk counts the chapter, the room, the exit.
			Do("press Home_3DMap/Map/Building/MissionArrow(Clone)", 0);
			game.RunUntil(() => Application.loadedLevelName == "Mission");
			EngineRuntime.RunFrames(600);
			Do("send Dialog_SystemOk(Clone) onOk", 100);
			Do("send Dialog_SystemOk(Clone) onOk", 100);
			Do("press " + MISSION_BUTTONS + "Btn_Walk", 600);
			Do("send Dialog_SystemOk(Clone) onOk", 100);
			Assert.Equal(6, GameMng.Inst.PlayerInfo.TutorialCount);
			Do("press " + MISSION_BUTTONS + "Btn_DoorR", 600);
			Do("press " + MISSION_BUTTONS + "Btn_Walk", 600);
			Do("press " + MISSION_BUTTONS + "Btn_Walk", 0);
			ArriveHome(game);

			// The cleared quest's reward on the quest board counts the chapter; then Home points at the arena.
			Do("press UIFooter(Clone)/Anchor/Offset/Button_bar", 300);
			Do("press " + QUEST_PANEL + "Front/Button_Quest", 100);
			foreach (Transform row in GameObject.Find(QUEST_PANEL + "List/Quest_List_Quest/Quest_Grid").transform)
			{
				if (row.name.EndsWith("No0002"))
				{
					Do("press " + QUEST_PANEL + "List/Quest_List_Quest/Quest_Grid/" + row.name, 100);
				}
			}
			Do("press " + QUEST_DETAIL + "Button_ReceiveReward", 300);
			ArriveHome(game);
			Assert.Contains("[API] quest_gain_bonus", game.Log.ToString());
			Assert.Equal(7, GameMng.Inst.PlayerInfo.TutorialCount);
			Assert.Equal((int)TEvent.eInColiseum, TutorialMng.Inst.GetDone());
			Assert.True(HomeTutorialMng.checkFooterButtonActiveAtTutorial(TutorialDefine.EBtn.eColosseum));

			// The arena's guide leads to the deck editor: its pages slid over to the arena deck (a finger held on the first page
			// while it moves left), the arena deck button, the auto edit for the beginner league; leaving sends it and counts.
			game.PressToScene("UIFooter(Clone)/Anchor/Offset/Button_colosseum", "Colosseum");
			game.PressToScene("UIColOption(Clone)/Anchor/Btn_Edit", "DeckOrganize");
			Do("swipe " + DECK + "DeckTop/List/Grid/DeckPanel000 -300 0");
			Do("press UI_DeckTopMenu(Clone)/Decks/Button_Arena");
			Do("press UI_DeckTopMenu(Clone)/Others/Button_Auto");
			Do("press UI_TutorialLeagureWind(Clone)/Anchor/Panel/Obj/Btn_Beginner");
			Do("press UIAutoEdit(Clone)/Anchor/Panel/AutoEditPopup/Ok");
			game.PressToScene(DECK + "Infobar/Infobar(Clone)/Right_Anchor_Battery/Button_Back", "Colosseum");
			Assert.Equal(8, GameMng.Inst.PlayerInfo.TutorialCount);
			// The league's three battles replay the shipped logs; the third counts the chapter and leads to the result.
			Do("press UI Colosseum/Camera/Anchor/Panel/LeaguePanel/League_0", 300);
			for (int rival = 0; rival < 3; rival++)
			{
				game.PressToScene(RIVALS + "r_0000" + rival + "/Button_Battle", "CardBattle");
				PlayTheBattle();
				game.RunUntil(() => Application.loadedLevelName != "CardBattle");
				EngineRuntime.RunFrames(300);
			}
			Assert.Equal("ColosseumResult", Application.loadedLevelName);
			Assert.Equal(9, GameMng.Inst.PlayerInfo.TutorialCount);
			Do("press UI_ColosseumResult/Camera/Anchor/Panel/NextButton", 300);
			game.PressToScene("UI_ColosseumResult/Camera/Anchor/Panel/NextButton", "Colosseum");
			game.PressToScene("UI Colosseum/Camera/Anchor/Panel/InfoBar(Clone)/Right_Anchor_Battery/Button_Back", "Home");
			EngineRuntime.RunFrames(300);
			Assert.Equal((int)TEvent.eMergeButton, TutorialMng.Inst.GetDone());

			ToMergeScreen(game);
			// The merge: the material picked (the select button comes on with it), the merge carried out and its result left.
			Do("press " + MERGE + "Buttons/Button_Merge", 200);
			Do("press " + MERGE + "SacrificeList/Multi", 200);
			Do("press UICardScroll(Clone)/ScrollList/grid/Items/SelCard0", 200);
			Do("press " + MERGE + "Mergecost/Button_Select", 200);
			Do("press " + MERGE + "Mergecost/Button_Exec", 0);
			game.RunUntil(() => Application.loadedLevelName == "ZombieMergeResult");
			// Once its animations have played, one touch leaves the result.
			EngineRuntime.RunFrames(600);
			Do("press UI_ZombieMergeResult/Camera/Panel/PanelTouch", 0);
			ArriveHome(game);
			Assert.Contains("[API] card_fusion", game.Log.ToString());
			Assert.Equal(10, GameMng.Inst.PlayerInfo.TutorialCount);

			// The cocktail: the empower button, an attack gem given.
			ToMergeScreen(game);
			Do("press " + MERGE + "Buttons/Button_Empower", 300);
			Do("press " + MERGE + "CocktailList/Cocktail2", 300);
			Do("press UICocktail(Clone)/Anchor/Panel/Btn_OK", 300);
			Do("send Dialog_SystemOk(Clone) onOk", 300);
			Assert.Equal((int)TEvent.eBeforePrologue, TutorialMng.Inst.GetDone());

			// Home's prologue plays its movie once and leads to the quest board, whose talk ends the tutorial.
			Do("press InfoBar(Clone)/Right_Anchor_Battery/Button_Back", 0);
			game.RunUntil(() => Application.loadedLevelName == "Quest");
			game.RunUntil(() => GameMng.Inst.PlayerInfo.IsTutorialEnd);
			EngineRuntime.RunFrames(300);
			game.PressToScene(QUEST_PANEL + "InfoBar(Clone)/Right_Anchor_Battery/Button_Back", "Home");

			string log = game.Log.ToString();
			Assert.Single(log.Split('\n'), line => line.Contains("PlayFullScreenMovie"));
			Assert.Contains("[Log] [AdXCtrl] TutorialClear", log);
			Assert.Equal(11, GameMng.Inst.PlayerInfo.TutorialCount);
			Assert.True(TutorialMng.Inst.IsEnd);
			// The normal Home: no tutorial overlay, every footer button on.
			Assert.Null(GameObject.Find("UI_Tutorial_Home(Clone)"));
			Assert.True(HomeTutorialMng.checkFooterButtonActiveAtTutorial(TutorialDefine.EBtn.eColosseum));
			Assert.DoesNotContain("[Exception]", log);
		}

		private static void ArriveHome(GameSession game)
		{
			game.RunUntil(() => Application.loadedLevelName == "Home");
			EngineRuntime.RunFrames(300);
		}

		/// <summary>The hunt's start: its guide talk read on with taps.</summary>
		private static void ReadTheHuntsGuide()
		{
			EngineRuntime.RunFrames(600);
			for (int i = 0; i < 4; i++)
			{
				Do("click 480 320", 100);
			}
		}

		/// <summary>Once the hunt's result shows, its return button, to Home.</summary>
		private static void HomeFromTheResult(GameSession game)
		{
			game.RunUntil(() => Application.loadedLevelName == "HuntResult");
			EngineRuntime.RunFrames(300);
			Do("press UI_HuntResult/Camera/InfoBar(Clone)/Right_Anchor_Battery/Button_Back", 0);
			ArriveHome(game);
		}

		/// <summary>A tutorial card battle: taps play it on up to its result, which a tap on the result closes.</summary>
		private static void PlayTheBattle()
		{
			for (int i = 0; i < 20 && Application.loadedLevelName == "CardBattle"; i++)
			{
				Do("swipe 480 320 480 320", 300);
				PlayerHost.Execute("press UI_BattleResult/Camera_Result/Anchor/Sprite_OverAll");
			}
		}

		private static void ToMergeScreen(GameSession game)
		{
			game.PressToScene("UIFooter(Clone)/Anchor/Offset/Button_deadman", "ZombieSelect");
			game.PressToScene("UI_ZombieSelect/Camera/Anchor/Panel/Button_Merge", "ZombieMergeEmpower");
		}

		/// <summary>
		/// Turns the view (a finger dragged across the screen) towards the enemy until it is in the sight, shoots, puts the
		/// won card away (taps) and reads on (a tap on the guide).
		/// </summary>
		private static void AimAndShoot()
		{
			for (int turn = 0; turn < 12 && !(UnityEngine.Object.FindObjectOfType<UITarget>().IsTarget && GameObject.Find(SHOOT) is GameObject shoot
				&& shoot.GetComponent<UIImageButton>().enabled); turn++)
			{
				Transform eye = GameObject.Find("First Person Controller/Main Camera").transform;
				HEnemyBase enemy = UnityEngine.Object.FindObjectOfType<HEnemyBase>();
				bool right = enemy == null || Vector3.Cross(eye.forward, enemy.transform.position - eye.position).y > 0;
				Do(right ? "swipe 480 320 520 320" : "swipe 520 320 480 320", 30);
			}
			Do("press " + SHOOT, 200);
			Do("swipe 480 320 480 320", 100);
			Do("swipe 480 320 480 320", 100);
			Do("click 480 320", 100);
		}
	}
}
