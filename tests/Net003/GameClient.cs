// Test support for the game's network jobs: the game-server stand-in in-process and the app root as AppMng.BootInit builds it.
using System;
using System.IO;
using System.Text.Json.Nodes;
using System.Threading;
using GameServer;
using Tests.TestSupport;
using UnityEngine;
using Xunit;

namespace Tests.Net003
{
	/// <summary>
	/// A fresh engine, a clean local storage, the game server stand-in on a free loopback port (the client's
	/// ZALDENEXServerHelper.Port points at it) and the "App" root that SceneTitle hands to AppMng.BootInit.
	/// ZALDENEXApp stays disabled, so its Start does not run the boot chain: the local save is read as Start reads it,
	/// and each test drives its own step of the chain.
	/// </summary>
	internal sealed class GameClient : IDisposable
	{
		private readonly string m_seedPath;

		/// <param name="editSeed">changes to a copy of the server's seed, or null for the seed as shipped</param>
		/// <param name="keepStorage">true to start again on the local storage that the last client left</param>
		public GameClient(Action<JsonNode> editSeed = null, bool keepStorage = false)
		{
			Log = EngineTest.Reset();
			Application.systemLanguage = SystemLanguage.English;
			if (!keepStorage)
			{
				ClearStorage();
			}

			string seedPath = GameServerHost.DefaultSeedPath;
			if (editSeed != null)
			{
				JsonNode seed = JsonNode.Parse(File.ReadAllText(seedPath));
				editSeed(seed);
				m_seedPath = Path.Combine(Path.GetTempPath(), "seed-" + Guid.NewGuid().ToString("N") + ".json");
				File.WriteAllText(m_seedPath, seed.ToJsonString());
				seedPath = m_seedPath;
			}
			Server = new GameServerHost(seedPath);
			Server.Start(0);
			ZALDENEXServerHelper.Port = Server.Port;

			GameObject app = new GameObject("App", typeof(AppMng), typeof(ButtonControl), typeof(DialogControl));
			new GameObject("SoundMng", typeof(SoundMng)).transform.parent = app.transform;
			new GameObject("Net").transform.parent = app.transform;
			AppMng.BootInit();
			ZALDENEXApp.SharedInstance.enabled = false;
			ZALDENEXApp.SharedInstance.LocalData.ReadFromFile();
		}

		/// <summary>
		/// Deletes the folders of the game's local storage (master data, save data, pack versions).
		/// </summary>
		public static void ClearStorage()
		{
			foreach (string dir in new[] { "param", "save", "version" })
			{
				string path = Path.Combine(Application.persistentDataPath, dir);
				if (Directory.Exists(path))
				{
					Directory.Delete(path, true);
				}
			}
		}

		/// <summary>What the engine logged.</summary>
		public StringWriter Log { get; private set; }

		public GameServerHost Server { get; private set; }

		public ZALDENEXApp App
		{
			get { return ZALDENEXApp.SharedInstance; }
		}

		/// <summary>
		/// Runs frames until done is true; fails after maxFrames (each frame gives the HTTP threads a millisecond).
		/// </summary>
		public void RunUntil(Func<bool> done, int maxFrames = 3000)
		{
			for (int i = 0; i < maxFrames && !done(); i++)
			{
				EngineRuntime.RunFrame();
				Thread.Sleep(1);
			}
			Assert.True(done(), "not done after " + maxFrames + " frames:\n" + Log);
		}

		/// <summary>
		/// VersionManager.BootLoad from the server, then the version saved as current and the hosts resolved,
		/// as BootLoad.RunEx and CheckVersion do before any API call.
		/// </summary>
		public void LoadVersion()
		{
			bool? error = null;
			App.VersionManager.BootLoad(e => error = e);
			RunUntil(() => error.HasValue);
			Assert.False(error.Value, Log.ToString());
			Assert.True(App.VersionManager.ResolveAccessServer());
			Assert.True(App.VersionManager.UpdateCurrentVersion());
		}

		public void Dispose()
		{
			Server.Stop();
			if (m_seedPath != null)
			{
				File.Delete(m_seedPath);
			}
		}
	}
}
