// Stand-in for UnityEngine.AssetBundle (members the game's asset loaders call): the bundle's asset table. The stand-in's
// bundle file is the list of its asset names, one a line (UTF-8); the assets are blank placeholders, since no art is had.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public partial class AssetBundle
	{
		/// <summary>Assets already handed out, by name (a bundle gives the same asset each time).</summary>
		private readonly Dictionary<string, Object> m_Loaded = new Dictionary<string, Object>();

		/// <summary>Names of the bundle's assets: the lines of its file; none once unloaded.</summary>
		public string[] GetAllAssetNames()
		{
			if (m_Bytes == null)
			{
				return new string[0];
			}
			return Encoding.UTF8.GetString(m_Bytes).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
		}

		/// <summary>
		/// The named asset as a blank placeholder: the host's placeholder for that name (Resources.PlaceholderLoader) when it
		/// has one of the type, else for a GameObject an empty object named after the asset; null (with a warning) when the
		/// bundle has no such asset or no placeholder of the type.
		/// </summary>
		public Object LoadAsset(string name, System.Type type)
		{
			Object asset;
			if (m_Loaded.TryGetValue(name, out asset) && asset != null && type.IsInstanceOfType(asset))
			{
				return asset;
			}
			if (Array.IndexOf(GetAllAssetNames(), name) < 0)
			{
				Debug.LogWarning("AssetBundle " + this.name + ": no asset " + name);
				return null;
			}
			asset = Resources.PlaceholderLoader != null ? Resources.PlaceholderLoader(name) : null;
			if (asset == null && type.IsAssignableFrom(typeof(GameObject)))
			{
				GameObject blank = new GameObject(Path.GetFileNameWithoutExtension(name));
				EngineRuntime.MarkAsset(blank);
				asset = blank;
			}
			if (asset == null || !type.IsInstanceOfType(asset))
			{
				Debug.LogWarning("AssetBundle " + this.name + ": no " + type.Name + " placeholder for " + name);
				return null;
			}
			m_Loaded[name] = asset;
			return asset;
		}

		/// <summary>The bundle's main asset: the asset named as the bundle, if it lists one.</summary>
		public Object mainAsset
		{
			get { return LoadAsset(name, typeof(Object)); }
		}

		public T LoadAsset<T>(string name) where T : Object
		{
			return (T)LoadAsset(name, typeof(T));
		}

		/// <summary>Frees the bundle's bytes (its asset table); the assets loaded from it stay (the code only passes false).</summary>
		public void Unload(bool unloadAllLoadedObjects)
		{
			m_Bytes = null;
			m_Loaded.Clear();
		}
	}
}
