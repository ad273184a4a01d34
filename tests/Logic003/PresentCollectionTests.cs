using System.Linq;
using Xunit;
using ZALDENEX.Net;

namespace Tests.Logic003
{
	/// <summary>
	/// J27 presents: the gift box keeps the gifts newest first for display and hands out the claim
	/// batches of "receive all" oldest first, fifty a request.
	/// </summary>
	public class PresentCollectionTests
	{
		/// <summary>A present_get_list reply: gifts index 1..count, gift i registered at time 1000 + i.</summary>
		private static RocPresentList List(int count, int total)
		{
			object[] presents = Enumerable.Range(1, count)
				.Select(i => (object)new object[] { 0, i, (ulong)(1000 + i), 0UL, 1, (int)ServerDefine.PRESENT_SENDTYPE_MANAGEMENT, 0, "", "", 0, 0, 0, 0, 0 })
				.ToArray();
			return Records.Parse<RocPresentList>(0, presents, total);
		}

		[Fact]
		public void ReceiveAll_TakesBatchesOfFiftyOldestFirst_WhileTheListShowsNewestFirst()
		{
			PresentCollection box = new PresentCollection();
			box.UpdateFrom(List(120, 120));
			box.IndexCache();

			Assert.Equal(120, box.ToArray()[0].index);
			Assert.Equal(Enumerable.Range(1, 50), box.GetGainListFromIndexCache(0));
			Assert.Equal(Enumerable.Range(101, 20), box.GetGainListFromIndexCache(2));
			Assert.Empty(box.GetGainListFromIndexCache(3));
			Assert.True(box.isNext);
			box.Index = 2;
			Assert.False(box.isNext);
		}

		[Fact]
		public void UpdateFrom_KeepsOneEntryPerGift_AndRemoveTakesOneOffTheServerTotal()
		{
			PresentCollection box = new PresentCollection();
			box.UpdateFrom(List(3, 10));
			box.UpdateFrom(List(4, 10));
			Assert.Equal(4, box.Count);
			Assert.Equal(10, box.TotalCount);

			Assert.True(box.Remove(2));
			Assert.False(box.Remove(2));
			Assert.Equal(9, box.TotalCount);
		}
	}
}
