// Game server stand-in: the multiplay (co-op hunt) calls: the Photon token, the ammunition, the operation menu, the rooms,
// the start, the result and the network report; and the custom authentication Photon asks this server for.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.Json;

namespace GameServer
{
	/// <summary>
	/// The multiplay calls. The seed section "multiplay" holds:
	///   operations       the operations the main menu offers (RocMultiplayOperationMenu values: OperationTemplateId,
	///                    DatetimeOpen, DatetimeClose (0: no end), OperationImg); each needs its Tm_multiplay_operation row
	///   photon_servers   the Photon servers a room may be opened on (RocMultiplayRoomPhoton values: PhotonIndex, RoomMax,
	///                    IsValidCustomAuth); their address is this server's own (PhotonAddress), which answers Photon's
	///                    custom authentication (PhotonAuthenticate)
	///   wave_enemies     by wave_patern_id: the enemy ids (Tm_multiplay_enemy_status) of the pattern's enemies, in turn
	///   crypt_key        the client's placeholder file key (Define.CRYPT_KEY) the map files are encrypted with
	///   maps             by map file name ("{map_object_id}_{wave_index:00}"): the MHMapInfo fields the file holds
	/// The ammunition (NowAmmunition, MaxAmmunition, HealingAmmunitionDate) starts from new_player; one point comes back
	/// every 540 seconds up to the maximum, as the client counts it; an ammunition pack (item_use) adds its value. A room
	/// is opened by its leader in two steps (room_open_check reserves it with its conditions, room_open names its Photon
	/// room) and lives until room_close; searches list the open rooms of other leaders that have not started and are not
	/// full.
	/// </summary>
	public partial class GameApi
	{
		private const string MULTIPLAY_SECTION = "multiplay";
		private const long AMMUNITION_HEAL_SECONDS = 540;
		private const int MULTIPLAY_PARTY_MAX = 4;
		private const int PHOTON_AUTH_SUCCESS = 1;
		private const int PHOTON_AUTH_FAILURE = 2;
		private const uint ERR_MULTIPLAY_BADREQUEST = 0x80a7;
		private const uint ERR_MULTIPLAY_PHOTON_CLOSED = 0x80aa;
		private const uint ERR_MULTIPLAY_ROOM_PARTY_PLAYER_MAX = 0x80ab;
		private const uint ERR_MULTIPLAY_ROOM_STARTED = 0x80ac;
		private const uint ERR_MULTIPLAY_ROOM_CLOSED = 0x80ad;
		private const uint ERR_MULTIPLAY_OPERATION_CLOSED = 0x80ae;
		private const uint ERR_MULTIPLAY_INVALID_AMMUNITION = 0x80af;
		private const uint ERR_MULTIPLAY_INVALID_PASSWORD = 0x80b1;
		// The reward groups of RocMultiplayResultReward (the client's MultiPlayInfo.EMultiPacketRewardType).
		private const int REWARD_LEADER = 0;
		private const int REWARD_LEADER_CLEAR = 1;
		private const int REWARD_CLEAR = 2;
		private const int REWARD_FIRST_CLEAR = 3;
		private const int REWARD_DROP = 4;
		// The present types the rewards give (_ZALDENEXPresentType).
		private const int PRESENT_CARD = 1;
		private const int PRESENT_ITEM = 2;
		private const int PRESENT_GEM = 3;
		private const int PRESENT_EQUIP = 12;

		/// <summary>The rooms by leader player id.</summary>
		private readonly Dictionary<int, MultiplayRoom> m_multiplayRooms = new Dictionary<int, MultiplayRoom>();

		/// <summary>
		/// The address ("127.0.0.1:{port}") this server hands out for its Photon servers: its own, where it answers Photon's
		/// custom authentication. The host sets it when it starts listening.
		/// </summary>
		public string PhotonAddress { get; set; }

