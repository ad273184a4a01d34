// Stand-in for UnityEngine.WWW (the member the game's asset loaders call): the downloaded body as an asset bundle.
namespace UnityEngine
{
	public partial class WWW
	{
		private AssetBundle m_AssetBundle;

		/// <summary>
		/// The body as an asset bundle holding those bytes (the same bundle on every read); null, with an error logged, when the
		/// request failed or nothing was received.
		/// </summary>
		public AssetBundle assetBundle
		{
			get
			{
				if (m_AssetBundle == null && isDone)
				{
					byte[] data = bytes;
					if (m_Error != null || data.Length == 0)
					{
						Debug.LogError("WWW.assetBundle: no bundle could be made from " + m_Url);
						return null;
					}
					m_AssetBundle = new AssetBundle();
					m_AssetBundle.name = System.IO.Path.GetFileNameWithoutExtension(m_Url);
					m_AssetBundle.m_Bytes = data;
				}
				return m_AssetBundle;
			}
		}
	}
}
