// The mission jobs of 003: a started mission quest is walked from Home's quest building (junction, treasure, battle room, exit),
// the battle room's card battle is replayed and returns to the mission, and the mission ends as the code ends it.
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
		private const string BUTTONS = "UI_MissionVer2/Camera/Panel/UI_3DBtn/";
		private const string ARROW = "Home_3DMap/Map/Building/MissionArrow(Clone)";

		[Fact]
		public void TheQuestBuildingLeadsThroughTheMissionAndItsCardBattle()
		{
			using var game = new GameSession();
			game.RegisterToHome("Walker");
			StartMissionQuest(game);
			GiveFieldDeck(game);

			PlayerHost.Execute("press " + ARROW);
			game.RunUntil(() => Application.loadedLevelName == "Mission");
			EngineRuntime.RunFrames(600);
			PlayerHost.Execute("press " + BUTTONS + "Btn_Walk");
			EngineRuntime.RunFrames(600);
			PlayerHost.Execute("press " + BUTTONS + "Btn_JunctionL");
			EngineRuntime.RunFrames(600);
			PlayerHost.Execute("press UIMDummyBtn(Clone)/Button");
			EngineRuntime.RunFrames(300);
			PlayerHost.Execute("touch 480 320");
			EngineRuntime.RunFrames(300);
			PlayerHost.Execute("touch 480 320");
			EngineRuntime.RunFrames(300);
			PlayerHost.Execute("press MUIWnd(Clone)/Button");
			EngineRuntime.RunFrames(300);
			PlayerHost.Execute("press " + BUTTONS + "Btn_Walk");
			EngineRuntime.RunFrames(600);
			PlayerHost.Execute("press " + BUTTONS + "Btn_DoorR");
			EngineRuntime.RunFrames(600);
			PlayerHost.Execute("touch 480 320");
			game.RunUntil(() => GameObject.Find("UI_BattleResult/Camera_Result/Anchor/Button_Next") != null);
			EngineRuntime.RunFrames(300);
			PlayerHost.Execute("press UI_BattleResult/Camera_Result/Anchor/Sprite_OverAll");
			game.RunUntil(() => Application.loadedLevelName == "Mission");
			EngineRuntime.RunFrames(600);
			PlayerHost.Execute("press " + BUTTONS + "Btn_Walk");
			EngineRuntime.RunFrames(600);
			PlayerHost.Execute("press " + BUTTONS + "Btn_Walk");
			EngineRuntime.RunFrames(1200);

			string log = game.Log.ToString();
			System.IO.File.WriteAllText("/tmp/mrun/player.log", log);
			Assert.True(false, "see log " + GameMng.Inst.CurrentCardBattleWin + " " + QuestInfoMng.Inst.GetQuestInfo(2).QuestState + " gp " + GameMng.Inst.PlayerInfo.Value.GP + " scene " + Application.loadedLevelName + " exec " + GameMng.Inst.MissionInfo.ExecMission);
		}

		[Fact]
		public void RetireProbe()
		{
			using var game = new GameSession();
			game.RegisterToHome("Retirer");
			StartMissionQuest(game);
			PlayerHost.Execute("press " + ARROW);
			game.RunUntil(() => Application.loadedLevelName == "Mission");
			EngineRuntime.RunFrames(600);
			PlayerHost.Execute("press " + BUTTONS + "Btn_Walk");
			EngineRuntime.RunFrames(600);
			PlayerHost.Execute("press UI_ShortCutR(Clone)/Anchor/Offset/Button_Exit");
			EngineRuntime.RunFrames(60);
			PlayerHost.Execute("send Dialog_SystemYesNo(Clone) onYes");
			game.RunUntil(() => Application.loadedLevelName == "Home");
			EngineRuntime.RunFrames(300);
			PlayerHost.Execute("press UIFooter(Clone)/Anchor/Offset/Button_bar");
			game.RunUntil(() => Application.loadedLevelName == "Quest");
			EngineRuntime.RunFrames(300);
			PlayerHost.Execute("press " + QUEST_PANEL + "Front/Button_Quest");
			EngineRuntime.RunFrames(120);
			PlayerHost.Execute("press " + QUEST_PANEL + "List/Quest_List_Quest/Quest_Grid/exec_No0002");
			EngineRuntime.RunFrames(120);
			PlayerHost.Execute("press UIQuestDetail(Clone)/Anchor/Panel/QuestDitail/scale/Button_Annulement");
			EngineRuntime.RunFrames(60);
			PlayerHost.Execute("send Dialog_SystemYesNo(Clone) onYes");
			EngineRuntime.RunFrames(600);
			string log = game.Log.ToString();
			System.IO.File.WriteAllText("/tmp/mrun/player.log", log);
			Assert.True(false, "see log scene " + Application.loadedLevelName + " exec " + GameMng.Inst.MissionInfo.ExecMission + " " + QuestInfoMng.Inst.GetQuestInfo(2).QuestState);
		}

		/// <summary>Takes the seed's mission quest (No. 2) on the quest board and goes back Home.</summary>
		private static void StartMissionQuest(GameSession game)
		{
			PlayerHost.Execute("press UIFooter(Clone)/Anchor/Offset/Button_bar");
			game.RunUntil(() => Application.loadedLevelName == "Quest");
			EngineRuntime.RunFrames(300);
			PlayerHost.Execute("press " + QUEST_PANEL + "Front/Button_Quest");
			EngineRuntime.RunFrames(120);
			PlayerHost.Execute("press " + QUEST_PANEL + "List/Quest_List_Quest/Quest_Grid/uncheck_No0002");
			game.RunUntil(() => GameObject.Find("UIQuestDetail(Clone)/Anchor/Panel/QuestDitail/scale/Button_ReceiveOrder") != null);
			EngineRuntime.RunFrames(60);
			PlayerHost.Execute("press UIQuestDetail(Clone)/Anchor/Panel/QuestDitail/scale/Button_ReceiveOrder");
			game.RunUntil(() => GameObject.Find("Dialog_SystemYesNo(Clone)") != null);
			PlayerHost.Execute("send Dialog_SystemYesNo(Clone) onYes");
			game.RunUntil(() => GameObject.Find(QUEST_PANEL + "List/Quest_List_Quest/Quest_Grid/exec_No0002") != null);
			EngineRuntime.RunFrames(60);
			PlayerHost.Execute("press " + QUEST_PANEL + "InfoBar(Clone)/Right_Anchor_Battery/Button_Back");
			EngineRuntime.RunFrames(100);
			PlayerHost.Execute("press " + QUEST_PANEL + "InfoBar(Clone)/Right_Anchor_Battery/Button_Back");
			game.RunUntil(() => Application.loadedLevelName == "Home" && GameObject.Find(ARROW) != null);
			EngineRuntime.RunFrames(100);
		}

		/// <summary>
		/// Makes the player's three strongest cards the field deck through the client's own requests (card_get_list, then
		/// deck_update), as the deck organise screen sends them.
		/// </summary>
		private static void GiveFieldDeck(GameSession game)
		{
			bool listed = false;
			ZALDENEXNetManager.SharedInstance.NetAPI.Card.RequestCardGetList(success => listed = success);
			game.RunUntil(() => listed);
			CardInfo[] cards = GameMng.Inst.PlayerInfo.Card.GetCardAry().OrderByDescending(card => card.BaseCard.TemplateID).Take(3).ToArray();
			bool stored = false;
			ZALDENEXNetManager.SharedInstance.NetAPI.Deck.RequestDeckUpdate(new DeckInfo(cards, 0).Clone(0, true, false, "Field"), success => stored = success);
			game.RunUntil(() => stored);
		}
	}
}