		partial void RegisterMultiPlay()
		{
			m_handlers["multiplay_token_generate"] = MultiplayTokenGenerate;
			m_handlers["multiplay_player_get_sync"] = (player, request) => Reply(player, "RocMultiplayPlayerSync");
			m_handlers["multiplay_mainmenu"] = MultiplayMainmenu;
			m_handlers["multiplay_room_search"] = MultiplayRoomSearch;
			m_handlers["multiplay_room_search_by_host"] = MultiplayRoomSearchByHost;
			m_handlers["multiplay_room_search_random"] = MultiplayRoomSearchRandom;
			m_handlers["multiplay_room_open_check"] = MultiplayRoomOpenCheck;
			m_handlers["multiplay_room_open"] = MultiplayRoomOpen;
			m_handlers["multiplay_room_update_info"] = MultiplayRoomUpdateInfo;
			m_handlers["multiplay_room_keepalive"] = MultiplayRoomKeepalive;
			m_handlers["multiplay_room_close"] = MultiplayRoomClose;
			m_handlers["multiplay_room_join_check"] = MultiplayRoomJoinCheck;
			m_handlers["multiplay_room_join_or_remove"] = MultiplayRoomJoinOrRemove;
			m_handlers["multiplay_start"] = MultiplayStart;
			m_handlers["multiplay_result"] = MultiplayResult;
			// The network report the client sends after a hunt whose connection was slow or lost: no later call answers from it.
			m_handlers["multiplay_network_qa"] = (player, request) => Reply(player);
		}

		/// <summary>
		/// Photon's custom authentication of a connection (user = player id, pass = the token multiplay_token_generate gave):
		/// Photon's JSON answer, ResultCode 1 when the token is that player's, 2 otherwise.
		/// </summary>
		public string PhotonAuthenticate(string user, string pass)
		{
			lock (m_lock)
			{
				Player player;
				int playerId;
				bool valid = int.TryParse(user, out playerId) && m_players.TryGetValue(playerId, out player)
					&& player.MultiplayToken != null && player.MultiplayToken == pass;
				return "{\"ResultCode\":" + (valid ? PHOTON_AUTH_SUCCESS : PHOTON_AUTH_FAILURE) + "}";
			}
		}

		/// <summary>
		/// A new token for Photon's custom authentication; the client gets it as Base64 of its UTF-8.
		/// </summary>
		private ApiReply MultiplayTokenGenerate(Player player, ApiRequest request)
		{
			player.MultiplayToken = Guid.NewGuid().ToString("N");
			ApiReply reply = Reply(player);
			reply.Add("RocMultiplayTokenGenerate", m_seed.BuildRecord("RocMultiplayTokenGenerate", new Dictionary<string, object>
			{
				{ "Token", Convert.ToBase64String(Encoding.UTF8.GetBytes(player.MultiplayToken)) }
			}));
			return reply;
		}

		/// <summary>
		/// The operations on offer, each with whether the player has cleared it.
		/// </summary>
		private ApiReply MultiplayMainmenu(Player player, ApiRequest request)
		{
			List<object> operations = new List<object>();
			foreach (JsonElement operation in MultiplaySection("operations").EnumerateArray())
			{
				Dictionary<string, object> values = SeedValues(operation);
				values["ClearFlg"] = player.ClearedOperations.Contains(operation.GetProperty("OperationTemplateId").GetInt32()) ? 1 : 0;
				operations.Add(m_seed.BuildRecord("RocMultiplayOperationMenu", values));
			}
			ApiReply reply = Reply(player);
			reply.Add("RocMultiplayMainmenu", m_seed.BuildRecord("RocMultiplayMainmenu", new Dictionary<string, object> { { "OperationInfoList", operations } }));
			return reply;
		}

		/// <summary>
		/// Rooms of an operation (0: any) and trend (0: any). The friend-only and password display choices are not applied:
		/// the stand-in keeps no friendships, and the list's choices have no meaning the client shows.
		/// </summary>
		private ApiReply MultiplayRoomSearch(Player player, ApiRequest request)
		{
			int operation = (int)request.GetLong("operation_template_id");
			int trend = (int)request.GetLong("trend");
			return RoomList(player, room => (operation == 0 || room.OperationTemplateId == operation) && (trend == 0 || room.Trend == trend));
		}

