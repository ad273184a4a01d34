// The Colosseum jobs of 003: the arena that Home's footer opens on the server's running colosseum, joining a league, the arena
// deck, the rivals, the ranking, the ticket shop, the option panel's buttons and the character select.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Player;
using Tests.TestSupport;
using UnityEngine;
using Xunit;

namespace Tests.Scenes
{
	[Collection(EngineCollection.Name)]
	public class ColosseumTests
	{
		private const string TITLE_BAR = "UIColTitle(Clone)/Panel/";
		private const string LEAGUE = "UI Colosseum/Camera/Anchor/Panel/LeaguePanel/League_";
		private const string DECKS = "UIColDeckSelect(Clone)/Root/Scroll/Grid/UIColDeckSelectPanel(Clone)_";
		private const string ICONS = "UI_CharSelect/Camera/Anchor/Panel/Grid/Icon_";
		private const string RIVALS = "UIColRivalList(Clone)/Anchor/Panel/Popup_MatuhingList/Scroll/Grid/";
		private const string DECK_PAGE = "UI_DeckOrganize/Camera/Anchor/Panel/DeckTop/List/Grid/DeckPanel001";

		/// <summary>
		/// A new player at Home who has made decks as the deck editor sends them (deck_update): deck 1, the arena deck until
		/// another is chosen, of the cards at arenaCards, and the other decks given (index → cards).
		/// </summary>
		private static GameSession PlayerWithDecks(string name, int[] arenaCards, params (int Index, int[] Cards)[] others)
		{
			GameSession game = new GameSession();
			game.RegisterToHome(name);
			Assert.True(game.Request(AccessMng.RequestSynchroPlayerData));
			foreach ((int index, int[] cards) in new[] { (1, arenaCards) }.Concat(others))
			{
				DeckInfo deck = DeckInfo.NewData(cards).Clone(index, false, index == 1, "Deck" + index);
				Assert.True(game.Request(done => ZALDENEXNetManager.SharedInstance.NetAPI.Deck.RequestDeckUpdate(deck, done)));
			}
			return game;
		}

		/// <summary>Home's footer arena button, run until the arena has opened its option panel and settled.</summary>
		private static void OpenArena(GameSession game)
		{
			PlayerHost.Execute("press UIFooter(Clone)/Anchor/Offset/Button_colosseum");
			game.RunUntil(() => Application.loadedLevelName == "Colosseum" && GameObject.Find("UIColOption(Clone)") != null);
			EngineRuntime.RunFrames(100);
		}

		/// <summary>Taps the league panel at place index and answers the first entry's question with yes, until the rivals show.</summary>
		private static void JoinLeague(GameSession game, int index)
		{
			PlayerHost.Execute("press " + LEAGUE + index);
			game.RunUntil(() => GameObject.Find(GameSession.DIALOG_YES_NO) != null);
			PlayerHost.Execute("send " + GameSession.DIALOG_YES_NO + " onYes");
			game.RunUntil(() => GameObject.Find("UIColRivalList(Clone)") != null);
			EngineRuntime.RunFrames(30);
		}

		private static string Since(GameSession game, int at)
		{
			return game.Log.ToString().Substring(at);
		}

		[Fact]
		public void TheFooterOpensTheArenaOnTheServersRunningColosseum()
		{
			using var game = new GameSession();
			game.RegisterToHome("Arena");
			int atHome = game.Log.ToString().Length;

			OpenArena(game);

			// The seed's colosseum started a day ago: its first half runs, with its two leagues open to the player.
			string log = Since(game, atHome);
			Assert.Contains("[API] colosseum_get", log);
			ColosseumDataMng colosseum = GameMng.Inst.ColosseumMng;
			Assert.Equal(ColosseumDefine.EState.eFirst, colosseum.State);
			Assert.Equal(1, colosseum.TemplateID);
			Assert.Equal(2, colosseum.ActiveInfo.LeagueNum);
			Assert.True(colosseum.GetLeagueInfoByIdx(1).IsEntryEnable());
			Assert.False(GameObject.Find(TITLE_BAR + "State/Syuukeityu_BG").GetComponent<UISprite>().enabled);
			Assert.Equal("1", GameObject.Find("UIColOption(Clone)/Anchor/Label_Ticket").GetComponent<UILabel>().text);
			Assert.DoesNotContain("[Error]", log);
			Assert.DoesNotContain("[Exception]", log);
		}

