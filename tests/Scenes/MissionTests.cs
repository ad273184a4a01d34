// The mission jobs of 003: a started mission quest is walked from Home's quest building (junction, treasure, battle room, exit),
// the battle room's card battle is replayed and returns to the mission, the cleared quest's reward is received on the quest
// board (to the present box), the junction's other way passes the floor's corridor events and rooms (and the player's level
// rises), another quest's boss at its floor's exit is fought and its win raises the level, the title goes back into a mission
// left open, a mission is left (retreat) and its quest given up, and a mission whose quest ran out of time gives it up itself.
using System;
using System.Linq;
using Player;
using Tests.TestSupport;
using UnityEngine;
using Xunit;

namespace Tests.Scenes
{
	[Collection(EngineCollection.Name)]
	public class MissionTests
	{
		private const string QUEST_PANEL = "UI_Quest/Camera/Anchor/Panel/";
		private const string QUEST_DETAIL = "UIQuestDetail(Clone)/Anchor/Panel/QuestDitail/scale/";
		private const string ARROW = "Home_3DMap/Map/Building/MissionArrow(Clone)";
		private const string RESULT = "UI_BattleResult/Camera_Result/Anchor/";
		/// <summary>The mission's message window's button.</summary>
		private const string WINDOW = "MUIWnd(Clone)/Button";
		private const int MISSION_QUEST = 2;
		/// <summary>The mission quest whose floor ends at the bosses' exits.</summary>
		private const int BOSS_QUEST = 4;
		/// <summary>A present of a quest's reward (ServerDefine.PRESENT_SENDTYPE_QUEST).</summary>
		private const int QUEST_PRESENT = 6;

		[Fact]
		public void TheQuestBuildingLeadsThroughTheMissionAndItsCardBattle()
		{
			using var game = new GameSession();

			// The quest building's arrow enters the mission; a step leads to the junction, whose left way leads to the treasure.
			int atHome = TakeTheJunctionsLeftWay(game, "Walker", "No0002");
			game.PressWhenShown("UIMDummyBtn(Clone)/Button");
			game.RunUntil(() => GameObject.Find("UITextTreasure(Clone)") != null);
			EngineRuntime.RunFrames(60);
			PlayerHost.Execute("swipe 480 320 480 320");
			PlayerHost.Execute("swipe 480 320 480 320");
			game.PressWhenShown("MUIWnd(Clone)/Button");
			Assert.Equal(1100, GameMng.Inst.PlayerInfo.Value.GP);

			// The battle room's door: the server fights the field deck against the room's zombies and the battle is replayed.
			game.PressWhenShown(GameSession.MISSION_BUTTONS + "Btn_Walk");
			game.FightTheMissionsRoom();
			Assert.Equal("Ruins zombies", GameObject.Find("Face_R/Name_Anchor_R/Battle_Name").GetComponent<UILabel>().text);
			Assert.True(GameMng.Inst.CurrentCardBattleWin);
			PlayerHost.Execute("press " + RESULT + "Sprite_OverAll");
			game.RunUntil(() => Application.loadedLevelName == "Mission");

			// On to the exit, which clears the mission: the quest is cleared (its reward not yet given), and the player is back Home.
			game.PressWhenShown(GameSession.MISSION_BUTTONS + "Btn_Walk");
			game.PressWhenShown(GameSession.MISSION_BUTTONS + "Btn_Walk");
			game.RunUntil(() => Application.loadedLevelName == "Home");
			Assert.Equal(QuestDefine.EState.eClear, QuestInfoMng.Inst.GetQuestInfo(MISSION_QUEST).QuestState);
			Assert.Equal(1100, GameMng.Inst.PlayerInfo.Value.GP);
			Assert.False(GameMng.Inst.MissionInfo.ExecMission);

			// The quest board's cleared quest receives its reward (quest_gain_bonus): the quest is complete, its 10 fame exp are
			// added and its 100 GP is a quest present in the box, which gives it once taken.
			EngineRuntime.RunFrames(300);
			ToQuestBoard(game);
			game.PressWhenShown(QUEST_PANEL + "List/Quest_List_Quest/Quest_Grid/_No0002");
			game.PressWhenShown(QUEST_DETAIL + "Button_ReceiveReward");
			// The completed quest leaves the board's quest list for its cleared list.
			game.RunUntil(() => QuestInfoMng.Inst.GetQuestInfo(MISSION_QUEST).QuestState == QuestDefine.EState.eComplete
				&& GameObject.Find(QUEST_PANEL + "List/Quest_List_Quest/Quest_Grid/_No0002") == null);
			GameServer.Player walker = game.Server.Api.FindPlayer(GameMng.Inst.PlayerInfo.PlayerID);
			Assert.Equal(1100L, Convert.ToInt64(walker.Values["Gp"]));
			Assert.Equal(10L, Convert.ToInt64(walker.Values["FameExp"]));
			int present = walker.Presents.Single(box => Convert.ToInt32(box.Value["Type"]) == QUEST_PRESENT).Key;
			Assert.True(game.Request(done => ZALDENEXNetManager.SharedInstance.NetAPI.Present.RequestPresentGain(new[] { present }, done)));
			Assert.Equal(1200L, Convert.ToInt64(walker.Values["Gp"]));
			Assert.Equal(1200, GameMng.Inst.PlayerInfo.Value.GP);

			string log = game.Log.ToString().Substring(atHome);
			AssertInOrder(log, "[Scene] Mission", "[API] mission_get_lastinfo", "[API] mission_step", "[API] mission_step", "[API] mission_process",
				"[API] mission_step", "[API] mission_enter", "[Scene] CardBattle", "[Scene] CardBattle_Asset (additive)", "[Scene] Mission",
				"[API] mission_step", "[API] mission_enter", "[Scene] Home", "[Scene] Quest", "[API] quest_gain_bonus", "[API] quest_get_list");
			GameSession.AssertRanClean(log);
		}

