// The multiplay jobs of 003 (MultiPlay): Home's multi button leads to the co-op hunt's prepare scene (token, ammunition,
// operations, map files; a map file that cannot be read ends it at Home); a room is opened on the server and in the Photon stand-in after Photon's custom authentication,
// changed, kept alive and closed; rooms are searched; the hunt is started, its waves shot and its result rewarded, and an
// ammunition pack gives back the ammunition spent; the operation's rewards, the chat's phrases and the search's operation
// pull-down are shown.
using System.Collections.Generic;
using System.IO;
using GameServer;
using Player;
using Tests.TestSupport;
using UnityEngine;
using Xunit;

namespace Tests.Scenes
{
	[Collection(EngineCollection.Name)]
	public class MultiPlayTests
	{
		private const string PREPARE = "SceneMultiHuntPrepare(Clone)/";
		private const string ROOM = PREPARE + "MatchingRoom/";
		private const string SHOOT = "UIMH_Shooter(Clone)/R/Button_Shoot";
		private const string RESULT_NEXT = "UI_MultiHuntResult/Common/Button_Next";
		private const string RECOVER = "UIMH_VitalityRecoverShop(Clone)/";

		/// <summary>
		/// Home's multi button (token, ammunition, operations, map files) leads to MultiPlay; the guide shown the first time is
		/// closed.
		/// </summary>
		private static void ToMultiPlay(GameSession game, string name)
		{
			game.RegisterToHome(name);
			game.PressAndWait("UIFooter(Clone)/Anchor/Offset/Button_multi", () => GameObject.Find("UIMultiHuntGuide(Clone)") != null);
			PlayerHost.Execute("press UIMultiHuntGuide(Clone)/Button_Close");
			EngineRuntime.RunFrames(30);
		}

		/// <summary>Opens a room for the chosen operation with the recruitment dialog's conditions, up to the matching room.</summary>
		private static void OpenRoom(GameSession game)
		{
			game.PressAndWait(PREPARE + "SelectOperation/Button_CreateRoom", () => GameObject.Find("Dialog_Recruitment(Clone)/Button_OK") != null);
			game.PressAndWait("Dialog_Recruitment(Clone)/Button_OK", () => GameObject.Find(ROOM + "Button_Start") != null && GameObject.Find("ZALDENEXPhotonRPCCtrl(Clone)") != null);
		}

		/// <summary>
		/// Another player, registered on the same server, opens a room of the seed's operation (trend 1) through the server's
		/// own calls, as its client would.
		/// </summary>
		private static ApiClient OpenOthersRoom(GameSession game, string name, string password)
		{
			ApiClient other = RegisterOther(game, name);
			OpenRoomOf(other, name, password);
			return other;
		}

		/// <summary>Another player registered on the same server by its client's calls.</summary>
		private static ApiClient RegisterOther(GameSession game, string name)
		{
			return new ApiClient(game.Server.Api, new Seed(GameServerHost.DefaultSeedPath), name);
		}

		/// <summary>The other player opens a room of the seed's operation (trend 1, the given password).</summary>
		private static void OpenRoomOf(ApiClient other, string name, string password)
		{
			other.Call("multiplay_room_open_check", "operation_template_id=1&trend=1&target=1&password=" + password);
			Assert.Equal(ResultCode.SUCCESS, other.Call("multiplay_room_open", "photon_index=1&photon_room_id=room-" + name).ResultCode);
		}

