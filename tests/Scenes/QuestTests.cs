// The scene jobs of the Quest area: the quest board (J14), the card menu (J19) and deck organise (J18), reached from Home.
using Player;
using Tests.TestSupport;
using UnityEngine;
using Xunit;

namespace Tests.Scenes
{
	[Collection(EngineCollection.Name)]
	public class QuestTests
	{
		private const string PANEL = "UI_Quest/Camera/Anchor/Panel/";

		[Fact]
		public void HomesQuestButtonOpensTheQuestBoard()
		{
			using var game = new GameSession();
			game.RegisterToHome("Quester");
			int atHome = game.Log.ToString().Length;

			PlayerHost.Execute("press UIFooter(Clone)/Anchor/Offset/Button_bar");
			game.RunUntil(() => Application.loadedLevelName == "Quest");
			EngineRuntime.RunFrames(300);
			// The front screen's quest button opens the board's list, which shows the server's quest (new: not read yet).
			PlayerHost.Execute("press " + PANEL + "Front/Button_Quest");
			EngineRuntime.RunFrames(120);
			Transform panel = GameObject.Find(PANEL.TrimEnd('/')).transform;
			Assert.False(panel.FindChild("Front").gameObject.activeSelf);
			Assert.Equal(Vector3.zero, panel.FindChild("List").localPosition);
			GameObject row = GameObject.Find(PANEL + "List/Quest_List_Quest/Quest_Grid/uncheck_No0001");
			Assert.Equal("Hunt 3 zombies", row.transform.FindChild("Label_Name").GetComponent<UILabel>().text);

			// Its detail takes the order: quest_start reaches the server, and the list shows the quest under way.
			PlayerHost.Execute("press " + PANEL + "List/Quest_List_Quest/Quest_Grid/uncheck_No0001");
			game.RunUntil(() => GameObject.Find("UIQuestDetail(Clone)/Anchor/Panel/QuestDitail/scale/Button_ReceiveOrder") != null);
			EngineRuntime.RunFrames(60);
			PlayerHost.Execute("press UIQuestDetail(Clone)/Anchor/Panel/QuestDitail/scale/Button_ReceiveOrder");
			game.RunUntil(() => GameObject.Find("Dialog_SystemYesNo(Clone)") != null);
			PlayerHost.Execute("send Dialog_SystemYesNo(Clone) onYes");
			game.RunUntil(() => GameObject.Find(PANEL + "List/Quest_List_Quest/Quest_Grid/exec_No0001") != null);
			Assert.Equal(QuestDefine.EState.eExec, QuestInfoMng.Inst.GetQuestInfo(1).QuestState);

			string log = game.Log.ToString().Substring(atHome);
			Assert.Contains("[API] quest_get_list", log);
			Assert.DoesNotContain("[Exception]", log);
			AssertOnlyMissingArtErrors(log);
		}

		[Fact]
		public void ClosingANewQuestsDetailMarksItRead()
		{
			using var game = new GameSession();
			game.RegisterToHome("Reader");
			PlayerHost.Execute("press UIFooter(Clone)/Anchor/Offset/Button_bar");
			game.RunUntil(() => Application.loadedLevelName == "Quest");
			EngineRuntime.RunFrames(300);
			PlayerHost.Execute("press " + PANEL + "Front/Button_Quest");
			EngineRuntime.RunFrames(120);
			int atList = game.Log.ToString().Length;

			PlayerHost.Execute("press " + PANEL + "List/Quest_List_Quest/Quest_Grid/uncheck_No0001");
			game.RunUntil(() => GameObject.Find("UIQuestDetail(Clone)/Anchor/Panel/QuestDitail/scale/Button_Erase") != null);
			EngineRuntime.RunFrames(60);
			PlayerHost.Execute("press UIQuestDetail(Clone)/Anchor/Panel/QuestDitail/scale/Button_Erase");
			game.RunUntil(() => QuestInfoMng.Inst.GetQuestInfo(1).QuestState == QuestDefine.EState.eCheck);
			EngineRuntime.RunFrames(60);

			string log = game.Log.ToString().Substring(atList);
			Assert.Contains("[API] quest_read", log);
			Assert.DoesNotContain("[Exception]", log);
			AssertOnlyMissingArtErrors(log);
		}

		[Fact]
		public void HomesCardButtonOpensTheCardMenu()
		{
			using var game = new GameSession();
			game.RegisterToHome("Carder");
			int atHome = game.Log.ToString().Length;

			PlayerHost.Execute("press UIFooter(Clone)/Anchor/Offset/Button_deadman");
			game.RunUntil(() => Application.loadedLevelName == "ZombieSelect");
			EngineRuntime.RunFrames(300);

			string log = game.Log.ToString().Substring(atHome);
			Assert.Contains("[API] coin_get_coin_shop_list", log);
			Assert.DoesNotContain("[Error]", log);
			Assert.DoesNotContain("[Exception]", log);
		}

		/// <summary>The quest icon's atlas is art the server has no pack for: the icon manager logs it and the icon stays blank.</summary>
		private static void AssertOnlyMissingArtErrors(string log)
		{
			foreach (string line in log.Split('\n'))
			{
				Assert.True(!line.StartsWith("[Error]") || line == "[Error] [CharaIconTextureManager] No File!! : AT_Chara_face", line);
			}
		}
	}
}