		[Fact]
		public void TheJunctionsRightWayPassesTheFloorsEventsAndRaisesTheLevel()
		{
			using var game = new GameSession();
			game.RegisterToHome("Explorer");
			StartMissionQuest(game);
			int atHome = game.Log.ToString().Length;
			EnterMission(game);
			game.PressWhenShown(GameSession.MISSION_BUTTONS + "Btn_Walk");
			game.PressWhenShown(GameSession.MISSION_BUTTONS + "Btn_JunctionR");

			// The pit: its slider stopped (the triangle button) while the needle is in the clear area gives 50 GP.
			game.PressWhenShown(WINDOW);
			game.RunUntil(() => GameObject.Find("UIFallEvent(Clone)").GetComponentInChildren<MUIFallSlider>().IsSuccess());
			PlayerHost.Execute("key t");
			game.PressWhenShown(WINDOW);
			Assert.Equal(1050, GameMng.Inst.PlayerInfo.Value.GP);

			// The rubble, broken by ten quick taps in its two seconds, gives a medicine; the bomb's blue wire defuses it (50 GP).
			int medicine = GameMng.Inst.PlayerInfo.Value.Item.Medicine_Count;
			WalkToWindow(game);
			for (int tap = 0; tap < 10; tap++)
			{
				PlayerHost.Execute("key t");
			}
			game.PressWhenShown(WINDOW);
			Assert.Equal(medicine + 1, GameMng.Inst.PlayerInfo.Value.Item.Medicine_Count);
			WalkToWindow(game);
			game.PressWhenShown("MUIMine(Clone)/Anchor/Panel/Button_blue");
			game.PressWhenShown(WINDOW);
			Assert.Equal(1100, GameMng.Inst.PlayerInfo.Value.GP);

			// The sensor, tapped while its three lasers are all off (2.7 s after they start), gives 50 GP; its exp raises the
			// level (Tm_player_levelup), and the level up shows.
			WalkToWindow(game);
			EngineRuntime.RunFrames(135);
			PlayerHost.Execute("press MUIDispTouch(Clone)/Button");
			game.PressWhenShown(WINDOW);
			game.RunUntil(() => GameObject.Find("UILevelup(Clone)") != null);
			Assert.Equal(2, GameMng.Inst.PlayerInfo.Level);
			Assert.Equal(1150, GameMng.Inst.PlayerInfo.Value.GP);

			// The food gives 3 energy, the survivor talks, and the camp's rest fills the energy.
			int energy = GameMng.Inst.PlayerInfo.HP;
			WalkToWindow(game);
			Assert.Equal(energy + 2, GameMng.Inst.PlayerInfo.HP);
			game.PressWhenShown(GameSession.MISSION_BUTTONS + "Btn_Walk");
			game.RunUntil(() => EventStage.IsOpenMsgWnd);
			game.RunUntil(() => { PlayerHost.Execute("click 480 320"); return !EventStage.IsOpenMsgWnd; });
			game.PressWhenShown(GameSession.MISSION_BUTTONS + "Btn_Walk");
			game.PressWhenShown(GameSession.MISSION_BUTTONS + "Btn_DoorL");
			game.PressWhenShown(WINDOW);
			game.PressWhenShown(WINDOW);
			Assert.Equal(GameMng.Inst.PlayerInfo.HPMax, GameMng.Inst.PlayerInfo.HP);

			// The byway room leads two hexes on, to the shortcut, which taken leads two more on, to the event room.
			game.PressWhenShown(GameSession.MISSION_BUTTONS + "Btn_Walk");
			game.PressWhenShown(GameSession.MISSION_BUTTONS + "Btn_DoorL");
			game.PressWhenShown(WINDOW);
			WalkToWindow(game);
			game.PressWhenShown("MUIShortcut(Clone)/Anchor/Panel/Button_use");
			game.PressWhenShown(WINDOW);
			game.RunUntil(() => Shown(GameSession.MISSION_BUTTONS + "Btn_DoorR"));

			string log = game.Log.ToString().Substring(atHome);
			AssertInOrder(log, "hex:5 type:eNormalEvent value:1 ", "[API] mission_process", "hex:6 ", "[API] mission_process", "hex:7 ",
				"[API] mission_process", "hex:8 ", "[API] mission_process", "hex:9 ", "hex:10 ", "hex:11 ", "[API] mission_enter", "hex:12 ",
				"[API] mission_enter", "hex:15 ", "[API] mission_process", "hex:17 type:eRoom");
			GameSession.AssertRanClean(log);
		}

