// The card menu jobs of 003, from Home's card button (ZombieSelect): merge (fusion, re-death, ability reset, gems, sell and their
// result screen), deck organise (a card's details), equipment (mixing, favourite, disposal, equipping a card), an ability's
// details, card scrap and the collection.
using System;
using System.Linq;
using Player;
using Tests.TestSupport;
using UnityEngine;
using Xunit;
using static Tests.TestSupport.GameSession;

namespace Tests.Scenes
{
	[Collection(EngineCollection.Name)]
	public class CardMenuTests
	{
		private const string MENU = "UI_ZombieSelect/Camera/Anchor/Panel/";
		private const string MERGE = "UI_ZombieMergeEmpower/Camera/Panel/";
		private const string CARDS = "UICardScroll(Clone)/ScrollList/grid/Items/";
		private const string EQUIP = "UI_Equip/Camera/Anchor/Panel/";
		private const string DECK = "UI_DeckOrganize/Camera/Anchor/Panel/";
		private const string DECK_CARDS = DECK + "DeckTop/List/Grid/DeckPanel001/";

		/// <summary>A new player from Title to Home, then Home's card button to the card menu; the log's length at Home.</summary>
		private static int ToCardMenu(GameSession game, string name)
		{
			game.RegisterToHome(name);
			int atHome = game.Log.ToString().Length;
			game.PressToScene("UIFooter(Clone)/Anchor/Offset/Button_deadman", "ZombieSelect");
			return atHome;
		}

		/// <summary>The merge screen's card list sorted by rarity, lowest first (its first card, 102, in focus).</summary>
		private static void SortByRarityLow()
		{
			Do("press UICardScroll(Clone)/Button_Sort_Rare", 30);
			Do("press UISortParamator(Clone)/Anchor/Panel/Popup_SortList/1_Rare_Low");
		}

		/// <summary>The focused card's action (merge or re-death) with the list's first two cards as material, carried out.</summary>
		private static void MergeWithTwoCards(string action)
		{
			Do("press " + MERGE + "Buttons/" + action, 120);
			Do("press " + MERGE + "SacrificeList/Multi", 120);
			Do("press " + CARDS + "SelCard0", 30);
			Do("press " + CARDS + "SelCard1", 30);
			Do("press " + MERGE + "Mergecost/Button_Select", 120);
			Do("press " + MERGE + "Mergecost/Button_Exec");
		}

		/// <summary>Touches the result screen (answering its questions) until it goes back to the merge screen.</summary>
		private static void TouchThroughResult(GameSession game)
		{
			game.RunUntil(() => Application.loadedLevelName == "ZombieMergeResult");
			EngineRuntime.RunFrames(300);
			while (Application.loadedLevelName == "ZombieMergeResult")
			{
				Do(GameObject.Find(GameSession.DIALOG_YES_NO) != null ? "send " + GameSession.DIALOG_YES_NO + " onYes" : "press UI_ZombieMergeResult/Camera/Panel/PanelTouch", 100);
			}
			EngineRuntime.RunFrames(300);
		}

		/// <summary>
		/// The focused card's ability reset, paid by the reset window's button pay: card 6 holds 1, 2, 3; slot 1 (ability 1,
		/// again) is dropped and slot 4 (ability 4, open at level 15) taken, confirmed and its notice answered.
		/// </summary>
		private static void ResetAbilities(string pay)
		{
			Do("press MUICardStatusL(Clone)/Anchor/Panel/Button_AbilityReset", 120);
			Do("press UI_AbilityReset(Clone)/Status/Anchor/Panel/Ability1", 10);
			Do("press UI_AbilityReset(Clone)/Status/Anchor/Panel/Ability4", 10);
			Do("press UI_AbilityReset(Clone)/" + pay);
			Do("press UI_AbilityResetConfirmWnd(Clone)/Anchor/Panel/Button_OK", 100);
			Do("send " + GameSession.DIALOG_OK + " onOk");
		}

		private static CardInfo Card(int index)
		{
			return GameMng.Inst.PlayerInfo.Card.GetCardByID(index);
		}

