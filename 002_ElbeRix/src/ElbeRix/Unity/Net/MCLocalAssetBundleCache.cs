using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using UnityEngine;

namespace ElbeRix.Unity.Net
{
	/// <summary>
	/// Asset bundles stored as files "&lt;saveDir&gt;/&lt;id&gt;.dat" (as the pack storages write them),
	/// with the most recently loaded ones kept open in memory. The memory part holds at most
	/// capacity bundles; the least recently used one is unloaded first.
	/// </summary>
	public class MCLocalAssetBundleCache
	{
		/// <summary>
		/// Result of a load: the bundle, or bError set and a null bundle.
		/// </summary>
		public delegate void DidLoadDelegate(AssetBundle asset, bool bError);

		/// <summary>Extension of the bundle files.</summary>
		public const string FILE_EXTENSION = ".dat";

		private readonly string m_saveDir;
		private readonly uint m_capacity;
		private bool m_gcCollectLock;

		/// <summary>Bundles open in memory, least recently used first.</summary>
		private readonly List<KeyValuePair<string, AssetBundle>> m_memory = new List<KeyValuePair<string, AssetBundle>>();

		/// <param name="saveDir">Folder of the bundle files.</param>
		/// <param name="capacity">How many bundles stay open in memory.</param>
		/// <param name="gcCollectLock">When false, unloading bundles also runs the garbage collector.</param>
		public MCLocalAssetBundleCache(string saveDir, uint capacity, bool gcCollectLock)
		{
			m_saveDir = saveDir;
			m_capacity = capacity;
			m_gcCollectLock = gcCollectLock;
		}

		/// <summary>
		/// Whether the bundle is open in memory or stored on disk.
		/// </summary>
		public bool IsExist(string id)
		{
			return m_memory.Exists(i => i.Key == id) || File.Exists(GetFilePath(id));
		}

		/// <summary>
		/// Loads the bundle one frame later.
		/// </summary>
		public IEnumerator Load(string id, DidLoadDelegate didLoad)
		{
			yield return null;

			AssetBundle bundle = GetOrLoad(id, null);
			didLoad(bundle, bundle == null);
		}

		/// <summary>
		/// Reads the bundle file on a worker thread, then opens the bundle.
		/// </summary>
		public IEnumerator ThreadLoad(string id, DidLoadDelegate didLoad)
		{
			string path = GetFilePath(id);
			Task<byte[]> read = Task.Run(() => File.Exists(path) ? File.ReadAllBytes(path) : null);
			while (!read.IsCompleted)
			{
				yield return null;
			}

			AssetBundle bundle = GetOrLoad(id, read.IsFaulted ? null : read.Result);
			didLoad(bundle, bundle == null);
		}

		/// <summary>
		/// Loads the bundle at once; the callback runs before the first yield.
		/// </summary>
		public IEnumerator SyncLoad(string id, DidLoadDelegate didLoad)
		{
			AssetBundle bundle = GetOrLoad(id, null);
			didLoad(bundle, bundle == null);
			yield break;
		}

		/// <summary>
		/// Unloads one bundle kept in memory.
		/// </summary>
		public void MemoryRemove(string id)
		{
			int index = m_memory.FindIndex(i => i.Key == id);
			if (index < 0)
			{
				return;
			}
			Unload(m_memory[index].Value);
			m_memory.RemoveAt(index);
			Collect();
		}

		/// <summary>
		/// Unloads every bundle kept in memory; the files stay.
		/// </summary>
		public void MemoryClear()
		{
			foreach (KeyValuePair<string, AssetBundle> item in m_memory)
			{
				Unload(item.Value);
			}
			m_memory.Clear();
			Collect();
		}

		/// <summary>
		/// Unloads every bundle and deletes the bundle files of the folder.
		/// </summary>
		public void Clear()
		{
			MemoryClear();
			if (Directory.Exists(m_saveDir))
			{
				foreach (string file in Directory.GetFiles(m_saveDir, "*" + FILE_EXTENSION))
				{
					File.Delete(file);
				}
			}
		}

		/// <summary>
		/// While locked, unloading does not run the garbage collector.
		/// </summary>
		public void LockGCCollect(bool bLock)
		{
			m_gcCollectLock = bLock;
		}

		private string GetFilePath(string id)
		{
			return m_saveDir + "/" + id + FILE_EXTENSION;
		}

		/// <summary>
		/// Returns the bundle from memory (marking it most recently used), else opens it from data
		/// when given or from its file, and keeps it; null when it cannot be opened.
		/// </summary>
		private AssetBundle GetOrLoad(string id, byte[] data)
		{
			int index = m_memory.FindIndex(i => i.Key == id);
			if (index >= 0)
			{
				KeyValuePair<string, AssetBundle> hit = m_memory[index];
				m_memory.RemoveAt(index);
				m_memory.Add(hit);
				return hit.Value;
			}

			AssetBundle bundle = null;
			if (data != null)
			{
				bundle = AssetBundle.CreateFromMemoryImmediate(data);
			}
			else if (File.Exists(GetFilePath(id)))
			{
				bundle = new SyncLoader(GetFilePath(id)).assetBundle;
			}
			if (bundle == null)
			{
				Debug.LogError("[MCLocalAssetBundleCache] Load Error : " + GetFilePath(id));
				return null;
			}

			m_memory.Add(new KeyValuePair<string, AssetBundle>(id, bundle));
			while (m_memory.Count > m_capacity)
			{
				Unload(m_memory[0].Value);
				m_memory.RemoveAt(0);
				Collect();
			}
			return bundle;
		}

		private static void Unload(AssetBundle bundle)
		{
			if (bundle != null)
			{
				bundle.Unload(false);
			}
		}

		private void Collect()
		{
			if (!m_gcCollectLock)
			{
				System.GC.Collect();
			}
		}
	}
}