		[Fact]
		public void TheExitsBossIsFoughtAndItsWinRaisesTheLevelAndClearsTheMission()
		{
			using var game = new GameSession();
			int atHome = TakeTheJunctionsLeftWay(game, "Slayer", "No0003");

			// The junction's left way ends at the boss's exit: the walk button enters it, the server fights its zombies, and the
			// won battle's exp (its hex's) raises the level, shown after the battle's result.
			game.FightTheMissionsRoom("Btn_Walk");
			game.RunUntil(() => GameObject.Find("UILevelup(Clone)") != null);
			Assert.Equal(2, GameMng.Inst.PlayerInfo.Level);

			// Back in the mission, the won exit clears it: the quest is cleared and the player is back Home.
			game.RunUntil(() => Application.loadedLevelName == "Home");
			Assert.Equal(QuestDefine.EState.eClear, QuestInfoMng.Inst.GetQuestInfo(BOSS_QUEST).QuestState);
			string log = game.Log.ToString().Substring(atHome);
			AssertInOrder(log, "hex:2 type:eLastRoom value:1 ", "[API] mission_enter", "[Scene] CardBattle", "[Scene] Mission", "[Scene] Home");
			GameSession.AssertRanClean(log);
		}

		[Fact]
		public void TheTitleGoesBackIntoAMissionLeftOpen()
		{
			using var game = new GameSession();
			game.RegisterToHome("Returner");
			StartMissionQuest(game);
			// The client keeps its quest save once it has read it at a start: the second start enters the mission from Home.
			game.Restart();
			game.RunUntil(() => Application.loadedLevelName == "Home" && GameObject.Find(ARROW) != null);
			EngineRuntime.RunFrames(100);
			EnterMission(game);
			game.PressWhenShown(GameSession.MISSION_BUTTONS + "Btn_Walk");
			game.RunUntil(() => Shown(GameSession.MISSION_BUTTONS + "Btn_JunctionL"));

			// Closed while the mission runs, the game starts again straight into it, where it was left (the junction).
			game.Restart();
			game.RunUntil(() => Application.loadedLevelName == "Mission");
			game.RunUntil(() => Shown(GameSession.MISSION_BUTTONS + "Btn_JunctionL"));
			string log = game.Log.ToString();
			Assert.DoesNotContain("[Scene] Home", log);
			AssertInOrder(log, "[Scene] Mission", "[API] mission_get_lastinfo", "hex:1 type:eBranch");
			GameSession.AssertRanClean(log.Substring(log.IndexOf("[Scene] Mission", StringComparison.Ordinal)));
		}

