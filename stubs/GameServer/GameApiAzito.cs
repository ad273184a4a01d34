// Game server stand-in: the my-room (Azito) calls: profiles, the present box, friends and the cheer-point draw, mail, and the account transfer.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json;
using BlowFishCS;

namespace GameServer
{
	/// <summary>
	/// The my-room calls, answered from the players' friend links, mail and present boxes (PlayerAzito.cs). The other
	/// players are real players: those registered on this server and the seed's, made at the server's start. Seed sections:
	///   azito_players   the seed's players: each {"player_id", "account_id", "values" (record field values over new_player),
	///                   "link" (what every new player is to them: 0 nobody, 2 asked to be their friend by them, 3 their friend),
	///                   and optionally "transfer_password" (the password another device takes the player over with)}
	///   transfer_key    the placeholder key the client Blowfish-encrypts the transfer password with (TUIChangeDeciveDisp)
	///   messages        the mail every new player starts with (RocMessage values; the sender's name as plain text)
	///   present_box     the presents every new player's box starts with (RocPresentInfo values)
	/// and the table Tm_cheer_gacha, the prizes of the cheer-point draw (one drawn at random; it goes to the present box).
	/// </summary>
	public partial class GameApi
	{
		// The friend link states (ServerDefine.FRIEND_STATE_*), from the side of the link's owner.
		private const int FRIEND_SEND_APPLIED = 1;
		private const int FRIEND_RECV_APPLIED = 2;
		private const int FRIEND_FRIEND = 3;
		// Cheering: at most CHEER_COUNT_MAX cheers a game day, one a friend; each gives a cheer point, up to CHEER_POINT_MAX.
		// A draw costs CHEER_DRAW_COST points.
		private const int CHEER_COUNT_MAX = 10;
		private const int CHEER_POINT_MAX = 20;
		private const int CHEER_DRAW_COST = 10;
		private const int VALUE_CHEER_POINT = 8;
		private const int PRESENT_SENDTYPE_FRIEND_GACHA = 20;
		private const int RECOMMENDED_MAX = 10;

		private const uint ERR_PLAYER_TRANSFER_PASSWORD = 0x8015;
		private const uint ERR_PLAYER_INSUFFICIENT_CHEER_POINT = 0x8016;
		private const uint ERR_PRESENT_GET = 0x801b;
		private const uint ERR_MESSAGE_BADREQUEST = 0x8060;
		private const uint ERR_MESSAGE_GET = 0x8063;
		private const uint ERR_FRIEND_BADREQUEST = 0x8064;
		private const uint ERR_FRIEND_LIMIT = 0x8066;
		private const uint ERR_FRIEND_FRIEND = 0x8067;
		private const uint ERR_FRIEND_ALREADY = 0x8068;
		private const uint ERR_FRIEND_GET = 0x8069;

		partial void RegisterAzito()
		{
			m_handlers["player_get_status"] = PlayerGetStatus;
			m_handlers["present_get_list"] = PresentGetList;
			m_handlers["present_get_info"] = PresentGetInfo;
			m_handlers["present_gain"] = PresentGain;
			m_handlers["friend_get_list"] = FriendGetList;
			m_handlers["friend_get_request_list"] = FriendGetRequestList;
			m_handlers["friend_search"] = (player, request) => SearchPlayers(player, request, ERR_FRIEND_BADREQUEST);
			m_handlers["message_search"] = (player, request) => SearchPlayers(player, request, ERR_MESSAGE_BADREQUEST);
			m_handlers["friend_search_recommended"] = FriendSearchRecommended;
			m_handlers["friend_send"] = FriendSend;
			m_handlers["friend_answer"] = FriendAnswer;
			m_handlers["friend_dispose"] = FriendDispose;
			m_handlers["friend_cheer"] = FriendCheer;
			m_handlers["friend_consume_point"] = FriendConsumePoint;
			m_handlers["message_get_list"] = MessageGetList;
			m_handlers["message_send"] = MessageSend;
			m_handlers["message_set_read"] = MessageSetRead;
			m_handlers["message_delete"] = MessageDelete;
			m_handlers["player_transfer"] = PlayerTransfer;
			m_handlers["player_transfer_finish"] = PlayerTransferFinish;

			JsonElement players;
			if (m_seed.TryGetSection("azito_players", out players))
			{
				foreach (JsonElement seed in players.EnumerateArray())
				{
					Player player = new Player(seed.GetProperty("player_id").GetInt32(), seed.GetProperty("account_id").GetString(), m_seed.NewPlayer);
					foreach (JsonProperty value in seed.GetProperty("values").EnumerateObject())
					{
						player.Values[value.Name] = value.Value;
					}
					player.Values["IsCreatePlayer"] = 1;
					JsonElement password;
					player.TransferPassword = seed.TryGetProperty("transfer_password", out password) ? password.GetString() : null;
					m_accounts[player.AccountId] = player;
					m_players[player.PlayerId] = player;
					StartInventory(player);
				}
			}
		}

