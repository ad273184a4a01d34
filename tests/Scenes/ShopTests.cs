// The shop jobs of 003: the header's pay button opens the coin shop (its list from the store stand-in, purchases unpaid unless a
// test lets one through, then credited by the server), the header's recover button opens the recovery window (buy and use a
// medicine), and the arena's medal exchange gives an offer for medals.
using System;
using Player;
using Tests.TestSupport;
using UnityEngine;
using Xunit;

namespace Tests.Scenes
{
	[Collection(EngineCollection.Name)]
	public class ShopTests
	{
		private const string HEADER = "UI_Home/Camera/UIHeaderAnchor/UIHeader/";
		private const string LIST = "Root2D/Screen_Pay/CoinVendor/List_Coin/Grid/";
		private const string RECOVER = "UIRecover/UIRoot/scale/";

		/// <summary>From Home, the header's pay button to the coin shop's list.</summary>
		private static void ToCoinShop(GameSession game)
		{
			PlayerHost.Execute("press " + HEADER + "Coin/Button_pay");
			game.RunUntil(() => GameObject.Find(LIST + "99") != null);
			ReadThroughTheSign();
		}

		/// <summary>Clicks through the talk that the shop's sign opens once the list is built.</summary>
		private static void ReadThroughTheSign()
		{
			while (UnityEngine.Object.FindObjectOfType<UIEvent>() != null)
			{
				PlayerHost.Execute("click 480 320");
				EngineRuntime.RunFrames(10);
			}
		}

		[Fact]
		public void ThePayButtonListsTheStoresCoins_AnUnpaidPurchaseAddsNone_AndOneTheStoreCompletesIsCreditedOnce()
		{
			using var game = new GameSession();
			game.RegisterToHome("Shopper");
			ToCoinShop(game);

			// The seed's two Google Play products, by view_priority, with the store's title and price.
			Assert.Equal("Coin10", GameObject.Find(LIST + "99/Label_Name").GetComponent<UILabel>().text);
			Assert.Equal("$0.99", GameObject.Find(LIST + "99/Label_En").GetComponent<UILabel>().text);
			Assert.Equal("Coin3000", GameObject.Find(LIST + "98/Label_Name").GetComponent<UILabel>().text);

			PlayerHost.Execute("press " + LIST + "99/Button_Buy");
			PlayerHost.Execute("send " + GameSession.DIALOG_YES_NO + " onYes");
			EngineRuntime.RunFrames(60);
			string log = game.Log.ToString();
			Assert.Contains("[API] coin_bonus_event", log);
			Assert.Contains("[API] user_register_birth_datetime", log);
			Assert.DoesNotContain("[API] coin_purchase_googleplay", log);
			Assert.Equal(0, GameMng.Inst.PlayerInfo.Value.Coin);

			// Once the store completes it, the receipt goes to the server, which credits the product's 10 coins and counts its
			// price as spent.
			IABPlugin.PurchaseSucceeds = true;
			IabPurchase bought = null;
			Action<IabPurchase> keep = purchase => bought = purchase;
			IABReceiver.purchaseSucceededEvent += keep;
			PlayerHost.Execute("press " + LIST + "99/Button_Buy");
			PlayerHost.Execute("send " + GameSession.DIALOG_YES_NO + " onYes");
			game.RunUntil(() => GameMng.Inst.PlayerInfo.Value.Coin > 0);
			EngineRuntime.RunFrames(10);
			IABReceiver.purchaseSucceededEvent -= keep;
			Assert.Contains("[API] coin_purchase_googleplay", game.Log.ToString());
			Assert.Equal(10, GameMng.Inst.PlayerInfo.Value.Coin);
			Assert.Equal(99, GameMng.Inst.PlayerInfo.Value.PurchaceMonth);
			Assert.Equal("10", GameObject.Find("Root2D/Screen_Pay/MoneyNum/Label_coin").GetComponent<UILabel>().text);
			Assert.DoesNotContain("[Exception]", game.Log.ToString());

			// The same receipt again is refused and credits nothing.
			Assert.False(game.Request(done => ZALDENEXNetManager.SharedInstance.NetAPI.Coin.RequestCoinPurchaseGoogleplay(bought, 99, done)));
			Assert.Equal(10, GameMng.Inst.PlayerInfo.Value.Coin);
		}

