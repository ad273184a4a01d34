/*
 * Tests SyncLoader, which loads a bundle file in its constructor: an existing file gives a bundle
 * named after the file without its extension, and a missing one logs an error and sets error
 * without throwing.
 */
using System.IO;
using Tests.TestSupport;
using Xunit;

namespace Tests.ElbeRix
{
	[Collection(EngineCollection.Name)]
	public class SyncLoaderTests
	{
		[Fact]
		public void BundleFileLoads()
		{
			using (var folder = new TempFolder())
			{
				File.WriteAllBytes(folder.File("000.mcres"), new byte[] { 1, 2 });

				var loader = new SyncLoader(folder.File("000.mcres"));

				Assert.True(loader.isDone);
				Assert.Null(loader.error);
				Assert.Equal("000", loader.assetBundle.name);
			}
		}

		[Fact]
		public void MissingFileGivesAnErrorWithoutThrowing()
		{
			var log = EngineTest.Reset();
			using (var folder = new TempFolder())
			{
				var loader = new SyncLoader(folder.File("missing.mcres"));

				// On a missing file isDone is false while error holds the message, so a failure
				// shows only through error.
				Assert.False(loader.isDone);
				Assert.Equal("[SyncLoader] Load Error !!", loader.error);
				Assert.Null(loader.assetBundle);
				Assert.Contains("[Error] Unable to open archive file", log.ToString());
			}
		}
	}
}
