// The server stand-in's card battle (BattleWriter): who hits whom, how hard, when a card makes way and who wins, as the log lines
// the client replays.
using System.Collections.Generic;
using System.Linq;
using GameServer;
using Xunit;

namespace Tests.Mission
{
	public class BattleWriterTests
	{
		private static BattleWriter.Fighter Card(int hp, int atk, int def, int spd)
		{
			return new BattleWriter.Fighter(hp, atk, def, spd);
		}

		private static string Lines(BattleWriter.Result result)
		{
			return string.Join(" ", result.Lines.Select(line => line.Turn + ":" + line.Event + "(" + string.Join(",", line.Values) + ")"));
		}

		[Fact]
		public void TheFasterCardHitsFirstForItsAttackLessTheDefenceAndAtLeastOne()
		{
			// The second card is faster: it opens each turn. 30 attack on 25 defence takes 5; 10 attack on 40 defence still takes 1.
			BattleWriter.Result result = BattleWriter.Write(
				new List<BattleWriter.Fighter> { Card(2, 10, 25, 10) },
				new List<BattleWriter.Fighter> { Card(100, 30, 40, 20) });

			Assert.Equal("0:1(0,0) 0:1(1,0) 1:2(1) 1:13(0,0,2,0)", Lines(result));
			Assert.Equal(BattleWriter.SIDE_SECOND, result.WinnerSide);

			result = BattleWriter.Write(
				new List<BattleWriter.Fighter> { Card(12, 30, 25, 20) },
				new List<BattleWriter.Fighter> { Card(6, 10, 40, 20) });
			// On equal speed the first side opens: 30 - 40 is still 1 a hit, 10 - 25 also 1.
			Assert.StartsWith("0:1(0,0) 0:1(1,0) 1:2(0) 1:13(1,0,6,5) 1:2(1) 1:13(0,0,12,11) 2:2(0) 2:13(1,0,5,4)", Lines(result));
		}

		[Fact]
		public void ABeatenCardMakesWayForTheNextAndTheSideWithNoneLeftLoses()
		{
			BattleWriter.Result result = BattleWriter.Write(
				new List<BattleWriter.Fighter> { Card(100, 50, 10, 30) },
				new List<BattleWriter.Fighter> { Card(40, 20, 10, 10), Card(30, 20, 10, 10) });

			// The first enemy falls to one hit and the second comes in without hitting back that turn; it falls in the next.
			Assert.Equal("0:1(0,0) 0:1(1,0) 1:2(0) 1:13(1,0,40,0) 1:1(1,1) 2:2(0) 2:13(1,0,30,0)", Lines(result));
			Assert.Equal(BattleWriter.SIDE_FIRST, result.WinnerSide);
		}

		[Fact]
		public void ASideWithoutCardsLosesAtOnceAndABattleTooLongIsCalledOffForTheSecondSide()
		{
			BattleWriter.Result empty = BattleWriter.Write(new List<BattleWriter.Fighter>(), new List<BattleWriter.Fighter> { Card(10, 1, 1, 1) });
			Assert.Equal("0:1(1,0)", Lines(empty));
			Assert.Equal(BattleWriter.SIDE_SECOND, empty.WinnerSide);

			// Two walls that take a point a hit: after the last turn the battle is over (turn over) and the first side has lost.
			BattleWriter.Result drawn = BattleWriter.Write(
				new List<BattleWriter.Fighter> { Card(1000, 1, 50, 1) },
				new List<BattleWriter.Fighter> { Card(1000, 1, 50, 1) });
			Assert.Equal(BattleWriter.SIDE_SECOND, drawn.WinnerSide);
			BattleWriter.Line last = drawn.Lines.Last();
			Assert.Equal(BattleWriter.EVENT_RESULT_TURNOVER, last.Event);
			Assert.Equal(BattleWriter.MAX_TURNS, last.Turn);
			Assert.Equal(2 + BattleWriter.MAX_TURNS * 4 + 1, drawn.Lines.Count);
		}
	}
}
