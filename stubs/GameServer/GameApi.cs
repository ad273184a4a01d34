// Game server stand-in: answers the /game/api/<api>.php calls of the boot, title and home jobs from the seed and the players' state.
using System;
using System.Collections.Generic;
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

		/// <summary>Puts the player's campaign values (RocPlayerAsync) in line with the clock (GameApiCampaign.cs).</summary>
		partial void RefreshCampaign(Player player);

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
					case "hunt_retry_get":
						return Reply(player, "RocHuntRetryGet");
					case "player_get_async":
						return request.GetLong("quest_get_list") == 1 ? Reply(player, "RocPlayerAsync", "RocQuestList") : Reply(player, "RocPlayerAsync");
					case "player_get_sync":
						return Reply(player, "RocPlayerSync");
					case "player_get_status":
						return PlayerGetStatus(player, request);
					case "player_increment_tutorial":
						return PlayerIncrementTutorial(player);
					case "quest_get_list":
						return Reply(player, "RocQuestList");
					case "quest_read":
						return SetQuestState(player, request["quest_template_id_list_csv"].Split(','), QUEST_CHECK);
					case "quest_start":
						return SetQuestState(player, new[] { request["start_quest_id"] }, QUEST_EXEC);
					case "recent_get_list":
						return Reply(player, "RocRecentList");
					case "coin_get_coin_shop_list":
						return Reply(player, "RocCoinShopList");
					case "hunt_get_list":
						return HuntGetList(player);
					case "hunt_start":
						return Reply(player, "RocHuntStart");
					case "present_get_list":
						return PresentGetList(player);
					case "present_get_info":
						return PresentGetInfo(player, (int)request.GetLong("present_index"));
					case "present_gain":
						return PresentGain(player, request);
					case "friend_get_list":
						return FriendGetList(player, (int)request.GetLong("offset"), (int)request.GetLong("count"));
					case "message_get_list":
						return MessageGetList(player, (int)request.GetLong("offset"), (int)request.GetLong("count"));
					// No colosseum is running: a success with no RocColosseum (the client's closed state).
					case "colosseum_get":
						return Reply(player);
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
				player = new Player(m_players.Count + 1, accountId, m_seed.NewPlayer);
				m_accounts[accountId] = player;
				m_players[player.PlayerId] = player;
				StartInventory(player);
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
		/// The login campaign's present, once a game day while the seed has campaign days; a
		/// success without a present otherwise.
		/// </summary>
		private ApiReply LoginCampaignGain(Player player)
		{
			ApiReply reply = Reply(player);
			int days = m_seed.LoginCampaign.GetArrayLength();
			if (days > 0 && player.LoginCampaignDay != GameDay())
			{
				JsonElement present = m_seed.LoginCampaign[player.LoginCampaignCount % days];
				player.LoginCampaignDay = GameDay();
				player.LoginCampaignCount++;
				reply.Add("RocPresentInfo", BuildPresent(present, player.LoginCampaignCount));
			}
			return reply;
		}

		private ApiReply PlayerGetStatus(Player player, ApiRequest request)
		{
			Player target;
			if (!m_players.TryGetValue((int)request.GetLong("target_player_id"), out target) || !target.IsCreated)
			{
				return new ApiReply(ResultCode.ERR_PLAYER_GET, player.PlayerId, player.SessionId);
			}
			ApiReply reply = Reply(player);
			reply.Add("RocPlayerStatus", m_seed.BuildRecord("RocPlayerStatus", target.Values));
			return reply;
		}

		/// <summary>
		/// The player's present box: the seed's present_box presents (RocPresent values; Index = place + 1) not yet received.
		/// </summary>
		private ApiReply PresentGetList(Player player)
		{
			List<object> presents = new List<object>();
			for (int i = 0; i < m_seed.PresentBox.GetArrayLength(); i++)
			{
				if (!player.GainedPresents.Contains(i + 1))
				{
					Dictionary<string, object> values = new Dictionary<string, object>();
					foreach (JsonProperty value in m_seed.PresentBox[i].EnumerateObject())
					{
						values[value.Name] = value.Value;
					}
					values["Index"] = i + 1;
					values["RegisterDate"] = UnixNow();
					presents.Add(m_seed.BuildRecord("RocPresent", values));
				}
			}
			ApiReply reply = Reply(player);
			reply.Add("RocPresentList", m_seed.BuildRecord("RocPresentList", new Dictionary<string, object> { { "PresentList", presents }, { "PresentTotalCount", presents.Count } }));
			return reply;
		}

		/// <summary>
		/// One present of the box with its message and contents (RocPresentInfo); one received or not there is a bad request.
		/// </summary>
		private ApiReply PresentGetInfo(Player player, int index)
		{
			if (index < 1 || index > m_seed.PresentBox.GetArrayLength() || player.GainedPresents.Contains(index))
			{
				return new ApiReply(ResultCode.ERR_PLAYER_BADREQUEST, player.PlayerId, player.SessionId);
			}
			ApiReply reply = Reply(player);
			reply.Add("RocPresentInfo", BuildPresent(m_seed.PresentBox[index - 1], index));
			return reply;
		}

		/// <summary>
		/// Receives the presents of present_index_list_csv that are still in the box; an index not there is a bad request.
		/// </summary>
		private ApiReply PresentGain(Player player, ApiRequest request)
		{
			List<int> gained = new List<int>();
			foreach (string index in request["present_index_list_csv"].Split(','))
			{
				int value;
				if (!int.TryParse(index, out value) || value < 1 || value > m_seed.PresentBox.GetArrayLength() || !player.GainedPresents.Add(value))
				{
					return new ApiReply(ResultCode.ERR_PLAYER_BADREQUEST, player.PlayerId, player.SessionId);
				}
				gained.Add(value);
			}
			ApiReply reply = Reply(player);
			reply.Add("RocPresentGain", m_seed.BuildRecord("RocPresentGain", new Dictionary<string, object> { { "GainIndexList", gained } }));
			return reply;
		}

		/// <summary>
		/// One page (offset, count) of the player's friends: the seed's friends (RocFriend values), with the total and cheer counts.
		/// </summary>
		private ApiReply FriendGetList(Player player, int offset, int count)
		{
			Dictionary<string, object> list = new Dictionary<string, object>(player.Values);
			list["FriendTotalCount"] = m_seed.Friends.GetArrayLength();
			list["FriendList"] = SeedPage(m_seed.Friends, "RocFriend", offset, count);
			ApiReply reply = Reply(player);
			reply.Add("RocFriendList", m_seed.BuildRecord("RocFriendList", list));
			return reply;
		}

		/// <summary>
		/// One page (offset, count) of the player's mail: the seed's messages (RocMessage values), with the total.
		/// </summary>
		private ApiReply MessageGetList(Player player, int offset, int count)
		{
			ApiReply reply = Reply(player);
			reply.Add("RocMessageList", m_seed.BuildRecord("RocMessageList", new Dictionary<string, object>
			{
				{ "MessageList", SeedPage(m_seed.Messages, "RocMessage", offset, count) }, { "MessageTotalCount", m_seed.Messages.GetArrayLength() }
			}));
			return reply;
		}

		/// <summary>The records (of the named Roc) made from the seed rows offset to offset + count.</summary>
		private List<object> SeedPage(JsonElement rows, string record, int offset, int count)
		{
			List<object> page = new List<object>();
			for (int i = offset; i < rows.GetArrayLength() && i < offset + count; i++)
			{
				Dictionary<string, object> values = new Dictionary<string, object>();
				foreach (JsonProperty value in rows[i].EnumerateObject())
				{
					values[value.Name] = value.Value;
				}
				page.Add(m_seed.BuildRecord(record, values));
			}
			return page;
		}

		private ApiReply PlayerIncrementTutorial(Player player)
		{
			long count = Convert.ToInt64(player.Get("TutorialCount")) + 1;
			player.Values["TutorialCount"] = count;
			player.Values["IsTutorialEnd"] = count >= m_seed.TutorialEndCount ? 1 : 0;
			return Reply(player, "RocPlayerTutorial");
		}

		/// <summary>
		/// The hunting grounds: a RocHunt for each row of the seed's Tm_hunt, in the player's RocHuntList.
		/// </summary>
		private ApiReply HuntGetList(Player player)
		{
			List<object> hunts = new List<object>();
			JsonElement rows;
			int id = m_seed.GetColumn("Tm_hunt", "hunt_template_id");
			if (m_seed.TryGetTable("Tm_hunt", out rows))
			{
				foreach (JsonElement row in rows.EnumerateArray())
				{
					hunts.Add(m_seed.BuildRecord("RocHunt", new Dictionary<string, object> { { "HuntId", row[id] } }));
				}
			}
			Dictionary<string, object> values = new Dictionary<string, object>(player.Values);
			values["HuntList"] = hunts;
			ApiReply reply = Reply(player);
			reply.Add("RocHuntList", m_seed.BuildRecord("RocHuntList", values));
			return reply;
		}

		/// <summary>
		/// Puts the player's quests of the given template ids in a state (a started one also gets its start date) and
		/// replies with the quest list; a request error when the player has no such quest.
		/// </summary>
		private ApiReply SetQuestState(Player player, string[] ids, int state)
		{
			List<object> quests = new List<object>();
			int changed = 0;
			foreach (JsonElement quest in ((JsonElement)player.Values["QuestList"]).EnumerateArray())
			{
				List<object> fields = new List<object>();
				foreach (JsonElement field in quest.EnumerateArray())
				{
					fields.Add(field);
				}
				if (Array.IndexOf(ids, quest[QUEST_TEMPLATE_ID].GetInt64().ToString()) >= 0)
				{
					fields[QUEST_STATE] = state;
					if (state == QUEST_EXEC)
					{
						fields[QUEST_START_DATE] = UnixNow();
					}
					changed++;
				}
				quests.Add(fields);
			}
			if (changed == 0)
			{
				return new ApiReply(ResultCode.ERR_PLAYER_BADREQUEST, player.PlayerId, player.SessionId);
			}
			player.Values["QuestList"] = JsonSerializer.SerializeToElement(quests);
			return Reply(player, "RocQuestList");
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

		private List<object> BuildPresent(JsonElement present, int index)
		{
			Dictionary<string, object> values = new Dictionary<string, object>();
			foreach (JsonProperty value in present.EnumerateObject())
			{
				values[value.Name] = value.Value;
			}
			values["Index"] = index;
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