		[Fact]
		public void AnUnderTwentyPlayerIsCappedByWhatTheServerCountsAsSpent()
		{
			Application.systemLanguage = SystemLanguage.Japanese;
			try
			{
				using var game = new GameSession();
				game.RegisterToHome("Young");
				PlayerHost.Execute("press " + HEADER + "Coin/Button_pay");
				game.RunUntil(() => GameObject.Find("UIPopUpAge(Clone)") != null);
				EngineRuntime.RunFrames(60);
				PlayerHost.Execute("press UIPopUpAge(Clone)/Root/Button_16_19");
				game.RunUntil(() => GameObject.Find(LIST + "98") != null);
				Assert.Equal((int)UserRegistParam.EAgeType.SixteenOrMore, GameMng.Inst.PlayerInfo.BirthDayType);
				ReadThroughTheSign();
				IABPlugin.PurchaseSucceeds = true;

				// ¥29800 of the 30000 cap: confirmed on the attention popup and bought.
				PlayerHost.Execute("press " + LIST + "98/Button_Buy");
				EngineRuntime.RunFrames(60);
				PlayerHost.Execute("press UIPopUpAttention(Clone)/Root/Button_Yes");
				game.RunUntil(() => GameMng.Inst.PlayerInfo.Value.PurchaceMonth == 29800);
				EngineRuntime.RunFrames(60);

				// Another ¥29800 would pass the cap: refused before the store is asked.
				int before = game.Log.ToString().Length;
				PlayerHost.Execute("press " + LIST + "98/Button_Buy");
				EngineRuntime.RunFrames(30);
				Assert.NotNull(GameObject.Find(GameSession.DIALOG_OK));
				Assert.Null(GameObject.Find("UIPopUpAttention(Clone)"));
				Assert.DoesNotContain("[API] coin_purchase_googleplay", game.Log.ToString().Substring(before));
				Assert.Equal(3000, GameMng.Inst.PlayerInfo.Value.Coin);
				// The seed's bonus item event gives a bonus each 1000 coins bought: three more presents beside the seed's one.
				Assert.Equal(4, GameMng.Inst.PlayerInfo.Present.ItemNum);
				Assert.DoesNotContain("[Exception]", game.Log.ToString());
			}
			finally
			{
				Application.systemLanguage = SystemLanguage.English;
			}
		}

		[Fact]
		public void TheRecoverButtonBuysAMedicineWithCoinsAndUsesIt()
		{
			// A player with 5 coins whose energy is down to 4 of 10 at the server's (fixed) time.
			DateTime now = new DateTime(2026, 5, 1, 3, 0, 0, DateTimeKind.Utc);
			using var game = new GameSession(seed =>
			{
				seed["new_player"]["Coin"] = 5;
				seed["new_player"]["NowHp"] = 4;
				seed["new_player"]["HealingHpDate"] = new DateTimeOffset(now).ToUnixTimeSeconds();
			});
			game.Server.Api.Clock = () => now;
			game.RegisterToHome("Healer");

			PlayerHost.Execute("press " + HEADER + "Right_Anchor_energy/Button_recover");
			EngineRuntime.RunFrames(60);
			PlayerHost.Execute("press " + RECOVER + "Button_Buy");
			game.AnswerYes();
			PlayerHost.Execute("send " + GameSession.DIALOG_OK + " onOk");
			EngineRuntime.RunFrames(30);

			// Bought for the row's 5 coins: the seed's 3 medicines and this one.
			Assert.Equal(0, GameMng.Inst.PlayerInfo.Value.Coin);
			Assert.Equal("4", GameObject.Find(RECOVER + "Button_Use/Label").GetComponent<UILabel>().text);

			PlayerHost.Execute("press " + RECOVER + "Button_Use");
			game.AnswerYes();

			string log = game.Log.ToString();
			Assert.Contains("[API] coin_consume", log);
			Assert.Contains("[API] item_use", log);
			Assert.Equal(3, GameMng.Inst.PlayerInfo.Value.Item.Medicine_Count);
			Assert.Equal(10, GameMng.Inst.PlayerInfo.HP);
			Assert.DoesNotContain("[Exception]", log);
		}

