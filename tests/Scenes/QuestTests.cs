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

			string log = game.Log.ToString().Substring(atHome);
			Assert.Contains("[API] quest_get_list", log);
			Assert.DoesNotContain("[Exception]", log);
			// The quest icon's atlas is art the server has no pack for: the icon manager logs it and the icon stays blank.
			foreach (string line in log.Split('\n'))
			{
				Assert.True(!line.StartsWith("[Error]") || line == "[Error] [CharaIconTextureManager] No File!! : AT_Chara_face", line);
			}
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
	}
}
