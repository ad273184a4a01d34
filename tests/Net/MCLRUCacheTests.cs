using System.Collections.Generic;
using ElbeRix.Unity;
using Xunit;

namespace Tests.Net
{
	public class MCLRUCacheTests
	{
		private sealed class NameCache : MCLRUCache<string, string>
		{
			public readonly List<string> Disposed = new List<string>();

			public NameCache(uint capacity) : base(capacity, true)
			{
			}

			protected override void DisposeItem(CacheItem<string, string> item)
			{
				// The key is recorded before the item is disposed.
				Disposed.Add(item.Key);
				item.Dispose();
			}
		}

		[Fact]
		public void Add_PastCapacity_EvictsTheLeastRecentlyUsed()
		{
			NameCache cache = new NameCache(2);
			cache.Add("a", "atlas a");
			cache.Add("b", "atlas b");
			// Reading "a" makes it the most recent, so "b" is evicted when "c" pushes the cache
			// past two.
			Assert.Equal("atlas a", cache["a"]);

			cache.Add("c", "atlas c");

			Assert.Equal(new[] { "b" }, cache.Disposed.ToArray());
			Assert.Equal(new[] { "a", "c" }, cache.Keys);
		}
	}
}
