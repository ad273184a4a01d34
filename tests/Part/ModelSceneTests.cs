using Player;
using Tests.TestSupport;
using UnityEngine;
using Xunit;

namespace Tests.Part
{
	/// <summary>001_part's model viewer scripts, UV animation and logger, run in the player's "Test_en01" scene.</summary>
	[Collection(EngineCollection.Name)]
	public class ModelSceneTests
	{
		private static Animation Model
		{
			get { return GameObject.Find("Test_en01_model").animation; }
		}

		[Fact]
		public void MotionViewer_StopsTheModelAndItsButtonsRestartTheChosenClip()
		{
			EngineTest.Start("Test_en01");
			Assert.False(Model.isPlaying);
			PlayerHost.Execute("button Test_en01_attack01");
			PlayerHost.Execute("frames 10");
			AnimationState attack = Model["Test_en01_attack01"];
			Assert.True(attack.enabled && attack.time > 0.1f);
			// The fifth button of the scroll view (buttons 20 high, 4 apart, from the top): attack01 again, rewound.
			PlayerHost.Execute("click 20 " + (Screen.height - (4 * 24 + 10)));
			Assert.True(Model.IsPlaying("Test_en01_attack01"));
			Assert.Equal(0f, attack.time);
		}

		[Fact]
		public void TestModelPlay_BottomButtonsPlayTheTwelveClips()
		{
			EngineTest.Start("Test_en01");
			Assert.Same(GameObject.Find("Test_en01_model"), GameObject.Find("TestModelPlay").GetComponent<TestModelPlay>().Charcter);
			PlayerHost.Execute("button walk");
			Assert.True(Model.IsPlaying("Test_en01_move01"));
			// dead2: GUI rect (355, 535 + 35, 65, 30), i.e. screen y 40..70.
			PlayerHost.Execute("click 360 50");
			Assert.True(Model.IsPlaying("Test_en01_dead02"));
			Assert.False(Model.IsPlaying("Test_en01_move01"));
		}

		[Fact]
		public void UVanime_SetsTileScaleAndOffsetOfTheCurrentFrame()
		{
			EngineTest.Start("Test_en01");
			// Frame 5 of 10 per second: Time.time 0.5..0.6 (the first frame ran at 0.02).
			PlayerHost.Execute("frames 25");
			Material m = GameObject.Find("UVanime").renderer.material;
			Assert.Equal(new Vector2(0.25f, 0.25f), m.GetTextureScale("_MainTex"));
			Assert.Equal(new Vector2(0.25f, 0.5f), m.GetTextureOffset("_MainTex"));
		}

		[Fact]
		public void PrintStringLogger_LogsTheSentValueAndNullAsEmpty()
		{
			System.IO.StringWriter log = EngineTest.Start("Test_en01");
			PlayerHost.Execute("send Logger PrintString abc");
			PlayerHost.Execute("send Logger PrintString");
			Assert.Contains("[Log] PrintString is called with a value of abc\n", log.ToString().Replace("\r", ""));
			Assert.Contains("[Log] PrintString is called with a value of \n", log.ToString().Replace("\r", ""));
		}
	}
}