		/// <summary>
		/// A player just registered: the seed's mail and presents, and the links the seed's players have with every new player.
		/// </summary>
		partial void NewPlayerAzito(Player player)
		{
			foreach (JsonElement mail in m_seed.Messages.EnumerateArray())
			{
				player.Mail.Add(FieldValues(mail));
			}
			foreach (JsonElement present in m_seed.PresentBox.EnumerateArray())
			{
				PutPresent(player, FieldValues(present));
			}
			JsonElement players;
			if (m_seed.TryGetSection("azito_players", out players))
			{
				foreach (JsonElement seed in players.EnumerateArray())
				{
					int link = seed.GetProperty("link").GetInt32();
					if (link == FRIEND_FRIEND)
					{
						Link(player, m_players[seed.GetProperty("player_id").GetInt32()], FRIEND_FRIEND, FRIEND_FRIEND, string.Empty);
					}
					else if (link == FRIEND_RECV_APPLIED)
					{
						Link(player, m_players[seed.GetProperty("player_id").GetInt32()], FRIEND_RECV_APPLIED, FRIEND_SEND_APPLIED, string.Empty);
					}
				}
			}
			UpdateMailCount(player);
		}

		/// <summary>The player with that ID (registered or the seed's), as the server holds it; null when there is none.</summary>
		public Player FindPlayer(int playerId)
		{
			lock (m_lock)
			{
				Player player;
				return m_players.TryGetValue(playerId, out player) ? player : null;
			}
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

		#region presents

		/// <summary>
		/// The player's present box (RocPresent of each present in it), with its count.
		/// </summary>
		private ApiReply PresentGetList(Player player, ApiRequest request)
		{
			List<object> presents = player.Presents.Values.Select(present => (object)m_seed.BuildRecord("RocPresent", present)).ToList();
			ApiReply reply = Reply(player);
			reply.Add("RocPresentList", m_seed.BuildRecord("RocPresentList", new Dictionary<string, object> { { "PresentList", presents }, { "PresentTotalCount", presents.Count } }));
			return reply;
		}

		/// <summary>
		/// One present of the box with its message and contents (RocPresentInfo); one not in the box is a bad request.
		/// </summary>
		private ApiReply PresentGetInfo(Player player, ApiRequest request)
		{
			Dictionary<string, object> present;
			if (!player.Presents.TryGetValue((int)request.GetLong("present_index"), out present))
			{
				return new ApiReply(ResultCode.ERR_PLAYER_BADREQUEST, player.PlayerId, player.SessionId);
			}
			ApiReply reply = Reply(player);
			reply.Add("RocPresentInfo", m_seed.BuildRecord("RocPresentInfo", present));
			return reply;
		}

		/// <summary>
		/// Takes the presents of present_index_list_csv out of the box; an index not in it is a bad request (and none is taken).
		/// </summary>
		private ApiReply PresentGain(Player player, ApiRequest request)
		{
			List<int> gained = new List<int>();
			foreach (string index in request["present_index_list_csv"].Split(','))
			{
				int value;
				if (!int.TryParse(index, out value) || !player.Presents.ContainsKey(value) || gained.Contains(value))
				{
					return new ApiReply(ResultCode.ERR_PLAYER_BADREQUEST, player.PlayerId, player.SessionId);
				}
				gained.Add(value);
			}
			foreach (int index in gained)
			{
				player.Presents.Remove(index);
			}
			player.Values["PresentCount"] = player.Presents.Count;
			ApiReply reply = Reply(player);
			reply.Add("RocPresentGain", m_seed.BuildRecord("RocPresentGain", new Dictionary<string, object> { { "GainIndexList", gained } }));
			return reply;
		}

		/// <summary>Puts a present (RocPresentInfo values) in the player's box, new, under the next index.</summary>
		private void PutPresent(Player player, Dictionary<string, object> present)
		{
			present["Index"] = player.NextPresentIndex++;
			present["RegisterDate"] = UnixNow();
			present["IsNew"] = 1;
			player.Presents[(int)present["Index"]] = present;
			player.Values["PresentCount"] = player.Presents.Count;
		}

		#endregion

		#region friends

		/// <summary>
		/// One page (offset, count) of the player's friends (RocFriend of each), with their number and the player's cheer
		/// point and count of the day.
		/// </summary>
		private ApiReply FriendGetList(Player player, ApiRequest request)
		{
			CheerDayCheck(player);
			return FriendList(player, request, state => state == FRIEND_FRIEND, FRIEND_FRIEND);
		}

		/// <summary>
		/// The requests sent and received (RocFriend of each, one page); the number is that of the requests received.
		/// </summary>
		private ApiReply FriendGetRequestList(Player player, ApiRequest request)
		{
			return FriendList(player, request, state => state == FRIEND_SEND_APPLIED || state == FRIEND_RECV_APPLIED, FRIEND_RECV_APPLIED);
		}

		private ApiReply FriendList(Player player, ApiRequest request, Func<int, bool> listed, int counted)
		{
			List<object> list = player.FriendLinks.Where(link => listed((int)link.Value["State"])).OrderBy(link => link.Key)
				.Skip((int)request.GetLong("offset")).Take((int)request.GetLong("count"))
				.Select(link => (object)FriendRecord(link.Key, link.Value)).ToList();
			int total = player.FriendLinks.Values.Count(link => (int)link["State"] == counted);
			Dictionary<string, object> values = new Dictionary<string, object>(player.Values);
			values["FriendTotalCount"] = total;
			values["FriendList"] = list;
			ApiReply reply = Reply(player);
			reply.Add("RocFriendList", m_seed.BuildRecord("RocFriendList", values));
			return reply;
		}

		/// <summary>
		/// The players whose name (player_name, Base64 as sent) holds the text, the player left out (RocOtherPlayerList);
		/// no name is a bad request (badRequest, the caller's code).
		/// </summary>
		private ApiReply SearchPlayers(Player player, ApiRequest request, uint badRequest)
		{
			string name = request.GetBase64Text("player_name");
			if (string.IsNullOrEmpty(name))
			{
				return new ApiReply(badRequest, player.PlayerId, player.SessionId);
			}
			return OtherPlayers(player, m_players.Values.Where(other => other != player && other.IsCreated && other.Name.Contains(name, StringComparison.Ordinal)));
		}

		/// <summary>Players the player has no link with yet (at most RECOMMENDED_MAX).</summary>
		private ApiReply FriendSearchRecommended(Player player, ApiRequest request)
		{
			return OtherPlayers(player, m_players.Values.Where(other => other != player && other.IsCreated && !player.FriendLinks.ContainsKey(other.PlayerId)).Take(RECOMMENDED_MAX));
		}

		private ApiReply OtherPlayers(Player player, IEnumerable<Player> found)
		{
			List<object> list = found.OrderBy(other => other.PlayerId).Select(other => (object)m_seed.BuildRecord("RocOtherPlayer", other.Values)).ToList();
			ApiReply reply = Reply(player);
			reply.Add("RocOtherPlayerList", m_seed.BuildRecord("RocOtherPlayerList", new Dictionary<string, object> { { "OtherPlayerList", list } }));
			return reply;
		}

		/// <summary>
		/// Asks target_player_id to be a friend, with the message text. A player already linked (friend or request either
		/// way), the player himself, or a full friend list is refused.
		/// </summary>
		private ApiReply FriendSend(Player player, ApiRequest request)
		{
			Player target;
			if (!m_players.TryGetValue((int)request.GetLong("target_player_id"), out target) || !target.IsCreated || target == player)
			{
				return new ApiReply(ERR_FRIEND_GET, player.PlayerId, player.SessionId);
			}
			Dictionary<string, object> link;
			if (player.FriendLinks.TryGetValue(target.PlayerId, out link))
			{
				return new ApiReply((int)link["State"] == FRIEND_FRIEND ? ERR_FRIEND_FRIEND : ERR_FRIEND_ALREADY, player.PlayerId, player.SessionId);
			}
			if (IsFriendListFull(player))
			{
				return new ApiReply(ERR_FRIEND_LIMIT, player.PlayerId, player.SessionId);
			}
			return FriendResult(player, target.PlayerId, Link(player, target, FRIEND_SEND_APPLIED, FRIEND_RECV_APPLIED, request["text"]));
		}

		/// <summary>
		/// Answers the request target_player_id sent (register_date names it): answer 1 makes both friends (unless either
		/// list is full), 0 drops the request.
		/// </summary>
		private ApiReply FriendAnswer(Player player, ApiRequest request)
		{
			int targetId = (int)request.GetLong("target_player_id");
			Dictionary<string, object> link;
			if (!player.FriendLinks.TryGetValue(targetId, out link) || (int)link["State"] != FRIEND_RECV_APPLIED
				|| Convert.ToInt64(link["RegisterDate"]) != request.GetLong("register_date"))
			{
				return new ApiReply(ERR_FRIEND_GET, player.PlayerId, player.SessionId);
			}
			Player target = m_players[targetId];
			if (request.GetLong("answer") != 1)
			{
				Unlink(player, target);
				link["State"] = 0;
				return FriendResult(player, targetId, link);
			}
			if (IsFriendListFull(player) || IsFriendListFull(target))
			{
				return new ApiReply(ERR_FRIEND_LIMIT, player.PlayerId, player.SessionId);
			}
			object registered = link["RegisterDate"];
			Dictionary<string, object> friend = Link(player, target, FRIEND_FRIEND, FRIEND_FRIEND, (string)link["Text"]);
			friend["RegisterDate"] = target.FriendLinks[player.PlayerId]["RegisterDate"] = registered;
			return FriendResult(player, targetId, friend);
		}

		/// <summary>Ends the link with target_player_id on both sides (a friendship or a request either way).</summary>
		private ApiReply FriendDispose(Player player, ApiRequest request)
		{
			Player target;
			if (!m_players.TryGetValue((int)request.GetLong("target_player_id"), out target) || !player.FriendLinks.ContainsKey(target.PlayerId))
			{
				return new ApiReply(ERR_FRIEND_GET, player.PlayerId, player.SessionId);
			}
			Unlink(player, target);
			return Reply(player);
		}

		/// <summary>
		/// Cheers the friend target_player_id: once a friend and at most CHEER_COUNT_MAX times a game day; the player gets a
		/// cheer point (up to CHEER_POINT_MAX).
		/// </summary>
		private ApiReply FriendCheer(Player player, ApiRequest request)
		{
			CheerDayCheck(player);
			int targetId = (int)request.GetLong("target_player_id");
			Dictionary<string, object> link;
			if (!player.FriendLinks.TryGetValue(targetId, out link) || (int)link["State"] != FRIEND_FRIEND)
			{
				return new ApiReply(ERR_FRIEND_GET, player.PlayerId, player.SessionId);
			}
			long count = Convert.ToInt64(player.Get("FriendCheerCount"));
			if ((int)link["IsCheer"] != 0 || count >= CHEER_COUNT_MAX)
			{
				return new ApiReply(ERR_FRIEND_BADREQUEST, player.PlayerId, player.SessionId);
			}
			Player target = m_players[targetId];
			CheerDayCheck(target);
			link["IsCheer"] = 1;
			link["CheerCount"] = (int)link["CheerCount"] + 1;
			target.FriendLinks[player.PlayerId]["IsCheered"] = 1;
			player.Values["FriendCheerCount"] = count + 1;
			long point = Convert.ToInt64(player.Get("FriendCheerPoint"));
			player.Values["FriendCheerPoint"] = Math.Min(point + 1, CHEER_POINT_MAX);

			ApiReply reply = Reply(player);
			reply.Add("RocFriendCheerResult", m_seed.BuildRecord("RocFriendCheerResult", new Dictionary<string, object>
			{
				{ "TargetPlayerId", targetId }, { "IsCheer", 1 }, { "FriendCheerCount", count + 1 },
				{ "FriendCheerPoint", new List<object> { CheerPointValue(player, point) } }
			}));
			return reply;
		}

		/// <summary>
		/// The cheer-point draw: CHEER_DRAW_COST points for one prize of Tm_cheer_gacha, drawn at random, which goes to the
		/// present box (sent as a friend-draw present).
		/// </summary>
		private ApiReply FriendConsumePoint(Player player, ApiRequest request)
		{
			long point = Convert.ToInt64(player.Get("FriendCheerPoint"));
			JsonElement prizes;
			if (point < CHEER_DRAW_COST || !m_seed.TryGetTable("Tm_cheer_gacha", out prizes) || prizes.GetArrayLength() == 0)
			{
				return new ApiReply(ERR_PLAYER_INSUFFICIENT_CHEER_POINT, player.PlayerId, player.SessionId);
			}
			JsonElement prize = prizes[m_random.Next(prizes.GetArrayLength())];
			player.Values["FriendCheerPoint"] = point - CHEER_DRAW_COST;
			Dictionary<string, object> present = new Dictionary<string, object>
			{
				{ "Type", PRESENT_SENDTYPE_FRIEND_GACHA },
				{ "EntryList", new List<object> { m_seed.BuildRecord("RocPresentEntry", new Dictionary<string, object>
				{
					{ "TemplateId", prize[m_seed.GetColumn("Tm_cheer_gacha", "template_id")] },
					{ "Type", prize[m_seed.GetColumn("Tm_cheer_gacha", "type")] },
					{ "Value", prize[m_seed.GetColumn("Tm_cheer_gacha", "value")] }
				}) } }
			};
			PutPresent(player, present);

			ApiReply reply = Reply(player);
			reply.Add("RocFriendConsumePointResult", m_seed.BuildRecord("RocFriendConsumePointResult", new Dictionary<string, object>
			{
				{ "FriendCheerPoint", new List<object> { CheerPointValue(player, point) } },
				{ "PresentInfoList", new List<object> { m_seed.BuildRecord("RocPresentInfo", present) } }
			}));
			return reply;
		}

		/// <summary>
		/// Links the player and target both ways: the player's link in state mine, the target's in state theirs, registered
		/// now (a friendship also completed now). Returns the player's link.
		/// </summary>
		private Dictionary<string, object> Link(Player player, Player target, int mine, int theirs, string text)
		{
			long now = UnixNow();
			Dictionary<string, object> link = null;
			foreach (Tuple<Player, Player, int> side in new[] { Tuple.Create(player, target, mine), Tuple.Create(target, player, theirs) })
			{
				Dictionary<string, object> values = new Dictionary<string, object>
				{
					{ "State", side.Item3 }, { "RegisterDate", now }, { "CompletionDate", side.Item3 == FRIEND_FRIEND ? now : 0L },
					{ "Text", text ?? string.Empty }, { "IsNew", side.Item3 == FRIEND_RECV_APPLIED ? 1 : 0 },
					{ "IsCheer", 0 }, { "IsCheered", 0 }, { "CheerCount", 0 }
				};
				side.Item1.FriendLinks[side.Item2.PlayerId] = values;
				UpdateFriendCounts(side.Item1);
				link = link ?? values;
			}
			return link;
		}

		private void Unlink(Player player, Player target)
		{
			player.FriendLinks.Remove(target.PlayerId);
			target.FriendLinks.Remove(player.PlayerId);
			UpdateFriendCounts(player);
			UpdateFriendCounts(target);
		}

		/// <summary>The player's numbers of friends and of requests received, as his records give them.</summary>
		private static void UpdateFriendCounts(Player player)
		{
			player.Values["NowFriend"] = player.FriendLinks.Values.Count(link => (int)link["State"] == FRIEND_FRIEND);
			player.Values["FriendRequestCount"] = player.FriendLinks.Values.Count(link => (int)link["State"] == FRIEND_RECV_APPLIED);
		}

		private static bool IsFriendListFull(Player player)
		{
			return Convert.ToInt64(player.Get("NowFriend")) >= Convert.ToInt64(player.Get("MaxFriend"));
		}

		/// <summary>A new game day starts the day's cheers afresh.</summary>
		private void CheerDayCheck(Player player)
		{
			if (player.CheerDay == GameDay())
			{
				return;
			}
			player.CheerDay = GameDay();
			player.Values["FriendCheerCount"] = 0;
			foreach (Dictionary<string, object> link in player.FriendLinks.Values)
			{
				link["IsCheer"] = 0;
				link["IsCheered"] = 0;
			}
		}

		/// <summary>The player's link with the other player as a RocFriend (the other player's name Base64 of UTF-8, as the text).</summary>
		private List<object> FriendRecord(int otherId, Dictionary<string, object> link)
		{
			Player other = m_players[otherId];
			Dictionary<string, object> values = new Dictionary<string, object>(link);
			values["TargetPlayerId"] = otherId;
			values["TargetPlayerIcon"] = other.Get("PlayerIcon");
			values["TargetPlayerName"] = Convert.ToBase64String(Encoding.UTF8.GetBytes(other.Name));
			values["TargetLevel"] = other.Get("Level");
			values["TargetNowFriend"] = other.Get("NowFriend");
			values["Text"] = Convert.ToBase64String(Encoding.UTF8.GetBytes((string)link["Text"]));
			return m_seed.BuildRecord("RocFriend", values);
		}

		private ApiReply FriendResult(Player player, int targetId, Dictionary<string, object> link)
		{
			Dictionary<string, object> values = new Dictionary<string, object>(link);
			values["TargetPlayerId"] = targetId;
			ApiReply reply = Reply(player);
			reply.Add("RocFriendResult", m_seed.BuildRecord("RocFriendResult", values));
			return reply;
		}

		/// <summary>The player's cheer point now and before (old) as a RocValueInfo.</summary>
		private List<object> CheerPointValue(Player player, long old)
		{
			return m_seed.BuildRecord("RocValueInfo", new Dictionary<string, object>
			{
				{ "Type", VALUE_CHEER_POINT }, { "NowValue", player.Get("FriendCheerPoint") }, { "OldValue", old }
			});
		}

		#endregion

		#region mail

		/// <summary>One page (offset, count) of the player's mail (RocMessage of each), with the number of mails.</summary>
		private ApiReply MessageGetList(Player player, ApiRequest request)
		{
			List<object> page = player.Mail.Skip((int)request.GetLong("offset")).Take((int)request.GetLong("count"))
				.Select(mail => (object)m_seed.BuildRecord("RocMessage", mail)).ToList();
			ApiReply reply = Reply(player);
			reply.Add("RocMessageList", m_seed.BuildRecord("RocMessageList", new Dictionary<string, object>
			{
				{ "MessageList", page }, { "MessageTotalCount", player.Mail.Count }
			}));
			return reply;
		}

		/// <summary>
		/// Sends a mail (title, text) to target_player_id: it goes into that player's mail box, new, from the player.
		/// </summary>
		private ApiReply MessageSend(Player player, ApiRequest request)
		{
			Player target;
			if (!m_players.TryGetValue((int)request.GetLong("target_player_id"), out target) || !target.IsCreated || target == player)
			{
				return new ApiReply(ERR_MESSAGE_BADREQUEST, player.PlayerId, player.SessionId);
			}
			long date = UnixNow();
			while (target.Mail.Exists(mail => Convert.ToInt32(mail["TargetPlayerId"]) == player.PlayerId && Convert.ToInt64(mail["RegisterDate"]) == date))
			{
				date++;
			}
			target.Mail.Add(new Dictionary<string, object>
			{
				{ "TargetPlayerId", player.PlayerId }, { "TargetPlayerIcon", player.Get("PlayerIcon") }, { "TargetPlayerName", player.Name },
				{ "RegisterDate", date }, { "Title", request["title"] }, { "Text", request["text"] }, { "IsNew", 1 }
			});
			UpdateMailCount(target);
			long sent = (player.Values.ContainsKey("MessageOnedayCount") ? Convert.ToInt64(player.Get("MessageOnedayCount")) : 0) + 1;
			player.Values["MessageOnedayCount"] = sent;

			ApiReply reply = Reply(player);
			reply.Add("RocMessageSendResult", m_seed.BuildRecord("RocMessageSendResult", new Dictionary<string, object>
			{
				{ "TargetPlayerId", target.PlayerId }, { "RegisterDate", date }, { "MessageOnedayCount", sent }
			}));
			return reply;
		}

		/// <summary>Marks the mail of target_player_id sent at register_date read.</summary>
		private ApiReply MessageSetRead(Player player, ApiRequest request)
		{
			Dictionary<string, object> mail = FindMail(player, request);
			if (mail == null)
			{
				return new ApiReply(ERR_MESSAGE_GET, player.PlayerId, player.SessionId);
			}
			mail["IsNew"] = 0;
			UpdateMailCount(player);
			ApiReply reply = Reply(player);
			reply.Add("RocMessageResult", m_seed.BuildRecord("RocMessageResult", mail));
			return reply;
		}

		/// <summary>Deletes the mail of target_player_id sent at register_date.</summary>
		private ApiReply MessageDelete(Player player, ApiRequest request)
		{
			Dictionary<string, object> mail = FindMail(player, request);
			if (mail == null)
			{
				return new ApiReply(ERR_MESSAGE_GET, player.PlayerId, player.SessionId);
			}
			player.Mail.Remove(mail);
			UpdateMailCount(player);
			return Reply(player);
		}

		private static Dictionary<string, object> FindMail(Player player, ApiRequest request)
		{
			return player.Mail.Find(mail => Convert.ToInt64(mail["TargetPlayerId"]) == request.GetLong("target_player_id")
				&& Convert.ToInt64(mail["RegisterDate"]) == request.GetLong("register_date"));
		}

		/// <summary>The number of unread mails, as the player's records give it.</summary>
		private static void UpdateMailCount(Player player)
		{
			player.Values["MessageCount"] = player.Mail.Count(mail => Convert.ToInt64(mail["IsNew"]) != 0);
		}

		#endregion

		#region transfer

		/// <summary>
		/// Another device takes over the player named player_name (Base64 as sent): password must be that player's transfer
		/// password, Blowfish-encrypted as the client does it (transfer_key). The reply names the player's account, which the
		/// device then logs in with.
		/// </summary>
		private ApiReply PlayerTransfer(Player player, ApiRequest request)
		{
			string name = request.GetBase64Text("player_name");
			string key = m_seed.TryGetSection("transfer_key", out JsonElement section) ? section.GetString() : string.Empty;
			Player target = m_players.Values.FirstOrDefault(other => other.IsCreated && other.Name == name && other.TransferPassword != null
				&& new BlowFish(key).Encrypt_ECB(other.TransferPassword) == request["password"]);
			if (target == null)
			{
				return new ApiReply(ERR_PLAYER_TRANSFER_PASSWORD, player.PlayerId, player.SessionId);
			}
			ApiReply reply = Reply(player);
			reply.Add("RocPlayerTransfer", m_seed.BuildRecord("RocPlayerTransfer", new Dictionary<string, object> { { "OriginalAccountId", target.AccountId } }));
			return reply;
		}

		/// <summary>The taking over is done (the device logged in as the player): the transfer password is used up.</summary>
		private ApiReply PlayerTransferFinish(Player player, ApiRequest request)
		{
			player.TransferPassword = null;
			return Reply(player);
		}

		#endregion

		/// <summary>A seed row's values by field name: numbers and strings as plain values, the rest as they are in the seed.</summary>
		private static Dictionary<string, object> FieldValues(JsonElement row)
		{
			Dictionary<string, object> values = new Dictionary<string, object>();
			foreach (JsonProperty value in row.EnumerateObject())
			{
				switch (value.Value.ValueKind)
				{
					case JsonValueKind.Number:
						values[value.Name] = value.Value.GetInt64();
						break;
					case JsonValueKind.String:
						values[value.Name] = value.Value.GetString();
						break;
					default:
						values[value.Name] = value.Value;
						break;
				}
			}
			return values;
		}
	}
}
