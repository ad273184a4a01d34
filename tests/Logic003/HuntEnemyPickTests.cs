using System.Linq;
using Tests.TestSupport;
using UnityEngine;
using Xunit;

namespace Tests.Logic003
{
	/// <summary>
	/// J10 hunt: a stage's enemy kinds carry appearance weights (HStageData.HEnemyData), and
	/// TotalRatio picks one by weight with the engine's random numbers.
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
	}
}