		[Fact]
		public void MergingTwoCardsIntoOneRaisesItsLevelForGp()
		{
			using var game = new GameSession();
			int atHome = ToCardMenu(game, "Merger");
			game.PressToScene(MENU + "Button_Merge", "ZombieMergeEmpower");
			SortByRarityLow();
			MergeWithTwoCards("Button_Merge");
			TouchThroughResult(game);

			// Card 2 (102) took cards 1 (101, add_exp 10) and 4 (104, add_exp 20): 30 exp is level 3; (1+1)*5 + (2+1)*5 gp.
			Assert.Equal(3, Card(2).Level);
			Assert.Null(Card(1));
			Assert.Null(Card(4));
			Assert.Equal(4, GameMng.Inst.PlayerInfo.Card.Num);
			Assert.Equal(975, GameMng.Inst.PlayerInfo.Value.GP);
			string log = game.Log.ToString().Substring(atHome);
			Assert.Contains("[Scene] ZombieMergeResult", log);
			Assert.Contains("[API] card_fusion", log);
			GameSession.AssertRanClean(log);
		}

		[Fact]
		public void ReDeathFillsTheCardsPointsThenBearsItAgain()
		{
			using var game = new GameSession();
			int atHome = ToCardMenu(game, "Reborn");
			game.PressToScene(MENU + "Button_Merge", "ZombieMergeEmpower");
			// Card 6 (106, rarity 3 at its level cap 20) is in focus; two rarity-0 cards give its 100 points for 200 gp.
			MergeWithTwoCards("Button_ReDeath");
			Do("send " + GameSession.DIALOG_YES_NO + " onYes");
			TouchThroughResult(game);

			Assert.Equal(1, Card(6).ReincarnateCount);
			Assert.Equal(1, Card(6).Level);
			Assert.Equal(25, Card(6).LevelMax);
			Assert.Equal(4, GameMng.Inst.PlayerInfo.Card.Num);
			Assert.Equal(800, GameMng.Inst.PlayerInfo.Value.GP);
			string log = game.Log.ToString().Substring(atHome);
			Assert.True(log.IndexOf("[API] card_reincarnat_prepare") < log.IndexOf("[API] card_reincarnat\n"), log);
			GameSession.AssertRanClean(log);
		}

		[Fact]
		public void AbilityResetKeepsTheThreeAbilitiesChosenForATicket()
		{
			using var game = new GameSession();
			int atHome = ToCardMenu(game, "Retrainer");
			game.PressToScene(MENU + "Button_Merge", "ZombieMergeEmpower");
			ResetAbilities("Button_Item");

			Assert.Equal(new[] { 1, 2, 4 }, Card(6).CardAbility.GetAbilityTempIdAry());
			Assert.Equal(0, GameMng.Inst.PlayerInfo.Value.Item.GetCnt(5));
			string log = game.Log.ToString().Substring(atHome);
			Assert.Contains("[API] card_ability_reset", log);
			GameSession.AssertRanClean(log);
		}

		[Fact]
		public void AbilityResetWithoutATicketPaysTheCoinsOfItsShopRow()
		{
			// No ticket, and the 10 coins of the reset's Tm_coin_shop_list row.
			using var game = new GameSession(seed =>
			{
				seed["new_player"]["Coin"] = 10;
				seed["new_player_items"].AsArray().RemoveAt(4);
			});
			int atHome = ToCardMenu(game, "Payer");
			game.PressToScene(MENU + "Button_Merge", "ZombieMergeEmpower");
			ResetAbilities("Button_Coin");

			Assert.Equal(new[] { 1, 2, 4 }, Card(6).CardAbility.GetAbilityTempIdAry());
			Assert.Equal(0, GameMng.Inst.PlayerInfo.Value.Coin);
			AssertRanClean(game.Log.ToString().Substring(atHome));
		}

