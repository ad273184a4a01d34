// Game server stand-in: one player's state on the server, which the API calls read and change.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace GameServer
{
	/// <summary>
	/// An account (the device's account_id) and its player. Values holds the player's record
	/// fields by name (PlayerName, Level, TutorialCount, ...), starting from the seed's new_player;
	/// records are built from them.
	/// </summary>
	public partial class Player
	{
		public Player(int playerId, string accountId, JsonElement newPlayer)
		{
			PlayerId = playerId;
			AccountId = accountId;
			Values = new Dictionary<string, object>();
			foreach (JsonProperty value in newPlayer.EnumerateObject())
			{
				Values[value.Name] = value.Value;
			}
			Values["PlayerId"] = playerId;
			Values["IsCreatePlayer"] = 0;
			LoginBonusDay = -1;
			LoginCampaignDay = -1;
		}

		public int PlayerId { get; private set; }

		public string AccountId { get; private set; }

		/// <summary>
		/// The session given by the last login; the client sends it with every later request.
		/// </summary>
		public int SessionId { get; set; }

		/// <summary>
		/// True once player_create has registered the player.
		/// </summary>
		public bool IsCreated { get { return Convert.ToInt32(Get("IsCreatePlayer")) != 0; } }

		public string Name { get { return Get("PlayerName").ToString(); } }

		/// <summary>
		/// Record field values by name.
		/// </summary>
		public Dictionary<string, object> Values { get; private set; }

		/// <summary>
		/// The game day of the last login bonus gained (-1: none yet), and how many were gained.
		/// </summary>
		public long LoginBonusDay { get; set; }

		public int LoginBonusCount { get; set; }

		/// <summary>
		/// The game day of the last login campaign present gained (-1: none yet), and how many.
		/// </summary>
		public long LoginCampaignDay { get; set; }
		public int LoginCampaignCount { get; set; }

		/// <summary>
		/// A value as a plain number or string (seed values are JSON elements).
		/// </summary>
		public object Get(string name)
		{
			object value = Values[name];
			if (value is JsonElement json)
			{
				return json.ValueKind == JsonValueKind.String ? json.GetString() : (object)json.GetInt64();
			}
			return value;
		}
	}
}
