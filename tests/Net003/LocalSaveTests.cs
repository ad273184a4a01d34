// J31 local save: LocalData's save files and MsgPackFileRW, written and read back through MCEncryptHelper with the
// placeholder keys, and what a damaged or missing file gives.
using System.IO;
using Tests.TestSupport;
using UnityEngine;
using Xunit;
using ZALDENEX;

namespace Tests.Net003
{
	/// <summary>
	/// Tests in one xUnit collection run one after another, so these never overlap with the other
	/// engine tests that reset the same engine and write the same persistent data folder.
	/// </summary>
	[Collection(EngineCollection.Name)]
	public class LocalSaveTests
	{
		/// <summary>A LocalData as ZALDENEXApp makes it at start: Init, then the save files read (the game's managers must be up).</summary>
		private static LocalData ReadLocalData()
		{
			// A new LocalData read from the files the client wrote behaves like the next start of
			// the game: it sees only what reached disk.
			LocalData data = new LocalData();
			data.Init();
			data.ReadFromFile();
			return data;
		}

		[Fact]
		public void TheLoginRecordOfALoginAndRegistration_AndTheConfig_AreReadBackByTheNextStart()
		{
			using (GameClient client = new GameClient())
			{
				// A fixed server clock makes the saved login time predictable; its Unix seconds
				// are compared below.
				System.DateTime serverNow = new System.DateTime(2026, 12, 13, 12, 0, 0, System.DateTimeKind.Utc);
				client.Server.Api.Clock = () => serverNow;
				client.LoadVersion();
				// The master data first, as the boot chain loads it: a made player's cards are synced, each read with its row.
				bool? paramError = null;
				// The load's result is not asserted here; it only has to end before the login, and
				// 20000 frames leaves room for every table to download.
				client.App.ParamManager.BootLoad(new ZALDENEX.Net.DownloadingProgessData(), e => paramError = e);
				client.RunUntil(() => paramError.HasValue, 20000);
				bool? loggedIn = null;
				bool? created = null;
				// StartAutoLogin reports whether an error happened, so loggedIn stores the
				// opposite to read as success.
				client.App.LoginControl.StartAutoLogin(error => loggedIn = !error);
				client.RunUntil(() => loggedIn.HasValue);
				client.App.LoginControl.RequestCreatePlayer("Saved", string.Empty, ok => created = ok);
				client.RunUntil(() => created.HasValue);
				Assert.True(loggedIn.Value && created.Value, client.Log.ToString());
				// Only the config file is written here; the login record must already be on disk
				// from the login and create replies.
				client.App.LocalData.Config.BGM = 40;
				client.App.LocalData.WriteToConfigFile();

				LocalData next = ReadLocalData();

				Assert.Equal(client.App.LocalData.Login.AccountID, next.Login.AccountID);
				Assert.NotEqual(string.Empty, next.Login.AccountID);
				Assert.Equal(LoginData.State.CreatedPlayer, next.Login.LoginState);
				Assert.True(next.Login.IsCreatePlayer);
				// DateTimeOffset built from a UTC DateTime has offset zero, so ToUnixTimeSeconds
				// gives the same seconds the server's clock sent.
				Assert.Equal((ulong)new System.DateTimeOffset(serverNow).ToUnixTimeSeconds(), next.Login.LastLoginTime);
				Assert.Equal(40, next.Config.BGM);
			}
		}

		[Fact]
		public void AnUnreadableLoginFile_LeavesTheLoginEmpty_AndAMissingDeckFileIsWrittenFromDefaults()
		{
			using (GameClient client = new GameClient())
			{
				// Three bytes cannot be decrypted as a save file; ReadFromFile must fall back to
				// an empty login instead of throwing.
				File.WriteAllBytes(ClientDefine.SaveDataDirectoryPath + "/0001.dat", new byte[] { 1, 2, 3 });
				// With the deck file gone, ReadFromFile writes it again from defaults, which the
				// last assertion checks.
				File.Delete(ClientDefine.SaveDataDirectoryPath + "/0007.dat");

				LocalData data = ReadLocalData();

				Assert.Equal(string.Empty, data.Login.AccountID);
				Assert.Equal(LoginData.State.None, data.Login.LoginState);
				Assert.True(File.Exists(ClientDefine.SaveDataDirectoryPath + "/0007.dat"));
			}
		}

		[Fact]
		public void OnAFirstStartWithoutASaveFolder_TheQuestFileIsWrittenLikeTheOthers()
		{
			using (GameClient client = new GameClient())
			{
				// Deleting the whole save folder matches a first start, where no file and no
				// folder exist yet.
				Directory.Delete(ClientDefine.SaveDataDirectoryPath, true);

				LocalData data = ReadLocalData();

				// FileReaded is true even though nothing was read, because the default quest file
				// was written in its place.
				Assert.True(data.Quest.FileReaded);
				Assert.True(File.Exists(ClientDefine.SaveDataDirectoryPath + "/0004.dat"));
			}
		}

		[Fact]
		public void MsgPackFileRW_ReadsBackTheMapItWrote()
		{
			// Only the engine's paths are needed, so no GameClient or server is started.
			EngineTest.Reset();
			string path = Path.Combine(Application.temporaryCachePath, "map.dat");
			MHMapInfo.MHEventSquaresInfo square = new MHMapInfo.MHEventSquaresInfo(1, 0, 2, 1, new[] { 7, 9 });
			square.SetPop(true, 3, new[] { 7, 9 }, 2);
			MHMapInfo.MHShelterInfo shelter = new MHMapInfo.MHShelterInfo(0, 4, true, false, new Vector3(1.5f, 0f, -2f), Vector3.zero, Vector3.one, 0.5f);
			// The 2 passed here comes back as HorizontalGridCount, and the PopIndex 3 given to
			// SetPop comes back on the square.
			MsgPackFileRW.WriteFile(new MHMapInfo(new[] { square }, new[] { shelter }, 2, 1), path);

			MHMapInfo read = null;
			// ReadFile fills read through the ref parameter and reports success as its return
			// value.
			Assert.True(MsgPackFileRW.ReadFile(path, ref read));

			Assert.Equal(2, read.HorizontalGridCount);
			Assert.Equal(3, read.GetEventSquaresInfo(3).PopIndex);
			Assert.Equal(new[] { 7, 9 }, read.SquaresInfo[0].PopSilhouetteList);
			Assert.Equal(new Vector3(1.5f, 0f, -2f), read.ShelterInfo[0].Position);
			Assert.Equal(4, read.ShelterInfo[0].ObjectIndex);
			File.Delete(path);
		}

		[Fact]
		public void MsgPackFileRW_ReportsAFileItCannotDecrypt()
		{
			EngineTest.Reset();
			string path = Path.Combine(Application.temporaryCachePath, "broken.dat");
			// Three bytes that are not a valid encrypted file.
			File.WriteAllBytes(path, new byte[] { 1, 2, 3 });

			MHMapInfo read = null;
			Assert.False(MsgPackFileRW.ReadFile(path, ref read));

			// On failure read keeps the null it was given.
			Assert.Null(read);
			File.Delete(path);
		}
	}
}
