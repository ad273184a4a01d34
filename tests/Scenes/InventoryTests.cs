// The inventory of 003: a new player's cards, items and equips as the client loads them (card_get_list, item_get_list,
// equip_get_list), and the decks it stores on the server (deck_update, deck_get_list).
using System;
using System.Linq;
using Tests.TestSupport;
using Xunit;

namespace Tests.Scenes
{
	[Collection(EngineCollection.Name)]
	public class InventoryTests
	{
		/// <summary>The client's own sync of the player data (player_get_sync, card_get_list, item_get_list).</summary>
		private static void LoadCardsAndItems(GameSession game)
		{
			Assert.True(game.Request(AccessMng.RequestSynchroPlayerData));
		}

		[Fact]
		public void NewPlayerHoldsTheSeedsCardsItemsAndEquips()
		{
			using var game = new GameSession();
			game.RegisterToHome("Holder");
			LoadCardsAndItems(game);
			Assert.True(game.Request(GameMng.Inst.PlayerInfo.Equip.ReqEquipGetList));

			// The seed's six cards (the last at level 20), each with its stats worked out from the seed's Tm_card, rarity and personality.
			PlayerCardInfo cards = GameMng.Inst.PlayerInfo.Card;
			Assert.Equal(new[] { 101, 102, 103, 104, 105, 106 }, cards.GetCardAry().Select(card => card.BaseCardID));
			CardInfo first = cards.GetCardByIdx(0);
			Assert.Equal(1, first.Level);
			Assert.Equal(5, first.LevelMax);
			Assert.Equal(30, first.Atk);
			Assert.Equal(1, first.CardAbility.GetAbilityNum());
			// The medicine, the gems and the three equips.
			PlayerItemInfo items = GameMng.Inst.PlayerInfo.Value.Item;
			Assert.Equal(3, items.Medicine_Count);
			Assert.Equal(2, items.GetCnt(2));
			Assert.Equal(1, items.GetCnt(3));
			Assert.Equal(new[] { 1, 2, 2 }, GameMng.Inst.PlayerInfo.Equip.EquipItems.Select(equip => equip.EquipTemplateID));
			// No deck made yet: the field deck is empty.
			Assert.Equal(0, GameMng.Inst.PlayerInfo.Deck.FieldDeck.DeckNum);
			string log = game.Log.ToString();
			Assert.Contains("[API] card_get_list", log);
			Assert.Contains("[API] item_get_list", log);
			Assert.Contains("[API] equip_get_list", log);
			Assert.DoesNotContain("[Exception]", log);
		}

		[Fact]
		public void DeckUpdateStoresTheFieldDeckThatDeckGetListReturns_AndRefusesACardThePlayerDoesNotHold()
		{
			using var game = new GameSession();
			game.RegisterToHome("Decker");
			LoadCardsAndItems(game);
			PlayerDeckInfo decks = GameMng.Inst.PlayerInfo.Deck;

			// A card the player does not hold: refused, no deck stored.
			Assert.False(game.Request(done => ZALDENEXNetManager.SharedInstance.NetAPI.Deck.RequestDeckUpdate(PlayerDeckInfo.EDeckType.eField, new[] { 999 }, done)));
			Assert.True(game.Request(ZALDENEXNetManager.SharedInstance.NetAPI.Deck.RequestDeckGetList));
			Assert.Equal(0, decks.FieldDeck.DeckNum);

			// The third slot made the field deck, with three of the player's cards in the order placed.
			DeckInfo made = DeckInfo.NewData(new[] { 2, 0, 4 }).Clone(2, true, false, "Front");
			Assert.True(game.Request(done => ZALDENEXNetManager.SharedInstance.NetAPI.Deck.RequestDeckUpdate(made, done)));
			int[] placed = made.GetCardIDAry();
			Assert.Equal(placed, decks.FieldDeck.GetCardIDAry());

			// Emptied and renamed on the client, then read back from the server.
			while (decks.FieldDeck.DeckNum > 0)
			{
				decks.FieldDeck.RemoveCardByIndex(0);
			}
			decks.FieldDeck.SetDeckName("Changed");
			Assert.True(game.Request(ZALDENEXNetManager.SharedInstance.NetAPI.Deck.RequestDeckGetList));
			Assert.Equal(placed, decks.FieldDeck.GetCardIDAry());
			Assert.Equal(2, decks.FieldDeckIndex);
			Assert.Equal("Front", decks.FieldDeck.DeckName);
			Assert.Contains("[API] deck_update", game.Log.ToString());
			Assert.Contains("[API] deck_get_list", game.Log.ToString());
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}
	}
}
