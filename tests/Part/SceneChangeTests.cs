using Player;
using Tests.TestSupport;
using UnityEngine;
using Xunit;

namespace Tests.Part
{
	/// <summary>001_part's scene switchers, run in the player's scenes.</summary>
	[Collection(EngineCollection.Name)]
	public class SceneChangeTests
	{
		[Fact]
		public void ScenesChange2Scenes_EachClickTogglesTest01AndTest02()
		{
			// The second click comes from test02, i.e. from "any other scene", which loads test01.
			EngineTest.Start("test01");
			PlayerHost.Execute("click 10 10");
			Assert.Equal("test02", Application.loadedLevelName);
			PlayerHost.Execute("click 10 10");
			Assert.Equal("test01", Application.loadedLevelName);
		}

		[Fact]
		public void ScenesChange3OrMore_ClicksCycleThroughFourScenes()
		{
			EngineTest.Start("3D_Effect_test01");
			string[] expected = { "3D_Effect_test02", "3D_Effect_test03", "3D_Effect_test04", "3D_Effect_test01" };
			foreach (string scene in expected)
			{
				PlayerHost.Execute("click 300 300");
				Assert.Equal(scene, Application.loadedLevelName);
			}
		}

		[Fact]
		public void ScenesChangeByBottun_ButtonsLoadTheirScenesAndOtherClicksDoNothing()
		{
			EngineTest.Start("3D_Effect_test01", "buttons");
			// GUI rect (x, 535 + 45, 65, 30) on a 640-high screen: screen y (up) 30..60.
			PlayerHost.Execute("click 250 45");
			Assert.Equal("3D_Effect_test04", Application.loadedLevelName);
			PlayerHost.Execute("click 105 59");
			Assert.Equal("3D_Effect_test02", Application.loadedLevelName);
			PlayerHost.Execute("click 102 45");
			PlayerHost.Execute("click 200 300");
			Assert.Equal("3D_Effect_test02", Application.loadedLevelName);
		}
	}
}
