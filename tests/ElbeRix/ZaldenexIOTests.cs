/*
 * Checks the ZALDENEX.IO file and directory wrappers against real files inside a TempFolder that
 * each using block deletes. It also pins the save-slot numbers FileIOHelper.GetSDSlotNumFrom
 * returns for paths under the engine's permanent and caches folders, and for one path outside
 * both.
 */
using ElbeRix.Unity;
using Tests.TestSupport;
using ZALDENEX.IO;
using Xunit;

namespace Tests.ElbeRix
{
	// The engine's data folders follow the working directory, which the game tests change: run with them, one at a time.
	[Collection(EngineCollection.Name)]
	public class ZaldenexIOTests
	{
		[Fact]
		public void FileAndDirectoryWrappersWorkOnRealFiles()
		{
			using (var folder = new TempFolder())
			{
				string dir = folder.File("slot");
				// File only builds a path, so the slot folder does not exist yet.
				Assert.False(Directory.Exists(dir));
				// Creating the nested folder is expected to create slot along with it.
				Directory.CreateDirectory(dir + "/sub");
				Assert.True(Directory.Exists(dir));

				// Paths and contents pair up by index: a gets { 1 } and b gets { 2 }.
				File.WriteAllBytes(new[] { dir + "/a", dir + "/b" }, new[] { new byte[] { 1 }, new byte[] { 2 } });
				Assert.Equal(new byte[] { 2 }, File.ReadAllBytes(dir + "/b"));

				Directory.Delete(dir + "/sub", false);
				Assert.False(Directory.Exists(dir + "/sub"));

				Directory.Delete(dir, true);
				Assert.False(File.Exists(dir + "/a"));
				Assert.False(File.Exists(dir + "/b"));
			}
		}

		[Fact]
		public void ARecursiveDeleteRemovesTheSubfoldersAndTheFolder()
		{
			using (var folder = new TempFolder())
			{
				string dir = folder.File("slot");
				Directory.CreateDirectory(dir + "/sub");
				File.WriteAllBytes(new[] { dir + "/a", dir + "/sub/b" }, new[] { new byte[] { 1 }, new byte[] { 2 } });

				Directory.Delete(dir, true);
				Assert.False(Directory.Exists(dir));
			}
		}

		[Fact]
		public void GetSDSlotNumFromTellsTheSlotByFolder()
		{
			Assert.Equal(0, FileIOHelper.GetSDSlotNumFrom(MCSystem.PermanentDirectoryPath + "/002/save.dat"));
			Assert.Equal(4, FileIOHelper.GetSDSlotNumFrom(MCSystem.CachesDirectoryPath + "//003/pack.mcres"));
			Assert.Equal(74, FileIOHelper.GetSDSlotNumFrom("/elsewhere/003/pack.mcres"));
		}
	}
}
