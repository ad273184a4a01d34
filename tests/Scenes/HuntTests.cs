// The hunt of 003: Home's hunt button leads to the hunting-ground selection, a ground's normal course starts the hunt on
// the server, the hunt is played (shots at the enemy in the sight, the won card put away) until its time is up, the
// server gives the cards (hunt_end, which counts the kill for the hunt quest taken) and the result shows them; a hunt left
// unfinished is offered again at the next start; an event ground's movie is watched (hunt_movie_play) before its courses,
// whose ticket pays its hunt; a course window shows the ground's rare cards and its collection; the casino ground's medal
// zombie spins its slot, whose drum gives the bonus time.
using System;
using Player;
using Tests.TestSupport;
using UnityEngine;
using Xunit;

namespace Tests.Scenes
{
	[Collection(EngineCollection.Name)]
	public class HuntTests
	{
		private const string CENTRE = "UIRevolverHuntField(Clone)/Revolver/_Center";
		private const string NORMAL = "UICoursePopup(Clone)/Window/Button_Normal";
		private const string HUD = "UIHunt/UICamera/Anchor/Panel/";
		private const string SHOOT = HUD + "UI_Main/AnchorR/Button_Shoot";
		private const string RESULT = "UI_HuntResult/Camera/";
		private const string AUTO_SELL = RESULT + "Anchor/Panel/Button_CardAutoSell_R_SP/Button_CardAutoSell_SP";
		private const string BACK = RESULT + "InfoBar(Clone)/Right_Anchor_Battery/Button_Back";
		private const string MOVIE = "UICoursePopup_Event_Ver2(Clone)/Window/Button_Movie";
		private const string EVENT_NORMAL = "UICoursePopup_Event_Ver2(Clone)/Window/Grid/Button_Normal";

		[Fact]
		public void HuntSelectListsTheServersGroundsAndTheNormalCourseStartsTheHunt()
		{
			using var game = new GameSession();
			game.RegisterToHome("Hunter");
			int before = ToCourse(game);
			// The seed's grounds: the one in the centre, an event ground, and the grounds of the other stage gimmicks.
			Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7 }, GameMng.Inst.HuntInfo.GetValidFieldInfo().ConvertAll(ground => ground.HuntID));
			Assert.True(GameMng.Inst.HuntInfo.FindHuntStageInfo(2).isLimited);
			PlayerHost.Execute("send " + GameSession.DIALOG_YES_NO + " onYes");
			game.RunUntil(() => Application.loadedLevelName == "Hunt");

