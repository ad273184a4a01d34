/*
 * Tests SmartBeatBehaviour: breadcrumbs and extra data given before Init never reach the reporter,
 * Init keeps the first instance while the next frame destroys a later one, and loadLevel extra
 * data keeps only the newest three scenes, the newest under loadLevel00.
 */
using SmartBeat;
using UnityEngine;
using Tests.TestSupport;
using Xunit;
using Reporter = global::SmartBeat.SmartBeat;

namespace Tests.ElbeRix
{
	[Collection(EngineCollection.Name)]
	public class SmartBeatBehaviourTests
	{
		[Fact]
		public void InitSharesTheFirstInstanceWhichSendsTheNewestThreeExtraData()
		{
			EngineTest.Reset();
			Reporter.Breadcrumbs.Clear();
			Reporter.ExtraData.Clear();
			var first = new GameObject("SmartBeat").AddComponent<SmartBeatBehaviour>();
			SmartBeatBehaviour.leaveBreadclumb("early");
			SmartBeatBehaviour.AddExtraData(SmartBeatBehaviour.ExtraDataType.loadLevel, "Boot");
			Assert.Empty(Reporter.Breadcrumbs);
			Assert.Empty(Reporter.ExtraData);

			SmartBeatBehaviour.Init();
			var second = new GameObject("Another").AddComponent<SmartBeatBehaviour>();
			SmartBeatBehaviour.Init();
			EngineRuntime.RunFrame();
			// These checks use UnityEngine.Object's bool conversion, which is false once the
			// object is destroyed, so the second instance's object went in the frame just run.
			Assert.True(first.gameObject);
			Assert.False(second.gameObject);
			Assert.Equal("\nSmartBeatBehaviour initialized... => True", Reporter.Breadcrumbs[0]);

			foreach (string scene in new[] { "Title", "Home", "Quest", "Battle" })
			{
				SmartBeatBehaviour.AddExtraData(SmartBeatBehaviour.ExtraDataType.loadLevel, scene);
			}
			// Of the four loads only Battle, Quest and Home remain, newest first; Title, the
			// oldest, is pushed out, so there is no loadLevel03 key.
			Assert.Equal("Battle", Reporter.ExtraData["loadLevel00"]);
			Assert.Equal("Quest", Reporter.ExtraData["loadLevel01"]);
			Assert.Equal("Home", Reporter.ExtraData["loadLevel02"]);
			Assert.False(Reporter.ExtraData.ContainsKey("loadLevel03"));
		}
	}
}
