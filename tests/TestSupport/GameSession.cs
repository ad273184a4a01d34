// Test support for the game (003): a fresh device (working directory) and a fresh game-server stand-in on a free loopback port,
// the Title boot run through the player, a registered player brought to Home, and the steps and checks the scene tests share.
// Tests that use it go in the Engine collection.
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using GameServer;
using Player;
using UnityEngine;
using Xunit;

namespace Tests.TestSupport
{
	public sealed class GameSession : IDisposable
	{
		public const string TITLE_PANEL = "UI_Title/Camera/Anchor/Panel/";
		public const string NAME_INPUT = TITLE_PANEL + "Screen03_User/NameInput/Input";
		public const string NAME_NEXT = TITLE_PANEL + "Screen03_User/NameInput/Button_Next";
		public const string LOGIN_BONUS_OK = TITLE_PANEL + "TUI_LoginBonus(Clone)/Bonus/Button_OK";
		public const string LOGIN_CAMPAIGN_OK = TITLE_PANEL + "TUI_LoginCampaign(Clone)/Button_OK";
		public const string DIALOG_OK = "Dialog_SystemOk(Clone)";
		public const string DIALOG_YES_NO = "Dialog_SystemYesNo(Clone)";
		public const string MISSION_BUTTONS = "UI_MissionVer2/Camera/Panel/UI_3DBtn/";

		private readonly string m_oldDirectory;
		private readonly string m_deviceDirectory;

		public GameServerHost Server { get; private set; }

		/// <summary>What the engine logged since the last Start.</summary>
		public StringWriter Log { get; private set; }

		/// <param name="editSeed">changes to a copy of the server's seed, or null for the seed as shipped</param>
		/// <param name="seedFile">the seed file beside the server to start from (e.g. "seed-tutorial.json")</param>
		public GameSession(Action<JsonNode> editSeed = null, string seedFile = "seed.json")
		{
			m_oldDirectory = Directory.GetCurrentDirectory();
			m_deviceDirectory = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(m_deviceDirectory);
			Directory.SetCurrentDirectory(m_deviceDirectory);
			string seedPath = Path.Combine(Path.GetDirectoryName(GameServerHost.DefaultSeedPath), seedFile);
			if (editSeed != null)
			{
				JsonNode seed = JsonNode.Parse(File.ReadAllText(seedPath));
				if (seed["base"] != null)
				{
					// A seed put over another names it from its own folder.
					seed["base"] = Path.Combine(Path.GetDirectoryName(seedPath), (string)seed["base"]);
				}
				editSeed(seed);
				seedPath = Path.Combine(m_deviceDirectory, "seed.json");
				File.WriteAllText(seedPath, seed.ToJsonString());
			}
			Server = new GameServerHost(seedPath);
			Server.Start(0);
			ZALDENEXServerHelper.Port = Server.Port;
		}

		public void Dispose()
		{
			Server.Stop();
			EngineRuntime.Reset();
			Directory.SetCurrentDirectory(m_oldDirectory);
			Directory.Delete(m_deviceDirectory, true);
		}

		/// <summary>Starts Title (its first frame); the boot runs on the frames that follow.</summary>
		public void StartTitle()
		{
			Log = EngineTest.Start("Title");
		}

		/// <summary>Starts Title and runs the boot up to the title's buttons.</summary>
		public void BootToTitle()
		{
			Log = EngineTest.Start("Title");
			RunUntil(() => ZALDENEXApp.SharedInstance.IsStartEnd);
			EngineRuntime.RunFrames(30);
		}

		/// <summary>Starts Title and runs the boot and the title button up to the start mode select (new game or change device).</summary>
		public void BootToStartmodeSelect()
		{
			BootToTitle();
			PlayerHost.Execute("press " + TITLE_PANEL + "Screen02_Title/Button_GameStart");
			RunUntil(() => GameObject.Find("TUI_StartmodeSelect(Clone)/Anchor/Panel/btn_NewGame") != null);
		}

		/// <summary>Starts Title and runs the boot, the title button and "new game" up to the name input.</summary>
		public void BootToNameInput()
		{
			BootToStartmodeSelect();
			PlayerHost.Execute("press TUI_StartmodeSelect(Clone)/Anchor/Panel/btn_NewGame");
			RunUntil(() => ((SceneTitle)GameMng.Inst.Scene).Step == SceneTitle.EStep.eNewRegister);
			EngineRuntime.RunFrames(30);
		}

		/// <summary>Registers a new player named name from Title: the name sent, and the notice of its registration answered.</summary>
		public void Register(string name)
		{
			BootToNameInput();
			PlayerHost.Execute("send " + NAME_INPUT + " Submit " + name);
			PlayerHost.Execute("press " + NAME_NEXT);
			RunUntil(() => GameObject.Find(DIALOG_OK) != null);
			PlayerHost.Execute("send " + DIALOG_OK + " onOk");
		}

		/// <summary>Registers a new player named name and runs Home until its first notice (no field deck yet) is answered.</summary>
		public void RegisterToHome(string name)
		{
			Register(name);
			RunUntil(() => Application.loadedLevelName == "Home");
			EngineRuntime.RunFrames(300);
			PlayerHost.Execute("send " + DIALOG_OK + " onOk");
			EngineRuntime.RunFrames(30);
		}

