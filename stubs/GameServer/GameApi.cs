// Game server stand-in: answers the /game/api/<api>.php calls of the boot, title and home jobs from the seed and the players' state.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
	/// <summary>
	/// The API calls. Every call must carry the client's secret_key signature. user_login finds
	/// the account by account_id (a new account_id gets a new, not yet registered player) and
	/// starts a session; every other call names its player by player_id and must send that
	/// session. Records are built from the seed's record layouts with the player's values.
	/// </summary>
	public partial class GameApi
	{
		private const long JST_OFFSET_SECONDS = 9 * 3600;
		private const long DAY_SECONDS = 24 * 3600;
		// RocQuest: the template id, start date and state fields, and the states quest_read and quest_start set.
		private const int QUEST_TEMPLATE_ID = 1;
		private const int QUEST_START_DATE = 2;
		private const int QUEST_STATE = 4;
		private const int QUEST_CHECK = 1;
		private const int QUEST_EXEC = 2;

		private readonly Seed m_seed;
		private readonly Dictionary<string, Player> m_accounts = new Dictionary<string, Player>();
		private readonly Dictionary<int, Player> m_players = new Dictionary<int, Player>();
		private readonly Random m_random = new Random();
		private readonly object m_lock = new object();

		/// <summary>
		/// The calls that the area files (GameApi{Area}.cs) answer, by api name; each area adds its own in its Register method.
		/// </summary>
		private readonly Dictionary<string, Func<Player, ApiRequest, ApiReply>> m_handlers = new Dictionary<string, Func<Player, ApiRequest, ApiReply>>();

		public GameApi(Seed seed)
		{
			m_seed = seed;
			Clock = () => DateTime.UtcNow;
			RegisterInventory();
			RegisterHunt();
			RegisterMission();
			RegisterCardMenu();
			RegisterColosseum();
			RegisterCampaign();
			RegisterShop();
			RegisterAzito();
			RegisterMultiPlay();
			RegisterSystem();
			RegisterTutorial();
			RegisterQuest();
		}

		partial void RegisterInventory();
		partial void RegisterHunt();
		partial void RegisterMission();
		partial void RegisterCardMenu();
		partial void RegisterColosseum();
		partial void RegisterCampaign();
		partial void RegisterShop();
		partial void RegisterAzito();
		partial void RegisterMultiPlay();
		partial void RegisterSystem();
		partial void RegisterTutorial();
		partial void RegisterQuest();

		/// <summary>Puts the player's arena values that follow from the clock into the player's values (GameApiColosseum.cs).</summary>
		partial void RefreshColosseum(Player player);

		/// <summary>Puts the player's campaign values (RocPlayerAsync) in line with the clock (GameApiCampaign.cs).</summary>
		partial void RefreshCampaign(Player player);

		/// <summary>A player was just registered (player_create): the my-room state it starts with.</summary>
		partial void NewPlayerAzito(Player player);

		/// <summary>A new account's player was just made, with its cards (user_login): the tutorial's starter decks.</summary>
		partial void NewPlayerTutorial(Player player);

		/// <summary>
		/// The server's clock (UTC).
		/// </summary>
		public Func<DateTime> Clock { get; set; }

		/// <summary>
		/// The reply to a call; null when the server has no such api.
		/// </summary>
		public ApiReply Handle(ApiRequest request)
		{
			lock (m_lock)
			{
				if (!request.IsSigned(m_seed.SecretKey))
				{
					return new ApiReply(ResultCode.ERROR_SECRET_KEY, 0, 0);
				}
				ApiReply refused = SystemRefusal(request);
				if (refused != null)
				{
					return refused;
				}
				if (request.Api == "user_login")
				{
					return UserLogin(request);
				}

				Player player;
				if (!m_players.TryGetValue((int)request.GetLong("player_id"), out player))
				{
					return new ApiReply(ResultCode.ERR_PLAYER_GET, 0, 0);
				}
				if (request.GetLong("session_id") != player.SessionId)
				{
					return new ApiReply(ResultCode.ERROR_MEM_SESSION_ID, player.PlayerId, player.SessionId);
				}
				Refresh(player);

				Func<Player, ApiRequest, ApiReply> handler;
				if (m_handlers.TryGetValue(request.Api, out handler))
				{
					return handler(player, request);
				}
				switch (request.Api)
				{
					case "player_create":
						return PlayerCreate(player, request);
					case "loginbonus_gain":
						return LoginBonusGain(player);
					case "logincampaign_gain":
						return LoginCampaignGain(player);
					case "player_get_async":
						return request.GetLong("quest_get_list") == 1 ? Reply(player, "RocPlayerAsync", "RocQuestList") : Reply(player, "RocPlayerAsync");
					case "player_get_sync":
						return Reply(player, "RocPlayerSync");
					case "recent_get_list":
						return Reply(player, "RocRecentList");
					case "coin_get_coin_shop_list":
						return Reply(player, "RocCoinShopList");
				}
				return null;
			}
		}

		private ApiReply UserLogin(ApiRequest request)
		{
			string accountId = request["account_id"];
			if (accountId.Length == 0)
			{
				return new ApiReply(ResultCode.ERR_PLAYER_BADREQUEST, 0, 0);
			}

			Player player;
			if (!m_accounts.TryGetValue(accountId, out player))
			{
				// The next free player ID (the seed's players have theirs).
				int playerId = 1;
				while (m_players.ContainsKey(playerId))
				{
					playerId++;
				}
				player = new Player(playerId, accountId, m_seed.NewPlayer);
				m_accounts[accountId] = player;
				m_players[player.PlayerId] = player;
				StartInventory(player);
				NewPlayerTutorial(player);
			}
			player.SessionId = m_random.Next(1, int.MaxValue);
			Refresh(player);

			if (!player.IsCreated)
			{
				return Reply(player, "RocLogin");
			}
			// The quest list comes with the login: the title reads it before any quest call (SceneTitle.NextSceneToNormal).
			return Reply(player, "RocLogin", "RocPlayerSync", "RocPlayerAsync", "RocPlayerStatus", "RocQuestList");
		}

		private ApiReply PlayerCreate(Player player, ApiRequest request)
		{
			if (player.IsCreated)
			{
				return new ApiReply(ResultCode.ERR_PLAYER_00, player.PlayerId, player.SessionId);
			}
			string name = request.GetBase64Text("player_name");
			if (string.IsNullOrEmpty(name))
			{
				return new ApiReply(ResultCode.ERR_PLAYER_BADREQUEST, player.PlayerId, player.SessionId);
			}
			foreach (Player other in m_players.Values)
			{
				if (other.IsCreated && other.Name == name)
				{
					return new ApiReply(ResultCode.ERR_PLAYER_DUPLICATE_NAME, player.PlayerId, player.SessionId);
				}
			}

			player.Values["PlayerName"] = name;
			player.Values["IsCreatePlayer"] = 1;
			NewPlayerAzito(player);
			Refresh(player);
			return Reply(player, "RocLogin", "RocPlayerSync", "RocPlayerAsync", "RocPlayerStatus");
		}

		/// <summary>
		/// The day's login bonus: once a game day, the seed's bonus days in turn.
		/// </summary>
		private ApiReply LoginBonusGain(Player player)
		{
			if (!IsLoginBonusDue(player))
			{
				return new ApiReply(ResultCode.ERR_LOGINBONUS_BADREQUEST, player.PlayerId, player.SessionId);
			}
			JsonElement present = m_seed.LoginBonus[player.LoginBonusCount % m_seed.LoginBonus.GetArrayLength()];
			player.LoginBonusDay = GameDay();
			player.LoginBonusCount++;
			Refresh(player);

			ApiReply reply = Reply(player, "RocPlayerAsync");
			reply.Add("RocPresentInfo", BuildPresent(present, player.LoginBonusCount));
			return reply;
		}

		/// <summary>
		/// The login campaign's present, once a game day while the seed has campaign days: it goes into the player's present box
		/// (its contents, the seed present's Entries, given when it is received there); a success without a present otherwise.
		/// </summary>
		private ApiReply LoginCampaignGain(Player player)
		{
			int days = m_seed.LoginCampaign.GetArrayLength();
			Dictionary<string, object> present = null;
			if (days > 0 && player.LoginCampaignDay != GameDay())
			{
				JsonElement seed = m_seed.LoginCampaign[player.LoginCampaignCount % days];
				present = FieldValues(seed);
				JsonElement entries;
				if (seed.TryGetProperty("Entries", out entries))
				{
					present["Entries"] = entries.EnumerateArray().Select(FieldValues).ToList();
				}
				player.LoginCampaignDay = GameDay();
				player.LoginCampaignCount++;
				PutPresent(player, present);
			}
			ApiReply reply = Reply(player);
			if (present != null)
			{
				reply.Add("RocPresentInfo", m_seed.BuildRecord("RocPresentInfo", present));
			}
			return reply;
		}

		/// <summary>
		/// A success reply with the named records built from the player's values.
		/// </summary>
		private ApiReply Reply(Player player, params string[] records)
		{
			ApiReply reply = new ApiReply(ResultCode.SUCCESS, player.PlayerId, player.SessionId);
			foreach (string name in records)
			{
				reply.Add(name, m_seed.BuildRecord(name, player.Values));
			}
			AddSystemRecords(reply);
			return reply;
		}

		/// <summary>The login bonus's present of the player's index-th bonus day; Value0 is that day, as the title shows it.</summary>
		private List<object> BuildPresent(JsonElement present, int index)
		{
			Dictionary<string, object> values = FieldValues(present);
			values["Index"] = index;
			values["Value0"] = index;
			values["RegisterDate"] = UnixNow();
			return m_seed.BuildRecord("RocPresentInfo", values);
		}

		/// <summary>
		/// Puts the values that follow from the clock into the player's values.
		/// </summary>
		private void Refresh(Player player)
		{
			player.Values["ServerTime"] = UnixNow();
			player.Values["IsLoginBonus"] = IsLoginBonusDue(player) ? 1 : 0;
			RefreshColosseum(player);
			RefreshCampaign(player);
		}

		private bool IsLoginBonusDue(Player player)
		{
			return player.IsCreated && m_seed.LoginBonus.GetArrayLength() > 0 && player.LoginBonusDay != GameDay();
		}

		private long UnixNow()
		{
			return new DateTimeOffset(DateTime.SpecifyKind(Clock(), DateTimeKind.Utc)).ToUnixTimeSeconds();
		}

		/// <summary>
		/// The game day: days change at daily_reset_hour_jst, Japan time.
		/// </summary>
		private long GameDay()
		{
			long seconds = UnixNow() + JST_OFFSET_SECONDS - m_seed.DailyResetHourJst * 3600L;
			return (long)Math.Floor(seconds / (double)DAY_SECONDS);
		}
	}
}
