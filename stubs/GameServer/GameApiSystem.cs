// Game server stand-in: the server's own state that every call answers by (maintenance, emergency maintenance notice,
// banned accounts, app versions no longer served) and the console commands that switch it.
using System;
using System.Collections.Generic;
using System.Text.Json;

namespace GameServer
{
	/// <summary>
	/// The system switches. Seed section "system" (each optional):
	///   maintenance       true: every call answers ERROR_MAINTENANCE with RocMaintenance (maintenance_text)
	///   maintenance_text  the maintenance message, Base64 of UTF-8 as the client reads it (AppMng.GetMainteMes)
	///   emergency         true: every success carries RocMaintenanceEmergency (emergency_text, a window of
	///                     emergency_hours from when it was switched on), which the client shows at AppMng.CheckMaintenanceEmergency
	///   emergency_text, emergency_hours
	///   banned_players    player ids whose calls (their user_login too) answer ERR_ACCOUNT_BAN
	///   retired_apps      app versions that version.dat leaves out (a client without its row is asked to update)
	/// The console commands (<see cref="RunCommand"/>) and tests switch them while the server runs.
	/// </summary>
	public partial class GameApi
	{
		private const long HOUR_SECONDS = 3600;

		private string m_maintenanceText = "";
		private string m_emergencyText = "";
		private long m_emergencyHours = 1;
		private long m_emergencyStart;
		private bool m_emergency;

		/// <summary>Every call answers ERROR_MAINTENANCE.</summary>
		public bool Maintenance { get; set; }

		/// <summary>An emergency maintenance is announced; switching it on starts its window now.</summary>
		public bool Emergency
		{
			get { return m_emergency; }
			set
			{
				m_emergency = value;
				m_emergencyStart = UnixNow();
			}
		}

		/// <summary>The players whose calls answer ERR_ACCOUNT_BAN.</summary>
		public HashSet<int> BannedPlayers { get; } = new HashSet<int>();

		/// <summary>The app versions that the version list leaves out.</summary>
		public HashSet<long> RetiredApps { get; } = new HashSet<long>();

		partial void RegisterSystem()
		{
			JsonElement system;
			if (!m_seed.TryGetSection("system", out system))
			{
				return;
			}
			JsonElement value;
			if (system.TryGetProperty("maintenance_text", out value))
			{
				m_maintenanceText = value.GetString();
			}
			if (system.TryGetProperty("emergency_text", out value))
			{
				m_emergencyText = value.GetString();
			}
			if (system.TryGetProperty("emergency_hours", out value))
			{
				m_emergencyHours = value.GetInt64();
			}
			if (system.TryGetProperty("maintenance", out value))
			{
				Maintenance = value.GetBoolean();
			}
			if (system.TryGetProperty("emergency", out value))
			{
				Emergency = value.GetBoolean();
			}
			if (system.TryGetProperty("banned_players", out value))
			{
				foreach (JsonElement id in value.EnumerateArray())
				{
					BannedPlayers.Add(id.GetInt32());
				}
			}
			if (system.TryGetProperty("retired_apps", out value))
			{
				foreach (JsonElement app in value.EnumerateArray())
				{
					RetiredApps.Add(app.GetInt64());
				}
			}
		}

		/// <summary>
		/// The reply of a call the server refuses before answering it: ERROR_MAINTENANCE (with RocMaintenance) while in
		/// maintenance, ERR_ACCOUNT_BAN for a banned player's call; null to answer it. The reply names the caller's player
		/// and session where the request names a known one.
		/// </summary>
		private ApiReply SystemRefusal(ApiRequest request)
		{
			Player player;
			if (request.Api == "user_login")
			{
				m_accounts.TryGetValue(request["account_id"], out player);
			}
			else
			{
				m_players.TryGetValue((int)request.GetLong("player_id"), out player);
			}
			int playerId = player != null ? player.PlayerId : 0;
			int sessionId = player != null ? player.SessionId : 0;

			if (Maintenance)
			{
				ApiReply reply = new ApiReply(ResultCode.ERROR_MAINTENANCE, playerId, sessionId);
				reply.Add("RocMaintenance", m_seed.BuildRecord("RocMaintenance", new Dictionary<string, object> { { "Text", m_maintenanceText } }));
				return reply;
			}
			if (player != null && BannedPlayers.Contains(player.PlayerId))
			{
				return new ApiReply(ResultCode.ERR_ACCOUNT_BAN, playerId, sessionId);
			}
			return null;
		}

		/// <summary>
		/// Adds what every success carries: the emergency maintenance notice while one is announced.
		/// </summary>
		private void AddSystemRecords(ApiReply reply)
		{
			if (Emergency)
			{
				reply.Add("RocMaintenanceEmergency", m_seed.BuildRecord("RocMaintenanceEmergency", new Dictionary<string, object>
				{
					{ "Text", m_emergencyText }, { "StartDatetime", m_emergencyStart }, { "EndDatetime", m_emergencyStart + m_emergencyHours * HOUR_SECONDS }
				}));
			}
		}

		/// <summary>
		/// Whether version.dat lists a row of the version list (its first value is the app version).
		/// </summary>
		public bool IsVersionListed(JsonElement row)
		{
			lock (m_lock)
			{
				return !RetiredApps.Contains(row[0].GetInt64());
			}
		}

		/// <summary>
		/// Runs a console command and returns what it did: "maintenance on|off", "emergency on|off", "ban PLAYER_ID",
		/// "unban PLAYER_ID", "retire APP", "unretire APP".
		/// </summary>
		public string RunCommand(string line)
		{
			string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			long number = 0;
			if (words.Length != 2 || (words[0] != "maintenance" && words[0] != "emergency" && !long.TryParse(words[1], out number)))
			{
				return "commands: maintenance on|off, emergency on|off, ban|unban PLAYER_ID, retire|unretire APP, stop, start, quit";
			}
			lock (m_lock)
			{
				switch (words[0])
				{
					case "maintenance":
						Maintenance = words[1] == "on";
						return "maintenance " + (Maintenance ? "on" : "off");
					case "emergency":
						Emergency = words[1] == "on";
						return "emergency maintenance " + (Emergency ? "announced" : "off");
					case "ban":
						BannedPlayers.Add((int)number);
						return "player " + number + " banned";
					case "unban":
						BannedPlayers.Remove((int)number);
						return "player " + number + " unbanned";
					case "retire":
						RetiredApps.Add(number);
						return "app " + number + " left out of the version list";
					case "unretire":
						RetiredApps.Remove(number);
						return "app " + number + " listed again";
				}
			}
			return "unknown command: " + words[0];
		}
	}
}