		/// <summary>
		/// The player's next start on the same device and server: Title's boot and its start button, past the day's login bonus
		/// and login campaign if they are offered (game.Log logs from the new start).
		/// </summary>
		public void Restart()
		{
			BootToTitle();
			PlayerHost.Execute("press " + TITLE_PANEL + "Screen02_Title/Button_GameStart");
			PassLoginViews();
		}

		/// <summary>Runs the title on past the day's login bonus and then login campaign views (OK pressed on each that shows).</summary>
		public void PassLoginViews()
		{
			RunUntil(() => Application.loadedLevelName != "Title" || GameObject.Find(LOGIN_BONUS_OK) != null || GameObject.Find(LOGIN_CAMPAIGN_OK) != null);
			if (GameObject.Find(LOGIN_BONUS_OK) != null)
			{
				PlayerHost.Execute("press " + LOGIN_BONUS_OK);
				RunUntil(() => Application.loadedLevelName != "Title" || GameObject.Find(LOGIN_CAMPAIGN_OK) != null);
			}
			if (Application.loadedLevelName == "Title")
			{
				PlayerHost.Execute("press " + LOGIN_CAMPAIGN_OK);
			}
		}

		/// <summary>Runs frames until done holds; the server answers on its own threads, so this waits on it (at most 60 s, for a busy machine).</summary>
		public void RunUntil(Func<bool> done)
		{
			Stopwatch clock = Stopwatch.StartNew();
			while (!done())
			{
				Assert.True(clock.Elapsed < TimeSpan.FromSeconds(60), "timed out; log:\n" + Log);
				EngineRuntime.RunFrame();
			}
		}

		/// <summary>A player command (press, send, click, ...), then frames to let it work.</summary>
		public static void Do(string command, int frames = 60)
		{
			PlayerHost.Execute(command);
			EngineRuntime.RunFrames(frames);
		}

		/// <summary>Presses the object at path and runs until the scene has loaded and started.</summary>
		public void PressToScene(string path, string scene)
		{
			PlayerHost.Execute("press " + path);
			RunUntil(() => Application.loadedLevelName == scene);
			EngineRuntime.RunFrames(300);
		}

		/// <summary>Presses the object at path, runs until done holds and lets the screen settle.</summary>
		public void PressAndWait(string path, Func<bool> done)
		{
			PlayerHost.Execute("press " + path);
			RunUntil(done);
			EngineRuntime.RunFrames(30);
		}

		/// <summary>
		/// Waits until the object at path is shown (a mission's 3D button: once the scene has set its buttons up) and the footer's
		/// two-second tap guard is over, then presses it.
		/// </summary>
		public void PressWhenShown(string path)
		{
			RunUntil(() => GameObject.Find(path) != null && (!path.StartsWith(MISSION_BUTTONS) || GameObject.Find("MBG01/Mdl_Btn")?.GetComponent<MUI3DBtnMng>() != null));
			EngineRuntime.RunFrames(150);
			PlayerHost.Execute("press " + path);
		}

		/// <summary>Answers the yes/no question with yes and runs until the OK dialog that follows is shown.</summary>
		public void AnswerYes()
		{
			PlayerHost.Execute("send " + DIALOG_YES_NO + " onYes");
			RunUntil(() => GameObject.Find(DIALOG_OK) != null);
		}

		/// <summary>Runs one of the client's requests (it reports success or not) until the server has answered; whether it succeeded.</summary>
		public bool Request(Action<Action<bool>> send)
		{
			bool? result = null;
			send(success => result = success);
			RunUntil(() => result != null);
			return result.Value;
		}

		/// <summary>
		/// Makes the player's three cards of the highest templates the field deck through the client's own requests
		/// (card_get_list, then deck_update), as the deck organise screen sends them.
		/// </summary>
		public void MakeFieldDeck()
		{
			Assert.True(Request(ZALDENEXNetManager.SharedInstance.NetAPI.Card.RequestCardGetList));
			CardInfo[] cards = GameMng.Inst.PlayerInfo.Card.GetCardAry().OrderByDescending(card => card.BaseCardID).Take(3).ToArray();
			Assert.True(Request(done => ZALDENEXNetManager.SharedInstance.NetAPI.Deck.RequestDeckUpdate(new DeckInfo(cards, 0).Clone(0, true, false, "Field"), done)));
		}

		/// <summary>
		/// In a mission, the battle room's door (or the button that enters the room, e.g. Btn_Walk at a boss's exit): its
		/// zombie's talk read on into the card battle, played up to the result's next button, which is pressed.
		/// </summary>
		public void FightTheMissionsRoom(string door = "Btn_DoorR")
		{
			PressWhenShown(MISSION_BUTTONS + door);
			RunUntil(() => GameObject.Find("RoomScr/Mdl_Enemy") != null);
			EngineRuntime.RunFrames(60);
			PlayerHost.Execute("swipe 480 320 480 320");
			RunUntil(() => Application.loadedLevelName == "CardBattle");
			PressWhenShown("UI_BattleResult/Camera_Result/Anchor/Button_Next");
		}

		/// <summary>No exception in log, and no error but of missing art (a file the server has no pack for).</summary>
		public static void AssertRanClean(string log)
		{
			Assert.DoesNotContain("[Exception]", log);
			foreach (string line in log.Split('\n'))
			{
				Assert.True(!line.StartsWith("[Error]") || line.Contains("No File!!"), line);
			}
		}
	}
}