		/// <summary>
		/// Rooms of an operation (0: any) whose leader's name holds the name searched for.
		/// </summary>
		private ApiReply MultiplayRoomSearchByHost(Player player, ApiRequest request)
		{
			int operation = (int)request.GetLong("operation_template_id");
			string name = request.GetBase64Text("leader_player_name");
			if (name == null)
			{
				return new ApiReply(ERR_MULTIPLAY_BADREQUEST, player.PlayerId, player.SessionId);
			}
			return RoomList(player, room => (operation == 0 || room.OperationTemplateId == operation) && m_players[room.LeaderPlayerId].Name.Contains(name));
		}

		/// <summary>
		/// Rooms of an operation without a password, to join the first that lets the player in.
		/// </summary>
		private ApiReply MultiplayRoomSearchRandom(Player player, ApiRequest request)
		{
			int operation = (int)request.GetLong("operation_template_id");
			return RoomList(player, room => room.OperationTemplateId == operation && room.Password.Length == 0);
		}

		/// <summary>
		/// Reserves the player's room of an operation with its conditions and offers the Photon servers to open it on.
		/// </summary>
		private ApiReply MultiplayRoomOpenCheck(Player player, ApiRequest request)
		{
			int operation = (int)request.GetLong("operation_template_id");
			if (!IsOperationOpen(operation))
			{
				return new ApiReply(ERR_MULTIPLAY_OPERATION_CLOSED, player.PlayerId, player.SessionId);
			}
			MultiplayRoom room = new MultiplayRoom();
			room.LeaderPlayerId = player.PlayerId;
			room.OperationTemplateId = operation;
			room.Trend = (int)request.GetLong("trend");
			room.Target = (int)request.GetLong("target");
			room.Password = request["password"];
			m_multiplayRooms[player.PlayerId] = room;

			List<object> servers = new List<object>();
			foreach (JsonElement server in MultiplaySection("photon_servers").EnumerateArray())
			{
				Dictionary<string, object> values = SeedValues(server);
				values["PhotonUrl"] = PhotonAddress;
				servers.Add(m_seed.BuildRecord("RocMultiplayRoomPhoton", values));
			}
			ApiReply reply = Reply(player);
			reply.Add("RocMultiplayRoomPhotonList", m_seed.BuildRecord("RocMultiplayRoomPhotonList", new Dictionary<string, object> { { "PhotonList", servers } }));
			return reply;
		}

		/// <summary>
		/// Opens the reserved room in the Photon room the leader created on one of the offered servers.
		/// </summary>
		private ApiReply MultiplayRoomOpen(Player player, ApiRequest request)
		{
			MultiplayRoom room;
			int photonIndex = (int)request.GetLong("photon_index");
			if (!m_multiplayRooms.TryGetValue(player.PlayerId, out room) || room.IsOpen || request["photon_room_id"].Length == 0)
			{
				return new ApiReply(ERR_MULTIPLAY_BADREQUEST, player.PlayerId, player.SessionId);
			}
			if (PhotonServer(photonIndex).ValueKind != JsonValueKind.Object)
			{
				return new ApiReply(ERR_MULTIPLAY_PHOTON_CLOSED, player.PlayerId, player.SessionId);
			}
			room.PhotonIndex = photonIndex;
			room.PhotonRoomId = request["photon_room_id"];
			room.OpenDatetime = UnixNow();
			room.PartyPlayerIds.Add(player.PlayerId);
			room.IsOpen = true;
			return Reply(player, "RocMultiplayRoomResult");
		}

		/// <summary>
		/// The leader changes the open room's conditions.
		/// </summary>
		private ApiReply MultiplayRoomUpdateInfo(Player player, ApiRequest request)
		{
			MultiplayRoom room;
			if (!m_multiplayRooms.TryGetValue(player.PlayerId, out room) || !room.IsOpen)
			{
				return new ApiReply(ERR_MULTIPLAY_PHOTON_CLOSED, player.PlayerId, player.SessionId);
			}
			if (!IsOperationOpen(room.OperationTemplateId))
			{
				return new ApiReply(ERR_MULTIPLAY_OPERATION_CLOSED, player.PlayerId, player.SessionId);
			}
			room.Trend = (int)request.GetLong("trend");
			room.Target = (int)request.GetLong("target");
			room.Password = request["password"];
			return Reply(player, "RocMultiplayRoomResult");
		}

