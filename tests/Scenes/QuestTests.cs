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
			// The front screen's quest button opens the board's list (the new player has no quests yet).
			PlayerHost.Execute("press " + PANEL + "Front/Button_Quest");
			EngineRuntime.RunFrames(120);
			Transform panel = GameObject.Find(PANEL.TrimEnd('/')).transform;
			Assert.False(panel.FindChild("Front").gameObject.activeSelf);
			Assert.Equal(Vector3.zero, panel.FindChild("List").localPosition);

			string log = game.Log.ToString().Substring(atHome);
			Assert.Contains("[API] quest_get_list", log);
			Assert.DoesNotContain("[Error]", log);
			Assert.DoesNotContain("[Exception]", log);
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
