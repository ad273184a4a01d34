using Tests.Logic003;
using Tests.TestSupport;
using Xunit;
using ZALDENEX.Net;

namespace Tests.HuntSelect
{
	/// <summary>
	/// The hunt-select course window: the course its normal and upper buttons hand to hunt_start
	/// (use_type) follows the tickets and coins the server reports, and the hunt and the entry check
	/// read that course the same way.
	/// </summary>
	[Collection(EngineCollection.Name)]
	public class CourseTypeTests
	{
		[Fact]
		public void CourseButtons_NormalTicketAndCoinsAfterTheTutorial()
		{
			EngineTest.Reset();
			MasterData.Boot();
			PlayerInfo player = GameMng.Inst.PlayerInfo;
			player.UpdateFrom(Records.Parse<RocPlayerTutorial>(0, 20, 1));
			player.Value.UpdateFrom(Records.Parse<RocValueInfo>(0, (int)GameDefine.EValue.eHuntTicket, 0UL, 0, 3, 0));
			// hunt_get_list: coins were spent on the upper course before (no first-purchase price).
			player.Value.UpdateFrom(Records.Parse<RocHuntList>(0, new object[0], 1, 0, new object[0], new object[0]));

			ServerDefine normal = SceneHuntSelectModel.GetNCourseType();
			ServerDefine upper = SceneHuntSelectModel.GetSpCourseType();

			Assert.Equal(ServerDefine.HUNT_USETYPE_NORMAL, normal);
			Assert.Equal(ServerDefine.HUNT_USETYPE_COIN, upper);
			Assert.False(SceneHuntSelectModel.IsEvent(normal));
			Assert.True(SceneHuntSelectModel.IsEvent(ServerDefine.HUNT_USETYPE_EVENTTICKET));
			GameMng.Inst.HuntInfo.SetCourse(normal);
			Assert.True(GameMng.Inst.HuntInfo.IsNormalHunt);
			GameMng.Inst.HuntInfo.SetCourse(upper);
			Assert.False(GameMng.Inst.HuntInfo.IsNormalHunt);
		}
	}
}