		[Fact]
		public void GemsRaiseAStatAndTeachAnAbility()
		{
			using var game = new GameSession();
			int atHome = ToCardMenu(game, "Jeweller");
			game.PressToScene(MENU + "Button_Merge", "ZombieMergeEmpower");
			SortByRarityLow();
			Do("press " + MERGE + "Buttons/Button_Empower", 200);
			Do("press " + MERGE + "CocktailList/Cocktail2", 30);
			Do("press UICocktail(Clone)/Anchor/Panel/Btn_OK", 100);
			Do("send " + GameSession.DIALOG_OK + " onOk", 30);
			Do("press " + MERGE + "CocktailList/Cocktail3", 100);
			Do("send " + GameSession.DIALOG_OK + " onOk");

			// Card 2 (102, ability 2): the attack gem's 5, and the ability gem's ability 1 in its free slot.
			Assert.Equal(5, Card(2).ExtAtk);
			Assert.Equal(new[] { 2, 1 }, Card(2).CardAbility.GetAbilityTempIdAry());
			Assert.Equal(1, GameMng.Inst.PlayerInfo.Value.Item.GetCnt(2));
			Assert.Equal(0, GameMng.Inst.PlayerInfo.Value.Item.GetCnt(3));
			string log = game.Log.ToString().Substring(atHome);
			Assert.Contains("[API] item_consume_gem_param", log);
			Assert.Contains("[API] item_consume_gem_ability", log);
			GameSession.AssertRanClean(log);
		}

		[Fact]
		public void SellingACardGivesItsRaritysGp()
		{
			using var game = new GameSession();
			int atHome = ToCardMenu(game, "Seller");
			game.PressToScene(MENU + "Button_Sell", "ZombieMergeEmpower");
			Do("press " + CARDS + "SelCard0", 30);
			Do("press " + MERGE + "Sell/Button_Sell");
			// The sell window lists the picked card only.
			Transform rows = GameObject.Find("UISellConfirm(Clone)/Anchor/Panel/UI_Sell/Grid").transform;
			game.RunUntil(() => rows.childCount > 0);
			Assert.Equal(1, rows.childCount);
			Do("press UISellConfirm(Clone)/Anchor/Panel/UI_Sell/Button_OK", 200);

			Assert.Equal(5, GameMng.Inst.PlayerInfo.Card.Num);
			Assert.Equal(1100, GameMng.Inst.PlayerInfo.Value.GP);
			string log = game.Log.ToString().Substring(atHome);
			Assert.True(log.IndexOf("[API] card_sell") < log.LastIndexOf("[API] card_get_list"), log);
			GameSession.AssertRanClean(log);
		}

		[Fact]
		public void TheServerRefusesWhatTheRulesForbid()
		{
			using var game = new GameSession();
			game.RegisterToHome("Cheat");
			ZALDENEXNetAPICard api = ZALDENEXNetManager.SharedInstance.NetAPI.Card;

			// Re-death before the card's points are full, a card the player lacks sold, a card merged into itself.
			Assert.False(game.Request(done => api.RequestCardReincarnat(6, done)));
			Assert.False(game.Request(done => api.RequestCardSell(new[] { 99 }, done)));
			Assert.False(game.Request(done => api.RequestCardFusion(2, new[] { 2 }, (success, error) => done(success))));
			Assert.True(game.Request(ZALDENEXNetManager.SharedInstance.NetAPI.Card.RequestCardGetList));
			Assert.Equal(6, GameMng.Inst.PlayerInfo.Card.Num);
			Assert.Equal(0, Card(6).ReincarnateCount);
			Assert.Equal(1000, GameMng.Inst.PlayerInfo.Value.GP);
		}

