// J04 network core: requests built by the ReqApi classes, signed by NetRequest, sent through ZALDENEXNetManager, MCNetManager
// and WWW to the game-server stand-in, decoded by NetResponse and applied by NetCaches.
using System;
using System.Collections.Generic;
using GameServer;
using Tests.TestSupport;
using UnityEngine;
using Xunit;
using ZALDENEX.Net;

namespace Tests.Net003
{
	[Collection(EngineCollection.Name)]
	public class NetCoreTests
	{
		private static readonly DateTime SERVER_NOW = new DateTime(2026, 12, 13, 12, 0, 0, DateTimeKind.Utc);

		/// <summary>Sends the request as the game does and runs frames until its reply has come.</summary>
		private static NetResponse Send(GameClient client, ReqApiBase request)
		{
			// The callback fires once the reply is decoded; RunUntil fails the test after its
			// default 3000 frames.
			NetResponse response = null;
			request.ConnectToServer(res => response = res);
			client.RunUntil(() => response != null);
			return response;
		}

		private static ReqApiUserLogin UserLogin(string accountId)
		{
			// ToRequest returns the base type; the as cast gives the concrete request whose fields
			// are set.
			ReqApiUserLogin login = NetCommand.REQ_API_USER_LOGIN.ToRequest() as ReqApiUserLogin;
			login.account_id = accountId;
			login.devicetoken = "device";
			return login;
		}

		private static ReqApiPlayerCreate PlayerCreate(string name)
		{
			ReqApiPlayerCreate create = NetCommand.REQ_API_PLAYER_CREATE.ToRequest() as ReqApiPlayerCreate;
			// The name is sent as UTF-8 Base64, and the same text goes into player_name_base.
			create.player_name = ZALDENEXNetAPI.StringToUTF8Base64(name);
			create.player_name_base = create.player_name;
			create.invite_code = string.Empty;
			create.psn_ticket = string.Empty;
			return create;
		}

		[Fact]
		public void UserLogin_IsSignedAsTheServerChecks_AndTheLoginRecordReachesLocalDataAndTheServerClock()
		{
			using (GameClient client = new GameClient())
			{
				client.Server.Api.Clock = () => SERVER_NOW;
				client.LoadVersion();

				NetResponse res = Send(client, UserLogin("account-1"));

				Assert.False(res.IsError, client.Log.ToString());
				Assert.Equal(ServerResultCode.SUCCESS, res.ResultCode);
				Assert.Equal(ServerClassCode.RocLogin, res.ResultObjects[0].Key);
				ulong now = (ulong)new DateTimeOffset(SERVER_NOW).ToUnixTimeSeconds();
				Assert.Equal(now, client.App.LocalData.Login.LastLoginTime);
				Assert.False(client.App.LocalData.Login.IsCreatePlayer);
				// The client clock may run past the reply's time while frames pass, so up to 5
				// seconds later is accepted.
				Assert.InRange(ZALDENEXNetManager.SharedInstance.ServerTime, now, now + 5);
				RocResultCode last = ZALDENEXNetManager.SharedInstance.NetCaches.LastResultBase;
				// On a fresh server the first player is 1, and a new session id is handed out with
				// the login.
				Assert.Equal(1, last.PlayerId);
				Assert.NotEqual(0, last.NewSessionId);
			}
		}
	

		[Fact]
		public void TheNextRequest_CarriesThePlayerAndSessionOfTheLoginReply_AndItsBase64NameReachesThePlayer()
		{
			using (GameClient client = new GameClient())
			{
				client.LoadVersion();
				// Logging in first gives the player and session that the create request must
				// carry.
				Assert.False(Send(client, UserLogin("account-2")).IsError);

				ReqApiPlayerCreate create = NetCommand.REQ_API_PLAYER_CREATE.ToRequest() as ReqApiPlayerCreate;
				// The characters > and ? test the escaping of the Base64 text; the name read back
				// must match exactly.
				NetResponse res = Send(client, PlayerCreate("ゾンビ>?"));

				Assert.False(res.IsError, client.Log.ToString());
				Assert.Equal("ゾンビ>?", GameMng.Inst.PlayerInfo.Name);
				Assert.True(client.App.LocalData.Login.IsCreatePlayer);
			}
		}

		[Fact]
		public void InDummyResponseMode_TheRequestCarriesThePlainKey_AndIsAccepted()
		{
			using (GameClient client = new GameClient())
			{
				client.LoadVersion();
				// Set after LoadVersion, so only the login request below goes out in this mode.
				ZALDENEXNetManager.SharedInstance.IsServerDummyResponse = true;

				NetResponse res = Send(client, UserLogin("account-11"));

				Assert.False(res.IsError, client.Log.ToString());
				Assert.Equal(ServerClassCode.RocLogin, res.ResultObjects[0].Key);
			}
		}

		[Fact]
		public void ASignatureWithAnotherKey_IsRefusedWithTheSecretKeyError_AndItsReplyIsNotApplied()
		{
			// The server checks signatures with another key, so every signed request fails its
			// check.
			using (GameClient client = new GameClient(seed => seed["secret_key"] = "ANOTHER_KEY"))
			{
				client.LoadVersion();

				NetResponse res = Send(client, UserLogin("account-3"));

				// A refused signature is a server error, not a connect error.
				Assert.True(res.IsServerError);
				Assert.False(res.IsConnectError);
				Assert.Equal(ServerResultCode.ERROR_SECRET_KEY, res.ResultCode);
				// The cache keeps the raw wire code, while ResultCode holds its mapped value.
				Assert.Equal(0x8205u, ZALDENEXNetManager.SharedInstance.NetCaches.LastResultBase.ResultCode);
				// LastLoginTime stays 0 because a refused reply is not applied to the local data.
				Assert.Equal(0ul, client.App.LocalData.Login.LastLoginTime);
			}
		}

