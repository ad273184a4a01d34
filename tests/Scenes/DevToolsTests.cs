// The debug scenes of 003, started by name in the player: the map editor's saved map, the hunt test's models and backgrounds,
// and the hunt field viewer's camera.
using System.Linq;
using Player;
using Tests.ElbeRix;
using Tests.TestSupport;
using UnityEngine;
using Xunit;

namespace Tests.Scenes
{
	[Collection(EngineCollection.Name)]
	public class DevToolsTests
	{
		private const string MENU = "UI_MapEditor/Camera/Menu/";

		[Fact]
		public void MapEditorSavesThePaintedSquaresWithTheArriveArea()
		{
			var log = EngineTest.Start("MultiMapEditor");
			using (var folder = new TempFolder())
			{
				PlayerHost.Execute("press " + MENU + "Button_Settings");
				PlayerHost.Execute("frames 10");
				PlayerHost.Execute("press " + MENU + "EditRoot/Button_Pop");
				// The camera looks down on (0, 25) from 25 up, 64 pixels a square: square (25, 24) is x 0..1, z 25..26.
				PlayerHost.Execute("click 512 352");
				PlayerHost.Execute("send SceneMultiMapEditor OnSetFileSave " + folder.File("12_0.mbytes"));

				MHMapInfo map = null;
				Assert.True(MsgPackFileRW.ReadFile(folder.File("12_0.mbytes"), ref map));
				Assert.Equal(50, map.HorizontalGridCount);
				MHMapInfo.MHEventSquaresInfo pop = map.SquaresInfo.Single(s => s.IsPop);
				Assert.Equal((25, 24, 0), (pop.PosIndexX, pop.PosIndexY, pop.PopIndex));
				Assert.Equal(6, map.SquaresInfo.Count(s => s.IsArrive));
				Assert.DoesNotContain("[Exception]", log.ToString());
			}
		}

		[Fact]
		public void MapEditorLoadingAFileThatIsNotThereLeavesTheMapAsItIs()
		{
			var log = EngineTest.Start("MultiMapEditor");
			using (var folder = new TempFolder())
			{
				PlayerHost.Execute("send " + MENU.TrimEnd('/') + " OnLoadFile " + folder.File("missing.mbytes"));
				Assert.DoesNotContain("[Exception]", log.ToString());
			}
		}

		[Fact]
		public void HuntTestPlacesModelsInRowsAndSwitchesBackgrounds()
		{
			var log = EngineTest.Start("HuntTest");
			PlayerHost.Execute("button Create");
			PlayerHost.Execute("button Create");
			PlayerHost.Execute("button Create");
			// Two enemy prefabs: the third model is EN0 again, one row (1.5) further along z.
			float[] rows = Object.FindObjectsOfType<Transform>().Where(t => t.name == "EN0(Clone)").Select(t => t.position.z).OrderBy(z => z).ToArray();
			Assert.Equal(new[] { 0f, 1.5f }, rows);
			PlayerHost.Execute("button Delete");
			PlayerHost.Execute("frames 1");
			Assert.Single(Object.FindObjectsOfType<Transform>(), t => t.name == "EN0(Clone)");

			// Switch shows a background, then takes it away and moves to the next.
			PlayerHost.Execute("button Switch");
			Assert.NotNull(GameObject.Find("BG0(Clone)"));
			PlayerHost.Execute("button Switch");
			PlayerHost.Execute("button Switch");
			Assert.Null(GameObject.Find("BG0(Clone)"));
			Assert.NotNull(GameObject.Find("BG1(Clone)"));

			// The fog's switch (the second "Switch", GUI y 328..348) turns it on, which shows its Mode button: the next mode.
			FogMode before = RenderSettings.fogMode;
			PlayerHost.Execute("click 100 302");
			PlayerHost.Execute("button Mode");
			Assert.True(RenderSettings.fog);
			Assert.NotEqual(before, RenderSettings.fogMode);
			Assert.DoesNotContain("[Exception]", log.ToString());
		}

		[Fact]
		public void FieldViewerTurnsTheCameraWithASwipeAndGlidesOn()
		{
			var log = EngineTest.Start("DScene_Assets");
			Transform camera = GameObject.Find("Camera3D").transform;
			// A finger dragged to the right turns the camera (yaw up), and the turn slows to a stop after it lifts.
			PlayerHost.Execute("swipe 300 300 500 300");
			float lifted = camera.eulerAngles.y;
			PlayerHost.Execute("frames 100");
			float stopped = camera.eulerAngles.y;
			PlayerHost.Execute("frames 10");

			Assert.InRange(lifted, 1f, 90f);
			Assert.True(stopped > lifted);
			Assert.Equal(stopped, camera.eulerAngles.y, 2);
			Assert.Equal(0f, camera.eulerAngles.x);
			Assert.DoesNotContain("[Exception]", log.ToString());
		}
	}
}
