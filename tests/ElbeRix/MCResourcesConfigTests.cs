/*
 * Tests MCResourcesConfig: LoadSaveData gives root "Resources", no bundles and no directories, and
 * parsed comma text sets root, bundle flag and directory names, which GetAssetBundleName indexes
 * to build file names.
 */
using ElbeRix.Unity.IO;
using Xunit;

namespace Tests.ElbeRix
{
	public class MCResourcesConfigTests
	{
		/// <summary>Sets the directory names the way a loaded settings text does.</summary>
		private class NamedConfig : MCResourcesConfig
		{
			public void Parse(string text)
			{
				ParseSaveString(text);
			}
		}

		[Fact]
		public void LoadSaveDataReadsTheShippedSettingsAndNamesBundlesByIndex()
		{
			var config = new NamedConfig();
			config.LoadSaveData();
			Assert.Equal("Resources", config.RootDirectory);
			Assert.False(config.IsUseAssetBundle);
			Assert.Empty(config.DirectoryNames);

			config.Parse("Resources,true,a,b");
			Assert.True(config.IsUseAssetBundle);
			// With directories a (0) and b (1), "b/a" gives "1-0.mcres"; an empty path gives
			// "000.mcres", and an unlisted part "err.mcres".
			Assert.Equal("1-0.mcres", config.GetAssetBundleName("b/a"));
			Assert.Equal("000.mcres", config.GetAssetBundleName(""));
			Assert.Equal("err.mcres", config.GetAssetBundleName("b/c"));
		}
	}
}
