// Test support for the scene tests: another player on the game-server stand-in (a new account and its player) calling its GameApi
// directly, as the room's other player, each request signed as the client's dummy-response mode signs it (the seed's plain key).
using System;
using System.Text;
using GameServer;
using Xunit;

namespace Tests.TestSupport
{
	public sealed class ApiClient
	{
		private readonly GameApi m_api;
		private readonly string m_key;
		private readonly int m_sessionId;

		/// <summary>Logs the account name in and creates its player of that name.</summary>
		public ApiClient(GameApi api, Seed seed, string name)
		{
			m_api = api;
			m_key = seed.SecretKey;
			ApiReply login = m_api.Handle(new ApiRequest("user_login", "debug=1&account_id=" + name + "&secret_key=" + m_key));
			PlayerId = login.PlayerId;
			m_sessionId = login.SessionId;
			Assert.Equal(ResultCode.SUCCESS, Call("player_create", "player_name=" + Uri.EscapeDataString(Convert.ToBase64String(Encoding.UTF8.GetBytes(name)))).ResultCode);
		}

		public int PlayerId { get; }

		/// <summary>Calls api with the form given as posted (name=value&amp;...).</summary>
		public ApiReply Call(string api, string form)
		{
			return m_api.Handle(new ApiRequest(api, "debug=1&player_id=" + PlayerId + "&session_id=" + m_sessionId + "&" + form + "&secret_key=" + m_key));
		}
	}
}
