// Game server stand-in: the my-room (Azito) calls: profiles, presents (box and sending), friends and the cheer-point draw, mail, trades,
// and the account transfer.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json;
using BlowFishCS;

namespace GameServer
{
	/// <summary>
	/// The my-room calls, answered from the players' friend links, mail and present boxes (PlayerAzito.cs) and the trades
	/// between them (Trade.cs); the cards and items that presents and trades move go through the inventory's methods
	/// (GameApiInventory.cs). The other
	/// players are real players: those registered on this server and the seed's, made at the server's start. Seed sections:
	///   azito_players   the seed's players: each {"player_id", "account_id", "values" (record field values over new_player),
	///                   "link" (what every new player is to them: 0 nobody, 2 asked to be their friend by them, 3 their friend),
	///                   and optionally "friends" (the seed's players they are friends with) and "transfer_password" (the
	///                   password another device takes the player over with)}
	///   azito_trades    trades between the seed's players at the start: each {"from", "to" (player ids), "send_cards" (the
	///                   card indexes of the sender's that go into it), "wants" (what the sender asks for: RocTradeEntry values)}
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
		// Presents and trades: a day's sends, the present send types, the goods' entry types (PRESENT_TYPE_* and the
		// RocValueInfo types they change), and the trade states (TRADE_STATE_*) and how long an offer lasts.
		private const int PRESENT_SEND_MAX = 5;
		private const int TRADE_SEND_MAX = 5;
		private const int PRESENT_SENDTYPE_FRIEND = 0x0B;
		private const int PRESENT_SENDTYPE_TRADE = 0x0D;
		private const int PRESENT_SENDTYPE_TRADE_CANCEL = 0x0E;
		private const int ENTRY_CARD = 1;
		private const int ENTRY_ITEM = 2;
		private const int ENTRY_GP = 3;
		private const int ENTRY_NORMAL_TICKET = 4;
		private const int VALUE_ITEM = 0;
		private const int VALUE_CARD = 1;
		private const int VALUE_NORMAL_TICKET = 4;
		private const int VALUE_GP = 6;
		private const int TRADE_SEND = 1;
		private const int TRADE_RECEIVE = 2;
		private const int TRADE_RESEND = 3;
		private const int TRADE_RERECEIVE = 4;
		private const int TRADE_CANCEL = 5;
		private const int TRADE_TIMEOUT = 6;
		private const int TRADE_END = 7;
		private const long TRADE_SECONDS = 3 * DAY_SECONDS;

		/// <summary>The trades between players, offered or done, until both sides have taken what they are owed.</summary>
		private readonly List<Trade> m_trades = new List<Trade>();

