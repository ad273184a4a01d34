using System.Linq;
using System.Reflection;
using Tests.TestSupport;
using UnityEngine;
using Xunit;

namespace Tests.Logic003
{
	/// <summary>
	/// J10 hunt: a stage's enemy kinds carry appearance weights (HStageData.HEnemyData), and
	/// TotalRatio picks one by weight with the engine's random numbers; a bird's dive (HEnemyBirdFly)
	/// ends with its base height where the bird is back at.
	/// </summary>
	[Collection(EngineCollection.Name)]
	public class HuntEnemyPickTests
	{
		[Fact]
		public void Ratio_PicksByWeight_AndNeverAKindOfWeightZero()
		{
			EngineTest.Reset();
			UnityEngine.Random.InitState(1234);
			HStageData.HEnemyData[] kinds =
			{
				new HStageData.HEnemyData(CardDefine.ESilhouette.eMan, 0),
				new HStageData.HEnemyData(CardDefine.ESilhouette.eMan, 1),
				new HStageData.HEnemyData(CardDefine.ESilhouette.eMan, 3),
			};

			int[] picks = new int[kinds.Length];
			for (int i = 0; i < 400; i++)
			{
				picks[TotalRatio.Ratio(kinds)]++;
			}

			Assert.Equal(0, picks[0]);
			Assert.InRange(picks[2], 250, 350);
			Assert.Equal(400, picks.Sum());
		}

		[Fact]
		public void BirdDive_EndsWithTheBaseAtTheHeightTheBirdIsBackAt()
		{
			EngineTest.Reset();
			new GameObject("Main Camera").transform.position = new Vector3(0f, 0f, 100f);
			GameObject bird = new GameObject("Bird");
			bird.transform.position = new Vector3(0f, -1000f, 0f);
			HEnemyBase enemy = bird.AddComponent<HEnemyBase>();
			typeof(HEnemyBase).GetField("m_BaseParam", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(enemy, new HEnemyBaseParam());
			HEnemyBirdFly fly = bird.AddComponent<HEnemyBirdFly>();
			fly.Init(enemy);
			float start = fly.GetHigh();
			bird.transform.position = new Vector3(0f, start, 0f);

			// As HEnemyBird dives: its own timer (2 s) ends before the flight's arc, and it takes the height then as the base.
			fly.SetAttack(2f);
			EngineRuntime.RunFrames(100);
			fly.SetHigh(bird.transform.position.y);
			EngineRuntime.RunFrames(30);

			Assert.True(fly.IsIdle());
			Assert.Equal(start, bird.transform.position.y, 3);
			Assert.Equal(start, fly.GetHigh(), 3);
		}
	}
}
