// Test support for the rules of the game-server stand-in: a new account's player calling a GameApi directly, each request signed
// as the client's dummy-response mode signs it (the seed's plain key).
using System;
using System.Linq;
using System.Text;
using System.Text.Json;
using GameServer;
using Xunit;

namespace Tests.TestSupport
{
	public sealed class ApiClient
	{
		private readonly GameApi m_api;
		private readonly string m_key;

		/// <summary>Logs the account name in and, unless createPlayer is false, creates its player of that name.</summary>
		public ApiClient(GameApi api, Seed seed, string name, bool createPlayer = true)
		{
			m_api = api;
			m_key = seed.SecretKey;
			ApiReply login = m_api.Handle(new ApiRequest("user_login", "debug=1&account_id=" + name + "&secret_key=" + m_key));
			PlayerId = login.PlayerId;
			SessionId = login.SessionId;
			if (createPlayer)
			{
				Assert.Equal(ResultCode.SUCCESS, Call("player_create", ("player_name", Convert.ToBase64String(Encoding.UTF8.GetBytes(name)))).ResultCode);
			}
		}

		public int PlayerId { get; }

		public int SessionId { get; }

		/// <summary>Calls api with the fields given (their values url-encoded).</summary>
		public ApiReply Call(string api, params (string Name, object Value)[] fields)
		{
			return Call(api, string.Join("&", fields.Select(field => field.Name + "=" + Uri.EscapeDataString(field.Value.ToString()))));
		}

		/// <summary>Calls api with the form given as posted (name=value&amp;...).</summary>
		public ApiReply Call(string api, string form)
		{
			return m_api.Handle(new ApiRequest(api, "debug=1&player_id=" + PlayerId + "&session_id=" + SessionId + "&" + form + "&secret_key=" + m_key));
		}

		/// <summary>A record of the reply as written (its wire array: the class code, then its fields).</summary>
		public static JsonElement Record(ApiReply reply, string name)
		{
			return JsonSerializer.SerializeToElement(reply.Records[reply.RecordNames.IndexOf(name)]);
		}
	}
}
