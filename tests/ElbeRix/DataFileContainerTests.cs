/*
 * Tests DataFileContainer, a named-bytes store tied to a file path: WriteTo saves the
 * zlib-compressed ToBinary form only while IsUpdated is set and then clears it, and ReadFrom on a
 * new instance loads the entries back with IsUpdated false.
 */
using System.IO;
using ElbeRix.Unity;
using Ionic.Zlib;
using Xunit;

namespace Tests.ElbeRix
{
	public class DataFileContainerTests
	{
		[Fact]
		public void WriteToSavesCompressedEntriesThatReadFromLoads()
		{
			using (var folder = new TempFolder())
			{
				string path = folder.File("save.dat");
				var container = new DataFileContainer(path);
				// ReadFrom on a path with no file yet leaves the container empty instead of
				// throwing.
				container.ReadFrom();
				Assert.False(container.Exists("a"));

				container.Add("a", new byte[] { 1 });
				// Unlike BinaryContainer, Add on an existing name here returns true and replaces
				// the bytes, as the loaded {2, 3} confirms.
				Assert.True(container.Add("a", new byte[] { 2, 3 }));
				Assert.True(container.IsUpdated);
				container.WriteTo();
				Assert.False(container.IsUpdated);
				Assert.Equal(container.ToBinary(), ZlibStream.UncompressBuffer(File.ReadAllBytes(path)));

				var loaded = new DataFileContainer(path);
				loaded.ReadFrom();
				Assert.Equal(new byte[] { 2, 3 }, loaded.Get("a"));
				Assert.False(loaded.IsUpdated);
			}
		}

		[Fact]
		public void WriteToLeavesTheFileAloneWithoutAChange()
		{
			using (var folder = new TempFolder())
			{
				string path = folder.File("save.dat");
				var container = new DataFileContainer(path);
				container.WriteTo();
				Assert.False(File.Exists(path));

				container.Add("a", new byte[] { 1 });
				// Add then Clear nets no change, so IsUpdated is false and WriteTo still creates
				// no file.
				container.Clear();
				Assert.False(container.IsUpdated);
				container.WriteTo();
				Assert.False(File.Exists(path));
			}
		}
	}
}
