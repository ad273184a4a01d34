// J02 version check and J03 master data and localisation: the boot files as the game-server stand-in serves them, read
// by VersionManager, ParamManager/ParamFile and Localization.
using System.Text.Json.Nodes;
using Tests.TestSupport;
using Xunit;
using ZALDENEX.Net;

namespace Tests.Net003
{
	[Collection(EngineCollection.Name)]
	public class MasterDataTests
	{
		/// <summary>A version.dat row: app, store URL, then the 15 content versions, all param_game except the rest 1.</summary>
		private static JsonArray VersionRow(int app, string storeUrl, int paramGame)
		{
			// For example VersionRow(10000100, "", 3) gives 17 entries: 10000100, "", 3 and then
			// 14 ones, so param_game sits at index 2.
			JsonArray row = new JsonArray(app, storeUrl, paramGame);
			for (int i = 0; i < 14; i++)
			{
				row.Add(1);
			}
			return row;
		}

		/// <summary>ParamManager.BootLoad as the boot chain runs it; true when it ended without error.</summary>
		private static bool LoadParams(GameClient client, ParamManager manager)
		{
			// A nullable flag separates "not finished" (null) from the error value the callback
			// passes.
			bool? error = null;
			manager.BootLoad(new DownloadingProgessData(), e => error = e);
			// 20000 frames, well above the default 3000, because every table of the master data is
			// fetched.
			client.RunUntil(() => error.HasValue, 20000);
			return !error.Value;
		}

		[Fact]
		public void VersionManager_PicksTheRowOfThisClient_AndSavesItAsTheCurrentVersion()
		{
			// Two rows: the client must pick the one whose app is 10000100, so param_game is 1 and
			// not the 5 of the other row.
			using (GameClient client = new GameClient(seed => seed["version_list"]["rows"] = new JsonArray(
				VersionRow(10000099, "", 5), VersionRow(10000100, "", 1))))
			{
				VersionManager versions = client.App.VersionManager;

				client.LoadVersion();

				// A row for this client exists, so no app update is asked for.
				Assert.False(versions.IsAppVersionUp());
				Assert.Equal(10000100, versions.AppVersion);
				Assert.Equal(1u, versions.GetCurrentVersion(VersionType.param_game));
				// LoadVersion's UpdateCurrentVersion is what saved this row as the local data.
				Assert.Equal(10000100, versions.GetLocalData().app);
			}
		}

		[Fact]
		public void OnAFirstStartWithoutASavedVersion_TheCurrentVersionIsTheServedOne()
		{
			using (GameClient client = new GameClient(seed => seed["version_list"]["rows"] = new JsonArray(
				VersionRow(10000100, "", 3))))
			{
				VersionManager versions = client.App.VersionManager;
				bool? error = null;

				// Only BootLoad runs, without UpdateCurrentVersion, so nothing is saved:
				// GetLocalData stays null while GetCurrentData gives the served row.
				versions.BootLoad(e => error = e);
				client.RunUntil(() => error.HasValue);

				Assert.False(error.Value);
				Assert.Null(versions.GetLocalData());
				Assert.Equal(10000100, versions.GetCurrentData().app);
				Assert.Equal(3u, versions.GetCurrentVersion(VersionType.param_game));
			}
		}

		[Fact]
		public void AVersionListWithoutThisClient_AsksForTheAppUpdate_AtTheStoreOfTheNewerRow()
		{
			// The only row is for a newer app, so this client has no row of its own.
			using (GameClient client = new GameClient(seed => seed["version_list"]["rows"] = new JsonArray(
				VersionRow(10000200, "market://details?id=newer", 1))))
			{
				VersionManager versions = client.App.VersionManager;
				bool? error = null;

				versions.BootLoad(e => error = e);
				client.RunUntil(() => error.HasValue);

				// The missing row is not an error; BootLoad ends normally and flags the update
				// instead.
				Assert.False(error.Value);
				Assert.True(versions.IsAppVersionUp());
				Assert.Equal("market://details?id=newer", versions.GetStoreURL());
			}
		}

		[Fact]
		public void ParamManager_LoadsTheServedTables_AndGetParamReturnsTheirRows()
		{
			using (GameClient client = new GameClient())
			{
				client.LoadVersion();

				Assert.True(LoadParams(client, client.App.ParamManager), client.Log.ToString());

				Tm_player_levelup_list[] rows = client.App.ParamManager.GetParam<Tm_player_levelup>().items;
				// The seed's level table has 20 rows; index 2 is level 3 with a total of 30.
				Assert.Equal(20, rows.Length);
				Assert.Equal(3, rows[2].level);
				Assert.Equal(30, rows[2].total_exp);
			}
		}

