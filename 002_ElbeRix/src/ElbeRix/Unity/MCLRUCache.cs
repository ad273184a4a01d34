using System.Collections.Generic;

namespace ElbeRix.Unity
{
	/// <summary>
	/// Keeps at most Capacity values by key; adding past that evicts the least recently used entry
	/// (the one least recently added or read through the indexer). Evicted, removed and cleared
	/// entries go through DisposeItem. Unless the GC lock is set, each eviction, removal and clear
	/// also runs the garbage collector.
	/// </summary>
	public abstract class MCLRUCache<K, V>
	{
		/// <summary>Entries, least recently used first.</summary>
		private readonly List<CacheItem<K, V>> m_items = new List<CacheItem<K, V>>();
		private uint m_capacity;
		private bool m_gcCollectLock;

		protected MCLRUCache()
		{
		}

		public MCLRUCache(uint capacity, bool gcCollectLock)
		{
			m_capacity = capacity;
			m_gcCollectLock = gcCollectLock;
		}

		/// <summary>
		/// Frees what the entry holds; called for every entry that leaves the cache.
		/// </summary>
		protected abstract void DisposeItem(CacheItem<K, V> item);

		/// <summary>Number of entries.</summary>
		public int Count
		{
			get { return m_items.Count; }
		}

		/// <summary>Keys, least recently used first.</summary>
		public K[] Keys
		{
			get { return m_items.ConvertAll(i => i.Key).ToArray(); }
		}

		/// <summary>
		/// The value of the key, which becomes the most recently used; default when absent.
		/// </summary>
		public V this[K key]
		{
			get
			{
				int index = IndexOf(key);
				if (index < 0)
				{
					return default(V);
				}
				CacheItem<K, V> item = m_items[index];
				m_items.RemoveAt(index);
				m_items.Add(item);
				return item.Value;
			}
		}

		public bool Exist(K key)
		{
			return IndexOf(key) >= 0;
		}

		/// <summary>
		/// Stores the value as the most recently used, replacing (and disposing) an entry of the
		/// same key, then evicts entries beyond the capacity.
		/// </summary>
		public void Add(K key, V value)
		{
			Remove(key, true);
			m_items.Add(new CacheItem<K, V>(key, value));
			while (m_items.Count > m_capacity)
			{
				CacheItem<K, V> oldest = m_items[0];
				m_items.RemoveAt(0);
				DisposeItem(oldest);
				Collect();
			}
		}

		/// <summary>
		/// Takes the key out; bDestroy decides whether its entry goes through DisposeItem.
		/// </summary>
		public void Remove(K key, bool bDestroy = true)
		{
			int index = IndexOf(key);
			if (index < 0)
			{
				return;
			}
			CacheItem<K, V> item = m_items[index];
			m_items.RemoveAt(index);
			if (bDestroy)
			{
				DisposeItem(item);
			}
			Collect();
		}

		/// <summary>
		/// Disposes of every entry.
		/// </summary>
		public void Clear()
		{
			foreach (CacheItem<K, V> item in m_items)
			{
				DisposeItem(item);
			}
			m_items.Clear();
			Collect();
		}

		/// <summary>
		/// While locked, the cache does not run the garbage collector.
		/// </summary>
		public void LockGCCollect(bool bLock)
		{
			m_gcCollectLock = bLock;
		}

		private int IndexOf(K key)
		{
			return m_items.FindIndex(i => EqualityComparer<K>.Default.Equals(i.Key, key));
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
