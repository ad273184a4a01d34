namespace ElbeRix.Unity
{
	/// <summary>
	/// One entry of an MCLRUCache: a key and its cached value.
	/// </summary>
	public class CacheItem<K, V>
	{
		public CacheItem(K key, V value)
		{
			this.Key = key;
			this.Value = value;
		}

		public K Key { get; private set; }

		public V Value { get; private set; }

		/// <summary>
		/// Drops the references to key and value; destroying the value is up to the cache.
		/// </summary>
		public void Dispose()
		{
			this.Key = default(K);
			this.Value = default(V);
		}
	}
}