		[Fact]
		public void TablesCachedLocally_AreReadWithoutTheServer()
		{
			using (GameClient client = new GameClient())
			{
				client.LoadVersion();
				Assert.True(LoadParams(client, client.App.ParamManager));
				// With the server gone, the second manager below can only succeed by reading the
				// tables the first load cached.
				client.Server.Stop();

				ParamManager again = new ParamManager();
				Assert.True(LoadParams(client, again), client.Log.ToString());

				Assert.Equal("ngword", again.GetParam<Tm_ngword_text>().items[0].word);
			}
		}

		[Fact]
		public void Localize_GivesTheServedText_AndTheKeyForAnUnknownKey()
		{
			using (GameClient client = new GameClient())
			{
				client.LoadVersion();
				bool? error = null;

				Localization.instance.BootLoad(client.App.VersionManager.GetAccessURL(VersionType.localize, FileType.file), e => error = e);
				client.RunUntil(() => error.HasValue);

				Assert.False(error.Value, client.Log.ToString());
				Assert.Equal("Please enter a name.", Localization.Localize("SYSTEMPOP_TITLE_SYSTEM_03"));
				Assert.Equal("NO_SUCH_KEY", Localization.Localize("NO_SUCH_KEY"));
			}
		}

		[Fact]
		public void ANewerGameVersion_ReloadsTheGameTables_AndKeepsTheOtherTablesCached()
		{
			// The first client fills local storage with version 1 of the game tables.
			using (GameClient client = new GameClient())
			{
				client.LoadVersion();
				Assert.True(LoadParams(client, client.App.ParamManager));
			}
			// The second client keeps that storage (the true argument) and meets a seed with newer
			// game data.
			using (GameClient client = new GameClient(seed =>
			{
				// Index 2 of row 0 is the param_game column, as VersionRow lays it out; 1 becomes
				// 2.
				seed["version_list"]["rows"][0][2] = 2;
				// Column 1 of row 2 is the total_exp read back below: 30 becomes 35.
				seed["tables"]["Tm_player_levelup"]["rows"][2][1] = 35;
				seed["tables"]["Tm_ngword_text"]["rows"][0][0] = "changed";
			}, true))
			{
				VersionManager versions = client.App.VersionManager;
				bool? error = null;
				versions.BootLoad(e => error = e);
				client.RunUntil(() => error.HasValue);
				// Access URLs must be resolved before any table is fetched, as LoadVersion does.
				Assert.True(versions.ResolveAccessServer());

				// Served param_game 2 against the saved 1 counts as a version up; param_other
				// stayed at 1.
				Assert.True(versions.IsVersionUp(VersionType.param_game));
				Assert.False(versions.IsVersionUp(VersionType.param_other));
				// Clearing only the game tables' cache makes the next load fetch them, while the
				// other tables keep their cached copies.
				client.App.ParamManager.ClearLocalCache(VersionType.param_game);
				versions.UpdateCurrentVersion();
				Assert.True(LoadParams(client, client.App.ParamManager), client.Log.ToString());

				Assert.Equal(35, client.App.ParamManager.GetParam<Tm_player_levelup>().items[2].total_exp);
				// Still "ngword" though the seed now says "changed": the other tables came from
				// the cache, not the server.
				Assert.Equal("ngword", client.App.ParamManager.GetParam<Tm_ngword_text>().items[0].word);
			}
		}

		[Fact]
		public void APackKindsServedVersionList_CountsThePacksNotYetStored()
		{
			// Two packs in the served list, both with versions this storage has never stored.
			using (GameClient client = new GameClient(seed => seed["packs"]["abundle_card"]["rows"] = new JsonArray(
				new JsonArray(5, 1), new JsonArray(6, 2))))
			{
				client.LoadVersion();
				// The version database file lives in this folder, which may not exist yet.
				System.IO.Directory.CreateDirectory(ClientDefine.VersionDirectoryPath);
				ZALDENEX.PackDataVersionListDB versionDB = new ZALDENEX.PackDataVersionListDB(ClientDefine.VersionDirectoryPath + "0v_v0.dat");
				CardPackLocalStorage storage = new CardPackLocalStorage();
				// CheckVersion runs before the list is downloaded, as the database must be checked
				// first.
				storage.CheckVersion(versionDB);
				bool? error = null;

				storage.DownloadVersionList(versionDB, e => error = e);
				client.RunUntil(() => error.HasValue);
				DownloadingProgessData progress = new DownloadingProgessData();
				storage.CheckDownloadingNum(progress);

				Assert.False(error.Value, client.Log.ToString());
				Assert.True(storage.IsNeedDownload);
				// Neither pack is stored locally, so both count as left to download.
				Assert.Equal(2, progress.LeftFileNum);
			}
		}
	}
}