			Assert.Contains("[API] hunt_start", game.Log.ToString().Substring(before));
			Assert.Equal(1, GameMng.Inst.HuntInfo.StartHuntTempleteID);
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		[Fact]
		public void TheEnemyShotInTheSightIsWonAndTheResultShowsItAndSendsItToAFriend()
		{
			// The quest board's hunt quest ("Hunt 3 zombies", here asking for one) is taken first.
			using var game = new GameSession(seed => seed["tables"]["Tm_quest_hunt"]["rows"][0][12] = 1);
			game.RegisterToHome("Shooter");
			Assert.True(game.Request(done => ZALDENEXNetManager.SharedInstance.NetAPI.Quest.RequestQuestStart(1, (success, outOfDate) => done(success))));
			Assert.True(game.Request(done => ZALDENEXNetManager.SharedInstance.NetAPI.Quest.RequestQuestGetList(done, true)));
			StartHunt(game);
			// The new player's free hunt paid for it.
			Assert.Equal(0, GameMng.Inst.PlayerInfo.Value.FreeHuntTicket);
			Begin(game);
			// The ground's gimmick (the graveyard) has its scene loaded into the hunt and its screen made.
			Assert.Contains("[Scene] Hunt_AssetGrave (additive)", game.Log.ToString());
			Assert.NotNull(UnityEngine.Object.FindObjectOfType<UIGimmickGraveyard>());
			ShootTheFirstWalker(game);
			int ended = game.Log.ToString().Length;
			// The kill cleared it: the result says so before it goes on.
			game.RunUntil(() => GameObject.Find(GameSession.DIALOG_OK) != null);
			Assert.Equal("A quest was cleared.", GameObject.Find(GameSession.DIALOG_OK + "/Label_Message").GetComponent<UILabel>().text);
			PlayerHost.Execute("send " + GameSession.DIALOG_OK + " onOk");
			ArriveAt(game, "HuntResult");

			// hunt_end gave the lot's first card (105) and its equip; the result counts one card.
			Assert.Contains("[API] hunt_end", game.Log.ToString().Substring(ended));
			PlayerCardInfo cards = GameMng.Inst.PlayerInfo.Card;
			Assert.Equal(105, cards.GetCardByIdx(cards.Num - 1).BaseCardID);
			Assert.Equal(1, GameMng.Inst.HuntInfo.NewCardNum);
			Assert.Equal("1", GameObject.Find("Popup_HuntResult/Goukei/Label_get").GetComponent<UILabel>().text);
			// On the server the hunt is over (nothing left to retry) and the card's equip came with it (a new player's three, and one).
			GameServer.Player hunter = game.Server.Api.FindPlayer(GameMng.Inst.PlayerInfo.PlayerID);
			Assert.Null(hunter.Hunt);
			Assert.Equal(4, hunter.Equips.Count);
			// The kill counts for the hunt quest: the quest list read again shows its zombie.
			Assert.True(game.Request(done => ZALDENEXNetManager.SharedInstance.NetAPI.Quest.RequestQuestGetList(done, true)));
			Assert.Equal(1, QuestInfoMng.Inst.GetQuestInfo(1).GetClearEnemyNowTotal_Hunt());

			// The rare card (★★★) is offered to a friend: the talk is read, the friend of the list is chosen.
			game.RunUntil(() =>
			{
				PlayerHost.Execute("click 10 10");
				return UnityEngine.Object.FindObjectOfType<HRUIPresentList>() != null;
			});
			string row = RESULT + "Anchor/UI_HuntPresent(Clone)/Panel/List_SendSlime/Grid/" + UnityEngine.Object.FindObjectOfType<HRUIPresentList>().name;
			game.RunUntil(() => GameObject.Find(row + "/Button_Present").GetComponent<UIButton>().isEnabled);
			PlayerHost.Execute("press " + row + "/Button_Present");
			game.RunUntil(() => GameObject.Find(GameSession.DIALOG_OK) != null);
			Assert.Contains("[API] friend_present_hunt", game.Log.ToString().Substring(ended));
			Assert.Contains(0, hunter.LastHunt.Presented);
			PlayerHost.Execute("send " + GameSession.DIALOG_OK + " onOk");
			game.RunUntil(() => UnityEngine.Object.FindObjectOfType<HRUIPresent>() == null);
			// The friend (Mika) has it in her present box, and her row counts it.
			Assert.Contains(game.Server.Api.FindPlayer(1001).Presents.Values, present => present["PlayerName"].Equals("Shooter"));
			Assert.True(game.Request(GameMng.Inst.FriendMng.UpdateFriendList));
			Assert.Equal(1, GameMng.Inst.FriendMng.GetFriendList()[0].PresentHuntCount);

			PlayerHost.Execute("press " + BACK);
			game.RunUntil(() => Application.loadedLevelName == "HuntSelectV2");
			Assert.Contains("[API] hunt_get_list", game.Log.ToString().Substring(ended));
			// The selection's back button leads Home, whose footer works again.
			EngineRuntime.RunFrames(300);
			game.PressToScene("UI_HuntSelect/Camera/Panel/Infobar/Infobar(Clone)/Right_Anchor_Battery/Button_Back", "Home");
			game.PressToScene("UIFooter(Clone)/Anchor/Offset/Button_hunt", "HuntSelectV2");
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		[Fact]
		public void AHuntWithoutAKillGivesTheCharityCardThatAutoSellSells()
		{
			using var game = new GameSession();
			game.RegisterToHome("Idler");
			StartHunt(game);
			Begin(game);
			ArriveAt(game, "HuntResult");
			Assert.True(GameMng.Inst.HuntInfo.IsNotGetCard);
			Assert.Equal(103, GameMng.Inst.PlayerInfo.Card.GetCardByIdx(GameMng.Inst.PlayerInfo.Card.Num - 1).BaseCardID);
			int gp = GameMng.Inst.PlayerInfo.Value.GP;

			// The "no card" talk is read; auto-sell on, and the way back sells the ★★ card (its rarity's 300).
			game.RunUntil(() =>
			{
				PlayerHost.Execute("click 10 10");
				return UnityEngine.Object.FindObjectOfType<UIEvent>() == null;
			});
			PlayerHost.Execute("press " + AUTO_SELL);
			Assert.Equal(GameDefine.EConfigAutoSell.eOn, ZALDENEXApp.SharedInstance.LocalData.Config.AutoSell);
			int sold = game.Log.ToString().Length;
			PlayerHost.Execute("press " + BACK);
			game.RunUntil(() => Application.loadedLevelName == "HuntSelectV2");

			string log = game.Log.ToString().Substring(sold);
			Assert.True(log.IndexOf("[API] card_sell") < log.IndexOf("[API] card_get_list"));
			Assert.Equal(gp + 300, GameMng.Inst.PlayerInfo.Value.GP);
			// The list the client read again is the server's: the six cards a new player has (one a 103), the won one sold.
			Assert.Equal(6, GameMng.Inst.PlayerInfo.Card.Num);
			Assert.Single(GameMng.Inst.PlayerInfo.Card.GetCardAry(), card => card.BaseCardID == 103);
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		[Fact]
		public void AHuntLeftUnfinishedIsOfferedAtTheNextStartAndStartedAgain()
		{
			using var game = new GameSession();
			game.RegisterToHome("Quitter");
			StartHunt(game);

			// The next start: the saved account logs in, hunt_retry_get finds the hunt, Home offers it, and yes starts it.
			game.Restart();
			game.RunUntil(() => Dialog_SystemYesNo.Exists);
			Assert.Equal(1, GameMng.Inst.PlayerInfo.HuntRetryTemplateID);
			PlayerHost.Execute("send " + GameSession.DIALOG_YES_NO + " onYes");
			game.RunUntil(() => Application.loadedLevelName == "Hunt");

			string log = game.Log.ToString();
			Assert.True(log.IndexOf("[API] hunt_retry_get") < log.IndexOf("[API] hunt_retry_start"));
			Assert.Equal(1, GameMng.Inst.HuntInfo.StartHuntTempleteID);
			Assert.DoesNotContain("[Exception]", log);
		}

		[Fact]
		public void AnEventGroundsMovieIsWatchedOnceAndItsCourseComesInsteadAndTakesItsTicket()
		{
			using var game = new GameSession();
			game.RegisterToHome("Watcher");
			ToSelector(game);
			// The event ground is next to the centre one; turned to the centre, it opens its course window with the movie.
			TurnTo(game, "_Center_n1", 2);
			PlayerHost.Execute("press " + CENTRE);
			game.RunUntil(() => GameObject.Find(MOVIE) is GameObject button && button.GetComponent<UIButton>().isEnabled);
			PlayerHost.Execute("press " + MOVIE);
			game.RunUntil(() => GameObject.Find(MOVIE) == null);

			Assert.Contains("[API] hunt_movie_play", game.Log.ToString());
			Assert.Equal("https://movie.invalid/hunt_00000002.mp4", Application.lastOpenedURL);
			Assert.False(GameMng.Inst.HuntInfo.FindHuntStageInfo(2).isSetMovie);

			// Its normal course takes the new player's event ticket (item 6), and the ground is hunted to its result.
			game.RunUntil(() => GameObject.Find(EVENT_NORMAL) is GameObject button && button.GetComponent<UIButton>().isEnabled);
			PlayerHost.Execute("press " + EVENT_NORMAL);
			game.RunUntil(() => Dialog_SystemYesNo.Exists);
			PlayerHost.Execute("send " + GameSession.DIALOG_YES_NO + " onYes");
			game.RunUntil(() => Application.loadedLevelName == "Hunt");
			Assert.Equal(0, GameMng.Inst.PlayerInfo.Value.Item.GetCnt(6));
			Begin(game);
			ArriveAt(game, "HuntResult");
			Assert.Equal(2, GameMng.Inst.HuntInfo.StartHuntTempleteID);
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		[Fact]
		public void TheCourseWindowShowsTheGroundsRareCardsAndItsCollection()
		{
			using var game = new GameSession();
			game.RegisterToHome("Collector");
			ToCourseWindow(game);

			// The rare cards: the seed's two of the ground (105, 106) in the strip; closed, the course window comes back.
			game.PressAndWait("UICoursePopup(Clone)/Window/Button_Rare", () => GameObject.Find("UI_RareCards(Clone)/Cards/List/Grid/Card01") != null);
			Assert.Equal(CardResources.GetResourceData(106).GetSlicedName(CardResourceDefine.ESpriteType.eCard),
				GameObject.Find("UI_RareCards(Clone)/Cards/List/Grid/Card01").GetComponent<UISprite>().spriteName);
			game.PressAndWait("UI_RareCards(Clone)/Button_Close", CourseWindowShown);

			// The collection (collection_get_cardlist_all): the ground's cards a new player holds by name, on their page.
			game.PressAndWait("UICoursePopup(Clone)/Window/Button_Collection", () => GameObject.Find("UI_HuntAreaCollection(Clone)/View/List/Grid/Page(Clone)") != null);
			Assert.Contains(LocalizeName.CardName(106), GameObject.Find("UI_HuntAreaCollection(Clone)/View/List/Grid/Page(Clone)/Names").GetComponent<UILabel>().text);
			game.PressAndWait("UI_HuntAreaCollection(Clone)/Button_Close", CourseWindowShown);
			Assert.Contains("[API] collection_get_cardlist_all", game.Log.ToString());
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		[Fact]
		public void TheCasinoGroundsMedalZombieSpinsTheSlotWhoseDrumGivesTheBonusTime()
		{
			using var game = new GameSession();
			game.RegisterToHome("Gambler");
			// The casino ground is the second one on from the centre.
			ToCourse(game, "_Center_n2", 3);
			PlayerHost.Execute("send " + GameSession.DIALOG_YES_NO + " onYes");
			game.RunUntil(() => Application.loadedLevelName == "Hunt");
			Begin(game);
			// The casino's scene is loaded into the hunt and its slot made.
			Assert.Contains("[Scene] Hunt_AssetCasino (additive)", game.Log.ToString());
			UIGimmickCasino casino = UnityEngine.Object.FindObjectOfType<UIGimmickMng>().Casino;
			Assert.NotNull(casino);

			// The first walker carries the medal: once its card is put away the slot spins, and its drum (the lot's first, a
			// bonus of 10 seconds) adds the time.
			ShootTheFirstWalker(game);
			game.RunUntil(() => casino.gameObject.activeSelf);
			int rest = SceneHunt.SharedInstance.UIManager.Timer.GetHuntTime();
			game.RunUntil(() => UnityEngine.Object.FindObjectOfType<UICasinoBonus>() != null);
			Assert.True(SceneHunt.SharedInstance.UIManager.Timer.GetHuntTime() > rest);
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		[Fact]
		public void ACasinoLotWithMoreMedalZombiesThanDrumsIsHuntedToItsResult()
		{
			// Both walkers of the casino's lot carry a medal, but the lot has one drum: the second gets none.
			using var game = new GameSession(seed => seed["hunt"]["lots"]["3"]["cards"][1]["Medaled"] = 1);
			game.RegisterToHome("Gambler");
			ToCourse(game, "_Center_n2", 3);
			PlayerHost.Execute("send " + GameSession.DIALOG_YES_NO + " onYes");
			game.RunUntil(() => Application.loadedLevelName == "Hunt");
			Begin(game);
			ShootTheFirstWalker(game);
			ArriveAt(game, "HuntResult");
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		/// <summary>From Home to the hunting-ground selector, open on the server's grounds.</summary>
		private static void ToSelector(GameSession game)
		{
			// As in a new run of the app, no ground has been chosen before (the selector opens on the first).
			SceneHuntSelect.ResetSelectedHuntAreaIndex();
			PlayerHost.Execute("press UIFooter(Clone)/Anchor/Offset/Button_hunt");
			ArriveAt(game, "HuntSelectV2");
			// The greeting talks until touched; then the ground selector opens on the server's grounds.
			game.RunUntil(() =>
			{
				PlayerHost.Execute("click 10 10");
				return GameObject.Find(CENTRE) != null;
			});
		}

		/// <summary>The revolver's button turn (e.g. "_Center_n1") brings the ground huntId to the centre.</summary>
		private static void TurnTo(GameSession game, string turn, int huntId)
		{
			PlayerHost.Execute("press UIRevolverHuntField(Clone)/Revolver/" + turn);
			game.RunUntil(() => UnityEngine.Object.FindObjectOfType<UIHuntFieldSelectModel>().GetInfoByFocus(0).HuntID == huntId);
		}

		/// <summary>
		/// From Home to a ground's course window, its buttons on (the first ground, or the ground huntId that the revolver's button
		/// turn brings to the centre).
		/// </summary>
		private static void ToCourseWindow(GameSession game, string turn = null, int huntId = 1)
		{
			ToSelector(game);
			if (turn != null)
			{
				TurnTo(game, turn, huntId);
			}
			PlayerHost.Execute("press " + CENTRE);
			game.RunUntil(CourseWindowShown);
		}

		/// <summary>The ground's course window is shown with its buttons on.</summary>
		private static bool CourseWindowShown()
		{
			return GameObject.Find(NORMAL) is GameObject button && button.GetComponent<UIButton>().isEnabled;
		}

		/// <summary>
		/// From Home to the confirmation of a ground's normal course (the first, or the ground huntId that the revolver's button
		/// turn brings to the centre); returns the log's length before it.
		/// </summary>
		private static int ToCourse(GameSession game, string turn = null, int huntId = 1)
		{
			ToCourseWindow(game, turn, huntId);
			PlayerHost.Execute("press " + NORMAL);
			game.RunUntil(() => Dialog_SystemYesNo.Exists);
			return game.Log.ToString().Length;
		}

		/// <summary>Runs until the scene has come and faded in (the scene change is over).</summary>
		private static void ArriveAt(GameSession game, string scene)
		{
			game.RunUntil(() => Application.loadedLevelName == scene && GraphicsMng.Inst.Fade.IsOpen);
		}

		/// <summary>From Home into the hunt of the first ground's normal course.</summary>
		private static void StartHunt(GameSession game)
		{
			ToCourse(game);
			PlayerHost.Execute("send " + GameSession.DIALOG_YES_NO + " onYes");
			game.RunUntil(() => Application.loadedLevelName == "Hunt");
		}

		/// <summary>
		/// The first walker stands in front; one hit (its Hp) kills it, and the card shown is put away with a touch that ends.
		/// </summary>
		private static void ShootTheFirstWalker(GameSession game)
		{
			game.RunUntil(() => UnityEngine.Object.FindObjectOfType<UITarget>().IsTarget && GameObject.Find(SHOOT) is GameObject shoot
				&& shoot.GetComponent<UIImageButton>().enabled);
			PlayerHost.Execute("press " + SHOOT);
			UICardGet cardGet = SceneHunt.SharedInstance.UIManager.CardGet;
			game.RunUntil(() => !cardGet.IsWait());
			game.RunUntil(() =>
			{
				PlayerHost.Execute("swipe 480 320 480 320");
				return cardGet.IsWait();
			});
		}

		/// <summary>The touch that starts the hunt once its screen asks for it.</summary>
		private static void Begin(GameSession game)
		{
			game.RunUntil(() => GameObject.Find(HUD + "PanelTouch") != null && GameObject.Find(HUD + "PanelTouch").GetComponent<Collider>().enabled);
			PlayerHost.Execute("click 480 320");
		}
	}
}
