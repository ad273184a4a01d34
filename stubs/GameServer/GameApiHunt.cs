// Game server stand-in: the hunt's calls (the grounds and their movies, starting and ending a hunt, the retry of an unfinished
// one, the result screen's sale and present of won cards).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
	/// <summary>
	/// The hunt's calls. Seed section "hunt":
	///   retry_seconds  how long after its start an unfinished hunt may be started again (hunt_retry_start)
	///   grounds        by hunt template id, the ground's RocHunt values (an event ground's period, its movie offer)
	///   movies         by hunt template id, the URL of the movie its ground offers (hunt_movie_play)
	///   lots           by hunt template id, the hunt's lot: "cards" (RocHuntCard values, HuntCardIndex = the place in
	///                  the list), "charity" (the card given when nothing is killed; its index follows the cards),
	///                  "gimmick_count" (how many gimmick icons may appear), "drums" (the casino's drums, RocCasinoDrum values,
	///                  one for each medal card in turn) and "fever_target" (the index of the card a fever hunt aims at)
	///   fever_points   by Tm_card rarity, what a card won in a fever hunt adds to the player's fever gauge of the ground
	/// and the table Tm_hunt_ticket, the price of a ground's courses bought with coins or an item (count coins, or count of
	/// the item ticket_template_id), which hunt_start takes first (TakeHuntPrice).
	/// hunt_start starts the ground's hunt with its lot; hunt_end gives the lot's cards whose indexes it sends (each once,
	/// the charity card only alone) as new cards, and a card's equip (IsEquipped0, IsEquipped0TemplateId) as a new equip,
	/// and ends the hunt. A hunt started and not ended is offered by hunt_retry_get and started again with the same lot by
	/// hunt_retry_start until retry_seconds have passed. The result screen's calls: card_sell (the card menu's, in
	/// GameApiCardMenu.cs) sells cards for their rarity's sell_value; friend_present_hunt sends a rare card (rarity 2 or
	/// more, enable_hunt_present, tradable) won in the last hunt to one of the player's friends, once a card: a copy of it
	/// goes to the friend's present box, and the friend's PresentHuntCount rises.
	/// hunt_movie_play shows a ground's movie once: its URL, and the ground no longer offers it to that player.
	/// A fever hunt is one on an upper course of a ground whose fever (its grounds values HuntfeverStartDatetime to
	/// HuntfeverEndDatetime) runs: its hunt_start tells the place of the lot's fever_target (HuntfeverTargetCardCount, 1 the
	/// first card), and its hunt_end adds the won cards' fever_points to the player's gauge of the ground (HuntfeverGauge of
	/// its RocHunt), telling the gauge before and after (HuntfeverStatus Reached); other hunts tell no fever.
	/// </summary>
	public partial class GameApi
	{
		// Use types of the upper (special) courses (ServerDefine.HUNT_USETYPE_SPECIAL, _COIN_FIRST, _COIN, _EVENTSPECIALTICKET,
		// _EVENTCOIN): RocHuntEnd.Course and RocHuntRetryGet.Course are 1 for them, 0 for the normal courses.
		private static readonly int[] SPECIAL_USE_TYPES = { 2, 3, 4, 7, 8 };

		// Use types paid with the player's own passes and tickets, one a hunt (HUNT_USETYPE_FREE, _NORMAL, _SPECIAL): the
		// player value taken and its RocValueInfo type; the tutorial's (HUNT_USETYPE_TUTORIAL) costs nothing; the coin
		// courses (_COIN_FIRST, _COIN, _EVENTCOIN) cost their Tm_hunt_ticket row's coins, the others its item.
		private static readonly string[] TICKET_VALUES = { "CanFreeHunt", "NormalTicketCount", "SpecialTicketCount" };
		private static readonly int[] TICKET_VALUE_TYPES = { 3, 4, 5 };
		private const int HUNT_USETYPE_TUTORIAL = 6;
		private static readonly int[] COIN_USE_TYPES = { 3, 4, 8 };
		// The coin values (RocValueInfo types: VALUE_INFO_COIN, _COINPRESENTED, _COINPURCHASED) a coin course changes.
		private static readonly string[] COIN_VALUES = { "Coin", "CoinPresented", "CoinPurchased" };
		private static readonly int[] COIN_VALUE_TYPES = { 7, 13, 14 };
		private const uint ERR_HUNT_INSUFFICIENT_TICKET = 0x8038;
		private const uint ERR_HUNT_INSUFFICIENT_FREE = 0x8039;
		private const uint ERR_PLAYER_INSUFFICIENT_COIN_CONTINUE = 0x8099;
		private const int PRESENT_SENDTYPE_FRIEND_HUNT = 21;
		// RocHuntEnd.HuntfeverStatus of a fever hunt (GameDefine.HuntFeverStatusType.Reached: the result shows the gauge).
		private const int HUNTFEVER_STATUS_REACHED = 2;

		/// <summary>The lowest Tm_card rarity a hunt card may be presented to a friend with (★★★, the result's silver).</summary>
		private const int PRESENT_RARITY_MIN = 2;

		partial void RegisterHunt()
		{
			m_handlers["hunt_get_list"] = (player, request) => HuntGetList(player);
			m_handlers["hunt_start"] = HuntStart;
			m_handlers["hunt_end"] = HuntEnd;
			m_handlers["hunt_retry_get"] = HuntRetryGet;
			m_handlers["hunt_retry_start"] = HuntRetryStart;
			m_handlers["friend_present_hunt"] = FriendPresentHunt;
			m_handlers["hunt_movie_play"] = HuntMoviePlay;
		}

		/// <summary>
		/// The hunting grounds: a RocHunt for each row of the seed's Tm_hunt (with the cards the player has won there), in
		/// the player's RocHuntList.
		/// </summary>
		private ApiReply HuntGetList(Player player)
		{
			ApiReply reply = Reply(player);
			reply.Add("RocHuntList", BuildHuntList(player));
			return reply;
		}

		/// <summary>The player's RocHuntList: a RocHunt for each Tm_hunt row, with the cards won there.</summary>
		private List<object> BuildHuntList(Player player)
		{
			List<object> hunts = new List<object>();
			JsonElement rows;
			int id = m_seed.GetColumn("Tm_hunt", "hunt_template_id");
			if (m_seed.TryGetTable("Tm_hunt", out rows))
			{
				foreach (JsonElement row in rows.EnumerateArray())
				{
					hunts.Add(BuildHunt(player, row[id].GetInt32()));
				}
			}
			Dictionary<string, object> values = new Dictionary<string, object>(player.Values);
			values["HuntList"] = hunts;
			return m_seed.BuildRecord("RocHuntList", values);
		}

		/// <summary>
		/// A ground's RocHunt: its seed values (grounds), the cards the player has won there, and no movie offer once the
		/// player has watched it.
		/// </summary>
		private List<object> BuildHunt(Player player, int huntId)
		{
			Dictionary<string, object> hunt = new Dictionary<string, object>();
			JsonElement ground;
			if (TryGetHuntSection("grounds", huntId, out ground))
			{
				foreach (JsonProperty value in ground.EnumerateObject())
				{
					hunt[value.Name] = value.Value;
				}
			}
			hunt["HuntId"] = huntId;
			hunt["HuntfeverGauge"] = player.HuntFeverGauges.GetValueOrDefault(huntId);
			if (player.HuntMoviesWatched.Contains(huntId))
			{
				hunt["IsSetMovie"] = 0;
			}
			AddCompleteCards(player, huntId, hunt);
			return m_seed.BuildRecord("RocHunt", hunt);
		}

		/// <summary>
		/// The movie of hunt_id's ground (RocMoviePlay: its URL), and the ground without its movie offer (RocHunt). A ground
		/// offering no movie now, or one the player has watched: a hunt request error.
		/// </summary>
		private ApiReply HuntMoviePlay(Player player, ApiRequest request)
		{
			int huntId = (int)request.GetLong("hunt_id");
			JsonElement ground;
			JsonElement url;
			long now = UnixNow();
			if (!TryGetHuntSection("grounds", huntId, out ground) || !TryGetHuntSection("movies", huntId, out url)
				|| ground.GetProperty("IsSetMovie").GetInt32() == 0 || now < ground.GetProperty("MovieDatetimeStart").GetInt64()
				|| now > ground.GetProperty("MovieDatetimeEnd").GetInt64() || !player.HuntMoviesWatched.Add(huntId))
			{
				return new ApiReply(ResultCode.ERR_HUNT_BADREQUEST, player.PlayerId, player.SessionId);
			}
			ApiReply reply = Reply(player);
			reply.Add("RocMoviePlay", m_seed.BuildRecord("RocMoviePlay", new Dictionary<string, object> { { "MovieUrl", url.GetString() } }));
			reply.Add("RocHunt", BuildHunt(player, huntId));
			return reply;
		}

		/// <summary>
		/// Starts the hunt of hunt_id (a Tm_hunt row with a lot) with the course use_type, whose price is taken: the
		/// player's pending hunt, and its lot in RocHuntStart (UseValue: what the price changed). A price the player cannot
		/// pay: its error, and no hunt.
		/// </summary>
		private ApiReply HuntStart(Player player, ApiRequest request)
		{
			int huntId = (int)request.GetLong("hunt_id");
			JsonElement lot;
			if (!TryGetHuntSection("lots", huntId, out lot))
			{
				return new ApiReply(ResultCode.ERR_HUNT_BADREQUEST, player.PlayerId, player.SessionId);
			}
			List<object> used = new List<object>();
			uint paid = TakeHuntPrice(player, huntId, (int)request.GetLong("use_type"), (int)request.GetLong("ticket_item_index"), used);
			if (paid != ResultCode.SUCCESS)
			{
				return new ApiReply(paid, player.PlayerId, player.SessionId);
			}
			Player.PendingHunt hunt = new Player.PendingHunt();
			hunt.HuntId = huntId;
			hunt.UseType = (int)request.GetLong("use_type");
			hunt.StartTime = UnixNow();
			hunt.RetryToken = m_random.Next().ToString("x8");
			foreach (JsonElement card in lot.GetProperty("cards").EnumerateArray())
			{
				hunt.Cards.Add(card);
			}
			hunt.Cards.Add(lot.GetProperty("charity"));
			player.Hunt = hunt;
			ApiReply reply = Reply(player);
			reply.Add("RocHuntStart", BuildHuntStart(player, lot, used));
			return reply;
		}

		/// <summary>
		/// Takes the price of the course useType of the ground huntId from the player, with the RocValueInfo of each value
		/// it changes into used: a pass or ticket (TICKET_VALUES), the coins of the course's Tm_hunt_ticket row (free coins
		/// first; the ground's list then tells IsConsumedCoin), or its count of the row's item, which ticket_item_index
		/// must name. SUCCESS when paid; else, with nothing taken, the insufficient ticket, pass or coins error (codes the
		/// client goes on after, to its own refusal), or a hunt request error for a course the ground does not offer.
		/// </summary>
		private uint TakeHuntPrice(Player player, int huntId, int useType, int itemIndex, List<object> used)
		{
			if (useType == HUNT_USETYPE_TUTORIAL)
			{
				return ResultCode.SUCCESS;
			}
			if (useType >= 0 && useType < TICKET_VALUES.Length)
			{
				long held = Convert.ToInt64(player.Get(TICKET_VALUES[useType]));
				if (held < 1)
				{
					return useType == 0 ? ERR_HUNT_INSUFFICIENT_FREE : ERR_HUNT_INSUFFICIENT_TICKET;
				}
				player.Values[TICKET_VALUES[useType]] = held - 1;
				used.Add(BuildValueInfo(TICKET_VALUE_TYPES[useType], 0, 0, held - 1, held));
				return ResultCode.SUCCESS;
			}
			JsonElement rows;
			m_seed.TryGetTable("Tm_hunt_ticket", out rows);
			int huntColumn = m_seed.GetColumn("Tm_hunt_ticket", "hunt_template_id");
			int useColumn = m_seed.GetColumn("Tm_hunt_ticket", "use_type");
			JsonElement row = rows.EnumerateArray().FirstOrDefault(ticket => ticket[huntColumn].GetInt32() == huntId && ticket[useColumn].GetInt32() == useType);
			if (row.ValueKind == JsonValueKind.Undefined)
			{
				return ResultCode.ERR_HUNT_BADREQUEST;
			}
			int price = GetInt("Tm_hunt_ticket", row, "count");
			if (Array.IndexOf(COIN_USE_TYPES, useType) >= 0)
			{
				long[] old = COIN_VALUES.Select(name => Convert.ToInt64(player.Get(name))).ToArray();
				if (!SpendCoins(player, price))
				{
					return ERR_PLAYER_INSUFFICIENT_COIN_CONTINUE;
				}
				for (int i = 0; i < COIN_VALUES.Length; i++)
				{
					used.Add(BuildValueInfo(COIN_VALUE_TYPES[i], 0, 0, Convert.ToInt64(player.Get(COIN_VALUES[i])), old[i]));
				}
				player.Values["IsConsumedCoin"] = 1;
				return ResultCode.SUCCESS;
			}
			PlayerItem ticket = FindItemByIndex(player, itemIndex);
			if (ticket == null || ticket.TemplateId != GetInt("Tm_hunt_ticket", row, "ticket_template_id") || !ConsumeItem(player, ticket.TemplateId, price))
			{
				return ERR_HUNT_INSUFFICIENT_TICKET;
			}
			used.Add(BuildValueInfo(VALUE_ITEM, ticket.TemplateId, ticket.Index, ticket.Count, ticket.Count + price));
			return ResultCode.SUCCESS;
		}

		/// <summary>
		/// Ends the pending hunt of hunt_id: the cards of card_index_list_csv are won (RocHuntEnd), and the hunt is no
		/// longer pending; the kills count for the running campaign quest and the board's hunt quest, whose new states come
		/// with the reply (RocQuestList, and the campaign quest sent) for the result's clear notice. No such hunt: a hunt
		/// request error; an index not in the lot, sent twice, or the charity card with others: an invalid index.
		/// </summary>
		private ApiReply HuntEnd(Player player, ApiRequest request)
		{
			Player.PendingHunt hunt = player.Hunt;
			if (hunt == null || hunt.HuntId != request.GetLong("hunt_id"))
			{
				return new ApiReply(ResultCode.ERR_HUNT_BADREQUEST, player.PlayerId, player.SessionId);
			}
			List<int> won = WonHuntCards(hunt, request["card_index_list_csv"]);
			if (won == null)
			{
				return new ApiReply(ResultCode.ERR_HUNT_END_INVALID_INDEX, player.PlayerId, player.SessionId);
			}
			player.Hunt = null;
			player.LastHunt = hunt;
			SortedSet<int> complete;
			if (!player.HuntWonCards.TryGetValue(hunt.HuntId, out complete))
			{
				complete = new SortedSet<int>();
				player.HuntWonCards[hunt.HuntId] = complete;
			}
			List<object> cards = new List<object>();
			List<object> equips = new List<object>();
			List<int> templateIds = new List<int>();
			foreach (int index in won)
			{
				JsonElement card = hunt.Cards[index];
				int templateId = card.GetProperty("CardTemplateId").GetInt32();
				JsonElement value;
				int personality = card.TryGetProperty("Personality", out value) ? value.GetInt32() : 0;
				PlayerCard given = AddCard(player, templateId, personality);
				cards.Add(BuildCardRecord(player, given));
				if (card.TryGetProperty("IsEquipped0", out value) && value.GetInt32() == 1)
				{
					equips.Add(BuildEquipRecord(AddEquip(player, card.GetProperty("IsEquipped0TemplateId").GetInt32())));
				}
				complete.Add(templateId);
				templateIds.Add(templateId);
				hunt.Won[index] = given;
			}
			CountCampaignHunt(player, request, templateIds);
			// The charity card (the lot's last, won only alone) is no kill.
			CountQuestHunt(player, request, hunt.HuntId, won.Contains(hunt.Cards.Count - 1) ? new List<int>() : templateIds);

			Dictionary<string, object> values = new Dictionary<string, object>();
			values["CardList"] = cards;
			values["EquipList"] = equips;
			values["Course"] = Course(hunt.UseType);
			if (IsFeverHunt(hunt))
			{
				int before = player.HuntFeverGauges.GetValueOrDefault(hunt.HuntId);
				JsonElement section;
				m_seed.TryGetSection("hunt", out section);
				JsonElement points = section.GetProperty("fever_points");
				int after = before
					+ templateIds.Sum(id => points[GetInt("Tm_card", GetTableRow("Tm_card", "card_template_id", id), "rarity")].GetInt32());
				player.HuntFeverGauges[hunt.HuntId] = after;
				values["HuntfeverStatus"] = HUNTFEVER_STATUS_REACHED;
				values["HuntfeverGaugeBefore"] = before;
				values["HuntfeverGaugeAfter"] = after;
			}
			AddCompleteCards(player, hunt.HuntId, values);
			ApiReply reply = Reply(player, "RocPlayerSync", "RocQuestList");
			reply.Add("RocHuntEnd", m_seed.BuildRecord("RocHuntEnd", values));
			PlayerCampaignQuest campaignQuest;
			if (player.CampaignQuests.TryGetValue((int)request.GetLong("campaign_quest_id"), out campaignQuest))
			{
				reply.Add("RocCampaignQuest", BuildCampaignQuestRecord(player, campaignQuest));
			}
			return reply;
		}

		/// <summary>
		/// The player's unfinished hunt (RocHuntRetryGet: its template id, course, retry limit and token); a success
		/// without it when there is none.
		/// </summary>
		private ApiReply HuntRetryGet(Player player, ApiRequest request)
		{
			ApiReply reply = Reply(player);
			if (player.Hunt != null)
			{
				reply.Add("RocHuntRetryGet", m_seed.BuildRecord("RocHuntRetryGet", new Dictionary<string, object>
				{
					{ "HuntTemplateId", player.Hunt.HuntId }, { "Course", Course(player.Hunt.UseType) },
					{ "RetryLimitDatetime", RetryLimit(player.Hunt) }, { "RetryToken", player.Hunt.RetryToken }
				}));
			}
			return reply;
		}

		/// <summary>
		/// Starts the unfinished hunt of hunt_id and retry_token again with its lot (RocHuntStart, after the grounds'
		/// RocHuntList, which a client coming from the title has not loaded yet). Another hunt or token:
		/// a hunt request error; past its retry limit: the retry time-over error, and the hunt is dropped.
		/// </summary>
		private ApiReply HuntRetryStart(Player player, ApiRequest request)
		{
			Player.PendingHunt hunt = player.Hunt;
			JsonElement lot;
			if (hunt == null || hunt.HuntId != request.GetLong("hunt_id") || hunt.RetryToken != request["retry_token"] || !TryGetHuntSection("lots", hunt.HuntId, out lot))
			{
				return new ApiReply(ResultCode.ERR_HUNT_BADREQUEST, player.PlayerId, player.SessionId);
			}
			if (UnixNow() > RetryLimit(hunt))
			{
				player.Hunt = null;
				return new ApiReply(ResultCode.ERR_HUNT_RETRY_TIME_OVER, player.PlayerId, player.SessionId);
			}
			ApiReply reply = Reply(player);
			reply.Add("RocHuntList", BuildHuntList(player));
			reply.Add("RocHuntStart", BuildHuntStart(player, lot, new List<object>()));
			return reply;
		}

		/// <summary>
		/// RocHuntStart of a lot: its cards (indexed by place), the charity card, the gimmick count, the casino's drums, the
		/// won cards, what the start's price changed (used), and in a fever hunt the place of its target card.
		/// </summary>
		private List<object> BuildHuntStart(Player player, JsonElement lot, List<object> used)
		{
			List<object> cards = new List<object>();
			for (int i = 0; i < player.Hunt.Cards.Count; i++)
			{
				Dictionary<string, object> card = new Dictionary<string, object>();
				foreach (JsonProperty value in player.Hunt.Cards[i].EnumerateObject())
				{
					card[value.Name] = value.Value;
				}
				card["HuntCardIndex"] = i;
				cards.Add(m_seed.BuildRecord("RocHuntCard", card));
			}
			Dictionary<string, object> values = new Dictionary<string, object>();
			values["CardList"] = cards.GetRange(0, cards.Count - 1);
			values["CardCharity"] = cards.GetRange(cards.Count - 1, 1);
			values["GimmickCount"] = lot.GetProperty("gimmick_count");
			values["UseValue"] = used;
			JsonElement entries;
			if (lot.TryGetProperty("drums", out entries))
			{
				values["CasinoDrumList"] = entries.EnumerateArray().Select(drum => (object)m_seed.BuildRecord("RocCasinoDrum",
					drum.EnumerateObject().ToDictionary(value => value.Name, value => (object)value.Value))).ToList();
			}
			if (IsFeverHunt(player.Hunt) && lot.TryGetProperty("fever_target", out entries))
			{
				values["HuntfeverTargetCardCount"] = entries.GetInt32() + 1;
			}
			AddCompleteCards(player, player.Hunt.HuntId, values);
			return m_seed.BuildRecord("RocHuntStart", values);
		}

		/// <summary>
		/// The lot's card indexes in csv; null when an index is not in the lot, comes twice, or is the charity card (the
		/// last) among others.
		/// </summary>
		private static List<int> WonHuntCards(Player.PendingHunt hunt, string csv)
		{
			List<int> won = new List<int>();
			HashSet<int> seen = new HashSet<int>();
			string[] indexes = csv.Split(',', StringSplitOptions.RemoveEmptyEntries);
			foreach (string text in indexes)
			{
				int index;
				if (!int.TryParse(text, out index) || index < 0 || index >= hunt.Cards.Count || !seen.Add(index)
					|| (index == hunt.Cards.Count - 1 && indexes.Length > 1))
				{
					return null;
				}
				won.Add(index);
			}
			return won;
		}

		/// <summary>
		/// Sends the card of hunt_card_index won in the last hunt (hunt_template_id) to the friend target_player_id: the
		/// card must be rare enough (PRESENT_RARITY_MIN), enable_hunt_present and tradable, and each card goes once. Else
		/// a bad request. A copy of the card as the player holds it goes to the friend's present box, from the player, and
		/// the player's count of cards presented to that friend (PresentHuntCount of the link) rises.
		/// </summary>
		private ApiReply FriendPresentHunt(Player player, ApiRequest request)
		{
			Player.PendingHunt hunt = player.LastHunt;
			int index = (int)request.GetLong("hunt_card_index");
			if (hunt == null || hunt.HuntId != request.GetLong("hunt_template_id") || !hunt.Won.ContainsKey(index) || hunt.Presented.Contains(index)
				|| !IsFriend(player, (int)request.GetLong("target_player_id")))
			{
				return new ApiReply(ResultCode.ERR_PLAYER_BADREQUEST, player.PlayerId, player.SessionId);
			}
			JsonElement template = GetTableRow("Tm_card", "card_template_id", hunt.Cards[index].GetProperty("CardTemplateId").GetInt32());
			if (GetInt("Tm_card", template, "rarity") < PRESENT_RARITY_MIN || GetInt("Tm_card", template, "enable_hunt_present") == 0
				|| GetInt("Tm_card", template, "disable_trade") != 0)
			{
				return new ApiReply(ResultCode.ERR_PLAYER_BADREQUEST, player.PlayerId, player.SessionId);
			}
			hunt.Presented.Add(index);
			Dictionary<string, object> link = player.FriendLinks[(int)request.GetLong("target_player_id")];
			link["PresentHuntCount"] = Convert.ToInt32(link.GetValueOrDefault("PresentHuntCount", 0)) + 1;
			link["PresentHuntUpdateDate"] = UnixNow();
			PutPresent(m_players[(int)request.GetLong("target_player_id")], new Dictionary<string, object>
			{
				{ "Type", PRESENT_SENDTYPE_FRIEND_HUNT }, { "Value0", player.PlayerId }, { "Value1", player.Get("PlayerIcon") }, { "PlayerName", player.Name },
				{ "Entries", new List<Dictionary<string, object>> { CardEntry(hunt.Won[index]) } }
			});
			return Reply(player);
		}

		/// <summary>Whether the player id is one of the player's friends (a friend link in the friend state).</summary>
		private static bool IsFriend(Player player, int playerId)
		{
			Dictionary<string, object> link;
			return player.FriendLinks.TryGetValue(playerId, out link) && Convert.ToInt32(link["State"]) == FRIEND_FRIEND;
		}

		/// <summary>The card template ids won in the hunt (CompleteCardIdList) and their count, into values.</summary>
		private static void AddCompleteCards(Player player, int huntId, Dictionary<string, object> values)
		{
			SortedSet<int> complete;
			List<object> ids = new List<object>();
			if (player.HuntWonCards.TryGetValue(huntId, out complete))
			{
				ids.AddRange(complete.Cast<object>());
			}
			values["CompleteCardIdList"] = ids;
			values["CompleteCardTotal"] = ids.Count;
		}

		/// <summary>The entry of a hunt template id in a part (lots, grounds, movies) of the seed's hunt section.</summary>
		private bool TryGetHuntSection(string part, int huntId, out JsonElement entry)
		{
			entry = default(JsonElement);
			JsonElement hunt;
			JsonElement entries;
			return m_seed.TryGetSection("hunt", out hunt) && hunt.TryGetProperty(part, out entries) && entries.TryGetProperty(huntId.ToString(), out entry);
		}

		private long RetryLimit(Player.PendingHunt hunt)
		{
			JsonElement section;
			m_seed.TryGetSection("hunt", out section);
			return hunt.StartTime + section.GetProperty("retry_seconds").GetInt64();
		}

		/// <summary>
		/// Whether the hunt is a fever hunt: on an upper course of a ground whose fever (its grounds values) runs now.
		/// </summary>
		private bool IsFeverHunt(Player.PendingHunt hunt)
		{
			JsonElement ground;
			JsonElement end;
			long now = UnixNow();
			return Course(hunt.UseType) == 1 && TryGetHuntSection("grounds", hunt.HuntId, out ground) && ground.TryGetProperty("HuntfeverEndDatetime", out end)
				&& ground.GetProperty("HuntfeverStartDatetime").GetInt64() <= now && now <= end.GetInt64();
		}

		private static int Course(int useType)
		{
			return Array.IndexOf(SPECIAL_USE_TYPES, useType) >= 0 ? 1 : 0;
		}
	}
}
