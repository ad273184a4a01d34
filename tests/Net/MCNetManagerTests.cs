using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading;
using ElbeRix.Unity.Net;
using Tests.TestSupport;
using UnityEngine;
using Xunit;

namespace Tests.Net
{
	[Collection(EngineCollection.Name)]
	public class MCNetManagerTests
	{
		/// <summary>Runs frames until nothing is connecting (at most 10 s).</summary>
		private static void RunUntilDone(MCNetManager manager)
		{
			// Bounded at 10 s, so a hung connection fails the test instead of stalling it.
			Stopwatch watch = Stopwatch.StartNew();
			while (manager.isNowConnecting && watch.ElapsedMilliseconds < 10000)
			{
				// Connections advance only as frames run; the sleep gives the server's threads
				// time.
				EngineRuntime.RunFrame();
				Thread.Sleep(1);
			}
			Assert.False(manager.isNowConnecting, "connections still running");
		}

		[Fact]
		public void StartConnectGet_CallsBackWithTheBodyOfTheReply()
		{
			EngineTest.Reset();
			using (NetTestServer server = new NetTestServer())
			{
				MCNetConnection result = null;
				MCNetManager manager = MCNetManager.SharedInstance;
				manager.StartConnectGet("test", MCDownloadDataType.Info.GetNetPriority(), server.Url + "/data/common/version.dat",
					MCDownloadDataType.Info.ToString(), con => result = con);

				RunUntilDone(manager);

				Assert.NotNull(result);
				Assert.False(result.IsError);
				Assert.Equal("body:/data/common/version.dat", Encoding.UTF8.GetString(result.ResponseData));
			}
		}

		[Fact]
		public void OneAtATime_HigherPriorityGoesFirst_AndAStoppedTagNeverCallsBack()
		{
			EngineTest.Reset();
			using (NetTestServer server = new NetTestServer())
			{
				List<string> called = new List<string>();
				MCNetManager manager = MCNetManager.SharedInstance;
				// One connection at a time, so the order of the callbacks shows the order of the
				// queue.
				manager.MAX_CONNET_COUNT = 1;
				// pack is queued before list, yet list runs first: INFO ranks above BINARY.
				manager.StartConnectGet("pack", MCDownloadDataType.BINARY.GetNetPriority(), server.Url + "/pack", "BINARY", con => called.Add("pack"));
				manager.StartConnectGet("list", MCDownloadDataType.INFO.GetNetPriority(), server.Url + "/list", "INFO", con => called.Add("list"));
				manager.StartConnectGet("stop", MCDownloadDataType.REQUEST.GetNetPriority(), server.Url + "/stop", "REQUEST", con => called.Add("stop"));
				// Stopped before any frame runs, so the server never sees /stop and its callback
				// never fires.
				MCNetManager.StopForTag("stop");

				RunUntilDone(manager);

				Assert.Equal(new[] { "list", "pack" }, called.ToArray());
				Assert.Equal(new[] { "/list", "/pack" }, server.Paths);
			}
		}

		[Fact]
		public void AnErrorStatus_IsAnErrorWithoutResponseData()
		{
			EngineTest.Reset();
			using (NetTestServer server = new NetTestServer())
			{
				MCNetConnection result = null;
				MCNetManager manager = MCNetManager.SharedInstance;
				manager.StartConnectGet("test", 0, server.Url + "/404.dat", "Data", con => result = con);

				RunUntilDone(manager);

				// An error status gives an error and no response data, not the bytes of the error
				// reply.
				Assert.True(result.IsError);
				Assert.Null(result.ResponseData);
			}
		}
	}
}
