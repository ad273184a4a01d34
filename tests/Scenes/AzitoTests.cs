// The my-room jobs of 003 (Azito): Home's access button leads to the device menu, whose tabs list what the server holds.
using Player;
using Tests.TestSupport;
using UnityEngine;
using Xunit;

namespace Tests.Scenes
{
	[Collection(EngineCollection.Name)]
	public class AzitoTests
	{
		private const string DEVICE = "UIDevice(Clone)/Anchor/Panel/";

		/// <summary>Home's access button (player_get_status) leads to Azito, whose device menu is opened.</summary>
		private static void ToAzito(GameSession game)
		{
			game.RegisterToHome("Azito");
			PlayerHost.Execute("press UIFooter(Clone)/Anchor/Offset/Button_access");
			game.RunUntil(() => Application.loadedLevelName == "Azito" && GameObject.Find("UIDevice(Clone)") != null);
			EngineRuntime.RunFrames(30);
		}

		/// <summary>Presses the present tab and waits for the list: the first present's panel.</summary>
		private static AcPanelPresentR OpenPresentTab(GameSession game)
		{
			PlayerHost.Execute("press " + DEVICE + "btn_present");
			game.RunUntil(() => Object.FindObjectsOfType(typeof(AcPanelPresentR)).Length > 0);
			EngineRuntime.RunFrames(30);
			return (AcPanelPresentR)Object.FindObjectsOfType(typeof(AcPanelPresentR))[0];
		}

		[Fact]
		public void PresentTabListsThePresents()
		{
			using var game = new GameSession();
			ToAzito(game);
			AcPanelPresentR panel = OpenPresentTab(game);

			// The seed's present box holds one present: its panel is the grid's one row, not yet received.
			Assert.Equal(1, panel.Info.index);
			Assert.Same(GameObject.Find("UIPresentRecieve(Clone)/Present_List/Grid").transform, panel.transform.parent);
			Assert.Contains("[API] present_get_list", game.Log.ToString());
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		[Fact]
		public void ReceivingAPresentSendsPresentGainAndTheListDropsIt()
		{
			using var game = new GameSession();
			ToAzito(game);
			AcPanelPresentR panel = OpenPresentTab(game);
			PlayerHost.Execute("press UIPresentRecieve(Clone)/Present_List/Grid/" + panel.name);
			game.RunUntil(() => GameObject.Find("UIPresentWndR(Clone)/Button_Enter") != null);
			EngineRuntime.RunFrames(30);
			PlayerHost.Execute("press UIPresentWndR(Clone)/Button_Enter");
			game.RunUntil(() => GameObject.Find(GameSession.DIALOG_OK) != null);

			// The server answered the gain, and the client dropped the present from its list.
			Assert.Contains("[API] present_get_info", game.Log.ToString());
			Assert.Contains("[API] present_gain", game.Log.ToString());
			Assert.Empty(GameMng.Inst.PlayerInfo.Present.GetPresentList(false));
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}
	
		[Fact]
		public void FriendTabListsTheFriends()
		{
			using var game = new GameSession();
			ToAzito(game);
			PlayerHost.Execute("press " + DEVICE + "btn_friend");
			game.RunUntil(() => Object.FindObjectsOfType(typeof(AcPanelFriendF)).Length > 0);
			EngineRuntime.RunFrames(30);

			// The seed's one friend is the list's one row, under the friend list's grid.
			AcPanelFriendF panel = (AcPanelFriendF)Object.FindObjectsOfType(typeof(AcPanelFriendF))[0];
			Assert.Equal("Mika", panel.Info.PlayerName);
			Assert.Same(GameObject.Find("UIFriend(Clone)/Friend/SearchFriend_List/Grid").transform, panel.transform.parent);
			Assert.Contains("[API] friend_get_list", game.Log.ToString());
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}
	}
}