		private const uint ERR_PLAYER_TRANSFER_PASSWORD = 0x8015;
		private const uint ERR_PLAYER_INSUFFICIENT_CHEER_POINT = 0x8016;
		private const uint ERR_PRESENT_BADREQUEST = 0x801e;
		private const uint ERR_PRESENT_LIMIT_ONEDAY = 0x801f;
		private const uint ERR_TRADE_BADREQUEST = 0x8059;
		private const uint ERR_TRADE_LIMIT_ONEDAY = 0x805c;
		private const uint ERR_TRADE_GET = 0x805e;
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
			m_handlers["present_send"] = PresentSend;
			m_handlers["trade_get_list"] = TradeGetList;
			m_handlers["trade_get_info"] = TradeGetInfo;
			m_handlers["trade_set_read"] = TradeSetRead;
			m_handlers["trade_send"] = TradeSend;
			m_handlers["trade_resend"] = TradeResend;
			m_handlers["trade_cancel"] = TradeCancel;
			m_handlers["trade_end"] = TradeEnd;
			m_handlers["trade_gain"] = TradeGain;
			m_handlers["trade_search"] = (player, request) => SearchPlayers(player, request, ERR_TRADE_BADREQUEST);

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
				foreach (JsonElement seed in players.EnumerateArray())
				{
					JsonElement friends;
					if (seed.TryGetProperty("friends", out friends))
					{
						foreach (JsonElement friend in friends.EnumerateArray())
						{
							Link(m_players[seed.GetProperty("player_id").GetInt32()], m_players[friend.GetInt32()], FRIEND_FRIEND, FRIEND_FRIEND, string.Empty);
						}
					}
				}
			}
			JsonElement trades;
			if (m_seed.TryGetSection("azito_trades", out trades))
			{
				foreach (JsonElement seed in trades.EnumerateArray())
				{
					Player sender = m_players[seed.GetProperty("from").GetInt32()];
					Trade trade = NewTrade(sender, m_players[seed.GetProperty("to").GetInt32()]);
					List<string> indexes = seed.GetProperty("send_cards").EnumerateArray().Select(index => index.GetInt32().ToString()).ToList();
					TakeGoods(sender, indexes.Select(index => "1").ToArray(), indexes.ToArray(), indexes.Select(index => "1").ToArray(), trade.Sends[0], new List<object>());
					foreach (JsonElement want in seed.GetProperty("wants").EnumerateArray())
					{
						trade.Wants[0].Add(FieldValues(want));
					}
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
		/// One page (offset, count) of the player's present box, newest first as the client sorts it (RocPresent of each), with
		/// the number of presents in the box.
		/// </summary>
		private ApiReply PresentGetList(Player player, ApiRequest request)
		{
			List<object> presents = player.Presents.Values.OrderByDescending(present => Convert.ToInt64(present["RegisterDate"]))
				.ThenBy(present => (int)present["Index"]).Skip((int)request.GetLong("offset")).Take((int)request.GetLong("count"))
				.Select(present => (object)m_seed.BuildRecord("RocPresent", present)).ToList();
			ApiReply reply = Reply(player);
			reply.Add("RocPresentList", m_seed.BuildRecord("RocPresentList", new Dictionary<string, object> { { "PresentList", presents }, { "PresentTotalCount", player.Presents.Count } }));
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
			Dictionary<string, object> values = new Dictionary<string, object>
			{
				{ "GainIndexList", gained }, { "CardList", new List<object>() }, { "ItemList", new List<object>() }, { "ValueList", new List<object>() }
			};
			foreach (int index in gained)
			{
				object entries;
				if (player.Presents[index].TryGetValue("Entries", out entries))
				{
					GiveGoods(player, (List<Dictionary<string, object>>)entries, values);
				}
				player.Presents.Remove(index);
			}
			player.Values["PresentCount"] = player.Presents.Count;
			ApiReply reply = Reply(player);
			reply.Add("RocPresentGain", m_seed.BuildRecord("RocPresentGain", values));
			return reply;
		}

		/// <summary>
		/// Sends a present to the friend target_player_id: the player's cards and items of send_type_list_csv (1 a card,
		/// 2 an item), send_index_list_csv (card or item index) and send_value_list_csv (how many) leave him and go, with
		/// the message (Base64 as sent), to the friend's present box. At most PRESENT_SEND_MAX a game day; goods the player
		/// does not hold, or no friend, are a bad request (nothing is taken).
		/// </summary>
		private ApiReply PresentSend(Player player, ApiRequest request)
		{
			DayCheck(player);
			Dictionary<string, object> link;
			Player target;
			if (!player.FriendLinks.TryGetValue((int)request.GetLong("target_player_id"), out link) || (int)link["State"] != FRIEND_FRIEND
				|| !m_players.TryGetValue((int)request.GetLong("target_player_id"), out target))
			{
				return new ApiReply(ERR_PRESENT_BADREQUEST, player.PlayerId, player.SessionId);
			}
			long sent = Convert.ToInt64(player.Get("PresentOnedayCount"));
			if (sent >= PRESENT_SEND_MAX)
			{
				return new ApiReply(ERR_PRESENT_LIMIT_ONEDAY, player.PlayerId, player.SessionId);
			}
			List<Dictionary<string, object>> entries = new List<Dictionary<string, object>>();
			List<object> dispose = new List<object>();
			if (!TakeGoods(player, request["send_type_list_csv"].Split(','), request["send_index_list_csv"].Split(','), request["send_value_list_csv"].Split(','), entries, dispose))
			{
				return new ApiReply(ERR_PRESENT_BADREQUEST, player.PlayerId, player.SessionId);
			}
			PutPresent(target, new Dictionary<string, object>
			{
				{ "Type", PRESENT_SENDTYPE_FRIEND }, { "Value0", player.PlayerId }, { "Value1", player.Get("PlayerIcon") }, { "PlayerName", player.Name },
				{ "Message", request.GetBase64Text("message") ?? string.Empty }, { "Entries", entries }
			});
			player.Values["PresentOnedayCount"] = sent + 1;
			ApiReply reply = Reply(player);
			reply.Add("RocPresentSend", m_seed.BuildRecord("RocPresentSend", new Dictionary<string, object> { { "TargetPlayerId", target.PlayerId }, { "DisposeList", dispose } }));
			return reply;
		}

		/// <summary>
		/// Takes goods out of the player's cards and items (types: 1 a card by card index, 2 an item by item index and
		/// count) into entries (RocTradeEntry values: a card with what it is, an item with its count), and what the client
		/// must change into dispose (RocValueInfo: a card's value 0, an item's count left). False, with nothing taken,
		/// when the player does not hold them all.
		/// </summary>
		private bool TakeGoods(Player player, string[] types, string[] indexes, string[] values, List<Dictionary<string, object>> entries, List<object> dispose)
		{
			if (types.Length != indexes.Length || types.Length != values.Length)
			{
				return false;
			}
			Dictionary<int, int> items = new Dictionary<int, int>();
			for (int i = 0; i < types.Length; i++)
			{
				int index, value;
				if (!int.TryParse(indexes[i], out index) || !int.TryParse(values[i], out value))
				{
					return false;
				}
				if (types[i] == ENTRY_CARD.ToString())
				{
					if (!player.Cards.ContainsKey(index) || indexes.Where((other, at) => other == indexes[i] && types[at] == types[i]).Count() > 1)
					{
						return false;
					}
					continue;
				}
				PlayerItem item = FindItemByIndex(player, index);
				if (types[i] != ENTRY_ITEM.ToString() || item == null || value <= 0)
				{
					return false;
				}
				items[item.TemplateId] = items.GetValueOrDefault(item.TemplateId) + value;
				if (item.Count < items[item.TemplateId])
				{
					return false;
				}
			}
			for (int i = 0; i < types.Length; i++)
			{
				int index = int.Parse(indexes[i]);
				if (types[i] == ENTRY_CARD.ToString())
				{
					PlayerCard card = RemoveCards(player, new[] { index })[0];
					entries.Add(CardEntry(card));
					dispose.Add(BuildValueInfo(VALUE_CARD, 0, index, 0, 1));
				}
				else
				{
					PlayerItem item = FindItemByIndex(player, index);
					int count = int.Parse(values[i]);
					entries.Add(new Dictionary<string, object> { { "Type", ENTRY_ITEM }, { "TemplateId", item.TemplateId }, { "Value", count } });
					dispose.Add(BuildValueInfo(VALUE_ITEM, item.TemplateId, item.Index, item.Count - count, item.Count));
					ConsumeItem(player, item.TemplateId, count);
				}
			}
			return true;
		}

		/// <summary>A card as a trade or present entry: its template, index (Value) and what it has become.</summary>
		private Dictionary<string, object> CardEntry(PlayerCard card)
		{
			return new Dictionary<string, object>
			{
				{ "Type", ENTRY_CARD }, { "TemplateId", card.TemplateId }, { "Value", card.Index },
				{ "CardRarity", GetInt("Tm_card", GetTableRow("Tm_card", "card_template_id", card.TemplateId), "rarity") },
				{ "CardPersonality", card.Personality }, { "CardReincarnateCount", card.ReincarnateCount }, { "CardReincarnatePoint", card.ReincarnatePoint },
				{ "CardLevelMax", card.LevelMax }, { "CardLevel", card.Level }, { "CardExp", card.Exp },
				{ "CardExtHp", card.ExtHp }, { "CardExtMp", card.ExtMp }, { "CardExtAtk", card.ExtAtk }, { "CardExtDef", card.ExtDef },
				{ "CardExtSpd", card.ExtSpd }, { "CardExtInt", card.ExtInt },
				{ "CardAbility0", card.Ability0 }, { "CardAbility1", card.Ability1 }, { "CardAbility2", card.Ability2 }, { "UsedColosseum", card.UsedColosseum }
			};
		}

		/// <summary>
		/// Gives the player the goods of entries: a card as it was (a new card index), items, GP and normal hunt tickets;
		/// what changed goes to the RocPresentGain values (CardList, ItemList, ValueList).
		/// </summary>
		private void GiveGoods(Player player, List<Dictionary<string, object>> entries, Dictionary<string, object> gained)
		{
			foreach (Dictionary<string, object> entry in entries)
			{
				int type = Convert.ToInt32(entry["Type"]);
				int value = Convert.ToInt32(entry["Value"]);
				if (type == ENTRY_CARD)
				{
					PlayerCard card = AddCard(player, Convert.ToInt32(entry["TemplateId"]), Convert.ToInt32(entry.GetValueOrDefault("CardPersonality", 0)));
					card.Level = Convert.ToInt32(entry.GetValueOrDefault("CardLevel", card.Level));
					card.LevelMax = Convert.ToInt32(entry.GetValueOrDefault("CardLevelMax", card.LevelMax));
					card.Exp = Convert.ToInt32(entry.GetValueOrDefault("CardExp", 0));
					card.ReincarnateCount = Convert.ToInt32(entry.GetValueOrDefault("CardReincarnateCount", 0));
					card.ReincarnatePoint = Convert.ToInt32(entry.GetValueOrDefault("CardReincarnatePoint", 0));
					card.ExtHp = Convert.ToInt32(entry.GetValueOrDefault("CardExtHp", 0));
					card.ExtMp = Convert.ToInt32(entry.GetValueOrDefault("CardExtMp", 0));
					card.ExtAtk = Convert.ToInt32(entry.GetValueOrDefault("CardExtAtk", 0));
					card.ExtDef = Convert.ToInt32(entry.GetValueOrDefault("CardExtDef", 0));
					card.ExtSpd = Convert.ToInt32(entry.GetValueOrDefault("CardExtSpd", 0));
					card.ExtInt = Convert.ToInt32(entry.GetValueOrDefault("CardExtInt", 0));
					card.Ability0 = Convert.ToInt32(entry.GetValueOrDefault("CardAbility0", card.Ability0));
					card.Ability1 = Convert.ToInt32(entry.GetValueOrDefault("CardAbility1", card.Ability1));
					card.Ability2 = Convert.ToInt32(entry.GetValueOrDefault("CardAbility2", card.Ability2));
					((List<object>)gained["CardList"]).Add(BuildCardRecord(player, card));
				}
				else if (type == ENTRY_ITEM)
				{
					PlayerItem item = AddItem(player, Convert.ToInt32(entry["TemplateId"]), value);
					((List<object>)gained["ItemList"]).Add(BuildValueInfo(VALUE_ITEM, item.TemplateId, item.Index, item.Count, item.Count - value));
				}
				else if (type == ENTRY_GP || type == ENTRY_NORMAL_TICKET)
				{
					string name = type == ENTRY_GP ? "Gp" : "NormalTicketCount";
					long old = Convert.ToInt64(player.Get(name));
					player.Values[name] = old + value;
					((List<object>)gained["ValueList"]).Add(BuildValueInfo(type == ENTRY_GP ? VALUE_GP : VALUE_NORMAL_TICKET, 0, 0, old + value, old));
				}
			}
		}

		/// <summary>
		/// Puts a present (RocPresentInfo values; its contents, if any, under "Entries" as RocPresentEntry values) in the
		/// player's box, new, under the next index.
		/// </summary>
		private void PutPresent(Player player, Dictionary<string, object> present)
		{
			object entries;
			if (present.TryGetValue("Entries", out entries))
			{
				present["EntryList"] = ((List<Dictionary<string, object>>)entries).Select(entry => (object)m_seed.BuildRecord("RocPresentEntry", entry)).ToList();
			}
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
			DayCheck(player);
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
			DayCheck(player);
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
			DayCheck(target);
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
				{ "Entries", new List<Dictionary<string, object>> { new Dictionary<string, object>
				{
					{ "TemplateId", GetInt("Tm_cheer_gacha", prize, "template_id") },
					{ "Type", GetInt("Tm_cheer_gacha", prize, "type") },
					{ "Value", GetInt("Tm_cheer_gacha", prize, "value") }
				} } }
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
		/// now, a second after any other link of either (a friendship also completed then). Returns the player's link.
		/// </summary>
		private Dictionary<string, object> Link(Player player, Player target, int mine, int theirs, string text)
		{
			long now = UnixNow();
			while (player.FriendLinks.Values.Concat(target.FriendLinks.Values).Any(other => Convert.ToInt64(other["RegisterDate"]) == now))
			{
				now++;
			}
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

		/// <summary>A new game day starts the day's cheers, and the counts of mails, presents and trades sent, afresh.</summary>
		private void DayCheck(Player player)
		{
			if (player.CountDay == GameDay())
			{
				return;
			}
			player.CountDay = GameDay();
			player.Values["FriendCheerCount"] = 0;
			player.Values["MessageOnedayCount"] = 0;
			player.Values["PresentOnedayCount"] = 0;
			player.Values["TradeOnedayCount"] = 0;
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
			values["TargetPlayerName"] = Base64Name(other.Name);
			values["TargetLevel"] = other.Get("Level");
			values["TargetNowFriend"] = other.Get("NowFriend");
			values["Text"] = Base64Name((string)link["Text"]);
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
			return BuildValueInfo(VALUE_CHEER_POINT, 0, 0, Convert.ToInt64(player.Get("FriendCheerPoint")), old);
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
			DayCheck(player);
			long sent = Convert.ToInt64(player.Get("MessageOnedayCount")) + 1;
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

		#region trades

		/// <summary>The player's trades not yet cleared from his side (RocTrade of each, the other player's name Base64).</summary>
		private ApiReply TradeGetList(Player player, ApiRequest request)
		{
			List<object> list = new List<object>();
			foreach (Trade trade in PlayerTrades(player))
			{
				Player other = m_players[trade.Other(player.PlayerId)];
				int side = trade.Side(player.PlayerId);
				list.Add(m_seed.BuildRecord("RocTrade", new Dictionary<string, object>
				{
					{ "TargetPlayerId", other.PlayerId }, { "TargetPlayerIcon", other.Get("PlayerIcon") },
					{ "TargetPlayerName", Base64Name(other.Name) },
					{ "RegisterDate", trade.RegisterDate }, { "DeleteDate", trade.DeleteDate }, { "State", trade.State[side] }, { "IsNew", trade.IsNew[side] ? 1 : 0 }
				}));
			}
			ApiReply reply = Reply(player);
			reply.Add("RocTradeList", m_seed.BuildRecord("RocTradeList", new Dictionary<string, object> { { "TradeList", list } }));
			return reply;
		}

		/// <summary>
		/// One trade (target_player_id, register_date) from the player's side: its state and what each side puts in and asks
		/// for (RocTradeInfo).
		/// </summary>
		private ApiReply TradeGetInfo(Player player, ApiRequest request)
		{
			Trade trade = FindTrade(player, request);
			if (trade == null)
			{
				return new ApiReply(ERR_TRADE_GET, player.PlayerId, player.SessionId);
			}
			int side = trade.Side(player.PlayerId);
			ApiReply reply = Reply(player);
			reply.Add("RocTradeInfo", m_seed.BuildRecord("RocTradeInfo", new Dictionary<string, object>
			{
				{ "RegisterDate", trade.RegisterDate }, { "DeleteDate", trade.DeleteDate }, { "State", trade.State[side] }, { "IsNew", trade.IsNew[side] ? 1 : 0 },
				{ "PlayerSendList", TradeEntries(trade.Sends[side]) }, { "PlayerRequestList", TradeEntries(trade.Wants[side]) },
				{ "TargetPlayerSendList", TradeEntries(trade.Sends[1 - side]) }, { "TargetPlayerRequestList", TradeEntries(trade.Wants[1 - side]) }
			}));
			return reply;
		}

		private ApiReply TradeSetRead(Player player, ApiRequest request)
		{
			Trade trade = FindTrade(player, request);
			if (trade == null)
			{
				return new ApiReply(ERR_TRADE_GET, player.PlayerId, player.SessionId);
			}
			trade.IsNew[trade.Side(player.PlayerId)] = false;
			return Reply(player);
		}

		/// <summary>
		/// Offers the friend target_player_id a trade: the player's cards and items of the send_* lists (as present_send
		/// takes them) go into it, and the receive_* lists say what he asks for (type, template, count, level,
		/// personality). At most TRADE_SEND_MAX a game day; no friend, no goods or goods not held are a bad request.
		/// </summary>
		private ApiReply TradeSend(Player player, ApiRequest request)
		{
			DayCheck(player);
			Dictionary<string, object> link;
			if (!player.FriendLinks.TryGetValue((int)request.GetLong("target_player_id"), out link) || (int)link["State"] != FRIEND_FRIEND)
			{
				return new ApiReply(ERR_TRADE_BADREQUEST, player.PlayerId, player.SessionId);
			}
			long sent = Convert.ToInt64(player.Get("TradeOnedayCount"));
			if (sent >= TRADE_SEND_MAX)
			{
				return new ApiReply(ERR_TRADE_LIMIT_ONEDAY, player.PlayerId, player.SessionId);
			}
			List<Dictionary<string, object>> wants = Wants(request);
			List<Dictionary<string, object>> sends = new List<Dictionary<string, object>>();
			List<object> dispose = new List<object>();
			if (wants == null || !TakeGoods(player, request["send_type_list_csv"].Split(','), request["send_index_list_csv"].Split(','), request["send_value_list_csv"].Split(','), sends, dispose))
			{
				return new ApiReply(ERR_TRADE_BADREQUEST, player.PlayerId, player.SessionId);
			}
			Trade trade = NewTrade(player, m_players[(int)request.GetLong("target_player_id")]);
			trade.Sends[0].AddRange(sends);
			trade.Wants[0].AddRange(wants);
			player.Values["TradeOnedayCount"] = sent + 1;
			return TradeResult(player, trade, dispose, null);
		}

		/// <summary>
		/// The receiver of an offer sends it back changed: his cards of send_card_index_list_csv (one for each card the
		/// offer asks for, -1 for none) go into the trade, and the receive_* lists become what he asks for; the sender then
		/// finishes it or not.
		/// </summary>
		private ApiReply TradeResend(Player player, ApiRequest request)
		{
			Trade trade = FindTrade(player, request);
			int side = trade != null ? trade.Side(player.PlayerId) : 0;
			List<Dictionary<string, object>> wants = Wants(request);
			if (trade == null || trade.State[side] != TRADE_RECEIVE || wants == null)
			{
				return new ApiReply(trade == null ? ERR_TRADE_GET : ERR_TRADE_BADREQUEST, player.PlayerId, player.SessionId);
			}
			string[] cards = request["send_card_index_list_csv"].Split(',').Where(index => index != "-1").ToArray();
			List<Dictionary<string, object>> sends = new List<Dictionary<string, object>>();
			List<object> dispose = new List<object>();
			if (cards.Length > 0 && !TakeGoods(player, cards.Select(index => ENTRY_CARD.ToString()).ToArray(), cards, cards.Select(index => "1").ToArray(), sends, dispose))
			{
				return new ApiReply(ERR_TRADE_BADREQUEST, player.PlayerId, player.SessionId);
			}
			trade.Sends[side].AddRange(sends);
			trade.Wants[side].Clear();
			trade.Wants[side].AddRange(wants);
			SetTradeState(trade, side, TRADE_RESEND, TRADE_RERECEIVE);
			return TradeResult(player, trade, dispose, null);
		}

		/// <summary>Either side calls off a trade under way: it is cancelled on both sides, and each takes back what it put in.</summary>
		private ApiReply TradeCancel(Player player, ApiRequest request)
		{
			Trade trade = FindTrade(player, request);
			if (trade == null || trade.State[trade.Side(player.PlayerId)] > TRADE_RERECEIVE)
			{
				return new ApiReply(trade == null ? ERR_TRADE_GET : ERR_TRADE_BADREQUEST, player.PlayerId, player.SessionId);
			}
			SetTradeState(trade, trade.Side(player.PlayerId), TRADE_CANCEL, TRADE_CANCEL);
			return TradeResult(player, trade, new List<object>(), null);
		}

		/// <summary>
		/// The side an offer came to (received or received back) finishes it: for each of the other side's asks, a card of
		/// card_index_list_csv of the asked template, or one the player already put in (entry_index_list_csv, an index in
		/// his own goods), or the items asked for, go into the trade. Then the trade is done on both sides.
		/// </summary>
		private ApiReply TradeEnd(Player player, ApiRequest request)
		{
			Trade trade = FindTrade(player, request);
			int side = trade != null ? trade.Side(player.PlayerId) : 0;
			if (trade == null || (trade.State[side] != TRADE_RECEIVE && trade.State[side] != TRADE_RERECEIVE))
			{
				return new ApiReply(trade == null ? ERR_TRADE_GET : ERR_TRADE_BADREQUEST, player.PlayerId, player.SessionId);
			}
			List<Dictionary<string, object>> asks = trade.Wants[1 - side];
			string[] cards = request["card_index_list_csv"].Split(',');
			string[] entries = request["entry_index_list_csv"].Split(',');
			List<string> types = new List<string>(), indexes = new List<string>(), values = new List<string>();
			for (int i = 0; i < asks.Count; i++)
			{
				int template = Convert.ToInt32(asks[i]["TemplateId"]);
				int entry, card;
				if (Convert.ToInt32(asks[i]["Type"]) == ENTRY_ITEM)
				{
					PlayerItem item;
					if (!player.Items.TryGetValue(template, out item))
					{
						return new ApiReply(ERR_TRADE_BADREQUEST, player.PlayerId, player.SessionId);
					}
					types.Add(ENTRY_ITEM.ToString());
					indexes.Add(item.Index.ToString());
					values.Add(Convert.ToString(asks[i]["Value"]));
				}
				else if (i < entries.Length && int.TryParse(entries[i], out entry) && entry >= 0)
				{
					if (entry >= trade.Sends[side].Count || Convert.ToInt32(trade.Sends[side][entry]["TemplateId"]) != template)
					{
						return new ApiReply(ERR_TRADE_BADREQUEST, player.PlayerId, player.SessionId);
					}
				}
				else if (i >= cards.Length || !int.TryParse(cards[i], out card) || !player.Cards.ContainsKey(card) || player.Cards[card].TemplateId != template)
				{
					return new ApiReply(ERR_TRADE_BADREQUEST, player.PlayerId, player.SessionId);
				}
				else
				{
					types.Add(ENTRY_CARD.ToString());
					indexes.Add(card.ToString());
					values.Add("1");
				}
			}
			List<Dictionary<string, object>> sends = new List<Dictionary<string, object>>();
			List<object> dispose = new List<object>();
			if (types.Count > 0 && !TakeGoods(player, types.ToArray(), indexes.ToArray(), values.ToArray(), sends, dispose))
			{
				return new ApiReply(ERR_TRADE_BADREQUEST, player.PlayerId, player.SessionId);
			}
			trade.Sends[side].AddRange(sends);
			SetTradeState(trade, side, TRADE_END, TRADE_END);
			return TradeResult(player, trade, dispose, null);
		}

		/// <summary>
		/// Takes out what the trade owes the player: when it is done, what the other side put in; when it was cancelled or
		/// ran out of time, what he put in himself. It comes as a present (to the present box), and the trade leaves his list.
		/// </summary>
		private ApiReply TradeGain(Player player, ApiRequest request)
		{
			Trade trade = FindTrade(player, request);
			int side = trade != null ? trade.Side(player.PlayerId) : 0;
			if (trade == null || trade.State[side] < TRADE_CANCEL)
			{
				return new ApiReply(trade == null ? ERR_TRADE_GET : ERR_TRADE_BADREQUEST, player.PlayerId, player.SessionId);
			}
			bool done = trade.State[side] == TRADE_END;
			List<Dictionary<string, object>> goods = trade.Sends[done ? 1 - side : side];
			Player other = m_players[trade.Other(player.PlayerId)];
			List<object> presents = new List<object>();
			if (goods.Count > 0)
			{
				Dictionary<string, object> present = new Dictionary<string, object>
				{
					{ "Type", done ? PRESENT_SENDTYPE_TRADE : PRESENT_SENDTYPE_TRADE_CANCEL }, { "Value0", other.PlayerId }, { "Value1", other.Get("PlayerIcon") },
					{ "PlayerName", other.Name }, { "Entries", new List<Dictionary<string, object>>(goods) }
				};
				PutPresent(player, present);
				presents.Add(m_seed.BuildRecord("RocPresentInfo", present));
				goods.Clear();
			}
			ApiReply reply = TradeResult(player, trade, new List<object>(), presents);
			trade.State[side] = 0;
			UpdateTradeCounts(player);
			if (trade.State[1 - side] == 0)
			{
				m_trades.Remove(trade);
			}
			return reply;
		}

		/// <summary>A new trade from sender to receiver, registered now (a second after any other between them), open TRADE_SECONDS.</summary>
		private Trade NewTrade(Player sender, Player receiver)
		{
			long date = UnixNow();
			while (m_trades.Exists(other => other.RegisterDate == date && (other.SenderId == sender.PlayerId || other.ReceiverId == sender.PlayerId)))
			{
				date++;
			}
			Trade trade = new Trade { SenderId = sender.PlayerId, ReceiverId = receiver.PlayerId, RegisterDate = date, DeleteDate = date + TRADE_SECONDS };
			m_trades.Add(trade);
			SetTradeState(trade, 0, TRADE_SEND, TRADE_RECEIVE);
			return trade;
		}

		/// <summary>Puts one side of a trade in a state and the other side in its state; the other side has news.</summary>
		private void SetTradeState(Trade trade, int side, int state, int otherState)
		{
			trade.State[side] = state;
			trade.State[1 - side] = otherState;
			trade.IsNew[side] = false;
			trade.IsNew[1 - side] = true;
			UpdateTradeCounts(m_players[trade.SenderId]);
			UpdateTradeCounts(m_players[trade.ReceiverId]);
		}

		/// <summary>The player's trades still on his list; those past their time under way have timed out.</summary>
		private List<Trade> PlayerTrades(Player player)
		{
			List<Trade> trades = m_trades.FindAll(trade => (trade.SenderId == player.PlayerId || trade.ReceiverId == player.PlayerId) && trade.State[trade.Side(player.PlayerId)] != 0);
			foreach (Trade trade in trades)
			{
				for (int side = 0; side < 2; side++)
				{
					if (UnixNow() > trade.DeleteDate && trade.State[side] >= TRADE_SEND && trade.State[side] <= TRADE_RERECEIVE)
					{
						trade.State[side] = TRADE_TIMEOUT;
					}
				}
			}
			return trades;
		}

		/// <summary>The player's trade with target_player_id of register_date; null when he has none.</summary>
		private Trade FindTrade(Player player, ApiRequest request)
		{
			return PlayerTrades(player).Find(trade => trade.Other(player.PlayerId) == request.GetLong("target_player_id") && trade.RegisterDate == request.GetLong("register_date"));
		}

		/// <summary>The numbers of offers received and of trades sent back that the player's records give, as the client counts them.</summary>
		private void UpdateTradeCounts(Player player)
		{
			List<Trade> trades = m_trades.FindAll(trade => trade.SenderId == player.PlayerId || trade.ReceiverId == player.PlayerId);
			player.Values["TradeRequestCount"] = trades.Count(trade => trade.State[trade.Side(player.PlayerId)] == TRADE_RECEIVE);
			player.Values["TradeAnswerCount"] = trades.Count(trade => trade.State[trade.Side(player.PlayerId)] == TRADE_RESEND);
		}

		/// <summary>What a trade asks for, from the receive_* lists (a card: template, level, personality; an item: template, count); null when they do not match up.</summary>
		private static List<Dictionary<string, object>> Wants(ApiRequest request)
		{
			string[][] lists = new[] { "type", "template_id", "value", "level", "personality" }.Select(name => request["receive_" + name + "_list_csv"].Split(',')).ToArray();
			List<Dictionary<string, object>> wants = new List<Dictionary<string, object>>();
			for (int i = 0; i < lists[0].Length; i++)
			{
				int[] values = new int[lists.Length];
				for (int list = 0; list < lists.Length; list++)
				{
					if (i >= lists[list].Length || !int.TryParse(lists[list][i], out values[list]))
					{
						return null;
					}
				}
				if (values[0] != ENTRY_CARD && values[0] != ENTRY_ITEM)
				{
					return null;
				}
				wants.Add(new Dictionary<string, object>
				{
					{ "Type", values[0] }, { "TemplateId", values[1] }, { "Value", values[2] }, { "CardLevel", values[3] }, { "CardPersonality", values[4] }
				});
			}
			return wants;
		}

		/// <summary>RocTradeEntry records of entries, each with its place (EntryIndex).</summary>
		private List<object> TradeEntries(List<Dictionary<string, object>> entries)
		{
			List<object> records = new List<object>();
			for (int i = 0; i < entries.Count; i++)
			{
				Dictionary<string, object> values = new Dictionary<string, object>(entries[i]);
				values["EntryIndex"] = i;
				records.Add(m_seed.BuildRecord("RocTradeEntry", values));
			}
			return records;
		}

		/// <summary>A trade call's result for the player: the trade, his state, what left him (dispose) and the presents it made.</summary>
		private ApiReply TradeResult(Player player, Trade trade, List<object> dispose, List<object> presents)
		{
			ApiReply reply = Reply(player);
			reply.Add("RocTradeResult", m_seed.BuildRecord("RocTradeResult", new Dictionary<string, object>
			{
				{ "TargetPlayerId", trade.Other(player.PlayerId) }, { "RegisterDate", trade.RegisterDate }, { "DeleteDate", trade.DeleteDate },
				{ "State", trade.State[trade.Side(player.PlayerId)] }, { "PresentList", presents ?? new List<object>() }, { "DisposeList", dispose }
			}));
			return reply;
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

		/// <summary>A name or text as the client reads other players' names: Base64 of UTF-8.</summary>
		private static string Base64Name(string text)
		{
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
		}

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
