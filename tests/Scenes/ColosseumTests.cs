// The Colosseum job of 003: Home's footer asks the server for the running colosseum and opens the arena screen with what it sent.
using Player;
using Tests.TestSupport;
using UnityEngine;
using Xunit;

namespace Tests.Scenes
{
	[Collection(EngineCollection.Name)]
	public class ColosseumTests
	{
		private const string TITLE_BAR = "UIColTitle(Clone)/Panel/";

		[Fact]
		public void TheFooterOpensTheArenaInTheStateTheServerSent()
		{
			using var game = new GameSession();
			game.RegisterToHome("Arena");
			int atHome = game.Log.ToString().Length;

			PlayerHost.Execute("press UIFooter(Clone)/Anchor/Offset/Button_colosseum");
			game.RunUntil(() => Application.loadedLevelName == "Colosseum");
			game.RunUntil(() => GameObject.Find("UIColOption(Clone)") != null);
			EngineRuntime.RunFrames(100);

			// The server runs no colosseum: the arena opens closed (the tally sign, no end countdown) with the player's tickets.
			string log = game.Log.ToString().Substring(atHome);
			Assert.Contains("[API] colosseum_get", log);
			Assert.Equal(ColosseumDefine.EState.eClose, GameMng.Inst.ColosseumMng.State);
			Assert.True(GameObject.Find(TITLE_BAR + "State/Syuukeityu_BG").GetComponent<UISprite>().enabled);
			Assert.False(GameObject.Find(TITLE_BAR + "TimeLimit_Anchor/End/Label_End_Dey").GetComponent<UILabel>().enabled);
			Assert.Equal("1", GameObject.Find("UIColOption(Clone)/Anchor/Label_Ticket").GetComponent<UILabel>().text);
			Assert.DoesNotContain("[Error]", log);
			Assert.DoesNotContain("[Exception]", log);
		}

		[Fact]
		public void TheRuleButtonOpensTheMedalExchangeWithTheServersShopList()
		{
			using var game = new GameSession();
			game.RegisterToHome("Medal");
			PlayerHost.Execute("press UIFooter(Clone)/Anchor/Offset/Button_colosseum");
			game.RunUntil(() => GameObject.Find("UIColOption(Clone)") != null);
			EngineRuntime.RunFrames(100);
			int atArena = game.Log.ToString().Length;

			PlayerHost.Execute("press UIColOption(Clone)/Anchor/Button_Rule");
			game.RunUntil(() => Application.loadedLevelName == "MedalExchange");
			EngineRuntime.RunFrames(100);

			string log = game.Log.ToString().Substring(atArena);
			Assert.Contains("[API] medal_get_medal_shop_list", log);
			Assert.Equal("5/200", GameObject.Find("UI_Medal/Camera/Anchor/Panel/Medal/Label_Medal").GetComponent<UILabel>().text);
			// The seed's first offer (a colosseum ticket for 10 medals) is listed.
			string row = "UI_Medal/Camera/Anchor/Panel/List/Scroll/Grid/" + GameObject.Find("Grid").transform.GetChild(0).name + "/";
			Assert.Equal("10", GameObject.Find(row + "Label_medal").GetComponent<UILabel>().text);
			Assert.DoesNotContain("[Error]", log);
			Assert.DoesNotContain("[Exception]", log);

			// With too few medals (a new player has 5) the exchange is refused by the client (no medal_consume).
			PlayerHost.Execute("press " + row + "ButtonExChange");
			game.RunUntil(() => GameObject.Find(GameSession.DIALOG_OK) != null);
			Assert.DoesNotContain("[API] medal_consume", game.Log.ToString());
		}
	}
}