		/// <summary>
		/// The leader's open room is still there (the stand-in's rooms live until room_close).
		/// </summary>
		private ApiReply MultiplayRoomKeepalive(Player player, ApiRequest request)
		{
			MultiplayRoom room;
			if (!m_multiplayRooms.TryGetValue(player.PlayerId, out room) || !room.IsOpen)
			{
				return new ApiReply(ERR_MULTIPLAY_PHOTON_CLOSED, player.PlayerId, player.SessionId);
			}
			return Reply(player, "RocMultiplayRoomResult");
		}

		/// <summary>
		/// The leader closes the room.
		/// </summary>
		private ApiReply MultiplayRoomClose(Player player, ApiRequest request)
		{
			if (!m_multiplayRooms.Remove(player.PlayerId))
			{
				return new ApiReply(ERR_MULTIPLAY_BADREQUEST, player.PlayerId, player.SessionId);
			}
			return Reply(player, "RocMultiplayRoomResult");
		}

		/// <summary>
		/// Whether the player may join a leader's room (named by its leader and open time, with the password typed in);
		/// the room with its Photon server and room name when so.
		/// </summary>
		private ApiReply MultiplayRoomJoinCheck(Player player, ApiRequest request)
		{
			MultiplayRoom room;
			if (!m_multiplayRooms.TryGetValue((int)request.GetLong("leader_player_id"), out room) || !room.IsOpen
				|| room.OpenDatetime != request.GetLong("open_datetime"))
			{
				return new ApiReply(ERR_MULTIPLAY_ROOM_CLOSED, player.PlayerId, player.SessionId);
			}
			uint refusal = room.IsStarted ? ERR_MULTIPLAY_ROOM_STARTED
				: !IsOperationOpen(room.OperationTemplateId) ? ERR_MULTIPLAY_OPERATION_CLOSED
				: room.PartyPlayerIds.Count >= MULTIPLAY_PARTY_MAX ? ERR_MULTIPLAY_ROOM_PARTY_PLAYER_MAX
				: room.Password != request["password"] ? ERR_MULTIPLAY_INVALID_PASSWORD
				: ResultCode.SUCCESS;
			if (refusal != ResultCode.SUCCESS)
			{
				return new ApiReply(refusal, player.PlayerId, player.SessionId);
			}
			ApiReply reply = Reply(player);
			reply.Add("RocMultiplayRoom", BuildRoom(room));
			return reply;
		}

		/// <summary>
		/// The leader tells who is in the room now (the party's player ids, the leader among them).
		/// </summary>
		private ApiReply MultiplayRoomJoinOrRemove(Player player, ApiRequest request)
		{
			MultiplayRoom room;
			if (!m_multiplayRooms.TryGetValue(player.PlayerId, out room) || !room.IsOpen)
			{
				return new ApiReply(ERR_MULTIPLAY_PHOTON_CLOSED, player.PlayerId, player.SessionId);
			}
			List<int> party = ParseIndexes(request["party_player_id_csv"]);
			if (party == null || !party.Contains(player.PlayerId))
			{
				return new ApiReply(ERR_MULTIPLAY_BADREQUEST, player.PlayerId, player.SessionId);
			}
			if (party.Count > MULTIPLAY_PARTY_MAX)
			{
				return new ApiReply(ERR_MULTIPLAY_ROOM_PARTY_PLAYER_MAX, player.PlayerId, player.SessionId);
			}
			room.PartyPlayerIds = party;
			return Reply(player, "RocMultiplayRoomResult");
		}

