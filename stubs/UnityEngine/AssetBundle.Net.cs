// Stand-in for UnityEngine.AssetBundle (more members): a bundle made from bytes already in memory, as MCLocalAssetBundleCache.ThreadLoad reads them.
namespace UnityEngine
{
	public partial class AssetBundle
	{
		/// <summary>
		/// Makes a bundle of the given file contents at once.
		/// </summary>
		public static AssetBundle CreateFromMemoryImmediate(byte[] binary)
		{
			var bundle = new AssetBundle();
			bundle.m_Bytes = binary;
			return bundle;
		}
	}
}
