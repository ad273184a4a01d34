using Tests.TestSupport;
using Xunit;
using ZALDENEX.Net;

namespace Tests.Logic003
{
	/// <summary>
	/// J20 zombie merge: the fusion preview (MergeCardInfo) adds the sacrifices' exp to the base card,
	/// then the result screen levels it up one level at a time and recomputes its stats.
	/// </summary>
	[Collection(EngineCollection.Name)]
	public class MergeTests
	{
		private static void Boot()
		{
			EngineTest.Reset();
			MasterData.Boot(
				(ParamName.Tm_card, new[]
				{
					MasterData.Row<Tm_card_list>(("card_template_id", 100), ("rarity", 1), ("attribute", 1), ("hp_min", 100), ("hp_max", 1000), ("atk_min", 10), ("atk_max", 100)),
					MasterData.Row<Tm_card_list>(("card_template_id", 200), ("rarity", 1), ("attribute", 2)),
					MasterData.Row<Tm_card_list>(("card_template_id", 300), ("rarity", 2), ("attribute", 1)),
					MasterData.Row<Tm_card_list>(("card_template_id", 400), ("rarity", 3), ("attribute", 1)),
					MasterData.Row<Tm_card_list>(("card_template_id", 410), ("rarity", 3), ("attribute", 2)),
				}),
				(ParamName.Tm_card_rarity, new[]
				{
					MasterData.Row<Tm_card_rarity_list>(("rarity", 1), ("fusionexp_someattr", 100), ("fusionexp_sameattr", 150), ("fusionexp_samecard", 300), ("level_max_before", 10), ("level_max_after", 15)),
					MasterData.Row<Tm_card_rarity_list>(("rarity", 2), ("fusionexp_someattr", 200), ("fusionexp_sameattr", 250), ("fusionexp_samecard", 400), ("level_max_before", 20)),
					MasterData.Row<Tm_card_rarity_list>(("rarity", 3), ("level_max_before", 10)),
				}),
				(ParamName.Tm_reincarnate_levelup, new[] { MasterData.Row<Tm_reincarnate_levelup_list>(("rarity", 3), ("special", 0), ("point", 100), ("gp", 50)) }),
				(ParamName.Tm_reincarnate_gp, new[] { MasterData.Row<Tm_reincarnate_gp_list>(("base_rarity", 3), ("sacrifice_rarity", 3), ("gp", 1000)) }),
				(ParamName.Tm_reincarnate_point, new[] { MasterData.Row<Tm_reincarnate_point_list>(("base_rarity", 3), ("sacrifice_rarity", 3), ("point", 25)) }),
				(ParamName.Tm_card_levelup, new[]
				{
					MasterData.Row<Tm_card_levelup_list>(("level", 2), ("exp", 100), ("total_exp", 100)),
					MasterData.Row<Tm_card_levelup_list>(("level", 3), ("exp", 150), ("total_exp", 250)),
					MasterData.Row<Tm_card_levelup_list>(("level", 4), ("exp", 200), ("total_exp", 450)),
				}),
				(ParamName.Tm_card_personality, new[]
				{
					MasterData.Row<Tm_card_personality_list>(("personality", 0), ("ratio_hp", 100), ("ratio_mp", 100), ("ratio_atk", 100), ("ratio_def", 100), ("ratio_spd", 100), ("ratio_int", 100)),
				}),
				(ParamName.Tm_item, new[] { MasterData.Row<Tm_item_list>(("item_template_id", 60), ("type", (int)ServerDefine.ITEM_TYPE_GEM_HP), ("value", 30), ("count_max", 99)) }));
			Records.SetPlayerCards(
				Records.Card(1, 100, 1, 10, 0),
				Records.Card(2, 200, 1, 10, 0),
				Records.Card(3, 300, 3, 20, 400),
				Records.Card(4, 100, 1, 10, 0, 0, 500),
				Records.Card(5, 100, 1, 15, 0, 1, 500),
				Records.Card(6, 400, 10, 10, 0, reincarnatePoint: 40),
				Records.Card(7, 400, 1, 10, 0),
				Records.Card(8, 410, 1, 10, 0));
		}

		[Fact]
		public void Fusion_AddsTheSacrificesExp_ThenLevelsUpOneLevelAtATimeWithStats()
		{
			Boot();
			ZombieMergeInfo merge = GameMng.Inst.ZombieMergeInfo;
			merge.Card = new MergeCardInfo(GameMng.Inst.PlayerInfo.Card.GetCardByID(1));
			ZMRAbilityList abilities = new ZMRAbilityList();
			abilities.Init(merge.Card.Card);

			// Other attribute, rarity 1: 100. Same attribute, rarity 2, level 3: max(250, 400 / 4) = 250.
			merge.SetSacrificeList(new[] { 2, 3 });
			merge.AddExp();
			Assert.Equal(350, merge.Card.Exp);

			int levels = 0;
			while (merge.Card.IsLevelUp(ref abilities))
			{
				Assert.True(merge.Card.StatusUp());
				levels++;
			}
			Assert.Equal(2, levels);
			Assert.Equal(3, merge.Card.Level);
			Assert.Equal(100, merge.Card.Exp);
			Assert.Equal(200, merge.Card.NextExp);
			// Level 3 of 10 from 100..1000 and 10..100.
			Assert.Equal(300, merge.Card.HP);
			Assert.Equal(30, merge.Card.Atk);
		}
	
		[Fact]
		public void CocktailBoost_IsCappedAtAFifthOfTheStatAtMaxLevel_ReadPastTheCapAfterReincarnation()
		{
			Boot();

			// HP 100..1000 over 10 levels: 20% of 1000; reincarnated, level 15 of the same curve: 20% of 1500.
			Assert.Equal(200, new MergeCardInfo(GameMng.Inst.PlayerInfo.Card.GetCardByID(4)).ExtHP);
			Assert.Equal(300, new MergeCardInfo(GameMng.Inst.PlayerInfo.Card.GetCardByID(5)).ExtHP);
		}

		[Fact]
		public void CocktailBoost_AFreshLimitOnACardWithRoomIsNotAtItsLimit()
		{
			Boot();

			// Card 1 has no HP boost yet, so the HP gem has all 200 left.
			CardCocktailLimit limit = new CardCocktailLimit(GameMng.Inst.PlayerInfo.Card.GetCardByID(1), new CocktailInfo(60));
			Assert.False(limit.isLimit);
			Assert.Equal(200, limit.GetRest(0));
		}
	
		[Fact]
		public void ReDeath_SameCardFillsTheGaugeAtTheRestCost_OtherCardsCostTheTableCappedAtTheRest()
		{
			Boot();
			MergeCardInfo baseCard = new MergeCardInfo(GameMng.Inst.PlayerInfo.Card.GetCardByID(6));
			MergeCardInfo sameCard = new MergeCardInfo(GameMng.Inst.PlayerInfo.Card.GetCardByID(7));
			MergeCardInfo otherCard = new MergeCardInfo(GameMng.Inst.PlayerInfo.Card.GetCardByID(8));

			Assert.True(baseCard.IsAddReDeathPoint);
			Assert.Equal(5000, baseCard.ReDeathMaxMoney);
			Assert.Equal(3000, baseCard.GetReDeathRestMoney());
			Assert.Equal(3000, baseCard.GetReDeathMoney(sameCard));
			Assert.Equal(60, baseCard.GetReDeathPoint(sameCard));
			Assert.Equal(1000, baseCard.GetReDeathMoney(otherCard));
			Assert.Equal(25, baseCard.GetReDeathPoint(otherCard));
		}
	}
}
