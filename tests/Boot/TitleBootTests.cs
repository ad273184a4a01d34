// The boot job of 003: the Title scene boots against the game-server stand-in, registers a new player and reaches Home, which runs.
using System;
using System.Diagnostics;
using System.IO;
using GameServer;
using Player;
using Tests.TestSupport;
using UnityEngine;
using Xunit;

namespace Tests.Boot
{
	[Collection(EngineCollection.Name)]
	public class TitleBootTests : IDisposable
	{
		private const string PANEL = "UI_Title/Camera/Anchor/Panel/";
		private const string NAME_INPUT = PANEL + "Screen03_User/NameInput/Input";
		private const string NAME_NEXT = PANEL + "Screen03_User/NameInput/Button_Next";
		private const string DIALOG_OK = "Dialog_SystemOk(Clone)";

		private readonly GameServerHost m_server;
		private readonly string m_oldDirectory;
		private readonly string m_deviceDirectory;

		/// <summary>A fresh device (working directory) and a fresh server on a free loopback port, which the client's setting points at.</summary>
		public TitleBootTests()
		{
			m_oldDirectory = Directory.GetCurrentDirectory();
			m_deviceDirectory = Path.Combine(Path.GetTempPath(), "boot-test-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(m_deviceDirectory);
			Directory.SetCurrentDirectory(m_deviceDirectory);
			m_server = new GameServerHost(GameServerHost.DefaultSeedPath);
			m_server.Start(0);
			ZALDENEXServerHelper.Port = m_server.Port;
		}

		public void Dispose()
		{
			m_server.Stop();
			EngineRuntime.Reset();
			Directory.SetCurrentDirectory(m_oldDirectory);
			Directory.Delete(m_deviceDirectory, true);
		}

		[Fact]
		public void FirstStartRegistersThenTheSavedAccountLogsInAndBothReachHomeWhoseFooterLeadsOn()
		{
			StringWriter log = BootToNameInput();

			PlayerHost.Execute("send " + NAME_INPUT + " Submit Tester");
			PlayerHost.Execute("press " + NAME_NEXT);
			RunUntil(() => GameObject.Find(DIALOG_OK) != null, log);
			PlayerHost.Execute("send " + DIALOG_OK + " onOk");
			RunUntil(() => Application.loadedLevelName == "Home", log);

			PlayerInfo player = GameMng.Inst.PlayerInfo;
			Assert.Equal("Tester", player.Name);
			Assert.Equal(1, player.PlayerID);
			Assert.True(ZALDENEXApp.SharedInstance.LocalData.Login.IsCreatePlayer);
			Assert.Contains("[API] player_create", log.ToString());

			// Second start on the same device: the saved account logs in during the boot, the day's login bonus is offered.
			log = EngineTest.Start("Title");
			RunUntil(() => ZALDENEXApp.SharedInstance != null && ZALDENEXApp.SharedInstance.IsStartEnd, log);
			Assert.Equal("Tester", GameMng.Inst.PlayerInfo.Name);
			EngineRuntime.RunFrames(30);
			PlayerHost.Execute("press " + PANEL + "Screen02_Title/Button_GameStart");
			RunUntil(() => GameObject.Find(PANEL + "TUI_LoginBonus(Clone)/Bonus/Button_OK") != null, log);
			PlayerHost.Execute("press " + PANEL + "TUI_LoginBonus(Clone)/Bonus/Button_OK");
			RunUntil(() => Application.loadedLevelName == "Home", log);
			Assert.DoesNotContain("[API] player_create", log.ToString());
			Assert.Contains("[API] loginbonus_gain", log.ToString());

			// Home runs on its blank map (the server's map pack) with no error, tells the new player (no field deck) to make a
			// deck, and then the footer's access button leads on.
			int atHome = log.ToString().Length;
			EngineRuntime.RunFrames(300);
			PlayerHost.Execute("send " + DIALOG_OK + " onOk");
			PlayerHost.Execute("press UIFooter(Clone)/Anchor/Offset/Button_access");
			RunUntil(() => Application.loadedLevelName == "Azito", log);
			string home = log.ToString().Substring(atHome);
			Assert.Contains("[API] player_get_status", home);
			Assert.DoesNotContain("[Error]", home);
			Assert.DoesNotContain("[Exception]", home);
		}

		[Fact]
		public void AnEmptyOrNGNameIsRefusedByTheClient()
		{
			StringWriter log = BootToNameInput();

			foreach (string name in new[] { "", "MyNgWordName" })
			{
				PlayerHost.Execute("send " + NAME_INPUT + " Submit " + name);
				PlayerHost.Execute("press " + NAME_NEXT);
				RunUntil(() => GameObject.Find(DIALOG_OK) != null, log);
				PlayerHost.Execute("send " + DIALOG_OK + " onOk");
				EngineRuntime.RunFrames(10);
			}

			Assert.DoesNotContain("[API] player_create", log.ToString());
			Assert.False(ZALDENEXApp.SharedInstance.LocalData.Login.IsCreatePlayer);
			Assert.Equal("Title", Application.loadedLevelName);
		}

		/// <summary>Starts Title and runs the boot, the title button and "new game" up to the name input.</summary>
		private static StringWriter BootToNameInput()
		{
			StringWriter log = EngineTest.Start("Title");
			RunUntil(() => ZALDENEXApp.SharedInstance.IsStartEnd, log);
			EngineRuntime.RunFrames(30);
			PlayerHost.Execute("press " + PANEL + "Screen02_Title/Button_GameStart");
			RunUntil(() => GameObject.Find("TUI_StartmodeSelect(Clone)/Anchor/Panel/btn_NewGame") != null, log);
			PlayerHost.Execute("press TUI_StartmodeSelect(Clone)/Anchor/Panel/btn_NewGame");
			RunUntil(() => ((SceneTitle)GameMng.Inst.Scene).Step == SceneTitle.EStep.eNewRegister, log);
			EngineRuntime.RunFrames(30);
			return log;
		}

		/// <summary>Runs frames until done holds; the server answers on its own threads, so this waits on it (at most 30 s).</summary>
		private static void RunUntil(Func<bool> done, StringWriter log)
		{
			Stopwatch clock = Stopwatch.StartNew();
			while (!done())
			{
				Assert.True(clock.Elapsed < TimeSpan.FromSeconds(30), "timed out; log:\n" + log);
				EngineRuntime.RunFrame();
			}
		}
	}
}