		[Fact]
		public void BuyingAMedicineShortOfCoinsLeadsToTheCoinShop()
		{
			using var game = new GameSession();
			game.RegisterToHome("Broke");
			PlayerHost.Execute("press " + HEADER + "Right_Anchor_energy/Button_recover");
			EngineRuntime.RunFrames(60);
			PlayerHost.Execute("press " + RECOVER + "Button_Buy");
			PlayerHost.Execute("send " + GameSession.DIALOG_YES_NO + " onYes");
			game.RunUntil(() => Application.loadedLevelName == "Pay");

			Assert.DoesNotContain("[API] coin_consume", game.Log.ToString());
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		[Fact]
		public void TheArenasRuleButtonListsTheMedalExchange_WhichRefusesAnOfferShortOfMedalsAndTakesThemForAnother()
		{
			using var game = new GameSession();
			game.RegisterToHome("Medals");
			int atHome = game.Log.ToString().Length;
			PlayerHost.Execute("press UIFooter(Clone)/Anchor/Offset/Button_colosseum");
			game.RunUntil(() => GameObject.Find("UIColOption(Clone)") != null);
			EngineRuntime.RunFrames(100);
			PlayerHost.Execute("press UIColOption(Clone)/Anchor/Button_Rule");
			game.RunUntil(() => Application.loadedLevelName == "MedalExchange");
			EngineRuntime.RunFrames(100);

			// The server's list: a new player's 5 medals, and the seed's first offer, a colosseum ticket for 10 medals.
			const string GRID = "UI_Medal/Camera/Anchor/Panel/List/Scroll/Grid/";
			const string MEDALS = "UI_Medal/Camera/Anchor/Panel/Medal/Label_Medal";
			string log = game.Log.ToString().Substring(atHome);
			Assert.Contains("[API] medal_get_medal_shop_list", log);
			Assert.Equal("5/200", GameObject.Find(MEDALS).GetComponent<UILabel>().text);
			string first = GRID + GameObject.Find("Grid").transform.GetChild(0).name + "/";
			Assert.Equal("10", GameObject.Find(first + "Label_medal").GetComponent<UILabel>().text);
			Assert.DoesNotContain("[Error]", log);

			// Too few medals for it: the client refuses the exchange (no medal_consume).
			PlayerHost.Execute("press " + first + "ButtonExChange");
			game.RunUntil(() => GameObject.Find(GameSession.DIALOG_OK) != null);
			Assert.DoesNotContain("[API] medal_consume", game.Log.ToString());
			PlayerHost.Execute("send " + GameSession.DIALOG_OK + " onOk");
			EngineRuntime.RunFrames(30);

			// The seed's second offer: a medicine for 5 medals, once.
			PlayerHost.Execute("press " + GRID + "PanelList001/ButtonExChange");
			game.AnswerYes();
			Assert.Contains("[API] medal_consume", game.Log.ToString());
			Assert.Equal("0/200", GameObject.Find(MEDALS).GetComponent<UILabel>().text);
			Assert.Equal(4, GameMng.Inst.PlayerInfo.Value.Item.Medicine_Count);
			Assert.True(GameObject.Find(GRID + "PanelList001/SoldOut").activeSelf);
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}
	}
}
