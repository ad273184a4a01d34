// The multiplay jobs of 003 (MultiPlay): Home's multi button leads to the co-op hunt's prepare scene (token, ammunition,
// operations, map files); a room is opened on the server and in the Photon stand-in after Photon's custom authentication,
// changed, kept alive and closed; rooms are searched; the hunt is started, its waves shot and its result rewarded.
using System.Collections.Generic;
using System.IO;
using System.Text;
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
		private const string YES_NO = "Dialog_SystemYesNo(Clone)";

		/// <summary>
		/// Home's multi button (token, ammunition, operations, map files) leads to MultiPlay; the guide shown the first time is
		/// closed.
		/// </summary>
		private static void ToMultiPlay(GameSession game, string name)
		{
			game.RegisterToHome(name);
			PlayerHost.Execute("press UIFooter(Clone)/Anchor/Offset/Button_multi");
			game.RunUntil(() => GameObject.Find("UIMultiHuntGuide(Clone)") != null);
			EngineRuntime.RunFrames(30);
			PlayerHost.Execute("press UIMultiHuntGuide(Clone)/Button_Close");
			EngineRuntime.RunFrames(30);
		}

		/// <summary>Opens a room for the chosen operation with the recruitment dialog's conditions, up to the matching room.</summary>
		private static void OpenRoom(GameSession game)
		{
			PlayerHost.Execute("press " + PREPARE + "SelectOperation/Button_CreateRoom");
			game.RunUntil(() => GameObject.Find("Dialog_Recruitment(Clone)/Button_OK") != null);
			EngineRuntime.RunFrames(30);
			PlayerHost.Execute("press Dialog_Recruitment(Clone)/Button_OK");
			game.RunUntil(() => GameObject.Find(ROOM + "Button_Start") != null && GameObject.Find("ZALDENEXPhotonRPCCtrl(Clone)") != null);
			EngineRuntime.RunFrames(30);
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
			string log = game.Log.ToString();
			Assert.Contains("[API] multiplay_token_generate", log);
			Assert.Contains("[API] multiplay_player_get_sync", log);
			Assert.Contains("[API] multiplay_mainmenu", log);
			Assert.DoesNotContain("[Exception]", log);
		}

		[Fact]
		public void OpeningARoomCreatesItOnTheServerAndInPhoton()
		{
			using var game = new GameSession();
			ToMultiPlay(game, "Ben");
			OpenRoom(game);

			// Photon let the player in with the server's token and the player is the master client of the room the server
			// registered; the host's slot holds the player.
			Assert.True(PhotonNetwork.isMasterClient);
			Assert.True(GameMng.Inst.MultiPlayInfo.RoomInfo.IsRoomHost);
			Assert.Equal("Ben", GameMng.Inst.MultiPlayInfo.RoomInfo.RoomPlayerInfo[0].MemberName);
			string log = game.Log.ToString();
			Assert.Contains("[API] multiplay_room_open_check", log);
			Assert.Contains("[API] multiplay_room_open", log);
			Assert.DoesNotContain("[Exception]", log);
		}
	}
}
