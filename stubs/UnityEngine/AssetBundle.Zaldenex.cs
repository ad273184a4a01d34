// Stand-in for UnityEngine.AssetBundle (members the game's asset loaders call): the bundle's asset table, which a
// bundle of raw bytes does not have.
namespace UnityEngine
{
	public partial class AssetBundle
	{
		/// <summary>Names of the assets unpacked from the bundle: none, since the stand-in keeps the bundle's bytes unread.</summary>
		public string[] GetAllAssetNames()
		{
			return new string[0];
		}

		/// <summary>The named asset: null (with a warning), since no asset is unpacked from the bundle's bytes.</summary>
		public Object LoadAsset(string name, System.Type type)
		{
			Debug.LogWarning("AssetBundle " + this.name + ": no asset " + name + " (" + type.Name + ") is unpacked in the stand-in");
			return null;
		}

		/// <summary>The bundle's main asset: null, since no asset is unpacked from the bundle's bytes.</summary>
		public Object mainAsset
		{
			get { return LoadAsset(name, typeof(Object)); }
		}

		public T LoadAsset<T>(string name) where T : Object
		{
			return (T)LoadAsset(name, typeof(T));
		}

		/// <summary>Frees the bundle's bytes; loaded assets (there are none) would stay when unloadAllLoadedObjects is false.</summary>
		public void Unload(bool unloadAllLoadedObjects)
		{
			m_Bytes = null;
		}
	}
}
