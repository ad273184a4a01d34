// The system jobs of 003: the reboot, connection and server errors, maintenance, the app update, SmartBeat and the Android
// back key, reached from Title and Home as a player would.
using GameServer;
using Player;
using Tests.TestSupport;
using UnityEngine;
using Xunit;
using ZALDENEX.Net;

namespace Tests.Scenes
{
	[Collection(EngineCollection.Name)]
	public class SystemTests
	{
		private const string FOOTER = "UIFooter(Clone)/Anchor/Offset/";
		private const long CLIENT_APP = 10000100;

		/// <summary>The message of the open dialog of type T at path.</summary>
		private static string Message<T>(string path) where T : Dialog_SystemBase
		{
			return GameObject.Find(path).GetComponent<T>().Message;
		}

		/// <summary>Runs until Title has booted (again) after a reboot.</summary>
		private static void RunUntilBooted(GameSession game)
		{
			game.RunUntil(() => Application.loadedLevelName == "Title" && ZALDENEXApp.IsReady);
		}

		/// <summary>Stops the server, presses a footer button and waits for the retry question.</summary>
		private static void PressWhileTheServerIsDown(GameSession game, string button)
		{
			game.Server.Stop();
			game.PressAndWait(FOOTER + button, () => GameObject.Find(GameSession.DIALOG_YES_NO) != null);
		}

