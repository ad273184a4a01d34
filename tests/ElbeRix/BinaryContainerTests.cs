/*
 * Tests BinaryContainer, a store of byte arrays by name. ToBinary writes a little-endian Int32
 * entry count, then for each entry a length-prefixed UTF-8 name and length-prefixed data, and
 * ReadFrom loads such a buffer in place of whatever was held. The second test pins Add's argument
 * checks, its refusal to overwrite, Remove's result and Clear.
 */
using System;
using System.IO;
using System.Text;
using ElbeRix.Unity;
using Xunit;

namespace Tests.ElbeRix
{
	public class BinaryContainerTests
	{
		[Fact]
		public void ToBinaryLaysOutEntriesAndReadFromReplacesContents()
		{
			var source = new BinaryContainer();
			source.Add("セーブ", new byte[] { 7, 8 });

			byte[] binary = source.ToBinary();

			var reader = new BinaryReader(new MemoryStream(binary));
			Assert.Equal(1, reader.ReadInt32());
			// 9 is the UTF-8 byte count of the three-character name, since each of these kana
			// takes three bytes; the prefix counts bytes, not characters.
			Assert.Equal(9, reader.ReadInt32());
			Assert.Equal("セーブ", Encoding.UTF8.GetString(reader.ReadBytes(9)));
			Assert.Equal(2, reader.ReadInt32());
			Assert.Equal(new byte[] { 7, 8 }, reader.ReadBytes(2));

			var target = new BinaryContainer();
			target.Add("old", new byte[] { 1 });
			target.ReadFrom(binary);
			Assert.False(target.Exists("old"));
			Assert.Equal(new byte[] { 7, 8 }, target.Get("セーブ"));
			Assert.Contains("セーブ", target.Dump());
			Assert.Contains("2 [B]", target.Dump());
		}

		[Fact]
		public void AddRejectsEmptyInputAndKeepsExistingDataRemoveAndClearEmpty()
		{
			var container = new BinaryContainer();
			Assert.Throws<ArgumentException>(() => container.Add("", new byte[] { 1 }));
			Assert.Throws<ArgumentException>(() => container.Add("a", null));
			Assert.Throws<ArgumentException>(() => container.Add("a", new byte[0]));

			Assert.True(container.Add("a", new byte[] { 1 }));
			// A second Add under a taken name returns false and keeps the first value, as the Get
			// below shows.
			Assert.False(container.Add("a", new byte[] { 2 }));
			Assert.Equal(new byte[] { 1 }, container.Get("a"));
			Assert.Null(container.Get("missing"));

			Assert.True(container.Remove("a"));
			Assert.False(container.Remove("a"));
			container.Add("b", new byte[] { 3 });
			container.Clear();
			Assert.False(container.Exists("b"));
		}
	}
}
