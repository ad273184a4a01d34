/*
 * Boots card master data, a startup deck and one colosseum league, and gives the player a set of
 * cards. It then checks the order of unique card ids that DeckAutoEditor picks for each deck type,
 * and the order CardSort lists cards in. Boot resets the engine each time, so no state carries
 * over between tests.
 */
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
		/// <summary>
		/// Card template ids booted by Boot; SR and SR_OTHER are both rank-four water kinds, and
		/// SPECIAL is a water kind with a special flag.
		/// </summary>
		private const int FIRE = 100;
		private const int WATER = 200;
		private const int SR = 300;
		private const int SR_OTHER = 310;
		private const int BANNED = 400;
		private const int SPECIAL = 500;
		private const int COLOSSEUM = 7;

		private static object[] Kind(int templateId, int rarity, GameDefine.EAttr attr, CardDefine.ESpecial special = CardDefine.ESpecial.eNone)
		{
			return MasterData.Row<Tm_card_list>(("card_template_id", templateId), ("rarity", rarity), ("attribute", (int)attr), ("hp_min", 100), ("hp_max", 1000), ("special", (int)special));
		}

		/// <summary>
		/// Card kinds whose HP grows by 100 a level (100 at level 1), other stats 0; a startup deck
		/// whose FIRE card stays out of the field deck during the tutorial; one colosseum
		/// league (beginner 1): one SR (four stars) at most, one card of a kind, level 8 at most,
		/// BANNED filtered out.
		/// </summary>
		private static void Boot(params object[][] cards)
		{
			EngineTest.Reset();
			MasterData.Boot(
				(ParamName.Tm_card, new[]
				{
					Kind(FIRE, 1, GameDefine.EAttr.eFire),
					Kind(WATER, 1, GameDefine.EAttr.eWater),
					Kind(SR, (int)CardDefine.ERank.eRank4, GameDefine.EAttr.eWater),
					Kind(SR_OTHER, (int)CardDefine.ERank.eRank4, GameDefine.EAttr.eWater),
					Kind(BANNED, 1, GameDefine.EAttr.eWater),
					Kind(SPECIAL, 1, GameDefine.EAttr.eWater, CardDefine.ESpecial.eMightiy),
				}),
				(ParamName.Tm_card_rarity, new[]
				{
					MasterData.Row<Tm_card_rarity_list>(("rarity", 1), ("level_max_before", 10)),
					MasterData.Row<Tm_card_rarity_list>(("rarity", (int)CardDefine.ERank.eRank4), ("level_max_before", 10)),
				}),
				(ParamName.Tm_colosseum_league, new[]
				{
					MasterData.Row<Tm_colosseum_league_list>(("colosseum_template_id", COLOSSEUM), ("league_index", 0), ("name_index", (int)ColosseumDefine.ELeague.eBeginner1),
						("card_count_sr", 1), ("card_count_ur", -1), ("card_count_s0", -1), ("card_count_s1", -1), ("card_count_s2", -1), ("card_count_sur", -1), ("card_count_special", -1),
						("card_same", 1), ("card_level_end", 8)),
				}),
				(ParamName.Tm_startup_deck, new[]
				{
					MasterData.Row<Tm_startup_deck_list>(("card_template_id", FIRE), ("deck_0", -1), ("deck_1", 0), ("group", 0)),
					MasterData.Row<Tm_startup_deck_list>(("card_template_id", WATER), ("deck_0", 0), ("deck_1", 1), ("group", 0)),
				}),
				(ParamName.Tm_colosseum_league_filter, new[]
				{
					MasterData.Row<Tm_colosseum_league_filter_list>(("colosseum_template_id", COLOSSEUM), ("league_index", 0), ("card_template_id", BANNED)),
				}),
				(ParamName.Tm_card_personality, new[] { MasterData.Row<Tm_card_personality_list>(("personality", 0), ("ratio_hp", 100)) }));
			// The player's cards go in after the master data, whose card kinds they refer to.
			Records.SetPlayerCards(cards);
		}

		[Fact]
		public void AutoEdit_FieldDeckTakesTheTenStrongest_BoostThenEarlierCardBreakingTies()
		{
			// Cards 1 to 10 are FIRE, at a level equal to their id; card 11 ties card 10's level
			// with an HP boost of 60; card 12 ties card 2 at level 2 but carries the earlier
			// register date, 50 against 100.
			object[][] cards = Enumerable.Range(1, 10).Select(level => Records.Card(level, FIRE, level, 10, 0, registerDate: 100)).ToList()
				.Append(Records.Card(11, FIRE, 10, 10, 0, extHp: 60, registerDate: 100))
				.Append(Records.Card(12, FIRE, 2, 10, 0, registerDate: 50))
				.ToArray();
			Boot(cards);

			DeckAutoEditor editor = new DeckAutoEditor(GameMng.Inst.PlayerInfo.Card.GetCardAry());
			DeckInfo deck = editor.GetDeck(DeckAutoEditor.EDeckType.eField);

			// Twelve cards compete for ten places: 11 beats 10 on its boost, 12 beats 2 on its
			// earlier date, and cards 1 and 2 drop out.
			Assert.Equal(new[] { 11, 10, 9, 8, 7, 6, 5, 4, 3, 12 }, deck.GetCardIDAry());
		}

		[Fact]
		public void AutoEdit_AnotherDeckIsBuiltAsTheFieldDeck()
		{
			Boot(
				Records.Card(1, FIRE, 3, 10, 0),
				Records.Card(2, WATER, 5, 10, 0));

			DeckAutoEditor editor = new DeckAutoEditor(GameMng.Inst.PlayerInfo.Card.GetCardAry());
			DeckInfo deck = editor.GetDeck(DeckAutoEditor.EDeckType.eOther0);

			// The level 5 water card leads the level 3 fire card, the same order the field deck
			// would give.
			Assert.Equal(new[] { 2, 1 }, deck.GetCardIDAry());
		}

		[Fact]
		public void AutoEdit_TutorialDeckLeavesOutOneCardPerStartupEntryOffTheFieldDeck()
		{
			Boot(
				Records.Card(1, FIRE, 9, 10, 0),
				Records.Card(2, WATER, 5, 10, 0),
				Records.Card(3, FIRE, 3, 10, 0));
			// The startup deck's exclusion applies only while the tutorial is running.
			Assert.False(TutorialMng.Inst.IsEnd);

			DeckAutoEditor editor = new DeckAutoEditor(GameMng.Inst.PlayerInfo.Card.GetCardAry());
			DeckInfo deck = editor.GetDeck(DeckAutoEditor.EDeckType.eTutorial);

			// FIRE's startup entry leaves out one FIRE card, here card 1 at level 9; card 3, the
			// other FIRE card, stays in.
			Assert.Equal(new[] { 2, 3 }, deck.GetCardIDAry());
		}

		[Fact]
		public void AutoEdit_ArenaDeckKeepsTheLeagueRules()
		{
			Boot(
				Records.Card(1, SR, 10, 10, 0),
				Records.Card(2, SR, 8, 10, 0),
				Records.Card(3, SR_OTHER, 7, 10, 0),
				Records.Card(4, BANNED, 6, 10, 0),
				Records.Card(5, WATER, 5, 10, 0),
				Records.Card(6, WATER, 4, 10, 0));
			// The colosseum record names COLOSSEUM, so the eBeginner1 rules come from its league
			// row and filter.
			GameMng.Inst.ColosseumMng.UpdateFrom(Records.Parse<RocColosseum>(0, COLOSSEUM, 0UL, new object[0], 0, 0UL, 0UL, 0UL, 0UL, 0UL, 0UL, 0, 0));

			DeckAutoEditor editor = new DeckAutoEditor(GameMng.Inst.PlayerInfo.Card.GetCardAry());
			DeckInfo deck = editor.GetDeck(ColosseumDefine.ELeague.eBeginner1);

			// 1: above level 8; 3: a second SR; 4: filtered out; 6: a second card of its kind.
			Assert.Equal(new[] { 2, 5 }, deck.GetCardIDAry());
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
			// Card 24 is water and drops out under the fire filter; 23 and 21 share level 5, and
			// 23's HP boost puts it first.
			Assert.Equal(new[] { 23, 21, 22 }, high.Card.Select(c => c.UniqueCardID));
			// Result lists input positions in sorted order: 23 was at position 2, 21 at 0 and 22
			// at 1.
			Assert.Equal(new[] { 2, 0, 1 }, high.Result);

			CardSort low = new CardSort(CardSort.ESortOrder.eLevel_Low, CardSort.ESortAttr.eFire);
			Assert.Equal(new[] { 22, 21, 23 }, low.Card.Select(c => c.UniqueCardID));
		}
	
		[Fact]
		public void CardSort_ByRarity_SpecialsFirstThenRanksDown_TemplatesDescending()
		{
			Boot(
				Records.Card(31, FIRE, 2, 10, 0),
				Records.Card(32, FIRE, 6, 10, 0),
				Records.Card(33, SR, 1, 10, 0),
				Records.Card(34, SR_OTHER, 1, 10, 0),
				Records.Card(35, SPECIAL, 1, 10, 0),
				Records.Card(36, WATER, 1, 10, 0));

			CardSort high = new CardSort(CardSort.ESortOrder.eRare_Hi, CardSort.ESortAttr.eAll);
			// Traced: special 35 first; then the two rank-four kinds, template 310 before 300;
			// then rarity 1, WATER (200) before FIRE (100), with the level 6 FIRE card before the
			// level 2 one.
			Assert.Equal(new[] { 35, 34, 33, 36, 32, 31 }, high.Card.Select(c => c.UniqueCardID));

			// Low: ranks up, the weaker card of a kind first, specials last.
			CardSort low = new CardSort(CardSort.ESortOrder.eRare_Low, CardSort.ESortAttr.eAll);
			// Templates stay in descending order within a rank, so 36 (WATER) still leads the FIRE
			// cards and 34 still leads 33.
			Assert.Equal(new[] { 36, 31, 32, 34, 33, 35 }, low.Card.Select(c => c.UniqueCardID));
		}
	}
}
