// Stand-in for UnityEngine.AssetBundle: a bundle file read from disk; the stand-in holds its bytes, not unpacked assets.
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// An asset bundle loaded from a file.
	/// </summary>
	public partial class AssetBundle : Object
	{
		/// <summary>The bundle file's contents.</summary>
		internal byte[] m_Bytes;

		/// <summary>
		/// Loads the bundle at path; a file that cannot be read logs an error and gives null.
		/// </summary>
		public static AssetBundle CreateFromFile(string path)
		{
			byte[] bytes;
			try
			{
				bytes = File.ReadAllBytes(path);
			}
			catch (System.Exception e) when (e is IOException || e is System.UnauthorizedAccessException)
			{
				Debug.LogError("Unable to open archive file: " + path);
				return null;
			}
			var bundle = new AssetBundle();
			bundle.name = Path.GetFileNameWithoutExtension(path);
			bundle.m_Bytes = bytes;
			return bundle;
		}
	}
}