		[Fact]
		public void DeckOrganiseMakesTheFieldDeckThatHomeThenTakes()
		{
			using var game = new GameSession();
			int atHome = ToCardMenu(game, "Captain");
			// A card placed in the first deck, which also becomes the arena deck; leaving stores it.
			game.PressToScene(MENU + "Button_Deck", "DeckOrganize");
			Do("press " + DECK_CARDS + "Card00/CardButton", 200);
			Do("press " + CARDS + "SelCard0", 200);
			// Held down, the card shows its details; their ability button names the ability in its details; back closes them.
			Do("press " + DECK_CARDS + "Card00/CardTex");
			Assert.Equal(Card(6).Atk.ToString(), GameObject.Find("UI_DeckCardDetail(Clone)/Detail/tx_atk").GetComponent<UILabel>().text);
			Do("press UI_DeckCardDetail(Clone)/Detail/Ability0");
			Assert.StartsWith("Bite: ", GameObject.Find("Dialog_AbilityDetails(Clone)/Root/scale/Label").GetComponent<UILabel>().text);
			Do("press Dialog_AbilityDetails(Clone)/Root/scale/Button_Close");
			Do("press " + DECK + "Infobar/Infobar(Clone)/Right_Anchor_Battery/Button_Back");
			Assert.Null(GameObject.Find("UI_DeckCardDetail(Clone)"));
			Do("press UI_DeckTopMenu(Clone)/Decks/Button_Arena", 30);
			game.PressToScene(DECK + "Infobar/Infobar(Clone)/Right_Anchor_Battery/Button_Back", "ZombieSelect");
			Assert.Equal(new[] { 6 }, GameMng.Inst.PlayerInfo.Deck.FieldDeck.GetCardIDAry());

			// The auto edit fills it; the second card is dragged up and out; leaving stores it; then it is renamed.
			game.PressToScene(MENU + "Button_Deck", "DeckOrganize");
			Do("press UI_DeckTopMenu(Clone)/Others/Button_Auto");
			// An arena deck while a colosseum runs: the auto edit asks for the league first (the first, which has no card limits).
			Do("press UILeagueVariableWnd(Clone)/Anchor/Panel/Obj/Grid/league_display0");
			Do("press UIAutoEdit(Clone)/Anchor/Panel/AutoEditPopup/Ok");
			Do("swipe " + DECK_CARDS + "Card01/Card 0 200");
			game.PressToScene(DECK + "Infobar/Infobar(Clone)/Right_Anchor_Battery/Button_Back", "ZombieSelect");
			Assert.Equal(new[] { 6, 4, 3, 2, 1 }, GameMng.Inst.PlayerInfo.Deck.FieldDeck.GetCardIDAry());

			// Back at Home the field deck stands: no notice to make one. Then the deck is renamed.
			game.PressToScene(MENU + "Button_Back", "Home");
			Assert.Null(GameObject.Find(GameSession.DIALOG_OK));
			game.PressToScene("UIFooter(Clone)/Anchor/Offset/Button_deadman", "ZombieSelect");
			game.PressToScene(MENU + "Button_Deck", "DeckOrganize");
			Do("press " + DECK + "DeckTop/Info/Button_Name", 10);
			Do("send " + DECK + "DeckTop/Info/Input Submit Front", 100);
			Assert.Equal("Front", GameMng.Inst.PlayerInfo.Deck.FieldDeck.DeckName);
			string log = game.Log.ToString().Substring(atHome);
			Assert.Contains("[API] deck_update", log);
			Assert.Contains("[API] deck_name_update", log);
			GameSession.AssertRanClean(log);
		}

		[Fact]
		public void GearIsMixedMarkedReadFavouredAndThrownAway()
		{
			using var game = new GameSession();
			int atHome = ToCardMenu(game, "Smith");
			// Gear 1 favoured, then mixed with gear 2 (gear 3 looked at and put back): level 2 for a kit and 100 gp.
			game.PressToScene(MENU + "Button_Gear", "Equip");
			Do("press " + EQUIP + "Menu/List/Grid/Equip1", 30);
			Do("press " + EQUIP + "Menu/InfoView/Button_Favorite", 30);
			Do("press " + EQUIP + "Menu/Buttons/Button_Mixing", 200);
			Do("press UIEquipItemList_Merge(Clone)/View/List/Grid/Equip2");
			Do("press UIEquipItemList_Merge(Clone)/View/List/Grid/Equip3");
			Do("press UIEquipItemList_Merge(Clone)/View/List/Grid/Equip3");
			Do("press UIEquipItemSelectedList_Merge(Clone)/Cost/Button_OK", 300);
			Do("press UIEquipItemEffect(Clone)/Camera/Anchor/Panel/Button_Screen", 100);
			Do("press UIEquipItemEffect(Clone)/Camera/Anchor/Panel/Button_Screen", 200);
			Do("press " + EQUIP + "Infobar/InfoBar(Clone)/Right_Anchor_Battery/Button_Back", 200);
			game.PressToScene(EQUIP + "Infobar/InfoBar(Clone)/Right_Anchor_Battery/Button_Back", "ZombieSelect");
			EquipInfo gear = GameMng.Inst.PlayerInfo.Equip.GetEquipByIndex(1);
			Assert.Equal(2, gear.Level);
			Assert.True(gear.IsFavorite);
			Assert.Null(GameMng.Inst.PlayerInfo.Equip.GetEquipByIndex(2));
			Assert.False(GameMng.Inst.PlayerInfo.Equip.GetEquipByIndex(3).IsNew);
			Assert.Equal(900, GameMng.Inst.PlayerInfo.Value.GP);

			// Gear 3 thrown away from the gear menu's disposal.
			game.PressToScene(MENU + "Button_Gear", "Equip");
			Do("press " + EQUIP + "Menu/Buttons/Button_Scrap", 200);
			Do("press UIEquipItemList_dispose(Clone)/List/Grid/Equip3");
			Do("press UIEquipItemSelectedList_dispose(Clone)/Button_Enter");
			Do("send " + GameSession.DIALOG_YES_NO + " onYes", 200);
			Assert.Equal(new[] { 1 }, GameMng.Inst.PlayerInfo.Equip.EquipItems.Select(equip => equip.EquipIndex));
			string log = game.Log.ToString().Substring(atHome);
			string[] calls = { "equip_get_list", "equip_favorite", "equip_levelup", "equip_is_new", "equip_dispose" };
			Assert.True(calls.All(call => log.Contains("[API] " + call)), log);
			GameSession.AssertRanClean(log);
		}