		[Fact]
		public void AfterItsSecondHalfTheColosseumIsOverAndTheArenaShowsItClosed()
		{
			using var game = new GameSession();
			game.RegisterToHome("Late");

			// A week and a day on (the seed's colosseum ends a week after the server first served it): no colosseum runs.
			game.Server.Api.Clock = () => DateTime.UtcNow.AddDays(8);
			OpenArena(game);

			Assert.Equal(ColosseumDefine.EState.eClose, GameMng.Inst.ColosseumMng.State);
			Assert.False(GameMng.Inst.ColosseumMng.isRuleActive);
			Assert.True(GameObject.Find(TITLE_BAR + "State/Syuukeityu_BG").GetComponent<UISprite>().enabled);
			Assert.False(GameObject.Find(TITLE_BAR + "TimeLimit_Anchor/End/Label_End_Dey").GetComponent<UILabel>().enabled);
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		[Fact]
		public void ALeaguePanelJoinsTheLeagueForATicketAndListsItsRivals()
		{
			using GameSession game = PlayerWithDecks("Joiner", new[] { 0, 1, 2 });
			OpenArena(game);
			int atArena = game.Log.ToString().Length;

			JoinLeague(game, 0);

			// colosseum_join took the ticket; the league's three seed rivals are listed, with the player's standing beside them.
			string log = Since(game, atArena);
			Assert.Contains("[API] colosseum_join", log);
			Assert.Equal(0, GameMng.Inst.PlayerInfo.Value.ColosseumTicket);
			ColosseumLeagueInfo joined = GameMng.Inst.ColosseumMng.GetJoinLeagueInfo();
			Assert.Equal(0, joined.Index);
			Assert.Equal(2, joined.Least);
			Assert.Equal(3, GameObject.Find("UIColRivalList(Clone)").GetComponentsInChildren<UIColRivalPnl>().Length);
			Assert.Equal("3", GameObject.Find("UIColGrade(Clone)/Anchor/Label_Rank").GetComponent<UILabel>().text);
			Assert.Null(GameObject.Find("UIColOption(Clone)"));
			Assert.DoesNotContain("[Exception]", log);
		}

		[Fact]
		public void TheEntryChecksRefuseADeckTheLeaguesRulesForbidAndAnotherLeagueWithoutATicket()
		{
			// League 1 takes at most three cards: the four-card deck is refused (an OK dialog), nothing is sent.
			using GameSession game = PlayerWithDecks("Checked", new[] { 0, 1, 2, 3 });
			OpenArena(game);
			int atArena = game.Log.ToString().Length;
			PlayerHost.Execute("press " + LEAGUE + 1);
			game.RunUntil(() => GameObject.Find(GameSession.DIALOG_OK) != null);
			PlayerHost.Execute("send " + GameSession.DIALOG_OK + " onOk");
			Assert.DoesNotContain("[API] colosseum_join", Since(game, atArena));
			Assert.False(GameObject.FindObjectOfType<SceneColosseum>().getCoverColliderEnabled());

			// League 0 takes it, and the only ticket.
			JoinLeague(game, 0);

			// Back at the league list (Home, then the arena again): another league needs a ticket, so the client offers the
			// ticket shop instead; the joined league's session goes on without one (and without the first entry's question).
			game.PressToScene("UI Colosseum/Camera/Anchor/Panel/InfoBar(Clone)/Right_Anchor_Battery/Button_Back", "Home");
			PlayerHost.Execute("send " + GameSession.DIALOG_OK + " onOk");
			OpenArena(game);
			int atList = game.Log.ToString().Length;
			PlayerHost.Execute("press " + LEAGUE + 1);
			game.RunUntil(() => GameObject.Find(GameSession.DIALOG_YES_NO) != null);
			PlayerHost.Execute("send " + GameSession.DIALOG_YES_NO + " onNo");
			Assert.DoesNotContain("[API] colosseum_join", Since(game, atList));
			PlayerHost.Execute("press " + LEAGUE + 0);
			game.RunUntil(() => GameObject.Find("UIColRivalList(Clone)") != null);
			Assert.Contains("[API] colosseum_join", Since(game, atList));
			Assert.Equal(0, GameMng.Inst.PlayerInfo.Value.ColosseumTicket);
			Assert.DoesNotContain("[Exception]", Since(game, atArena));
		}

		[Fact]
		public void TheDeckChoiceOffersTheDecksTheLeaguesRulesAllowAndSelectsOne()
		{
			// Deck 2 breaks league 1's rules (more than three cards), deck 3 keeps them.
			using GameSession game = PlayerWithDecks("Chooser", new[] { 0, 1, 2 }, (2, new[] { 0, 1, 2, 3, 4 }), (3, new[] { 3, 4 }));
			OpenArena(game);
			JoinLeague(game, 1);
			int atRivals = game.Log.ToString().Length;

			PlayerHost.Execute("press UIColGrade(Clone)/Anchor/Btn_Deck");
			game.RunUntil(() => GameObject.Find(DECKS + 3) != null);
			Assert.True(GameObject.Find(DECKS + 1 + "/Use") != null);
			Assert.True(GameObject.Find(DECKS + 2 + "/Unusable") != null);
			Assert.False(GameObject.Find(DECKS + 2 + "/Button_Use").GetComponent<UIButton>().isEnabled);
			PlayerHost.Execute("press " + DECKS + 3 + "/Button_Use");
			game.RunUntil(() => GameObject.Find("UIColDeckSelect(Clone)") == null);

			// colosseum_select_deck made deck 3 the arena deck on the server, as the reply's deck list tells the client.
			string log = Since(game, atRivals);
			Assert.Contains("[API] colosseum_select_deck", log);
			Assert.Equal(3, GameMng.Inst.PlayerInfo.Deck.ArenaDeckIndex);
			Assert.True(game.Request(ZALDENEXNetManager.SharedInstance.NetAPI.Deck.RequestDeckGetList));
			Assert.Equal(3, GameMng.Inst.PlayerInfo.Deck.ArenaDeckIndex);
			Assert.DoesNotContain("[Exception]", log);
		}

		[Fact]
		public void ARivalsBattleIsReplayedAndTheSessionsResultGivesThePointsAndRank()
		{
			using GameSession game = PlayerWithDecks("Fighter", new[] { 0, 1, 2 });
			// Digger wears gear 1 (ATK 10): the server fights it with the gear as the client counts it, so Roar's rise reads 10.
			Assert.True(game.Request(GameMng.Inst.PlayerInfo.Equip.ReqEquipGetList));
			Assert.True(game.Request(done => ZALDENEXNetManager.SharedInstance.NetAPI.Card.RequestCardEquip(3, 1, done)));
			OpenArena(game);
			JoinLeague(game, 0);
			int atRivals = game.Log.ToString().Length;

			// The first rival (one level-1 card) is beaten: the server writes the battle with the cards' abilities, the card battle
			// replays it (the player's Bite, a rush, Mend, a heal, and Roar, the buf that turns this fight; the rival's Riposte, a
			// counter under its mask), and with a battle left the client joins again and the rival list shows the win.
			HashSet<string> shown = Battle(game, 0);
			Assert.Superset(new HashSet<string> { "Ghoul uses Bite!", "flush_rush", "Drowned regains 15 HP.", "Digger's ATK rises by 10.", "Digger uses Riposte!",
				"flush_mask", "You win." }, shown);
			game.RunUntil(() => Application.loadedLevelName == "Colosseum" && GameObject.Find(RIVALS + "r_00000") != null);
			Assert.True(GameMng.Inst.CurrentCardBattleWin);
			Assert.Equal("text_WIN", GameObject.Find(RIVALS + "r_00000/Tex_Result").GetComponent<UISprite>().spriteName);
			Assert.Equal(1, GameMng.Inst.ColosseumMng.GetJoinLeagueInfo().Least);

			// The second (level-20 and level-15 cards) wins; that was the session's last battle: its result.
			Battle(game, 1);
			game.RunUntil(() => Application.loadedLevelName == "ColosseumResult");
			game.RunUntil(() => GameObject.Find("WinLoseObj/Point").GetComponent<UILabel>().text != "");
			EngineRuntime.RunFrames(300);
			Assert.Equal("1", GameObject.Find("WinLoseObj/WinCount").GetComponent<UILabel>().text);
			Assert.Equal("1", GameObject.Find("WinLoseObj/LoseCount").GetComponent<UILabel>().text);
			Assert.Equal("20", GameObject.Find("VSWin/VSWinPoint").GetComponent<UILabel>().text);
			Assert.Equal("31", GameObject.Find("TotalPointObj/TotalPointNum").GetComponent<UILabel>().text);
			// The next button leads to the second page (the league's points, the rank and its tier, raised from B to A with the
			// rank-up effect), then back to the arena.
			string rank = null;
			string tier = null;
			for (int i = 0; i < 10 && Application.loadedLevelName == "ColosseumResult"; i++)
			{
				PlayerHost.Execute("press UI_ColosseumResult/Camera/Anchor/Panel/NextButton");
				EngineRuntime.RunFrames(300);
				rank = GameObject.Find("CurrentRankObj/CurrentRankNum")?.GetComponent<UILabel>().text ?? rank;
				tier = GameObject.Find("JudgeObj/Rank")?.GetComponent<UISprite>().spriteName ?? tier;
			}
			OpenedArenaAgain(game);
			Assert.Equal("2", rank);
			Assert.Equal("Rank_A", tier);

			// 10 + 1 points for the win and the loss, 20 for beating the first rival: 31, between the seed's 40 and 15 (rank 2,
			// up from 3), as colosseum_get tells back in the arena.
			string log = Since(game, atRivals);
			Assert.Equal(2, Regex.Matches(log, @"\[API\] colosseum_battle").Count);
			Assert.Contains("[API] colosseum_get", log);
			ColosseumLeagueInfo league = GameMng.Inst.ColosseumMng.GetJoinLeagueInfo();
			Assert.Equal(31, league.Point);
			Assert.Equal(2, league.Rank);
			Assert.Equal(0, league.Least);
			Assert.DoesNotContain("[Exception]", log);
		}

		/// <summary>
		/// Presses the battle button of the rival at session index and runs the card battle until its result's next button; the
		/// lines its log window showed, with "flush_rush" and "flush_mask" when a rushing card's flash or a countering card's
		/// mask showed.
		/// </summary>
		private static HashSet<string> Battle(GameSession game, int session)
		{
			PlayerHost.Execute("press " + RIVALS + "r_0000" + session + "/Button_Battle");
			game.RunUntil(() => Application.loadedLevelName == "CardBattle");
			HashSet<string> shown = new HashSet<string>();
			game.RunUntil(() =>
			{
				shown.UnionWith(GameObject.Find("UI_CardBattle/Camera/Anchor/Log/Battle_LogWindow_Message")?.GetComponent<UILabel>().text.Split('\n') ?? new string[0]);
				shown.UnionWith(new[] { UnityEngine.Object.FindObjectOfType<BFXRushFlash>() ? "flush_rush" : "", UnityEngine.Object.FindObjectOfType<BattleEffectMask>() ? "flush_mask" : "" });
				return GameObject.Find("UI_BattleResult/Camera_Result/Anchor/Button_Next") != null;
			});
			EngineRuntime.RunFrames(30);
			PlayerHost.Execute("press UI_BattleResult/Camera_Result/Anchor/Button_Next");
			return shown;
		}

		[Fact]
		public void TheRankingButtonShowsTheLeaguesContendersByPoints()
		{
			using GameSession game = PlayerWithDecks("Ranked", new[] { 0, 1, 2 });
			OpenArena(game);
			JoinLeague(game, 0);
			int atRivals = game.Log.ToString().Length;

			game.PressAndWait("UI Colosseum/Camera/Anchor/Panel/Button_Ranking", () => GameMng.Inst.ColosseumMng.RankingList != null);

			// The seed's two players of league 0 (40 and 15 points) above the player, who has none yet.
			string row = "UI_ArenaRanking(Clone)/Root/scale/List/Grid/Ranking_List_00";
			Assert.Contains("[API] colosseum_ranking", Since(game, atRivals));
			Assert.Equal(new[] { "Kai", "Ron", "Ranked" }, Enumerable.Range(0, 3)
				.Select(i => GameObject.Find(row + i + "/labelPlayerName").GetComponent<UILabel>().text));
			Assert.True(GameObject.Find(row + "2/MyFrame") != null);
			Assert.Equal(3, GameMng.Inst.ColosseumMng.RankingList.PlayerRank);
			PlayerHost.Execute("press UI_ArenaRanking(Clone)/Root/scale/Button_Close");
			game.RunUntil(() => GameObject.Find("UI_ArenaRanking(Clone)") == null);
			Assert.DoesNotContain("[Exception]", Since(game, atRivals));
		}

		[Fact]
		public void TheTicketShopSellsATicketForCoinsAndRefusesAPlayerWithoutThem()
		{
			using var game = new GameSession(seed => seed["new_player"]["Coin"] = 10);
			game.RegisterToHome("Shopper");
			OpenArena(game);
			int atArena = game.Log.ToString().Length;

			game.PressAndWait("UIColOption(Clone)/Anchor/Btn_Ticket", () => GameObject.Find("UIColShop(Clone)/Anchor/List/Item0") != null);
			Assert.Equal("10", GameObject.Find("UIColShop(Clone)/Anchor/List/Item0/Label_Price").GetComponent<UILabel>().text);
			Assert.Equal("10", GameObject.Find("UIColShop(Clone)/Anchor/Label_num").GetComponent<UILabel>().text);

			// A ticket for the player's ten coins (coin_consume): two tickets, no coins.
			PlayerHost.Execute("press UIColShop(Clone)/Anchor/List/Item0");
			game.RunUntil(() => GameObject.Find(GameSession.DIALOG_YES_NO) != null);
			game.AnswerYes();
			PlayerHost.Execute("send " + GameSession.DIALOG_OK + " onOk");
			EngineRuntime.RunFrames(30);
			Assert.Contains("[API] coin_consume", Since(game, atArena));
			Assert.Equal("2", GameObject.Find("UIColOption(Clone)/Anchor/Label_Ticket").GetComponent<UILabel>().text);
			Assert.Equal("0", GameObject.Find("UIColShop(Clone)/Anchor/Label_num").GetComponent<UILabel>().text);

			// Without coins the client offers the coin shop instead, and the server refuses a coin_consume sent all the same.
			int atEmpty = game.Log.ToString().Length;
			PlayerHost.Execute("press UIColShop(Clone)/Anchor/List/Item0");
			game.RunUntil(() => GameObject.Find(GameSession.DIALOG_YES_NO) != null);
			PlayerHost.Execute("send " + GameSession.DIALOG_YES_NO + " onNo");
			Assert.DoesNotContain("[API] coin_consume", Since(game, atEmpty));
			Assert.False(game.Request(done => ZALDENEXNetManager.SharedInstance.NetAPI.Coin.ReqestCoinConsume(1, done)));
			Assert.Equal(2, GameMng.Inst.PlayerInfo.Value.ColosseumTicket);
			PlayerHost.Execute("press UIColShop(Clone)/Anchor/Button_Close");
			game.RunUntil(() => GameObject.Find("UIColShop(Clone)") == null);
			Assert.DoesNotContain("[Exception]", Since(game, atArena));
		}

		[Fact]
		public void TheOptionPanelsDeckEditorMakesTheArenaDeckAndASecondOneThatIsChosenForABattle()
		{
			using var game = new GameSession();
			game.RegisterToHome("Editor");
			OpenArena(game);
			int atArena = game.Log.ToString().Length;

			game.PressToScene("UIColOption(Clone)/Anchor/Btn_Edit", "DeckOrganize");
			// The arena deck gets the first card, becomes the field deck too, and is filled by the auto edit, which asks for the
			// league first; the deck pages slid over to the next deck (a finger held on the page while it moves left), which gets
			// the first card too; leaving stores the decks and goes back to the arena.
			foreach (string command in new[] { "press " + DECK_PAGE + "/Card00/CardButton", "press UICardScroll(Clone)/ScrollList/grid/Items/SelCard0",
				"press UI_DeckTopMenu(Clone)/Decks/Button_Field", "press UI_DeckTopMenu(Clone)/Others/Button_Auto",
				"press UILeagueVariableWnd(Clone)/Anchor/Panel/Obj/Grid/league_display0", "press UIAutoEdit(Clone)/Anchor/Panel/AutoEditPopup/Ok",
				"swipe " + DECK_PAGE + " -300 0", "press " + DECK_PAGE + "/Card00/CardButton", "press UICardScroll(Clone)/ScrollList/grid/Items/SelCard0",
				"press UI_DeckOrganize/Camera/Anchor/Panel/Infobar/Infobar(Clone)/Right_Anchor_Battery/Button_Back" })
			{
				PlayerHost.Execute(command);
				EngineRuntime.RunFrames(200);
			}
			OpenedArenaAgain(game);

			string log = Since(game, atArena);
			Assert.Contains("[API] equip_get_list", log);
			Assert.Contains("[API] deck_update", log);
			// League 0 takes up to ten cards: all six of the player's.
			Assert.Equal(6, GameMng.Inst.PlayerInfo.Deck.ArenaDeck.DeckNum);
			Assert.Same(GameMng.Inst.PlayerInfo.Deck.ArenaDeck, GameMng.Inst.PlayerInfo.Deck.FieldDeck);
			Assert.Equal(new[] { 6 }, GameMng.Inst.PlayerInfo.Deck.DeckList[2].GetCardIDAry());

			// In a league the second deck is chosen (colosseum_select_deck) and fights the first rival.
			JoinLeague(game, 0);
			PlayerHost.Execute("press UIColGrade(Clone)/Anchor/Btn_Deck");
			game.RunUntil(() => GameObject.Find(DECKS + 2) != null);
			game.PressAndWait(DECKS + 2 + "/Button_Use", () => GameObject.Find("UIColDeckSelect(Clone)") == null);
			Assert.Equal(2, GameMng.Inst.PlayerInfo.Deck.ArenaDeckIndex);
			Battle(game, 0);
			game.RunUntil(() => Application.loadedLevelName == "Colosseum" && GameObject.Find(RIVALS + "r_00000") != null && !AtlasLoader.IsLoading());
			log = Since(game, atArena);
			Assert.True(log.IndexOf("[API] colosseum_select_deck") < log.IndexOf("[API] colosseum_battle"), log);
			Assert.DoesNotContain("[Exception]", log);
		}

		[Fact]
		public void TheCharacterSelectSetsAnUnlockedIconAndRefusesALockedOne()
		{
			using var game = new GameSession();
			game.RegisterToHome("Chara");
			OpenArena(game);
			int atArena = game.Log.ToString().Length;

			game.PressAndWait("UIColOption(Clone)/Anchor/Btn_Chara", () => Application.loadedLevelName == "CharSelect" && GameObject.Find(ICONS + 3) != null);
			Func<int, float> frame = id => GameObject.Find(ICONS + id + "/Frame").GetComponent<UISprite>().alpha;
			Assert.Contains("[API] icon_get_list", Since(game, atArena));
			Assert.Equal(1f, frame(1));
			Assert.True(GameObject.Find(ICONS + 3 + "/Lock") != null);
			Assert.Null(GameObject.Find(ICONS + 2 + "/Lock"));

			// The seed unlocks icons 1 and 2: icon 3 is refused, icon 2 is picked and set.
			PlayerHost.Execute("press " + ICONS + 3);
			Assert.Equal(1f, frame(1));
			Assert.Equal(0f, frame(3));
			PlayerHost.Execute("press " + ICONS + 2);
			Assert.Equal(1f, frame(2));
			Assert.Equal(0f, frame(1));
			PlayerHost.Execute("press UI_CharSelect/Camera/Anchor/Panel/Button_Decide");
			OpenedArenaAgain(game);

			string log = Since(game, atArena);
			Assert.Contains("[API] icon_set", log);
			Assert.Equal(2, GameMng.Inst.PlayerInfo.PlayerIcon);
			Assert.DoesNotContain("[Exception]", log);
		}

		/// <summary>Runs until the arena has opened again (colosseum_get) and shows its option panel.</summary>
		private static void OpenedArenaAgain(GameSession game)
		{
			game.RunUntil(() => Application.loadedLevelName == "Colosseum" && GameObject.Find("UIColOption(Clone)") != null);
			EngineRuntime.RunFrames(30);
		}
	}
}