		/// <summary>
		/// Starts the hunt of the leader's room for a member of its party: the operation's cost in ammunition is spent and the
		/// waves (the same for the whole party, made by the leader's start) are sent with the ammunition left.
		/// </summary>
		private ApiReply MultiplayStart(Player player, ApiRequest request)
		{
			int leaderId = (int)request.GetLong("leader_player_id");
			int operation = (int)request.GetLong("operation_template_id");
			List<int> party = ParseIndexes(request["player_id_list_csv"]);
			MultiplayRoom room;
			if (party == null || !party.Contains(player.PlayerId) || !m_multiplayRooms.TryGetValue(leaderId, out room) || !room.IsOpen
				|| room.OperationTemplateId != operation)
			{
				return new ApiReply(ERR_MULTIPLAY_BADREQUEST, player.PlayerId, player.SessionId);
			}
			if (!IsOperationOpen(operation))
			{
				return new ApiReply(ERR_MULTIPLAY_OPERATION_CLOSED, player.PlayerId, player.SessionId);
			}
			bool isLeader = player.PlayerId == leaderId;
			if (isLeader == room.IsStarted)
			{
				return new ApiReply(isLeader ? ERR_MULTIPLAY_ROOM_STARTED : ERR_MULTIPLAY_BADREQUEST, player.PlayerId, player.SessionId);
			}
			if (!SpendAmmunition(player, OperationValue(operation, "cost")))
			{
				return new ApiReply(ERR_MULTIPLAY_INVALID_AMMUNITION, player.PlayerId, player.SessionId);
			}
			if (isLeader)
			{
				room.IsStarted = true;
				room.Hunt = NewHunt(leaderId, operation, party);
			}
			player.MultiHunt = room.Hunt;
			ApiReply reply = Reply(player, "RocMultiplayPlayerSync");
			reply.Add("RocMultiplayStart", m_seed.BuildRecord("RocMultiplayStart", new Dictionary<string, object> { { "WaveInfo", room.Hunt.Waves } }));
			return reply;
		}

		/// <summary>
		/// Ends the player's hunt: the rewards of the result are drawn and given, and sent with the party and whether the clear
		/// was the first or a best time. The leader gets the operation's base lot (ptl_base_rwd) and, on a clear, its leader
		/// lots (ptl_clr_rwd_A/B); on a clear everyone gets the clear lots (clr_rwd_A/B/C), and the first lots (first_rwd_A/B/C)
		/// the first time; the drops of the waves cleared (all on a clear, those before failed_wave_index otherwise) are drawn
		/// from their item groups. A lot is one row of its Tm_multiplay_lot_reward group, drawn at random. The reply carries the
		/// player's values, cards and items as they are after the rewards.
		/// </summary>
		private ApiReply MultiplayResult(Player player, ApiRequest request)
		{
			MultiplayHunt hunt = player.MultiHunt;
			int operation = (int)request.GetLong("operation_template_id");
			if (hunt == null || hunt.LeaderPlayerId != request.GetLong("leader_player_id") || hunt.OperationTemplateId != operation)
			{
				return new ApiReply(ERR_MULTIPLAY_BADREQUEST, player.PlayerId, player.SessionId);
			}
			player.MultiHunt = null;
			bool isClear = request.GetLong("result_clear_flg") == 1;
			bool isLeader = player.PlayerId == hunt.LeaderPlayerId;
			bool isFirstClear = isClear && player.ClearedOperations.Add(operation);
			int clearTime = (int)request.GetLong("result_clear_time");
			int bestTime;
			bool isRecord = isClear && (!player.BestClearTimes.TryGetValue(operation, out bestTime) || clearTime < bestTime);
			if (isRecord)
			{
				player.BestClearTimes[operation] = clearTime;
			}

			List<object> rewards = new List<object>();
			if (isLeader)
			{
				AddLots(player, rewards, REWARD_LEADER, operation, "ptl_base_rwd");
			}
			if (isLeader && isClear)
			{
				AddLots(player, rewards, REWARD_LEADER_CLEAR, operation, "ptl_clr_rwd_A", "ptl_clr_rwd_B");
			}
			if (isClear)
			{
				AddLots(player, rewards, REWARD_CLEAR, operation, "clr_rwd_A", "clr_rwd_B", "clr_rwd_C");
			}
			if (isFirstClear)
			{
				AddLots(player, rewards, REWARD_FIRST_CLEAR, operation, "first_rwd_A", "first_rwd_B", "first_rwd_C");
			}
			int wavesCleared = isClear ? int.MaxValue : (int)request.GetLong("failed_wave_index");
			foreach (MultiplayHunt.Drop drop in hunt.Drops)
			{
				if (drop.WaveIndex < wavesCleared)
				{
					AddLot(player, rewards, REWARD_DROP, drop.RewardIndex, drop.Rarity, drop.ItemGroupId);
				}
			}

			List<object> members = new List<object>();
			foreach (int memberId in hunt.PartyPlayerIds)
			{
				Player member;
				if (m_players.TryGetValue(memberId, out member))
				{
					members.Add(m_seed.BuildRecord("RocMultiplayResultPlayer", new Dictionary<string, object>
					{
						{ "PlayerId", memberId }, { "IconId", member.Get("PlayerIcon") }, { "PlayerName", Base64Name(member.Name) },
						{ "PlayerLevel", member.Get("Level") },
						{ "FriendLimitFlg", Convert.ToInt64(member.Get("NowFriend")) >= Convert.ToInt64(member.Get("MaxFriend")) ? 1 : 0 }
					}));
				}
			}
			ApiReply reply = Reply(player, "RocPlayerSync");
			reply.Add("RocMultiplayResult", m_seed.BuildRecord("RocMultiplayResult", new Dictionary<string, object>
			{
				{ "ClearTimeRecordFlg", isRecord ? 1 : 0 }, { "MultiplayResultRewardList", rewards }, { "MultiplayResultPlayerList", members },
				{ "MultiplayResultFriendLimitCnt", Convert.ToInt64(player.Get("MaxFriend")) - Convert.ToInt64(player.Get("NowFriend")) },
				{ "MultiplayResultFirstClearFlg", isFirstClear ? 1 : 0 }
			}));
			reply.Add("RocCardList", BuildCardListRecord(player));
			reply.Add("RocItemList", BuildItemListRecord(player));
			return reply;
		}