		[Fact]
		public void MultiButtonLeadsToTheOperationsWithTheMapFilesDownloaded()
		{
			using var game = new GameSession();
			ToMultiPlay(game, "Ann");

			// The seed's operation is listed and chosen; its two waves' map files were downloaded and kept.
			Assert.Equal("MultiPlay", Application.loadedLevelName);
			Assert.NotNull(GameObject.Find(PREPARE + "SelectOperation/List/Grid/Operation0000"));
			Assert.Equal(1, GameMng.Inst.MultiPlayInfo.RoomInfo.OperationID);
			Assert.True(File.Exists(ClientDefine.MapDirectoryPath + "1_00.mbytes"));
			Assert.True(File.Exists(ClientDefine.MapDirectoryPath + "1_01.mbytes"));
			// The Photon token and the ammunition the new player starts with.
			Assert.False(string.IsNullOrEmpty(GameMng.Inst.MultiPlayInfo.CumstomTokenKey));
			Assert.Equal(3, GameMng.Inst.MultiPlayInfo.AmmunitionNow);
			// The operation's rewards: a block for each kind (the leader's, its clear bonus, the clear's, the first clear's and
			// the drops); held down, the first clear's reward names its card.
			game.PressAndWait(PREPARE + "OperationInfo/Button_Reward", () => GameObject.Find("UIRewardInfo(Clone)/List/Grid/Reward0004") != null);
			PlayerHost.Execute("send UIRewardInfo(Clone)/List/Grid/Reward0003/Items/Item0 onPress");
			Assert.StartsWith(LocalizeName.CardName(101) + "(", GameObject.Find("UIRewardInfo(Clone)/List/Grid/Reward0003/Infomation/Label").GetComponent<UILabel>().text);
			game.PressAndWait("UIRewardInfo(Clone)/Button_Close", () => GameObject.Find("UIRewardInfo(Clone)") == null);
			string log = game.Log.ToString();
			Assert.Contains("[API] multiplay_token_generate", log);
			Assert.Contains("[API] multiplay_player_get_sync", log);
			Assert.Contains("[API] multiplay_mainmenu", log);
			Assert.DoesNotContain("[Exception]", log);
		}

