/*
 * Tests MCFileWriter.Write, an enumerator stepped once per frame: each MoveNext writes at most
 * WriteSize bytes, and the callback gets true only when the routine ends after the last chunk. On
 * a closed writer the callback gets false at once and IsError is set.
 */
using System.IO;
using ElbeRix.Unity.IO;
using Xunit;

namespace Tests.ElbeRix
{
	public class MCFileWriterTests
	{
		[Fact]
		public void WriteGoesOutInWriteSizeChunksOneAFrame()
		{
			using (var folder = new TempFolder())
			{
				string path = folder.File("out.bin");
				var data = new byte[20000];
				for (int i = 0; i < data.Length; i++)
				{
					data[i] = (byte)i;
				}
				// WriteSize sets the chunk size.
				MCFileWriter.WriteSize = 8192;
				bool? result = null;
				var writer = new MCFileWriter(path);
				var routine = writer.Write(data, ok => result = ok);

				// 20000 bytes at 8192 a step: the file holds 8192, then 16384, the third step
				// takes the last 3616 bytes, and only the fourth MoveNext ends the routine and
				// reports success.
				Assert.True(routine.MoveNext());
				Assert.Equal(8192, new FileInfo(path).Length);
				Assert.True(routine.MoveNext());
				Assert.Equal(16384, new FileInfo(path).Length);
				Assert.True(routine.MoveNext());
				Assert.Null(result);
				Assert.False(routine.MoveNext());
				Assert.True(result);
				writer.Dispose();
				Assert.Equal(data, File.ReadAllBytes(path));
				Assert.False(writer.IsError);
			}
		}

		[Fact]
		public void WriteOnAClosedWriterCallsBackFalse()
		{
			using (var folder = new TempFolder())
			{
				var writer = new MCFileWriter(folder.File("out.bin"));
				writer.Close();
				bool? result = null;
				var routine = writer.Write(new byte[] { 1 }, ok => result = ok);

				// On a closed writer the very first MoveNext returns false, having already called
				// back with false.
				Assert.False(routine.MoveNext());
				Assert.False(result);
				Assert.True(writer.IsError);
			}
		}
	}
}
