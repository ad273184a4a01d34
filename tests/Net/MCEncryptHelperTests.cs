using System.IO;
using System.Text;
using ElbeRix.Unity.IO;
using Xunit;

namespace Tests.Net
{
	public class MCEncryptHelperTests
	{
		[Fact]
		public void WriteToFile_ReadsBackOnlyWithTheSameKey()
		{
			string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			byte[] data = Encoding.UTF8.GetBytes("local save");
			try
			{
				MCEncryptHelper.WriteToFile(data, "PACK_KEY_PLACEHOLDER", path);

				// The file never holds the plain bytes.
				Assert.NotEqual(data, File.ReadAllBytes(path));
				Assert.Equal(data, MCEncryptHelper.ReadFromFile("PACK_KEY_PLACEHOLDER", path));
				// A wrong key or a missing file gives null, not an exception or garbled data.
				Assert.Null(MCEncryptHelper.ReadFromFile("CRYPT_KEY_PLACEHOLDER", path));
				Assert.Null(MCEncryptHelper.ReadFromFile("PACK_KEY_PLACEHOLDER", path + ".missing"));
			}
			finally
			{
				File.Delete(path);
			}
		}
	}
}