		/// <summary>
		/// Draws and gives one lot of each of the operation's lot columns that names a group (0: none), as rewards of a group.
		/// </summary>
		private void AddLots(Player player, List<object> rewards, int rewardType, int operation, params string[] columns)
		{
			foreach (string column in columns)
			{
				int group = OperationValue(operation, column);
				if (group != 0)
				{
					AddLot(player, rewards, rewardType, rewards.Count, 0, group);
				}
			}
		}

		/// <summary>
		/// Draws one row of a Tm_multiplay_lot_reward group, gives it to the player (a card, item, equip or gems) and adds it to
		/// the rewards; a group without rows gives nothing.
		/// </summary>
		private void AddLot(Player player, List<object> rewards, int rewardType, int rewardIndex, int rarity, int itemGroupId)
		{
			List<JsonElement> rows = TableRows("Tm_multiplay_lot_reward", "item_group_id", itemGroupId);
			if (rows.Count == 0)
			{
				return;
			}
			JsonElement row = rows[m_random.Next(rows.Count)];
			int type = GetInt("Tm_multiplay_lot_reward", row, "type");
			int templateId = GetInt("Tm_multiplay_lot_reward", row, "template_id");
			int value = GetInt("Tm_multiplay_lot_reward", row, "value");
			switch (type)
			{
				case PRESENT_CARD:
					for (int i = 0; i < value; i++)
					{
						AddCard(player, templateId, 0);
					}
					break;
				case PRESENT_ITEM:
					AddItem(player, templateId, value);
					break;
				case PRESENT_GEM:
					player.Values["Gp"] = Convert.ToInt64(player.Get("Gp")) + value;
					break;
				case PRESENT_EQUIP:
					for (int i = 0; i < value; i++)
					{
						AddEquip(player, templateId);
					}
					break;
			}
			rewards.Add(m_seed.BuildRecord("RocMultiplayResultReward", new Dictionary<string, object>
			{
				{ "RewardType", rewardType }, { "RewardIndex", rewardIndex }, { "Rarity", rarity }, { "Type", type }, { "TemplateId", templateId },
				{ "Value", value }
			}));
		}

