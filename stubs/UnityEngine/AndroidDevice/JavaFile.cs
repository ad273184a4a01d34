// Stand-in for java.io.File: a path on the device.
namespace UnityEngine.AndroidDevice
{
	/// <summary>
	/// A file or directory path (it need not exist).
	/// </summary>
	public partial class JavaFile
	{
		private readonly string m_Path;

		public JavaFile(string path)
		{
			m_Path = System.IO.Path.GetFullPath(path);
		}

		/// <summary>The absolute path, without a trailing separator.</summary>
		public string getAbsolutePath()
		{
			return m_Path;
		}
	}
}
