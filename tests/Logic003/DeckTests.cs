using System.Linq;
using Tests.TestSupport;
using Xunit;
using ZALDENEX.Net;

namespace Tests.Logic003
{
	/// <summary>
	/// J18/J19 deck and card list: the auto deck of the deck edit screen and the sort of the card
	/// list, over the player's cards as card_get_list gives them.
	/// </summary>
	[Collection(EngineCollection.Name)]
	public class DeckTests
	{
		private const int FIRE = 100;
		private const int WATER = 200;

		/// <summary>Two card kinds whose HP grows by 100 a level (100 at level 1), other stats 0.</summary>
		private static void Boot(params object[][] cards)
		{
			EngineTest.Reset();
			MasterData.Boot(
				(ParamName.Tm_card, new[]
				{
					MasterData.Row<Tm_card_list>(("card_template_id", FIRE), ("rarity", 1), ("attribute", (int)GameDefine.EAttr.eFire), ("hp_min", 100), ("hp_max", 1000)),
					MasterData.Row<Tm_card_list>(("card_template_id", WATER), ("rarity", 1), ("attribute", (int)GameDefine.EAttr.eWater), ("hp_min", 100), ("hp_max", 1000)),
				}),
				(ParamName.Tm_card_rarity, new[] { MasterData.Row<Tm_card_rarity_list>(("rarity", 1), ("level_max_before", 10)) }),
				(ParamName.Tm_card_personality, new[] { MasterData.Row<Tm_card_personality_list>(("personality", 0), ("ratio_hp", 100)) }));
			Records.SetPlayerCards(cards);
		}

		[Fact]
		public void AutoEdit_FieldDeckTakesTheTenStrongest_BoostThenEarlierCardBreakingTies()
		{
			object[][] cards = Enumerable.Range(1, 10).Select(level => Records.Card(level, FIRE, level, 10, 0, registerDate: 100)).ToList()
				.Append(Records.Card(11, FIRE, 10, 10, 0, extHp: 60, registerDate: 100))
				.Append(Records.Card(12, FIRE, 2, 10, 0, registerDate: 50))
				.ToArray();
			Boot(cards);

			DeckAutoEditor editor = new DeckAutoEditor(GameMng.Inst.PlayerInfo.Card.GetCardAry());
			DeckInfo deck = editor.GetDeck(DeckAutoEditor.EDeckType.eField);

			Assert.Equal(new[] { 11, 10, 9, 8, 7, 6, 5, 4, 3, 12 }, deck.GetCardIDAry());
		}

		[Fact]
		public void CardSort_ByLevelOfOneAttribute_PutsTheStrongerCardFirstWithinALevel()
		{
			Boot(
				Records.Card(21, FIRE, 5, 10, 0),
				Records.Card(22, FIRE, 3, 10, 0),
				Records.Card(23, FIRE, 5, 10, 0, extHp: 60),
				Records.Card(24, WATER, 9, 10, 0));

			CardSort high = new CardSort(CardSort.ESortOrder.eLevel_Hi, CardSort.ESortAttr.eFire);
			Assert.Equal(new[] { 23, 21, 22 }, high.Card.Select(c => c.UniqueCardID));
			Assert.Equal(new[] { 2, 0, 1 }, high.Result);

			CardSort low = new CardSort(CardSort.ESortOrder.eLevel_Low, CardSort.ESortAttr.eFire);
			Assert.Equal(new[] { 22, 21, 23 }, low.Card.Select(c => c.UniqueCardID));
		}
	}
}
