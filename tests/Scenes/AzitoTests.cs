// The my-room jobs of 003 (Azito): Home's access button leads to the device menu, whose tabs list what the server holds.
using System.Collections.Generic;
using System.Linq;
using Player;
using Tests.TestSupport;
using UnityEngine;
using Xunit;

namespace Tests.Scenes
{
	[Collection(EngineCollection.Name)]
	public class AzitoTests
	{
		private const string DEVICE = "UIDevice(Clone)/Anchor/Panel/";

		/// <summary>Home's access button (player_get_status) leads to Azito, whose device menu is opened.</summary>
		private static void ToAzito(GameSession game)
		{
			game.RegisterToHome("Azito");
			game.PressAndWait("UIFooter(Clone)/Anchor/Offset/Button_access", () => Application.loadedLevelName == "Azito" && GameObject.Find("UIDevice(Clone)") != null);
		}

		/// <summary>Presses the device's tab button and waits for its list: the first row (its row component T).</summary>
		private static T OpenTab<T>(GameSession game, string button) where T : Component
		{
			game.PressAndWait(DEVICE + button, () => Object.FindObjectsOfType(typeof(T)).Length > 0);
			return (T)Object.FindObjectsOfType(typeof(T))[0];
		}

		/// <summary>The hierarchy path of an object, as press and send take it.</summary>
		private static string PathOf(Component component)
		{
			string path = component.name;
			for (Transform parent = component.transform.parent; parent != null; parent = parent.parent)
			{
				path = parent.name + "/" + path;
			}
			return path;
		}

		/// <summary>The first active component T, null when there is none.</summary>
		private static T Find<T>() where T : Component
		{
			Object[] found = Object.FindObjectsOfType(typeof(T));
			return found.Length > 0 ? (T)found[0] : null;
		}

