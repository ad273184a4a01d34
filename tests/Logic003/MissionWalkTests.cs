using Xunit;

namespace Tests.Logic003
{
	/// <summary>
	/// J12 mission fields: the street, station, park, hotel and hospital fields pace the walk from
	/// one block to the next with Step3Walker (distance and footstep sounds by walk progress).
	/// </summary>
	public class MissionWalkTests
	{
		[Fact]
		public void Step3Walker_MovesLinearly_AndPlaysFourFootstepsAWalk()
		{
			IWalkRatio walk = new Step3Walker();
			walk.Init(10f);
			Assert.Equal(5f, walk.GetSubRange(0.5f), 4);
			Assert.Equal(10f, walk.GetSubRange(1f), 4);

			int steps = 0;
			float firstStep = -1f;
			for (int i = 0; i <= 100; i++)
			{
				if (walk.IsPlayWalkSe(i / 100f))
				{
					steps++;
					if (firstStep < 0f)
					{
						firstStep = i / 100f;
					}
				}
			}
			Assert.Equal(4, steps);
			Assert.Equal(0.23f, firstStep, 4);

			// A new walk counts its steps again.
			walk.ResetPlaySeCounter();
			Assert.True(walk.IsPlayWalkSe(0.3f));
		}
	}
}
