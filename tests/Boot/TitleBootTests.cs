// The boot job of 003: the Title scene boots against the game-server stand-in, registers a new player and reaches Home, which runs.
using System;
using System.IO;
using Player;
using Tests.TestSupport;
using UnityEngine;
using Xunit;

namespace Tests.Boot
{
	[Collection(EngineCollection.Name)]
	public class TitleBootTests : IDisposable
	{
		private const string PANEL = GameSession.TITLE_PANEL;
		private const string DIALOG_OK = GameSession.DIALOG_OK;

		private readonly GameSession m_game = new GameSession();

		public void Dispose()
		{
			m_game.Dispose();
		}

		[Fact]
		public void FirstStartRegistersThenTheSavedAccountLogsInAndBothReachHomeWhoseFooterLeadsOn()
		{
			m_game.BootToNameInput();

			PlayerHost.Execute("send " + GameSession.NAME_INPUT + " Submit Tester");
			PlayerHost.Execute("press " + GameSession.NAME_NEXT);
			m_game.RunUntil(() => GameObject.Find(DIALOG_OK) != null);
			PlayerHost.Execute("send " + DIALOG_OK + " onOk");
			m_game.RunUntil(() => Application.loadedLevelName == "Home");

			PlayerInfo player = GameMng.Inst.PlayerInfo;
			Assert.Equal("Tester", player.Name);
			Assert.Equal(1, player.PlayerID);
			Assert.True(ZALDENEXApp.SharedInstance.LocalData.Login.IsCreatePlayer);
			Assert.Contains("[API] player_create", m_game.Log.ToString());

			// Second start on the same device: the saved account logs in during the boot, the day's login bonus is offered, then
			// the seed's login campaign shows its present, which goes to the present box (beside the seed's one).
			StringWriter log = EngineTest.Start("Title");
			m_game.RunUntil(() => ZALDENEXApp.SharedInstance != null && ZALDENEXApp.SharedInstance.IsStartEnd);
			Assert.Equal("Tester", GameMng.Inst.PlayerInfo.Name);
			EngineRuntime.RunFrames(30);
			PlayerHost.Execute("press " + PANEL + "Screen02_Title/Button_GameStart");
			m_game.RunUntil(() => GameObject.Find(GameSession.LOGIN_BONUS_OK) != null);
			PlayerHost.Execute("press " + GameSession.LOGIN_BONUS_OK);
			m_game.RunUntil(() => GameObject.Find(GameSession.LOGIN_CAMPAIGN_OK) != null);
			Assert.Equal("Medicine x2", GameObject.Find(PANEL + "TUI_LoginCampaign(Clone)/Label_Item").GetComponent<UILabel>().text);
			PlayerHost.Execute("press " + GameSession.LOGIN_CAMPAIGN_OK);
			m_game.RunUntil(() => Application.loadedLevelName == "Home");
			Assert.DoesNotContain("[API] player_create", log.ToString());
			Assert.Contains("[API] loginbonus_gain", log.ToString());
			Assert.Equal(2, GameMng.Inst.PlayerInfo.Present.ItemNum);

			// Home runs on its blank map (the server's map pack) with no error, tells the new player (no field deck) to make a
			// deck, and then the footer's access button leads on.
			int atHome = log.ToString().Length;
			EngineRuntime.RunFrames(300);
			PlayerHost.Execute("send " + DIALOG_OK + " onOk");
			PlayerHost.Execute("press UIFooter(Clone)/Anchor/Offset/Button_access");
			m_game.RunUntil(() => Application.loadedLevelName == "Azito");
			string home = log.ToString().Substring(atHome);
			Assert.Contains("[API] player_get_status", home);
			Assert.DoesNotContain("[Error]", home);
			Assert.DoesNotContain("[Exception]", home);
		}

		[Fact]
		public void AnEmptyOrNGNameIsRefusedByTheClient()
		{
			m_game.BootToNameInput();

			foreach (string name in new[] { "", "MyNgWordName" })
			{
				PlayerHost.Execute("send " + GameSession.NAME_INPUT + " Submit " + name);
				PlayerHost.Execute("press " + GameSession.NAME_NEXT);
				m_game.RunUntil(() => GameObject.Find(DIALOG_OK) != null);
				PlayerHost.Execute("send " + DIALOG_OK + " onOk");
				EngineRuntime.RunFrames(10);
			}

			Assert.DoesNotContain("[API] player_create", m_game.Log.ToString());
			Assert.False(ZALDENEXApp.SharedInstance.LocalData.Login.IsCreatePlayer);
			Assert.Equal("Title", Application.loadedLevelName);
		}
	}
}
