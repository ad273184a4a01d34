using Xunit;
using ZALDENEX.Net;

namespace Tests.Logic003
{
	/// <summary>
	/// J12 mission: while a room's process request runs, the floor manager holds the map replies in
	/// MissionRoCache and applies them after the battle (MissionFloorMng.SyncCache).
	/// </summary>
	public class MissionRoCacheTests
	{
		[Fact]
		public void Cache_HandsRepliesBackInArrivalOrder_AndTheNewestHpToSyncCache()
		{
			MissionRoCache cache = new MissionRoCache();
			RocMission first = new RocMission();
			RocMission second = new RocMission();
			RocPlayerHp oldHp = new RocPlayerHp();
			RocPlayerHp newHp = new RocPlayerHp();
			Assert.False(cache.Cache(first));

			cache.isEnabled = true;
			cache.Cache(first);
			cache.Cache(second);
			cache.Cache(oldHp);
			cache.Cache(newHp);
			Assert.True(cache.isContains);

			// Only the kinds asked for (non-null) are taken, oldest first.
			RocMission mission = new RocMission();
			RocMissionStep step = null;
			RocMissionHexinfo hex = null;
			Assert.True(cache.GetMissionQ(ref mission, ref step, ref hex));
			Assert.Same(first, mission);
			Assert.Null(step);
			Assert.True(cache.GetMissionQ(ref mission, ref step, ref hex));
			Assert.Same(second, mission);
			Assert.False(cache.GetMissionQ(ref mission, ref step, ref hex));

			// SyncCache asks for the HP with a null variable.
			RocPlayerHp hp = null;
			Assert.True(cache.GetPlayerQ(ref hp));
			Assert.Same(newHp, hp);
			Assert.False(cache.GetPlayerQ(ref hp));

			cache.Clear();
			Assert.False(cache.isEnabled);
		}
	}
}