		[Fact]
		public void AnsweringARequestMakesAFriend()
		{
			using var game = new GameSession();
			ToAzito(game);
			OpenTab<AcPanelFriendF>(game, "btn_friend");
			game.PressAndWait("UIFriend(Clone)/Tab_Notice", () => Find<AcPanelFriendR>() != null);
			AcPanelFriendR request = Find<AcPanelFriendR>();
			Assert.Equal("Ren", request.Info.PlayerName);
			game.PressAndWait(PathOf(request), () => GameObject.Find("UIFriend_WndR(Clone)") != null);
			game.PressAndWait("UIFriend_WndR(Clone)/Anchor/Panel/Button_Enter", () => GameObject.Find(GameSession.DIALOG_OK) != null);
			PlayerHost.Execute("send " + GameSession.DIALOG_OK + " onOk");
			game.RunUntil(() => GameObject.Find("UIFriend(Clone)") != null && GameObject.Find("UIFriend_WndR(Clone)") == null);
			EngineRuntime.RunFrames(60);
			game.PressAndWait("UIFriend(Clone)/Tab_Friend", () => Object.FindObjectsOfType(typeof(AcPanelFriendF)).Length == 2);
			// Each friend's row is named by its own link's date, so each one's cheer button is pressed by its path.
			foreach (AcPanelFriendF friend in Object.FindObjectsOfType(typeof(AcPanelFriendF)))
			{
				game.PressAndWait(PathOf(friend) + "/Button_Cheer", () => GameObject.Find(GameSession.DIALOG_OK) != null);
				PlayerHost.Execute("send " + GameSession.DIALOG_OK + " onOk");
				EngineRuntime.RunFrames(30);
				Assert.True(friend.Info.isCheer);
			}
			Assert.Contains("[API] friend_answer", game.Log.ToString());
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		[Fact]
		public void AskingAPlayerFoundByNameSendsTheRequest()
		{
			using var game = new GameSession();
			ToAzito(game);
			OpenTab<AcPanelFriendF>(game, "btn_friend");
			PlayerHost.Execute("press UIFriend(Clone)/Tab_Search");
			EngineRuntime.RunFrames(30);
			PlayerHost.Execute("send UIFriend(Clone)/Input/Input Submit Sor");
			game.PressAndWait("UIFriend(Clone)/Button_Search", () => Find<AcPanelFriendS>() != null);
			AcPanelFriendS found = Find<AcPanelFriendS>();
			Assert.Equal("Sora", found.Info.PlayerName);

			// Its profile (player_get_status) asks to be friends: the request window sends friend_send with the chosen message.
			game.PressAndWait(PathOf(found), () => GameObject.Find("UIProfile(Clone)/btn_friendRequest") != null);
			game.PressAndWait("UIProfile(Clone)/btn_friendRequest", () => GameObject.Find("UIFriend_WndS(Clone)") != null);
			UIPopupList message = Find<UIPopupList>();
			PlayerHost.Execute("press " + PathOf(message));
			PlayerHost.Execute("press " + PathOf(message) + "/Drop-down List/" + message.items[1]);
			game.PressAndWait("UIFriend_WndS(Clone)/Anchor/Panel/Button_Enter", () => GameObject.Find(GameSession.DIALOG_YES_NO) != null);
			game.AnswerYes();
			PlayerHost.Execute("send " + GameSession.DIALOG_OK + " onOk");
			EngineRuntime.RunFrames(60);

			// Sora holds the request (received), and the player's sent-requests tab lists it.
			Assert.Equal(2, game.Server.Api.FindPlayer(1003).FriendLinks[GameMng.Inst.PlayerInfo.PlayerID]["State"]);
			game.PressAndWait("UIFriend(Clone)/Tab_Request", () => Find<AcPanelFriendA>() != null);
			Assert.Equal("Sora", Find<AcPanelFriendA>().Info.PlayerName);
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		[Fact]
		public void RecommendedListsThePlayersNotLinkedYet()
		{
			using var game = new GameSession();
			ToAzito(game);
			OpenTab<AcPanelFriendF>(game, "btn_friend");
			PlayerHost.Execute("press UIFriend(Clone)/Tab_Search");
			EngineRuntime.RunFrames(30);
			game.PressAndWait("UIFriend(Clone)/Button_AutoSearch", () => Find<AcPanelFriendS>() != null);

			// Mika (a friend) and Ren (who asked) are linked already: Sora is the one recommended.
			AcPanelFriendS found = (AcPanelFriendS)Assert.Single(Object.FindObjectsOfType(typeof(AcPanelFriendS)));
			Assert.Equal("Sora", found.Info.PlayerName);
			Assert.Contains("[API] friend_search_recommended", game.Log.ToString());
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		[Fact]
		public void RemovingAFriendFromTheProfileEndsTheFriendship()
		{
			using var game = new GameSession();
			ToAzito(game);
			AcPanelFriendF friend = OpenTab<AcPanelFriendF>(game, "btn_friend");
			game.PressAndWait(PathOf(friend), () => GameObject.Find("UIProfile(Clone)/btn_friendRemove") != null);
			Assert.Equal("Mika", GameObject.Find("UIProfile(Clone)/Label_Name").GetComponent<UILabel>().text);
			game.PressAndWait("UIProfile(Clone)/btn_friendRemove", () => GameObject.Find(GameSession.DIALOG_YES_NO) != null);
			game.AnswerYes();
			PlayerHost.Execute("send " + GameSession.DIALOG_OK + " onOk");
			game.RunUntil(() => GameObject.Find("UIFriend(Clone)") != null);
			EngineRuntime.RunFrames(60);

			// friend_dispose ended it on both sides; the friend list that comes back is empty.
			Assert.False(game.Server.Api.FindPlayer(1001).FriendLinks.ContainsKey(GameMng.Inst.PlayerInfo.PlayerID));
			Assert.Null(Find<AcPanelFriendF>());
			Assert.True(GameObject.Find("UIFriend(Clone)/_label_emptyMsg").activeSelf);
			Assert.Contains("[API] friend_dispose", game.Log.ToString());
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		[Fact]
		public void FriendTabListsTheFriendsAndCheeringOneGivesACheerPoint()
		{
			using var game = new GameSession();
			ToAzito(game);
			AcPanelFriendF friend = OpenTab<AcPanelFriendF>(game, "btn_friend");
			// The seed's one friend is the list's one row, under the friend list's grid.
			Assert.Equal("Mika", friend.Info.PlayerName);
			Assert.Same(GameObject.Find("UIFriend(Clone)/Friend/SearchFriend_List/Grid").transform, friend.transform.parent);
			Assert.Contains("[API] friend_get_list", game.Log.ToString());
			game.PressAndWait(PathOf(friend) + "/Button_Cheer", () => GameObject.Find(GameSession.DIALOG_OK) != null);
			PlayerHost.Execute("send " + GameSession.DIALOG_OK + " onOk");
			EngineRuntime.RunFrames(30);

			// The seed's 10 points and one for the cheer; the button is off until tomorrow.
			Assert.Equal(11, GameMng.Inst.PlayerInfo.Value.CheerPoint);
			Assert.Equal(1, GameMng.Inst.PlayerInfo.Value.CheerCount);
			Assert.Equal("11/20", GameObject.Find("UIFriend(Clone)/Cheer/Label_CheerPoint").GetComponent<UILabel>().text);
			Assert.True(friend.Info.isCheer);
			Assert.Contains("[API] friend_cheer", game.Log.ToString());
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		[Fact]
		public void TheCheerPointDrawPutsItsPrizeInThePresentBox_AndReceivingAllListsIt()
		{
			using var game = new GameSession();
			ToAzito(game);
			OpenTab<AcPanelFriendF>(game, "btn_friend");
			game.PressAndWait("UIFriend(Clone)/Button_Lot", () => GameObject.Find("UILot(Clone)/Button_Lot") != null);
			game.PressAndWait("UILot(Clone)/Button_Lot", () => GameObject.Find(GameSession.DIALOG_YES_NO) != null);
			PlayerHost.Execute("send " + GameSession.DIALOG_YES_NO + " onYes");
			game.RunUntil(() => Find<UIAcLotDirection>() != null);
			UIAcLotDirection draw = Find<UIAcLotDirection>();

			// Ten points spent; the prize shown is a row of Tm_cheer_gacha, and it waits in the present box.
			Assert.Equal(0, GameMng.Inst.PlayerInfo.Value.CheerPoint);
			Assert.Equal(draw.Type, GameMng.Inst.PlayerInfo.Present.LotResult.EntryList[0].Type);
			GameServer.Player player = game.Server.Api.FindPlayer(GameMng.Inst.PlayerInfo.PlayerID);
			Assert.Equal(2, player.Presents.Count);
			Assert.Equal(20, player.Presents[2]["Type"]);
			string prize = draw.GetComponentInChildren<UILabel>().text;
			game.RunUntil(() => Find<UIAcLotDirection>() == null && GameObject.Find("UILot(Clone)") != null);
			Assert.Equal("0/20", GameObject.Find("UILot(Clone)/Label_CheerPoint").GetComponent<UILabel>().text);
			Assert.Contains("[API] friend_consume_point", game.Log.ToString());

			// The present tab's receive-all takes the box's presents: the gained window lists the prize, and the box is empty.
			game.PressAndWait("UI_Azito/Camera/Anchor/Panel/InfoBar(Clone)/Right_Anchor_Battery/Button_Back",
				() => GameObject.Find("UILot(Clone)") == null && Find<UIAcDevice>().isCtrl);
			OpenTab<AcPanelPresentR>(game, "btn_present");
			game.PressAndWait("UIPresentRecieve(Clone)/Button_AllGet", () => GameObject.Find(GameSession.DIALOG_YES_NO) != null);
			PlayerHost.Execute("send " + GameSession.DIALOG_YES_NO + " onYes");
			game.RunUntil(() => Find<UIAcWndPanel_PresentGained>() != null);
			Transform row = Find<UIAcWndPanel_PresentGained>().transform;
			Assert.Equal(prize, row.Find("Label_Item_Name").GetComponent<UILabel>().text + " " + row.Find("Label_Item_Num").GetComponent<UILabel>().text);
			game.PressAndWait("UIPresentGained(Clone)/Button_OK", () => GameObject.Find("UIPresentGained(Clone)") == null && Find<AcPanelPresentR>() == null);
			Assert.Empty(player.Presents);
			Assert.Empty(GameMng.Inst.PlayerInfo.Present.GetPresentList(false));
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		private const string CONV = "TUI_CHangeDevice(Clone)/Anchor/Panel/Screen03b_Conv/";

		/// <summary>A new device: the title's start mode select, "change device", and the name and password typed in.</summary>
		private static void BootToTransfer(GameSession game, string name, string password)
		{
			game.BootToStartmodeSelect();
			game.PressAndWait("TUI_StartmodeSelect(Clone)/Anchor/Panel/btn_ConvStart", () => GameObject.Find(CONV + "Button_ConvStart") != null);
			PlayerHost.Execute("send " + CONV + "Input01_Name Submit " + name);
			PlayerHost.Execute("send " + CONV + "Input02_Code Submit " + password);
			game.PressAndWait(CONV + "Button_ConvStart", () => GameObject.Find(GameSession.DIALOG_OK) != null);
		}

		/// <summary>
		/// A new device takes over the seed's Mika with her transfer password: past the notice, the login bonus and the login
		/// campaign to Home.
		/// </summary>
		private static void TransferMika(GameSession game)
		{
			BootToTransfer(game, "Mika", "mika2026");
			PlayerHost.Execute("send " + GameSession.DIALOG_OK + " onOk");
			game.PassLoginViews();
			game.RunUntil(() => Application.loadedLevelName == "Home");
		}

		[Fact]
		public void TransferTakesOverASeedPlayer()
		{
			using var game = new GameSession();
			TransferMika(game);

			// The device logged in as Mika (her account saved); the transfer password is used up.
			Assert.Equal("seed-mika", ZALDENEXApp.SharedInstance.LocalData.Login.AccountID);
			Assert.Equal(1001, GameMng.Inst.PlayerInfo.PlayerID);
			Assert.Null(game.Server.Api.FindPlayer(1001).TransferPassword);
			string log = game.Log.ToString();
			Assert.True(log.IndexOf("[API] player_transfer") < log.LastIndexOf("[API] user_login"));
			Assert.True(log.LastIndexOf("[API] user_login") < log.IndexOf("[API] player_transfer_finish"));
			Assert.DoesNotContain("[Exception]", log);
		}

		[Fact]
		public void TransferWithAWrongPasswordIsRefused()
		{
			using var game = new GameSession();
			BootToTransfer(game, "Mika", "wrong123");

			// The server refused it: the client's dialog is up, no login followed, the input is back for another try.
			string log = game.Log.ToString();
			Assert.Equal(log.IndexOf("[API] user_login"), log.LastIndexOf("[API] user_login"));
			PlayerHost.Execute("send " + GameSession.DIALOG_OK + " onOk");
			EngineRuntime.RunFrames(30);
			Assert.NotNull(GameObject.Find(CONV + "Button_ConvStart"));
			Assert.Equal("mika2026", game.Server.Api.FindPlayer(1001).TransferPassword);
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		/// <summary>
		/// A new device takes over Mika (level 25: the present sending and the trades are open to her) and goes to her room.
		/// </summary>
		private static void ToAzitoAsMika(GameSession game)
		{
			TransferMika(game);
			EngineRuntime.RunFrames(300);
			PlayerHost.Execute("send " + GameSession.DIALOG_OK + " onOk");
			EngineRuntime.RunFrames(30);
			PlayerHost.Execute("press UIFooter(Clone)/Anchor/Offset/Button_access");
			game.RunUntil(() => Application.loadedLevelName == "Azito" && GameObject.Find("UIDevice(Clone)") != null);
			game.RunUntil(() => game.Log.ToString().Contains("[API] item_get_list"));
			EngineRuntime.RunFrames(30);
		}

		[Fact]
		public void FinishingTheSeedTradeMovesItsGoods()
		{
			using var game = new GameSession();
			ToAzitoAsMika(game);
			UIAcPanelTrade offer = OpenTab<UIAcPanelTrade>(game, "btn_trade");
			Assert.Equal(TradeListInfo.EState.eRecieve, offer.Info.State);
			game.PressAndWait(PathOf(offer), () => GameObject.Find("UITradeWndReceive(Clone)/listL/Grid/obj_0") != null);
			game.PressAndWait("UITradeWndReceive(Clone)/Button_Completion", () => GameObject.Find(GameSession.DIALOG_YES_NO) != null);
			game.AnswerYes();
			PlayerHost.Execute("send " + GameSession.DIALOG_OK + " onOk");
			game.RunUntil(() => Find<UIAcPanelTrade>() != null && Find<UIAcPanelTrade>().Info.State == TradeListInfo.EState.eEnd);
			EngineRuntime.RunFrames(30);

			// trade_end: Mika's medicine went in; the trade is done. trade_gain then brings Ren's card to her present box.
			GameServer.Player mika = game.Server.Api.FindPlayer(1001);
			Assert.Equal(2, mika.Items[1].Count);
			game.PressAndWait(PathOf(Find<UIAcPanelTrade>()), () => GameObject.Find("UITradeWndComplete(Clone)/Button_Enter") != null);
			game.PressAndWait("UITradeWndComplete(Clone)/Button_Enter", () => GameObject.Find(GameSession.DIALOG_OK) != null);
			List<Dictionary<string, object>> goods =
				(List<Dictionary<string, object>>)mika.Presents.Values.Last()["Entries"];
			Assert.Equal(101, goods[0]["TemplateId"]);
			Assert.False(game.Server.Api.FindPlayer(1002).Cards.ContainsKey(1));
			string log = game.Log.ToString();
			foreach (string api in new[] { "trade_get_list", "trade_set_read", "trade_get_info", "trade_end", "trade_gain" })
			{
				Assert.Contains("[API] " + api, log);
			}
			Assert.DoesNotContain("[Exception]", log);
		}

		[Fact]
		public void ANewTradeToAPlayerFoundByNameReachesTheirList()
		{
			using var game = new GameSession();
			ToAzitoAsMika(game);
			game.PressAndWait(DEVICE + "btn_trade", () => GameObject.Find("UITradeBehaving(Clone)/Button_New") != null);
			game.PressAndWait("UITradeBehaving(Clone)/Button_New", () => GameObject.Find("UITradeRequest(Clone)/Tab_Search") != null);
			PlayerHost.Execute("press UITradeRequest(Clone)/Tab_Search");
			EngineRuntime.RunFrames(30);
			PlayerHost.Execute("send UITradeRequest(Clone)/Input/Input Submit Ren");
			game.PressAndWait("UITradeRequest(Clone)/Button_Search", () => Find<AcPanelTradeF>() != null);
			game.PressAndWait(PathOf(Find<AcPanelTradeF>()), () => GameObject.Find("UITradeWndRequest(Clone)/Button_AddR") != null);

			// Mika offers her first card (the card picker) and asks for one of the seed's item 2 (the item request page).
			game.PressAndWait("UITradeWndRequest(Clone)/Button_AddR", () => GameObject.Find("UIAcWnd_Select(Clone)/Panel/scale/Button_Card") != null);
			game.PressAndWait("UIAcWnd_Select(Clone)/Panel/scale/Button_Card", () => GameObject.Find("AJUICardSelect") != null);
			PlayerHost.Execute("send AJUICardSelect Select");
			game.RunUntil(() => GameObject.Find("UITradeWndRequest(Clone)/listR/Grid/obj_0") != null);
			game.PressAndWait("UITradeWndRequest(Clone)/Button_AddL", () => GameObject.Find("UIAcWnd_Select(Clone)/Panel/scale/Button_Item") != null);
			game.PressAndWait("UIAcWnd_Select(Clone)/Panel/scale/Button_Item", () => GameObject.Find("UIItemRequest(Clone)/Item_List/Grid/500_2") != null);
			PlayerHost.Execute("press UIItemRequest(Clone)/Item_List/Grid/500_2");
			PlayerHost.Execute("press UIItemRequest(Clone)/Button_R");
			game.PressAndWait("UIItemRequest(Clone)/Button_Decision", () => GameObject.Find("UITradeWndRequest(Clone)/listL/Grid/obj_0") != null);
			// She asks for a card too (the card request page: the first rank's tradable cards, card 101 picked and decided).
			game.PressAndWait("UITradeWndRequest(Clone)/Button_AddL", () => GameObject.Find("UIAcWnd_Select(Clone)/Panel/scale/Button_Card") != null);
			game.PressAndWait("UIAcWnd_Select(Clone)/Panel/scale/Button_Card", () => GameObject.Find("UICardRequest(Clone)/Card_List/Grid/500_101") != null);
			PlayerHost.Execute("press UICardRequest(Clone)/Card_List/Grid/500_101");
			game.PressAndWait("UICardRequest(Clone)/Button_Enter", () => GameObject.Find("UITradeWndRequest(Clone)/listL/Grid/obj_1") != null);
			Assert.Contains(GameMng.Inst.TradeMng.TradeInfo.RequstList.GetInfoArray(), wanted => wanted.isCard && wanted.TemplateId == 101);
			game.PressAndWait("UITradeWndRequest(Clone)/Button_Request", () => GameObject.Find(GameSession.DIALOG_YES_NO) != null);
			game.AnswerYes();

			// trade_send: the card left Mika; the server holds the offer, received on Ren's side.
			Assert.False(game.Server.Api.FindPlayer(1001).Cards.ContainsKey(1));
			Assert.Equal(1, game.Server.Api.FindPlayer(1002).Values["TradeRequestCount"]);
			string log = game.Log.ToString();
			Assert.Contains("[API] trade_search", log);
			Assert.Contains("[API] trade_send", log);
			Assert.DoesNotContain("[Exception]", log);
		}

		[Fact]
		public void APresentToAFriendTakesTheCardToTheirBox()
		{
			using var game = new GameSession();
			ToAzitoAsMika(game);
			game.PressAndWait(DEVICE + "btn_present", () => GameObject.Find("UIPresentRecieve(Clone)/Button_Send") != null);
			game.PressAndWait("UIPresentRecieve(Clone)/Button_Send", () => Find<AcPanelPresentF>() != null);
			AcPanelPresentF ren = Find<AcPanelPresentF>();
			Assert.Equal("Ren", ren.Info.PlayerName);
			game.PressAndWait(PathOf(ren), () => GameObject.Find("UIPresentWndSF(Clone)/Button_Add") != null);
			game.PressAndWait("UIPresentWndSF(Clone)/Button_Add", () => GameObject.Find("UIAcWnd_Select(Clone)/Panel/scale/Button_Card") != null);
			game.PressAndWait("UIAcWnd_Select(Clone)/Panel/scale/Button_Card", () => GameObject.Find("AJUICardSelect") != null);
			// The card picker's first card (Mika's card 1, in no deck).
			PlayerHost.Execute("send AJUICardSelect Select");
			game.RunUntil(() => GameObject.Find("UIPresentWndSF(Clone)/Item_List/Grid/item_0") != null);
			PlayerHost.Execute("send UIPresentWndSF(Clone)/Input Submit For you");
			game.PressAndWait("UIPresentWndSF(Clone)/Button_Enter", () => GameObject.Find(GameSession.DIALOG_OK) != null);

			// present_send: the card left Mika (on the server and in the client's list) and waits in Ren's box with the message.
			Assert.False(game.Server.Api.FindPlayer(1001).Cards.ContainsKey(1));
			Assert.Null(GameMng.Inst.PlayerInfo.Card.GetCardByID(1));
			Dictionary<string, object> present = game.Server.Api.FindPlayer(1002).Presents.Values.Last();
			Assert.Equal("For you", present["Message"]);
			Assert.Equal(101, ((List<Dictionary<string, object>>)present["Entries"])[0]["TemplateId"]);
			Assert.Contains("[API] present_send", game.Log.ToString());
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		[Fact]
		public void InfoTabShowsTheWebPageAndClosingItOpensTheProfile()
		{
			using var game = new GameSession();
			ToAzito(game);
			game.PressAndWait(DEVICE + "btn_info", () => Find<WebViewWindow>() != null);
			WebViewWindow page = Find<WebViewWindow>();

			// The page of ZALDENEXWebAPI on the server's host; the close button takes it down and the profile comes back.
			Assert.True(page.IsOpen);
			Assert.Contains("[WebView] http://127.0.0.1:" + game.Server.Port + "/", game.Log.ToString());
			game.PressAndWait("UIWebView(Clone)/Anchor/Panel/webview/CloseButton", () => GameObject.Find("UIWebView(Clone)") == null);
			Assert.NotNull(Find<UIAcProfile>());
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		[Fact]
		public void TitleHelpShowsTheWebPage()
		{
			using var game = new GameSession();
			game.BootToTitle();
			game.PressAndWait(GameSession.TITLE_PANEL + "Screen02_Title/Button_Help", () => Find<WebViewWindow>() != null);

			// The help page (the site's index) is shown; closed, the title takes its buttons again.
			Assert.Contains("[WebView] http://127.0.0.1:" + game.Server.Port + "/", game.Log.ToString());
			game.PressAndWait("UIWebView(Clone)/Anchor/Panel/webview/CloseButton", () => GameObject.Find("UIWebView(Clone)") == null);
			game.PressAndWait(GameSession.TITLE_PANEL + "Screen02_Title/Button_GameStart", () => GameObject.Find("TUI_StartmodeSelect(Clone)") != null);
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		[Fact]
		public void PresentTabListsThePresentsAndReceivingOneSendsPresentGainAndTheListDropsIt()
		{
			using var game = new GameSession();
			ToAzito(game);
			AcPanelPresentR panel = OpenTab<AcPanelPresentR>(game, "btn_present");
			// The seed's present box holds one present: its panel is the grid's one row, not yet received.
			Assert.Equal(1, panel.Info.index);
			Assert.Same(GameObject.Find("UIPresentRecieve(Clone)/Present_List/Grid").transform, panel.transform.parent);
			Assert.Contains("[API] present_get_list", game.Log.ToString());
			game.PressAndWait(PathOf(panel), () => GameObject.Find("UIPresentWndR(Clone)/Button_Enter") != null);
			PlayerHost.Execute("press UIPresentWndR(Clone)/Button_Enter");
			game.RunUntil(() => GameObject.Find(GameSession.DIALOG_OK) != null);

			// The server answered the gain, and the client dropped the present from its list.
			Assert.Contains("[API] present_get_info", game.Log.ToString());
			Assert.Contains("[API] present_gain", game.Log.ToString());
			Assert.Empty(GameMng.Inst.PlayerInfo.Present.GetPresentList(false));
			// The info bar's back button leaves the tab for Home, whose footer works again.
			PlayerHost.Execute("send " + GameSession.DIALOG_OK + " onOk");
			game.PressToScene("UI_Azito/Camera/Anchor/Panel/InfoBar(Clone)/Right_Anchor_Battery/Button_Back", "Home");
			game.PressToScene("UIFooter(Clone)/Anchor/Offset/Button_access", "Azito");
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		[Fact]
		public void MailTabListsTheMessages_AReadMailIsMarkedRead_AndDeletingItEmptiesTheInbox()
		{
			using var game = new GameSession();
			ToAzito(game);
			UIAcPanelMailR mail = OpenTab<UIAcPanelMailR>(game, "btn_mail");
			// The friends load first, then the seed's one mail is the inbox's one row.
			Assert.Equal("Hello", mail.Info.Subject);
			Assert.Same(GameObject.Find("UIMailRecieve(Clone)/Mail_List/Grid").transform, mail.transform.parent);
			string log = game.Log.ToString();
			Assert.True(log.IndexOf("[API] friend_get_list") < log.IndexOf("[API] message_get_list"));

			// message_set_read: the server keeps it read, the window shows its text.
			game.PressAndWait(PathOf(mail), () => GameObject.Find("UIMail_WndR(Clone)") != null);
			Assert.Equal("Welcome to the room.", GameObject.Find("UIMail_WndR(Clone)/Label_Message").GetComponent<UILabel>().text);
			Assert.Equal(0L, System.Convert.ToInt64(game.Server.Api.FindPlayer(GameMng.Inst.PlayerInfo.PlayerID).Mail[0]["IsNew"]));
			Assert.Contains("[API] message_set_read", game.Log.ToString());
			game.PressAndWait("UIMail_WndR(Clone)/Button_Remove", () => GameObject.Find(GameSession.DIALOG_YES_NO) != null);
			game.AnswerYes();
			PlayerHost.Execute("send " + GameSession.DIALOG_OK + " onOk");
			game.RunUntil(() => GameObject.Find("UIMailRecieve(Clone)/_label_emptyMsg") != null);

			// message_delete: the inbox that comes back is empty.
			Assert.Empty(game.Server.Api.FindPlayer(GameMng.Inst.PlayerInfo.PlayerID).Mail);
			Assert.Null(Find<UIAcPanelMailR>());
			Assert.Contains("[API] message_delete", game.Log.ToString());
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		[Fact]
		public void AMailToAFriendReachesTheirInbox()
		{
			using var game = new GameSession();
			ToAzito(game);
			OpenTab<UIAcPanelMailR>(game, "btn_mail");
			game.PressAndWait("UIMailRecieve(Clone)/Button_New", () => Find<AcPanelMailF>() != null);
			game.PressAndWait(PathOf(Find<AcPanelMailF>()), () => GameObject.Find("UIMail_WndF(Clone)") != null);
			PlayerHost.Execute("send UIMail_WndF(Clone)/Input Submit See you at the bar & grill=2+2");
			game.PressAndWait("UIMail_WndF(Clone)/Button_Send", () => GameObject.Find(GameSession.DIALOG_YES_NO) != null);
			game.AnswerYes();
			PlayerHost.Execute("send " + GameSession.DIALOG_OK + " onOk");
			game.RunUntil(() => Find<UIAcMailSend>() != null);

			// message_send: Mika's inbox holds the new mail from the player, its & = + kept.
			Dictionary<string, object> sent = game.Server.Api.FindPlayer(1001).Mail[0];
			Assert.Equal("See you at the bar & grill=2+2", sent["Text"]);
			Assert.Equal(GameMng.Inst.PlayerInfo.PlayerID, sent["TargetPlayerId"]);
			Assert.Contains("[API] message_send", game.Log.ToString());
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		[Fact]
		public void AMailToAPlayerFoundByNameSendsAFixedMessage()
		{
			using var game = new GameSession();
			ToAzito(game);
			OpenTab<UIAcPanelMailR>(game, "btn_mail");
			game.PressAndWait("UIMailRecieve(Clone)/Button_New", () => Find<UIAcMailSend>() != null);
			PlayerHost.Execute("press UIMailSend(Clone)/Tab_Search");
			EngineRuntime.RunFrames(30);
			PlayerHost.Execute("send UIMailSend(Clone)/Input/Input Submit Sora");
			game.PressAndWait("UIMailSend(Clone)/Button_Search", () => Find<AcPanelMailF>() != null);
			game.PressAndWait(PathOf(Find<AcPanelMailF>()), () => GameObject.Find("UIMail_WndS(Clone)") != null);
			UIPopupList message = Find<UIPopupList>();
			PlayerHost.Execute("press " + PathOf(message));
			PlayerHost.Execute("press " + PathOf(message) + "/Drop-down List/" + message.items[2]);
			game.PressAndWait("UIMail_WndS(Clone)/Button_Send", () => GameObject.Find(GameSession.DIALOG_YES_NO) != null);
			game.AnswerYes();

			// message_search found Sora (no friend: the fixed-message window); her inbox holds the message picked.
			Assert.Equal(message.items[2], game.Server.Api.FindPlayer(1003).Mail[0]["Text"]);
			Assert.Contains("[API] message_search", game.Log.ToString());
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		[Fact]
		public void ProfileTabShowsThePlayersOwnData()
		{
			using var game = new GameSession();
			ToAzito(game);
			game.PressAndWait(DEVICE + "btn_config", () => Find<UIAcConfig>() != null);
			game.PressAndWait(DEVICE + "btn_profile", () => Find<UIAcProfile>() != null);

			// The player's own profile: name and level, no friend buttons.
			Assert.Equal("Azito", GameObject.Find("UIProfile(Clone)/Label_Name").GetComponent<UILabel>().text);
			Assert.Equal("1", GameObject.Find("UIProfile(Clone)/Label_Lavel").GetComponent<UILabel>().text);
			Assert.Null(GameObject.Find("UIProfile(Clone)/btn_friendRequest"));
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		[Fact]
		public void ConfigTabSavesTheChosenScopeWhenTheNextTabOpens()
		{
			using var game = new GameSession();
			ToAzito(game);
			PlayerHost.Execute("press " + DEVICE + "btn_config");
			EngineRuntime.RunFrames(30);
			PlayerHost.Execute("press UIConfig(Clone)/btn_scopeR");

			// Opening the profile takes the config page down, which writes the settings.
			PlayerHost.Execute("press " + DEVICE + "btn_profile");
			EngineRuntime.RunFrames(30);
			Assert.Equal(GameDefine.EConfigScope.eRare, ZALDENEXApp.SharedInstance.LocalData.Config.Scope);
			Assert.Null(GameObject.Find("UIConfig(Clone)"));

			// It is in the device's save: read again from the file, the settings hold the scope chosen.
			ZALDENEX.LocalData saved = new ZALDENEX.LocalData();
			saved.Init();
			saved.ReadFromFile();
			Assert.Equal(GameDefine.EConfigScope.eRare, saved.Config.Scope);
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		[Fact]
		public void HomesShortcutMailOpensMyRoomOnTheMailList()
		{
			using var game = new GameSession();
			game.RegisterToHome("Azito");
			// My room's arrival sync answers first; then the mail page's own requests go out and list the seed's mail.
			game.PressAndWait("UI_ShortCutR(Clone)/Anchor/Offset/Button_Mail", () => Find<UIAcPanelMailR>() != null);
			Assert.Equal("Hello", Find<UIAcPanelMailR>().Info.Subject);
			Assert.Contains("[API] friend_get_list", game.Log.ToString());
			// The device is usable again: its present tab lists the present box.
			OpenTab<AcPanelPresentR>(game, "btn_present");
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		[Fact]
		public void AnInboxLongerThanAPageShowsTheServersNextPageAndComesBack()
		{
			using var game = new GameSession(seedFile: "seed-lists.json");
			ToAzito(game);
			OpenTab<UIAcPanelMailR>(game, "btn_mail");
			// The lists seed's 21 mails: a page of 20 (message_get_list offset 0, count 20) and the next button.
			const string GRID = "UIMailRecieve(Clone)/Mail_List/Grid/";
			Assert.Equal(20, Object.FindObjectsOfType(typeof(UIAcPanelMailR)).Length);

			// The next page (offset 20) holds the oldest mail alone, after the back button; back shows the first 20 again.
			game.PressAndWait(GRID + "z_List_BackNext_2line(Clone)/Button_Next50", () => GameObject.Find(GRID + " List_BackNext_2line(Clone)") != null);
			Assert.Equal("Mail 20.", Find<UIAcPanelMailR>().Info.Message);
			Assert.Single(Object.FindObjectsOfType(typeof(UIAcPanelMailR)));
			game.PressAndWait(GRID + " List_BackNext_2line(Clone)/Button_Back50", () => GameObject.Find(GRID + "z_List_BackNext_2line(Clone)") != null);
			Assert.Equal(20, Object.FindObjectsOfType(typeof(UIAcPanelMailR)).Length);

			// The 51 presents' second page holds one; received, its page is empty and the box goes back to page 1: 50 rows, no page buttons.
			OpenTab<AcPanelPresentR>(game, "btn_present");
			const string BOX = "UIPresentRecieve(Clone)/Present_List/Grid/";
			game.PressAndWait(BOX + "z_List_BackNext_2line(Clone)/Button_Next50", () => GameObject.Find(BOX + " List_BackNext_2line(Clone)") != null);
			game.PressAndWait(PathOf(Find<AcPanelPresentR>()), () => GameObject.Find("UIPresentWndR(Clone)/Button_Enter") != null);
			game.PressAndWait("UIPresentWndR(Clone)/Button_Enter", () => GameObject.Find(GameSession.DIALOG_OK) != null);
			PlayerHost.Execute("send " + GameSession.DIALOG_OK + " onOk");
			game.RunUntil(() => Object.FindObjectsOfType(typeof(AcPanelPresentR)).Length == 50);
			Assert.Null(GameObject.Find(BOX + " List_BackNext_2line(Clone)"));
			Assert.Null(GameObject.Find(BOX + "z_List_BackNext_2line(Clone)"));
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}
	}
}