		[Fact]
		public void LeavingTheMissionGoesHomeAndGivingUpItsQuestEndsIt()
		{
			using var game = new GameSession();
			game.RegisterToHome("Retirer");
			StartMissionQuest(game);
			int atHome = game.Log.ToString().Length;
			EnterMission(game);
			game.PressWhenShown(GameSession.MISSION_BUTTONS + "Btn_Walk");

			// The shortcut panel's exit leaves the mission for Home; the quest still runs.
			game.PressWhenShown("UI_ShortCutR(Clone)/Anchor/Offset/Button_Exit");
			PlayerHost.Execute("send " + GameSession.DIALOG_YES_NO + " onYes");
			game.RunUntil(() => Application.loadedLevelName == "Home");
			Assert.False(GameMng.Inst.MissionInfo.ExecMission);
			Assert.Equal(QuestDefine.EState.eExec, QuestInfoMng.Inst.GetQuestInfo(MISSION_QUEST).QuestState);

			// Its detail on the quest board gives it up: quest_giveup, and the quest can be taken again.
			EngineRuntime.RunFrames(300);
			ToQuestBoard(game);
			game.PressWhenShown(QUEST_PANEL + "List/Quest_List_Quest/Quest_Grid/exec_No0002");
			game.PressWhenShown(QUEST_DETAIL + "Button_Annulement");
			PlayerHost.Execute("send " + GameSession.DIALOG_YES_NO + " onYes");
			game.RunUntil(() => QuestInfoMng.Inst.GetQuestInfo(MISSION_QUEST).QuestState == QuestDefine.EState.eCheck);

			string log = game.Log.ToString().Substring(atHome);
			AssertInOrder(log, "[Scene] Mission", "[API] mission_step", "[Scene] Home", "[Scene] Quest", "[API] quest_giveup");
			GameSession.AssertRanClean(log);
		}

		[Fact]
		public void AMissionWhoseQuestRanOutOfTimeGivesItUpAndGoesHome()
		{
			using var game = new GameSession();
			game.RegisterToHome("Late");
			StartMissionQuest(game);
			int atHome = game.Log.ToString().Length;
			EnterMission(game);
			game.RunUntil(() => Shown(GameSession.MISSION_BUTTONS + "Btn_Walk"));

			// A week and a day later the quest's time is over: the next step's reply says so, and the mission retires.
			DateTime later = DateTime.UtcNow.AddDays(8);
			game.Server.Api.Clock = () => later;
			game.PressWhenShown(GameSession.MISSION_BUTTONS + "Btn_Walk");
			game.RunUntil(() => Application.loadedLevelName == "Home");
			Assert.Equal(QuestDefine.EState.eCheck, QuestInfoMng.Inst.GetQuestInfo(MISSION_QUEST).QuestState);
			Assert.False(GameMng.Inst.MissionInfo.ExecMission);
			string log = game.Log.ToString().Substring(atHome);
			AssertInOrder(log, "[Scene] Mission", "[API] mission_step", "[API] quest_giveup", "[Scene] Home");
			GameSession.AssertRanClean(log);
		}