		[Fact]
		public void AMapFileThatCannotBeReadEndsTheMultiButtonsDownloadAndHomeStays()
		{
			// The second wave's map file holds no map: the download stops there and Home stays.
			using var game = new GameSession(seed => seed["multiplay"]["maps"]["1_01"] = null);
			game.RegisterToHome("Eve");
			PlayerHost.Execute("press UIFooter(Clone)/Anchor/Offset/Button_multi");
			game.RunUntil(() => GameObject.Find("MultiDownLoader(Clone)") != null);
			game.RunUntil(() => GameObject.Find("MultiDownLoader(Clone)") == null);
			EngineRuntime.RunFrames(300);
			Assert.Equal("Home", Application.loadedLevelName);
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		[Fact]
		public void TheMatchingRoomsConditionsChangeItIsKeptAliveAndClosed()
		{
			using var game = new GameSession();
			ToMultiPlay(game, "Cid");
			OpenRoom(game);

			// The player's chat button lists the phrases; the one picked shows in the player's balloon.
			game.PressAndWait(ROOM + "List/Grid/Member00000/Button_Chat", () => GameObject.Find("ChatWindow(Clone)/Anchor/Root/List/Grid/Word0001") != null);
			game.PressAndWait("ChatWindow(Clone)/Anchor/Root/List/Grid/Word0001", () => GameObject.Find("ChatWindow(Clone)") == null);
			Assert.Equal("Let's go!", GameObject.Find(ROOM + "List/Grid/Member00000/Chat/Label").GetComponent<UILabel>().text);

			// New conditions with a password (room_update_info), a minute in the room (room_keepalive), then the room closed.
			game.PressAndWait(ROOM + "Button_ChangeCondition", () => GameObject.Find("Dialog_Recruitment(Clone)/Button_OK") != null);
			PlayerHost.Execute("send Dialog_Recruitment(Clone)/Pass Submit 12345");
			PlayerHost.Execute("press Dialog_Recruitment(Clone)/Button_OK");
			game.RunUntil(() => game.Log.ToString().Contains("[API] multiplay_room_update_info"));
			EngineRuntime.RunFrames(3000);
			Assert.Contains("[API] multiplay_room_keepalive", game.Log.ToString());
			Assert.Equal("12345", GameMng.Inst.MultiPlayInfo.RoomInfo.RecruitmentChangeRoomPassword);
			PlayerHost.Execute("press " + ROOM + "Button_Close");
			game.RunUntil(() => GameObject.Find(GameSession.DIALOG_YES_NO) != null);
			PlayerHost.Execute("send " + GameSession.DIALOG_YES_NO + " onYes");
			game.RunUntil(() => GameObject.Find(PREPARE + "SelectOperation/List/Grid/Operation0000") != null);

			// The room is gone from the server and from Photon, and the operations show again with the notice that the room
			// was closed.
			Assert.Contains("[API] multiplay_room_close", game.Log.ToString());
			Assert.False(PhotonNetwork.connected);
			Assert.NotNull(GameObject.Find(GameSession.DIALOG_OK));
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		[Fact]
		public void SearchingListsAnotherLeadersRoomByConditionsAndByItsLeader()
		{
			using var game = new GameSession();
			OpenOthersRoom(game, "Mia", "");
			ToMultiPlay(game, "Dan");

			// Join, by the room list: the other leader's room is listed (room_search).
			game.PressAndWait(PREPARE + "SelectOperation/Button_Join", () => GameObject.Find("Dialog_Join(Clone)/Button_Search") != null);
			PlayerHost.Execute("press Dialog_Join(Clone)/Button_Search");
			game.RunUntil(() => GameObject.Find(PREPARE + "RoomSelect/List/Grid/Room0000") != null);
			Assert.Equal("Mia", GameMng.Inst.MultiPlayInfo.RoomInfo.RoomList[0].LeaderPlayerName);

			// By its leader's name (room_search_by_host): a name it does not hold finds nothing, a part of it finds the room.
			SearchByLeader(game, "Zed", true, 0);
			SearchByLeader(game, "Mi", false, 1);

			// The search window's operation pull-down lists all operations and the seed's; the one picked is shown.
			game.PressAndWait(PREPARE + "RoomSelect/Button_SearchWindow", () => GameObject.Find("Dialog_Search(Clone)/Button_Operation") != null);
			game.PressAndWait("Dialog_Search(Clone)/Button_Operation", () => GameObject.Find("PullDown(Clone)/List/Grid/Word0001") != null);
			Assert.Equal("All operations", GameObject.Find("PullDown(Clone)/List/Grid/Word0000/Label").GetComponent<UILabel>().text);
			game.PressAndWait("PullDown(Clone)/List/Grid/Word0001", () => GameObject.Find("PullDown(Clone)") == null);
			Assert.Equal("Operation 1", GameObject.Find("Dialog_Search(Clone)/Label_Operation").GetComponent<UILabel>().text);
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		[Fact]
		public void RandomJoinWithoutRoomsSaysThereIsNone()
		{
			using var game = new GameSession();
			ToMultiPlay(game, "Eve");

			game.PressAndWait(PREPARE + "SelectOperation/Button_Join", () => GameObject.Find("Dialog_Join(Clone)/Button_Random") != null);
			PlayerHost.Execute("press Dialog_Join(Clone)/Button_Random");
			game.RunUntil(() => GameObject.Find(GameSession.DIALOG_OK) != null);

			Assert.Contains("[API] multiplay_room_search_random", game.Log.ToString());
			Assert.Empty(GameMng.Inst.MultiPlayInfo.RoomInfo.RoomList);
			Assert.False(PhotonNetwork.connected);
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		[Fact]
		public void JoinCheckTakesTheRightPasswordAndRefusesAWrongOneOrAStartedRoom()
		{
			using var game = new GameSession();
			ApiClient other = OpenOthersRoom(game, "Kai", "24680");
			int leader = other.PlayerId;
			ToMultiPlay(game, "Fay");
			ZALDENEXNetAPIMultiPlay api = ZALDENEXNetManager.SharedInstance.NetAPI.MultiPlay;
			Assert.True(game.Request(done => api.RequestMultiplayRoomSearch(1, 0, 0, 0, done)));
			MultiPlaySearchRoomInfo room = GameMng.Inst.MultiPlayInfo.RoomInfo.RoomList[0];
			Assert.True(room.NeedPassword);

			// A wrong password is refused with its code; the right one gets the room's Photon server and room.
			ZALDENEX.Net.ServerResultCode refused = ZALDENEX.Net.ServerResultCode.SUCCESS;
			Assert.False(game.Request(done => api.RequestMultiplayRoomJoinCheck(leader, room.OpenDateTime, "11111", null, res => { refused = res.ResultCode; done(!res.IsError); })));
			Assert.Equal(ZALDENEX.Net.ServerResultCode.ERR_MULTIPLAY_INVALID_PASSWORD, refused);
			Assert.True(game.Request(done => api.RequestMultiplayRoomJoinCheck(leader, room.OpenDateTime, "24680", done)));
			Assert.Equal("room-Kai", GameMng.Inst.MultiPlayInfo.RoomInfo.RoomJoinCheck.PhotonRoomID);
			Assert.Equal("127.0.0.1", GameMng.Inst.MultiPlayInfo.RoomInfo.RoomJoinCheck.PhotonUrl);

			// Once its leader has started the hunt, the room takes nobody and is no longer listed.
			other.Call("multiplay_start", "leader_player_id=" + leader + "&operation_template_id=1&player_id_list_csv=" + leader);
			Assert.False(game.Request(done => api.RequestMultiplayRoomJoinCheck(leader, room.OpenDateTime, "24680", null, res => { refused = res.ResultCode; done(!res.IsError); })));
			Assert.Equal(ZALDENEX.Net.ServerResultCode.ERR_MULTIPLAY_ROOM_STARTED, refused);
			Assert.True(game.Request(done => api.RequestMultiplayRoomSearch(1, 0, 0, 0, done)));
			Assert.Empty(GameMng.Inst.MultiPlayInfo.RoomInfo.RoomList);
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		[Fact]
		public void TheHuntsWavesAreShotAndItsResultRewardsThePlayer()
		{
			using var game = new GameSession();
			ToMultiPlay(game, "Gus");
			OpenRoom(game);

			// Start (multiplay_start); the first wave comes more than ten seconds later, as on a slow connection.
			PlayerHost.Execute("press " + ROOM + "Button_Start");
			game.RunUntil(() => GameObject.Find(GameSession.DIALOG_YES_NO) != null);
			PlayerHost.Execute("send " + GameSession.DIALOG_YES_NO + " onYes");
			game.RunUntil(() => GameObject.Find("SceneMultiHunt(Clone)") != null);
			Assert.Equal(2, GameMng.Inst.MultiPlayInfo.AmmunitionNow);
			System.Threading.Thread.Sleep(10500);
			// The hunt's chat button lists the phrases; the one picked shows in the player's balloon.
			game.RunUntil(() => GameObject.Find("UIMH_Member(Clone)/Button_Chat") != null);
			game.PressAndWait("UIMH_Member(Clone)/Button_Chat", () => GameObject.Find("ChatWindow(Clone)/Anchor/Root/List/Grid/Word0002") != null);
			game.PressAndWait("ChatWindow(Clone)/Anchor/Root/List/Grid/Word0002", () => GameObject.Find("ChatWindow(Clone)") == null);
			Assert.Equal("Thanks!", GameObject.Find("UIMH_Member(Clone)/R/Member0/Chat/Label").GetComponent<UILabel>().text);

			// Both waves' enemies walk up and are shot (the gun fires at what its sight looks at) until the result is sent.
			int frames = 0;
			game.RunUntil(() =>
			{
				if (++frames % 50 == 0 && GameObject.Find(SHOOT) != null)
				{
					PlayerHost.Execute("press " + SHOOT);
				}
				return ResultView() == SceneMultiHuntResult.EMultiResultViewMode.eButtleResultView;
			});
			Assert.Equal(2, GameMng.Inst.MultiPlayInfo.HuntInfo.WaveCounter);
			Assert.True(GameMng.Inst.MultiPlayInfo.PlayData.IsClear);
			Assert.Equal(2, GameMng.Inst.MultiPlayInfo.PlayData.HitCount);

			// The result: the battle, the rewards, the first clear's notice, then the operations again and Home.
			PlayerHost.Execute("press " + RESULT_NEXT);
			game.RunUntil(() => ResultView() == SceneMultiHuntResult.EMultiResultViewMode.eRewardView);
			// The leader's lot, the leader's clear lot, the clear lot, the first clear's lot and the two enemies' drops; a new
			// best time.
			MultiPlayResultInfo result = GameMng.Inst.MultiPlayInfo.ResultInfo;
			Assert.Equal(new[] { 1, 1, 1, 1, 2 }, System.Array.ConvertAll(result.Reward, rewards => rewards.Count));
			Assert.True(result.FirstClear);
			Assert.True(result.IsClearTimeNewRecord);
			PlayerHost.Execute("press " + RESULT_NEXT);
			game.RunUntil(() => GameObject.Find(GameSession.DIALOG_OK) != null);
			PlayerHost.Execute("send " + GameSession.DIALOG_OK + " onOk");
			game.RunUntil(() => GameObject.Find(PREPARE + "SelectOperation/List/Grid/Operation0000") != null);
			Assert.True(GameMng.Inst.MultiPlayInfo.OperationInfo[0].Cleared);
			EngineRuntime.RunFrames(30);
			// The header's recovery: the new player's ammunition pack (item_use) gives back the point the hunt spent.
			game.PressAndWait(PREPARE + "Common/Button_Recover", () => GameObject.Find(RECOVER + "Button_Use") != null);
			PlayerHost.Execute("press " + RECOVER + "Button_Use");
			game.RunUntil(() => GameObject.Find(GameSession.DIALOG_YES_NO) != null);
			PlayerHost.Execute("send " + GameSession.DIALOG_YES_NO + " onYes");
			game.RunUntil(() => GameObject.Find(GameSession.DIALOG_OK) != null);
			Assert.Equal("3/3", GameObject.Find(RECOVER + "Label_Vitality").GetComponent<UILabel>().text);
			Assert.Equal(3, GameMng.Inst.MultiPlayInfo.AmmunitionNow);
			Assert.Equal(0, GameMng.Inst.PlayerInfo.Value.Item.Ammunition.Item_Count);
			PlayerHost.Execute("send " + GameSession.DIALOG_OK + " onOk");
			game.RunUntil(() => GameObject.Find("UIMH_VitalityRecoverShop(Clone)") == null);
			PlayerHost.Execute("press " + PREPARE + "Common/InfobarRoot/Infobar(Clone)/Right_Anchor_Battery/Button_Back");
			game.RunUntil(() => Application.loadedLevelName == "Home");

			// The leader's lots (100 and 200 GP), the clear's two medicines, the first clear's card (a seventh, after a new
			// player's six) and the two enemies' drops (10 GP each) are the player's; the slow start was reported.
			Assert.Equal(1320, GameMng.Inst.PlayerInfo.Value.GP);
			Assert.Equal(5, GameMng.Inst.PlayerInfo.Value.Item.Medicine_Count);
			Assert.Equal(7, GameMng.Inst.PlayerInfo.Card.GetCardAry().Length);
			string log = game.Log.ToString();
			Assert.Contains("[API] multiplay_start", log);
			Assert.Contains("[API] multiplay_result", log);
			Assert.Contains("[API] multiplay_network_qa", log);
			Assert.DoesNotContain("[Exception]", log);
		}

		[Fact]
		public void PhotonLetsInOnlyTheTokenTheServerGave()
		{
			using var game = new GameSession();
			ToMultiPlay(game, "Hal");
			PhotonConnectCtrl photon = PhotonConnectCtrl.GetInstance();
			int refused = 0;
			bool inLobby = false;
			photon.DidConnectToServerFailed = code => refused = code;
			photon.DidJoinLobby = () => inLobby = true;

			// Another token is refused (the client's custom authentication failure); the one the server gave lets the player in.
			foreach (string token in new[] { "not-the-token", GameMng.Inst.MultiPlayInfo.CumstomTokenKey })
			{
				refused = 0;
				PhotonNetwork.AuthValues = new AuthenticationValues();
				PhotonNetwork.AuthValues.AuthType = CustomAuthenticationType.Custom;
				PhotonNetwork.AuthValues.AddAuthParameter("user", GameMng.Inst.PlayerInfo.PlayerID.ToString());
				PhotonNetwork.AuthValues.AddAuthParameter("pass", token);
				photon.ConnectToServer("127.0.0.1", game.Server.Port, string.Empty, "2.0.0", true);
				EngineRuntime.RunFrames(5);
				Assert.Equal(token != GameMng.Inst.MultiPlayInfo.CumstomTokenKey, refused == 32755);
				Assert.Equal(token == GameMng.Inst.MultiPlayInfo.CumstomTokenKey, PhotonNetwork.connected && inLobby);
			}
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		[Fact]
		public void OpeningARoomCreatesItOnTheServerAndInPhoton_AndAPlayerComingInAndLeavingIsToldTheServer()
		{
			using var game = new GameSession();
			ApiClient other = RegisterOther(game, "Ivy");
			ToMultiPlay(game, "Jon");
			OpenRoom(game);

			// Photon let the player in with the server's token and the player is the master client of the room the server
			// registered; the host's slot holds the player.
			Assert.True(PhotonNetwork.isMasterClient);
			Assert.True(GameMng.Inst.MultiPlayInfo.RoomInfo.IsRoomHost);
			Assert.Equal("Jon", GameMng.Inst.MultiPlayInfo.RoomInfo.RoomPlayerInfo[0].MemberName);
			Assert.Contains("[API] multiplay_room_open_check", game.Log.ToString());
			Assert.Contains("[API] multiplay_room_open", game.Log.ToString());

			// Another client joins the Photon room with its player's properties: the host gives it the second slot and tells
			// the server the party (room_join_or_remove); it leaves again and the party is told once more.
			ExitGames.Client.Photon.Hashtable properties = new ExitGames.Client.Photon.Hashtable();
			foreach (KeyValuePair<object, object> property in PhotonNetwork.player.customProperties)
			{
				properties[property.Key] = property.Value;
			}
			properties["GamePlayerID"] = other.PlayerId;
			properties["PlayerName"] = "Ivy";
			PhotonPlayer guest = PhotonLocalServer.AddPlayer(PhotonNetwork.room.name, properties);
			game.RunUntil(() => game.Log.ToString().Contains("[API] multiplay_room_join_or_remove"));
			Assert.Equal(2, GameMng.Inst.MultiPlayInfo.RoomInfo.GetRoomPlayerCount);
			Assert.Equal("Ivy", GameMng.Inst.MultiPlayInfo.RoomInfo.RoomPlayerInfo[1].MemberName);
			EngineRuntime.RunFrames(30);
			PhotonLocalServer.RemovePlayer(guest);
			game.RunUntil(() => GameMng.Inst.MultiPlayInfo.RoomInfo.GetRoomPlayerCount == 1);
			EngineRuntime.RunFrames(30);
			Assert.Equal(2, game.Log.ToString().Split("[API] multiplay_room_join_or_remove").Length - 1);
			Assert.DoesNotContain("[Exception]", game.Log.ToString());
		}

		/// <summary>What the result shows now; none before it opens.</summary>
		private static SceneMultiHuntResult.EMultiResultViewMode ResultView()
		{
			SceneMultiHuntResult result = (SceneMultiHuntResult)Object.FindObjectOfType(typeof(SceneMultiHuntResult));
			return result == null ? 0 : result.ViewMode;
		}

		/// <summary>
		/// The room list's search window: its leader-search tab (switching to it the first time), the leader's name, search; waits
		/// for the list of the rooms found.
		/// </summary>
		private static void SearchByLeader(GameSession game, string leader, bool switchTab, int found)
		{
			EngineRuntime.RunFrames(30);
			game.PressAndWait(PREPARE + "RoomSelect/Button_SearchWindow", () => GameObject.Find("Dialog_Search(Clone)/Button_Search") != null);
			if (switchTab)
			{
				PlayerHost.Execute("press Dialog_Search(Clone)/Button_TabReader");
			}
			PlayerHost.Execute("send Dialog_Search(Clone)/Name Submit " + leader);
			PlayerHost.Execute("press Dialog_Search(Clone)/Button_Search");
			game.RunUntil(() => GameMng.Inst.MultiPlayInfo.RoomInfo.RoomList.Length == found);
			Assert.Contains("[API] multiplay_room_search_by_host", game.Log.ToString());
		}
	}
}