		/// <summary>
		/// A hunt of the operation: a wave for each of its Tm_multiplay_wave rows, with its pattern's enemy count of enemies
		/// (ids from the seed's wave_enemies, in turn); when the wave has a drop rarity group, each enemy carries a reward
		/// whose rarity is a row of the group (in turn: the rows are rarities 1 (low), 2 and 3 (high)) and whose lot is that
		/// row's item group.
		/// </summary>
		private MultiplayHunt NewHunt(int leaderId, int operation, List<int> party)
		{
			MultiplayHunt hunt = new MultiplayHunt();
			hunt.LeaderPlayerId = leaderId;
			hunt.OperationTemplateId = operation;
			hunt.PartyPlayerIds = party;
			foreach (JsonElement wave in TableRows("Tm_multiplay_wave", "operation_template_id", operation))
			{
				int waveIndex = GetInt("Tm_multiplay_wave", wave, "wave_index");
				int pattern = GetInt("Tm_multiplay_wave", wave, "wave_patern_id");
				int enemyCount = GetInt("Tm_multiplay_wave_patern", GetTableRow("Tm_multiplay_wave_patern", "wave_patern_id", pattern), "enemy_cnt");
				List<JsonElement> rarities = TableRows("Tm_multiplay_lot_container_rarity", "drop_reward_rarity_group_id",
					GetInt("Tm_multiplay_wave", wave, "drop_reward_rarity_group_id"));
				JsonElement enemyIds = MultiplaySection("wave_enemies").GetProperty(pattern.ToString());
				List<object> enemies = new List<object>();
				List<object> rewards = new List<object>();
				for (int i = 0; i < enemyCount; i++)
				{
					bool drops = rarities.Count > 0;
					enemies.Add(m_seed.BuildRecord("RocMultiplayEnemy", new Dictionary<string, object>
					{
						{ "EnemyIndex", i }, { "EnemyId", enemyIds[i % enemyIds.GetArrayLength()] }, { "DropRewardFlg", drops ? 1 : 0 }
					}));
					if (drops)
					{
						MultiplayHunt.Drop drop = new MultiplayHunt.Drop();
						drop.WaveIndex = waveIndex;
						drop.RewardIndex = i;
						drop.Rarity = i % rarities.Count + 1;
						drop.ItemGroupId = GetInt("Tm_multiplay_lot_container_rarity", rarities[drop.Rarity - 1], "item_group_id");
						hunt.Drops.Add(drop);
						rewards.Add(m_seed.BuildRecord("RocMultiplayReward", new Dictionary<string, object> { { "RewardIndex", i }, { "Rarity", drop.Rarity } }));
					}
				}
				hunt.Waves.Add(m_seed.BuildRecord("RocMultiplayWave", new Dictionary<string, object>
				{
					{ "WaveIndex", waveIndex }, { "EnemyList", enemies }, { "DropRewardList", rewards }
				}));
			}
			return hunt;
		}

		/// <summary>
		/// Spends ammunition, counting first the points recovered since HealingAmmunitionDate (one each 540 seconds, up to
		/// the maximum; a full stock starts recovering when it is spent); false, spending nothing, when the player has too few.
		/// </summary>
		private bool SpendAmmunition(Player player, int cost)
		{
			long now = Convert.ToInt64(player.Get("NowAmmunition"));
			long max = Convert.ToInt64(player.Get("MaxAmmunition"));
			long healDate = Convert.ToInt64(player.Get("HealingAmmunitionDate"));
			long time = UnixNow();
			if (now < max)
			{
				long healed = (time - healDate) / AMMUNITION_HEAL_SECONDS;
				now = Math.Min(max, now + healed);
				healDate += healed * AMMUNITION_HEAL_SECONDS;
			}
			if (now >= max)
			{
				healDate = time;
			}
			if (now < cost)
			{
				return false;
			}
			player.Values["NowAmmunition"] = now - cost;
			player.Values["HealingAmmunitionDate"] = healDate;
			return true;
		}

		/// <summary>
		/// item_use of an ammunition pack: takes one and adds its value to the ammunition, counted first with the points
		/// recovered up to now (as SpendAmmunition counts them). The sum may pass the maximum, as the client shows it (its
		/// header's over icon); the client offers a pack only below the maximum.
		/// </summary>
		private ApiReply UseAmmunitionPack(Player player, int templateId, int value)
		{
			ConsumeItem(player, templateId, 1);
			SpendAmmunition(player, 0);
			player.Values["NowAmmunition"] = Convert.ToInt64(player.Get("NowAmmunition")) + value;
			return ReplyWithItems(player, "RocPlayerAmmunition");
		}

		/// <summary>A column's value of the operation's Tm_multiplay_operation row.</summary>
		private int OperationValue(int operation, string column)
		{
			return GetInt("Tm_multiplay_operation", GetTableRow("Tm_multiplay_operation", "operation_template_id", operation), column);
		}

