// J31 local save: LocalData's save files and MsgPackFileRW, written and read back through MCEncryptHelper with the
// placeholder keys, and what a damaged or missing file gives.
using System.IO;
using Tests.TestSupport;
using UnityEngine;
using Xunit;
using ZALDENEX;

namespace Tests.Net003
{
	[Collection(EngineCollection.Name)]
	public class LocalSaveTests
	{
		/// <summary>A LocalData as ZALDENEXApp makes it at start: Init, then the save files read (the game's managers must be up).</summary>
		private static LocalData ReadLocalData()
		{
			LocalData data = new LocalData();
			data.Init();
			data.ReadFromFile();
			return data;
		}

		[Fact]
		public void LocalData_WrittenByOneStart_IsReadBackByTheNext()
		{
			using (GameClient client = new GameClient())
			{
				LocalData first = client.App.LocalData;
				first.Login.SetAccountID("account-7");
				first.WriteToLoginFile();
				first.Config.BGM = 40;
				first.WriteToConfigFile();

				LocalData next = ReadLocalData();

				Assert.Equal("account-7", next.Login.AccountID);
				Assert.Equal(LoginData.State.CreatedAccount, next.Login.LoginState);
				Assert.Equal(40, next.Config.BGM);
			}
		}

		[Fact]
		public void AnUnreadableLoginFile_LeavesTheLoginEmpty_AndAMissingDeckFileIsWrittenFromDefaults()
		{
			using (GameClient client = new GameClient())
			{
				File.WriteAllBytes(ClientDefine.SaveDataDirectoryPath + "/0001.dat", new byte[] { 1, 2, 3 });
				File.Delete(ClientDefine.SaveDataDirectoryPath + "/0007.dat");

				LocalData data = ReadLocalData();

				Assert.Equal(string.Empty, data.Login.AccountID);
				Assert.Equal(LoginData.State.None, data.Login.LoginState);
				Assert.True(File.Exists(ClientDefine.SaveDataDirectoryPath + "/0007.dat"));
			}
		}

		[Fact]
		public void MsgPackFileRW_ReadsBackTheMapItWrote()
		{
			EngineTest.Reset();
			string path = Path.Combine(Application.temporaryCachePath, "map.dat");
			MHMapInfo.MHEventSquaresInfo square = new MHMapInfo.MHEventSquaresInfo(1, 0, 2, 1, new[] { 7, 9 });
			square.SetPop(true, 3, new[] { 7, 9 }, 2);
			MHMapInfo.MHShelterInfo shelter = new MHMapInfo.MHShelterInfo(0, 4, true, false, new Vector3(1.5f, 0f, -2f), Vector3.zero, Vector3.one, 0.5f);
			MsgPackFileRW.WriteFile(new MHMapInfo(new[] { square }, new[] { shelter }, 2, 1), path);

			MHMapInfo read = null;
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
			File.WriteAllBytes(path, new byte[] { 1, 2, 3 });

			MHMapInfo read = null;
			Assert.False(MsgPackFileRW.ReadFile(path, ref read));

			Assert.Null(read);
			File.Delete(path);
		}
	}
}
