// The server stand-in's tutorial: player_increment_tutorial counts a tutorial player's chapters up to the end.
using System.IO;
using System.Text.Json;
using GameServer;
using Tests.TestSupport;
using Xunit;

namespace Tests.Tutorial
{
	public class TutorialServerTests
	{
		[Fact]
		public void EachIncrementCountsAChapterAndTheLastEndsTheTutorial()
		{
			Seed seed = new Seed(Path.Combine(Path.GetDirectoryName(GameServerHost.DefaultSeedPath), "seed-tutorial.json"));
			ApiClient client = new ApiClient(new GameApi(seed), seed, "Counter");
			for (int count = 1; count <= 11; count++)
			{
				ApiReply reply = client.Call("player_increment_tutorial");
				Assert.Equal(ResultCode.SUCCESS, reply.ResultCode);
				JsonElement tutorial = ApiClient.Record(reply, "RocPlayerTutorial");
				Assert.Equal(count, tutorial[1].GetInt32());
				Assert.Equal(count == 11 ? 1 : 0, tutorial[2].GetInt32());
			}
		}
	}
}