		[Fact]
		public void AStoppedServer_GivesAConnectError()
		{
			using (GameClient client = new GameClient())
			{
				client.LoadVersion();
				client.Server.Stop();
				// With error dialogs on, a failed access asks to retry instead (SystemTests); off, the caller gets it.
				ZALDENEXNetManager.SharedInstance.IsNoDisplayErrorDialog = true;

				NetResponse res = Send(client, UserLogin("account-4"));

				Assert.True(res.IsConnectError);
				Assert.True(res.IsError);
				Assert.Equal(ServerResultCode.RESULT_ERROR_HIGHT_PRIORITY, res.ResultCode);
				string outcome = null;
				// For a connect error CheckError takes its first callback, the error branch.
				ZALDENEXNetAPI.CheckError(res, () => outcome = "error", () => outcome = "continue", () => outcome = "success");
				Assert.Equal("error", outcome);
			}
		}

		[Fact]
		public void ARequestQueuedBesideAnotherOfTheSameSession_IsDropped()
		{
			using (GameClient client = new GameClient())
			{
				client.LoadVersion();
				NetResponse first = null;
				NetResponse second = null;
				// Both requests are queued before any frame runs, so the second is queued beside
				// the first.
				NetRequest firstRequest = UserLogin("account-5").ConnectToServer(res => first = res);
				NetRequest secondRequest = UserLogin("account-6").ConnectToServer(res => second = res);

				client.RunUntil(() => first != null);
				// Twenty more frames give the second request time to be answered if it had been
				// sent.
				EngineRuntime.RunFrames(20);

				Assert.False(first.IsError);
				Assert.Null(second);
				Assert.True(secondRequest.IsConnecting);
				// Had the second login for another account been processed, the last result would
				// show player 2.
				Assert.Equal(1, ZALDENEXNetManager.SharedInstance.NetCaches.LastResultBase.PlayerId);
			}
		}

		[Fact]
		public void ToResult_MapsAWireCodeToItsResult_AndAnUnknownCodeToTheHighPriorityError()
		{
			// A known wire code maps to its named result; any unknown code, like 0x7777, becomes
			// the high priority error.
			Assert.Equal(ServerResultCode.ERROR_MEM_SESSION_ID, ServerResultCodeHelper.ToResult(0x8203));
			Assert.Equal(ServerResultCode.RESULT_ERROR_HIGHT_PRIORITY, ServerResultCodeHelper.ToResult(0x7777));
		}

		[Fact]
		public void ATakenName_IsADeniedServerError_ThatCheckErrorLetsTheCallerContinue()
		{
			using (GameClient client = new GameClient())
			{
				client.LoadVersion();
				// The first account creates "Taken" as player 1; the second account then logs in
				// as player 2.
				Assert.False(Send(client, UserLogin("account-8")).IsError);
				Assert.False(Send(client, PlayerCreate("Taken")).IsError);
				Assert.False(Send(client, UserLogin("account-9")).IsError);

				NetResponse res = Send(client, PlayerCreate("Taken"));

				Assert.True(res.IsServerError);
				Assert.Equal(ServerResultCode.ERR_PLAYER_DUPLICATE_NAME, res.ResultCode);
				string outcome = null;
				ZALDENEXNetAPI.CheckError(res, () => outcome = "error", () => outcome = "continue", () => outcome = "success");
				// A duplicate name lets the caller continue so another name can be tried.
				Assert.Equal("continue", outcome);
				// The refused create still sets the last result, with the second player's id.
				Assert.Equal(2, ZALDENEXNetManager.SharedInstance.NetCaches.LastResultBase.PlayerId);
			}
		}

		[Fact]
		public void AnEmergencyMaintenanceInAReply_HoldsTheNextStepBehindItsDialogOnlyWithinItsWindow()
		{
			using (GameClient client = new GameClient())
			{
				client.LoadVersion();
				Assert.False(Send(client, UserLogin("account-10")).IsError);
				Assert.False(Send(client, PlayerCreate("Past the tutorial")).IsError);
				// The window runs from start to start + 3600 seconds.
				const ulong start = 1797166800;
				ApiReply reply = new ApiReply(0x1000, 1, 5);
				// The maintenance entry: 3, the Base64 text, then the window's start and end in
				// seconds.
				reply.Add("RocMaintenanceEmergency", new List<object> { 3, Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes("Down for a while")), start, start + 3600 });
				// Decoding this reply stores the maintenance window that CheckMaintenanceEmergency
				// reads below.
				NetResponse res = NetResponse.CreateFromHttps(NetCommand.REQ_API_PLAYER_GET_SYNC, reply.ToBytes());
				Assert.False(res.IsError);
				bool ok = false;

				// Sixty seconds into the window: the callback must wait behind the dialog until OK
				// is tapped.
				ZALDENEXNetManager.SharedInstance.UpdateServerTime(start + 60);
				AppMng.Inst.CheckMaintenanceEmergency(() => ok = true);
				Dialog_SystemOk dialog = UnityEngine.Object.FindObjectOfType<Dialog_SystemOk>();
				Assert.False(ok);
				Assert.NotNull(dialog);
				dialog.DidTapOk();
				client.RunUntil(() => ok, 200);

				ok = false;
				// One second past start + 3600, the window is over and the callback runs at once.
				ZALDENEXNetManager.SharedInstance.UpdateServerTime(start + 3601);
				AppMng.Inst.CheckMaintenanceEmergency(() => ok = true);
				Assert.True(ok);
			}
		}
	}
}