		/// <summary>The rows of a seed table whose column holds the value (none when the seed has no such table).</summary>
		private List<JsonElement> TableRows(string table, string column, int value)
		{
			List<JsonElement> found = new List<JsonElement>();
			JsonElement rows;
			int at = m_seed.GetColumn(table, column);
			if (m_seed.TryGetTable(table, out rows))
			{
				foreach (JsonElement row in rows.EnumerateArray())
				{
					if (row[at].GetInt32() == value)
					{
						found.Add(row);
					}
				}
			}
			return found;
		}

		/// <summary>
		/// The open rooms of other leaders that have not started, are not full and pass the filter, in RocMultiplayRoomList.
		/// </summary>
		private ApiReply RoomList(Player player, Func<MultiplayRoom, bool> filter)
		{
			List<object> rooms = new List<object>();
			foreach (MultiplayRoom room in m_multiplayRooms.Values)
			{
				if (room.IsOpen && !room.IsStarted && room.LeaderPlayerId != player.PlayerId && room.PartyPlayerIds.Count < MULTIPLAY_PARTY_MAX && filter(room))
				{
					rooms.Add(BuildRoom(room));
				}
			}
			ApiReply reply = Reply(player);
			reply.Add("RocMultiplayRoomList", m_seed.BuildRecord("RocMultiplayRoomList", new Dictionary<string, object> { { "RoomList", rooms } }));
			return reply;
		}

		/// <summary>
		/// A room as the client sees it (RocMultiplayRoom): the leader's name as Base64 of UTF-8, the Photon server's address.
		/// </summary>
		private List<object> BuildRoom(MultiplayRoom room)
		{
			Player leader = m_players[room.LeaderPlayerId];
			Dictionary<string, object> values = new Dictionary<string, object>
			{
				{ "OperationTemplateId", room.OperationTemplateId }, { "LeaderPlayerId", room.LeaderPlayerId }, { "OpenDatetime", room.OpenDatetime },
				{ "LeaderPlayerIcon", leader.Get("PlayerIcon") }, { "LeaderPlayerName", Base64Name(leader.Name) },
				{ "Trend", room.Trend }, { "Target", room.Target }, { "NeedPassword", room.Password.Length > 0 ? 1 : 0 },
				{ "PartyPlayerCount", room.PartyPlayerIds.Count }, { "PhotonUrl", PhotonAddress }, { "PhotonRoomId", room.PhotonRoomId },
				{ "IsValidCustomAuth", PhotonServer(room.PhotonIndex).GetProperty("IsValidCustomAuth").GetInt32() }
			};
			return m_seed.BuildRecord("RocMultiplayRoom", values);
		}

		/// <summary>
		/// Whether an operation is on offer now (between its open and close times; a close time of 0 has no end).
		/// </summary>
		private bool IsOperationOpen(int operationTemplateId)
		{
			long now = UnixNow();
			foreach (JsonElement operation in MultiplaySection("operations").EnumerateArray())
			{
				if (operation.GetProperty("OperationTemplateId").GetInt32() == operationTemplateId)
				{
					long close = operation.GetProperty("DatetimeClose").GetInt64();
					return operation.GetProperty("DatetimeOpen").GetInt64() <= now && (close == 0 || now < close);
				}
			}
			return false;
		}

		/// <summary>The seed's Photon server of that index; an undefined element when there is none.</summary>
		private JsonElement PhotonServer(int photonIndex)
		{
			foreach (JsonElement server in MultiplaySection("photon_servers").EnumerateArray())
			{
				if (server.GetProperty("PhotonIndex").GetInt32() == photonIndex)
				{
					return server;
				}
			}
			return default(JsonElement);
		}

		/// <summary>A part of the seed's multiplay section.</summary>
		private JsonElement MultiplaySection(string name)
		{
			JsonElement section;
			m_seed.TryGetSection(MULTIPLAY_SECTION, out section);
			return section.GetProperty(name);
		}

		/// <summary>A seed object's values by name.</summary>
		private static Dictionary<string, object> SeedValues(JsonElement seed)
		{
			Dictionary<string, object> values = new Dictionary<string, object>();
			foreach (JsonProperty value in seed.EnumerateObject())
			{
				values[value.Name] = value.Value;
			}
			return values;
		}
	}
}