		[Fact]
		public void TheGearMenuLeadsToTheDeckWhereACardPutsGearOn()
		{
			using var game = new GameSession();
			int atHome = ToCardMenu(game, "Outfitter");
			// The gear menu's equip button opens the deck; the auto edit fills the first deck; gear mode, the first card's gear.
			game.PressToScene(MENU + "Button_Gear", "Equip");
			game.PressToScene(EQUIP + "Menu/Buttons/Button_Equip", "DeckOrganize");
			Do("press UI_DeckTopMenu(Clone)/Others/Button_Auto");
			Do("press UIAutoEdit(Clone)/Anchor/Panel/AutoEditPopup/Ok");
			Do("press UI_DeckTopMenu(Clone)/Others/Button_Equip");
			Do("press " + DECK_CARDS + "Card00/EquipButton", 200);
			Do("press UIEquipment(Clone)/Window/List/Grid/Equip1");
			Do("press UIEquipment(Clone)/Window/Detail/Button_Equip");
			// The card's status names its second ability (Mend) in the ability's details.
			Do("press UIEquipment(Clone)/Status/Anchor/Panel/Ability2");
			Assert.StartsWith("Mend: ", GameObject.Find("Dialog_AbilityDetails(Clone)/Root/scale/Label").GetComponent<UILabel>().text);
			Do("press Dialog_AbilityDetails(Clone)/Root/scale/Button_Close");

			// The auto edit put card 6 (the strongest) first.
			Assert.Equal(1, Card(6).EquippedIndex);
			Assert.Equal(6, GameMng.Inst.PlayerInfo.Equip.GetEquipByIndex(1).EquippedCardIndex);
			string log = game.Log.ToString().Substring(atHome);
			Assert.Contains("[API] card_equip", log);
			GameSession.AssertRanClean(log);
		}

		[Fact]
		public void ScrapOpensTheEquipSceneAsTheCardScrap()
		{
			using var game = new GameSession();
			int atHome = ToCardMenu(game, "Scrapper");
			game.PressToScene(MENU + "Button_Scrap", "Equip");
			Assert.True(UnityEngine.Object.FindObjectOfType<CardScrap>().gameObject.activeSelf);
			Assert.Null(GameObject.Find(EQUIP + "Menu"));

			game.PressToScene(EQUIP + "Infobar/InfoBar(Clone)/Right_Anchor_Battery/Button_Back", "ZombieSelect");
			string log = game.Log.ToString().Substring(atHome);
			Assert.Contains("[API] equip_get_list", log);
			GameSession.AssertRanClean(log);
		}

		[Fact]
		public void TheCollectionHoldsThePlayersCardsAndItsReturnGoesBack()
		{
			using var game = new GameSession();
			int atHome = ToCardMenu(game, "Collector");
			game.PressToScene(MENU + "Button_Zukan", "Zukan");
			Assert.Equal(6, GameMng.Inst.PlayerInfo.Collection.CollectionNum);

			Do("press UI_Zukan/Camera/Anchor/Panel/Button_Back", 0);
			game.RunUntil(() => Application.loadedLevelName == "ZombieSelect");
			string log = game.Log.ToString().Substring(atHome);
			Assert.Contains("[API] collection_get_cardlist_all", log);
			GameSession.AssertRanClean(log);
		}
	}
}