		[Fact]
		public void RetrySendsTheCallAgainOnceTheServerIsBack()
		{
			using var game = new GameSession();
			game.RegisterToHome("Retry");
			PressWhileTheServerIsDown(game, "Button_bar");

			Assert.Equal(Localization.Localize("SYSTEM_CONNECT_RETRY"), Message<Dialog_SystemYesNo>(GameSession.DIALOG_YES_NO));
			game.Server.Start(game.Server.Port);
			PlayerHost.Execute("send " + GameSession.DIALOG_YES_NO + " onYes");
			game.RunUntil(() => Application.loadedLevelName == "Quest");

			// quest_get_list went out twice: refused, then answered, and the button's path went on to the quest board.
			Assert.Equal(2, game.Log.ToString().Split("[API] quest_get_list").Length - 1);
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		[Fact]
		public void DecliningTheRetryRebootsToAFreshTitleWhichBootsAgain()
		{
			using var game = new GameSession();
			game.RegisterToHome("Reboot");
			ZALDENEXApp before = ZALDENEXApp.SharedInstance;
			PressWhileTheServerIsDown(game, "Button_bar");
			game.Server.Start(game.Server.Port);
			int declined = game.Log.ToString().Length;
			PlayerHost.Execute("send " + GameSession.DIALOG_YES_NO + " onNo");
			RunUntilBooted(game);

			// Reboot cleared the app objects and loaded Title, whose new app booted and logged the saved account in.
			string log = game.Log.ToString().Substring(declined);
			Assert.True(log.IndexOf("[Scene] Reboot") < log.IndexOf("[Scene] Title"));
			Assert.Contains("[API] user_login", log);
			Assert.NotSame(before, ZALDENEXApp.SharedInstance);
			Assert.True(before == null);
			Assert.Single(Object.FindObjectsOfType(typeof(AppMng)));
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		/// <summary>The other footer buttons than the quest board's (RetrySendsTheCallAgainOnceTheServerIsBack) meet the retry question too.</summary>
		[Theory]
		[InlineData("Button_hunt")]
		[InlineData("Button_colosseum")]
		[InlineData("Button_deadman")]
		[InlineData("Button_multi")]
		[InlineData("Button_access")]
		public void EachFooterButtonsUnansweredCallAsksToRetry(string button)
		{
			using var game = new GameSession();
			game.RegisterToHome("Footer");
			PressWhileTheServerIsDown(game, button);

			Assert.Equal(Localization.Localize("SYSTEM_CONNECT_RETRY"), Message<Dialog_SystemYesNo>(GameSession.DIALOG_YES_NO));
			Assert.Equal("Home", Application.loadedLevelName);
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		[Fact]
		public void ABannedAccountGetsItsCodesDialogAndIsRebooted()
		{
			using var game = new GameSession();
			game.RegisterToHome("Banned");
			game.Server.Api.BannedPlayers.Add(ZALDENEXNetManager.SharedInstance.NetCaches.LastResultBase.PlayerId);
			PlayerHost.Execute("press " + FOOTER + "Button_bar");
			game.RunUntil(() => GameObject.Find(GameSession.DIALOG_OK) != null);

			// ERR_ACCOUNT_BAN's recover type is "boot": its description shows, and OK reboots; the boot's login is refused too.
			Assert.Equal(ServerResultCode.ERR_ACCOUNT_BAN.ToDescription(), Message<Dialog_SystemOk>(GameSession.DIALOG_OK));
			PlayerHost.Execute("send " + GameSession.DIALOG_OK + " onOk");
			game.RunUntil(() => Application.loadedLevelName == "Title" && GameObject.Find(GameSession.DIALOG_OK) != null);
			Assert.Equal(ServerResultCode.ERR_ACCOUNT_BAN.ToDescription(), Message<Dialog_SystemOk>(GameSession.DIALOG_OK));
			Assert.False(ZALDENEXApp.IsReady);
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		/// <summary>
		/// A server error by its code's recover type: "continue" (0x8014) shows its dialog and stays, "boot" (0x8013) reboots on
		/// OK, "maintenance" (0x8102) shows the maintenance message and reboots on OK, "boot without dialog" (0x8203) reboots.
		/// </summary>
		[Theory]
		[InlineData(0x8014u, true, false)]
		[InlineData(0x8013u, true, true)]
		[InlineData(0x8102u, true, true)]
		[InlineData(0x8203u, false, true)]
		public void AServerErrorDoesWhatItsRecoverTypeSays(uint code, bool dialog, bool reboots)
		{
			using var game = new GameSession();
			game.RegisterToHome("Errors");
			NetResponse res = NetResponse.CreateFromHttps(NetCommand.REQ_API_QUEST_GET_LIST, new ApiReply(code, 1, 1).ToBytes());
			EngineRuntime.RunFrames(30);

			Assert.Equal(ServerResultCodeHelper.ToResult((int)code), res.ResultCode);
			Assert.Equal(dialog, GameObject.Find(GameSession.DIALOG_OK) != null);
			PlayerHost.Execute("send " + GameSession.DIALOG_OK + " onOk");
			EngineRuntime.RunFrames(30);
			Assert.Equal(reboots, game.Log.ToString().Contains("[Scene] Reboot"));
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		[Fact]
		public void MaintenanceEndsAHomeCallAndTheBootInTheMaintenanceMessage()
		{
			using var game = new GameSession();
			game.RegisterToHome("Mainte");
			game.Server.Api.Maintenance = true;
			PlayerHost.Execute("press " + FOOTER + "Button_bar");
			game.RunUntil(() => GameObject.Find(GameSession.DIALOG_OK) != null);
			Assert.Equal("The server is under maintenance.", Message<Dialog_SystemOk>(GameSession.DIALOG_OK));

			// OK reboots; the boot's login meets the maintenance too and stops at its message.
			PlayerHost.Execute("send " + GameSession.DIALOG_OK + " onOk");
			game.RunUntil(() => Application.loadedLevelName == "Title" && GameObject.Find(GameSession.DIALOG_OK) != null);
			Assert.Equal("The server is under maintenance.", Message<Dialog_SystemOk>(GameSession.DIALOG_OK));
			Assert.False(ZALDENEXApp.IsReady);

			// Once the maintenance is over, OK's reboot boots through.
			game.Server.Api.Maintenance = false;
			PlayerHost.Execute("send " + GameSession.DIALOG_OK + " onOk");
			RunUntilBooted(game);
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		[Fact]
		public void AnAnnouncedEmergencyMaintenanceShowsOnTheWayIntoTheArena()
		{
			using var game = new GameSession();
			game.Server.Api.Emergency = true;
			game.RegisterToHome("Emergency");
			PlayerHost.Execute("press " + FOOTER + "Button_colosseum");
			game.RunUntil(() => Application.loadedLevelName == "Colosseum" && GameObject.Find(GameSession.DIALOG_OK) != null);

			Assert.Equal("An emergency maintenance is under way.", Message<Dialog_SystemOk>(GameSession.DIALOG_OK));
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		[Fact]
		public void AClientTheVersionListLeavesOutIsSentToTheStore()
		{
			using var game = new GameSession();
			game.Server.Api.RetiredApps.Add(CLIENT_APP);
			game.StartTitle();
			game.RunUntil(() => GameObject.Find(GameSession.DIALOG_OK) != null);

			Assert.Equal(Localization.Localize("SYSTEM_APP_VERSION_UP"), Message<Dialog_SystemOk>(GameSession.DIALOG_OK));
			PlayerHost.Execute("send " + GameSession.DIALOG_OK + " onOk");
			game.RunUntil(() => game.Log.ToString().Contains("[Scene] Reboot"));
			Assert.Equal("market://details?id=YOUR_PACKAGE_NAME", Application.lastOpenedURL);
			Assert.DoesNotContain("[API] user_login", game.Log.ToString());
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		[Fact]
		public void TheBreadcrumbsAndExtraDataReachSmartBeat()
		{
			SmartBeat.SmartBeat.Breadcrumbs.Clear();
			SmartBeat.SmartBeat.ExtraData.Clear();
			using var game = new GameSession();
			game.RegisterToHome("Crumbs");

			Assert.Contains("\n[AppMng] Initialized.", SmartBeat.SmartBeat.Breadcrumbs);
			Assert.Contains("\nNextScene(async):eHome", SmartBeat.SmartBeat.Breadcrumbs);
			Assert.Equal("eHome", SmartBeat.SmartBeat.ExtraData["ExtraMessage00"]);
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		/// <summary>Back opens the quit question; back again answers it "no" and closes it.</summary>
		private static void AssertBackAsksToQuitAndClosesTheQuestion()
		{
			PlayerHost.Execute("key escape");
			EngineRuntime.RunFrames(30);
			Assert.Equal(Localization.Localize("SYSTEMPOP_ANDROID_BACK_00"), Message<Dialog_SystemYesNo>(GameSession.DIALOG_YES_NO));
			PlayerHost.Execute("key escape");
			EngineRuntime.RunFrames(30);
			Assert.Null(GameObject.Find(GameSession.DIALOG_YES_NO));
		}

		[Fact]
		public void TheBackKeyOnTitleAndHomeAsksToQuit()
		{
			using var game = new GameSession();
			game.StartTitle();
			game.RunUntil(() => ZALDENEXApp.IsReady);
			EngineRuntime.RunFrames(30);
			AssertBackAsksToQuitAndClosesTheQuestion();
			Assert.DoesNotContain("[Exception]", game.Log.ToString());

			game.RegisterToHome("Back");
			AssertBackAsksToQuitAndClosesTheQuestion();
			// "yes" quits.
			PlayerHost.Execute("key escape");
			EngineRuntime.RunFrames(30);
			PlayerHost.Execute("send " + GameSession.DIALOG_YES_NO + " onYes");
			Assert.True(EngineRuntime.QuitRequested);
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		[Fact]
		public void TheBackKeyFollowsTheScenesBackLink()
		{
			using var game = new GameSession();
			game.RegisterToHome("BackLink");
			game.PressToScene(FOOTER + "Button_bar", "Quest");
			PlayerHost.Execute("key escape");
			game.RunUntil(() => Application.loadedLevelName == "Home");

			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}
	}
}
