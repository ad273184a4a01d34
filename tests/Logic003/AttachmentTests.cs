using System.Linq;
using Tests.TestSupport;
using Xunit;
using ZALDENEX.Net;

namespace Tests.Logic003
{
	/// <summary>
	/// J27/J28 presents and trades: what the player attaches (cards and item stacks) is encoded into
	/// the parallel code lists that present_send and trade_send carry.
	/// </summary>
	[Collection(EngineCollection.Name)]
	public class AttachmentTests
	{
		[Fact]
		public void PresentAttachments_StackItemsByFive_AndEncodeOneEntryPerCardAndItem()
		{
			EngineTest.Reset();
			MasterData.Boot(
				(ParamName.Tm_card, new[] { MasterData.Row<Tm_card_list>(("card_template_id", 100), ("rarity", 1)) }),
				(ParamName.Tm_card_rarity, new[] { MasterData.Row<Tm_card_rarity_list>(("rarity", 1), ("level_max_before", 10)) }),
				(ParamName.Tm_card_personality, new[] { MasterData.Row<Tm_card_personality_list>(("personality", 3)) }),
				(ParamName.Tm_item, new[] { MasterData.Row<Tm_item_list>(("item_template_id", 50), ("type", (int)ServerDefine.ITEM_TYPE_GEM_INT), ("count_max", 99)) }));
			Records.SetPlayerCards(Records.Card(7, 100, 4, 10, 0, personality: 3));
			CocktailInfo cocktail = new CocktailInfo(Records.Parse<RocItem>(0, 50, 9, 12, 0));

			AttachmentMng attach = new AttachmentMng(false);
			attach.AddInfo(new AttachmentInfo(GameMng.Inst.PlayerInfo.Card.GetCardByID(7)));
			// Seven of the item go in stacks of at most five, giving entries of 5 and 2.
			attach.AddInfo(new AttachmentInfo(cocktail, 7));
			Assert.Equal(new[] { 5, 2 }, attach.GetTypeInfo(AttachmentInfo.EItemType.eItem).Select(i => i.Num));

			AttachmentEncoder encoder = attach.GetEncoder();
			// The encoder holds one entry per card and per item, not per stack, with the card
			// first.
			Assert.Equal(new[] { 1, 2 }, encoder.GetItemTypeList());
			Assert.Equal(new[] { 7, 9 }, encoder.GetIdxList());
			Assert.Equal(new[] { 100, 50 }, encoder.GetTemplateIdList());
			// A card's count is 0; the item carries its full 7.
			Assert.Equal(new[] { 0, 7 }, encoder.GetNumList());
			// create: true gives the card's level 4, while false gives -1. The item gets 0 either
			// way.
			Assert.Equal(new[] { 4, 0 }, encoder.GetLevelList(create: true));
			Assert.Equal(new[] { -1, 0 }, encoder.GetLevelList(create: false));
			Assert.Equal(new[] { 3, 0 }, encoder.GetPersonalList());
		}
	}
}