		/// <summary>
		/// Takes a mission quest of the seed (by its number on the board: No. 2, or No. 3 with the bosses' exits) on the quest board
		/// and goes back Home, where its building shows the arrow.
		/// </summary>
		private static void StartMissionQuest(GameSession game, string number = "No0002")
		{
			ToQuestBoard(game);
			game.PressWhenShown(QUEST_PANEL + "List/Quest_List_Quest/Quest_Grid/uncheck_" + number);
			game.PressWhenShown(QUEST_DETAIL + "Button_ReceiveOrder");
			game.RunUntil(() => GameObject.Find(GameSession.DIALOG_YES_NO) != null);
			PlayerHost.Execute("send " + GameSession.DIALOG_YES_NO + " onYes");
			game.RunUntil(() => GameObject.Find(QUEST_PANEL + "List/Quest_List_Quest/Quest_Grid/exec_" + number) != null);
			game.PressWhenShown(QUEST_PANEL + "InfoBar(Clone)/Right_Anchor_Battery/Button_Back");
			game.PressWhenShown(QUEST_PANEL + "InfoBar(Clone)/Right_Anchor_Battery/Button_Back");
			game.RunUntil(() => Application.loadedLevelName == "Home" && GameObject.Find(ARROW) != null);
			EngineRuntime.RunFrames(100);
		}

		/// <summary>
		/// A new player (named name) with a field deck takes the mission quest of the number, enters its mission and takes the
		/// junction's left way; the log's length at Home before the mission.
		/// </summary>
		private static int TakeTheJunctionsLeftWay(GameSession game, string name, string number)
		{
			game.RegisterToHome(name);
			StartMissionQuest(game, number);
			game.MakeFieldDeck();
			int atHome = game.Log.ToString().Length;
			EnterMission(game);
			game.PressWhenShown(GameSession.MISSION_BUTTONS + "Btn_Walk");
			game.PressWhenShown(GameSession.MISSION_BUTTONS + "Btn_JunctionL");
			return atHome;
		}

		/// <summary>The footer's bar button to the quest board, and its quest list.</summary>
		private static void ToQuestBoard(GameSession game)
		{
			game.PressToScene("UIFooter(Clone)/Anchor/Offset/Button_bar", "Quest");
			PlayerHost.Execute("press " + QUEST_PANEL + "Front/Button_Quest");
		}

		/// <summary>A step on, to the message window of the next hex's event, which is answered.</summary>
		private static void WalkToWindow(GameSession game)
		{
			game.PressWhenShown(GameSession.MISSION_BUTTONS + "Btn_Walk");
			game.PressWhenShown(WINDOW);
		}

		/// <summary>The quest building's arrow at Home, into the mission.</summary>
		private static void EnterMission(GameSession game)
		{
			PlayerHost.Execute("press " + ARROW);
			game.RunUntil(() => Application.loadedLevelName == "Mission");
		}

		/// <summary>A 3D button of the mission is shown: the scene has set its buttons up and this one is on.</summary>
		private static bool Shown(string button)
		{
			GameObject buttons = GameObject.Find("MBG01/Mdl_Btn");
			return buttons != null && buttons.GetComponent<MUI3DBtnMng>() != null && GameObject.Find(button) != null;
		}

		private static void AssertInOrder(string log, params string[] lines)
		{
			int at = 0;
			foreach (string line in lines)
			{
				int found = log.IndexOf(line, at, StringComparison.Ordinal);
				Assert.True(found >= 0, "missing in order: " + line);
				at = found + line.Length;
			}
		}
	}
}
