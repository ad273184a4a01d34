// Game server stand-in: the shop calls (the coin shop: bonus event, age registration, Google Play purchases; recovery: medicine
// use and buying with coins; the medal exchange).
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace GameServer
{
	/// <summary>
	/// The coin shop. coin_bonus_event answers the bonus item event that runs (the seed's coin_bonus_item_event: its
	/// template_id, a row of Tm_bonus_item_event, and end_datetime; none without the section), with the player's coins and
	/// this month's spending; user_register_birth_datetime keeps the age bracket the client sends (RocLogin.BirthDatetime).
	/// coin_purchase_googleplay checks a store receipt (its product a row of the seed's Tm_android_shop_list, the same
	/// substring match as the client's, its signature the stand-in store's, its order not sent before) and credits the row's
	/// coin_0 coins as purchased coins; the price paid adds to this month's spending (PurchaseMonth, Japan time). While the
	/// bonus item event runs, each interval_coin coins bought give its next bonus (the Tm_bonus_item row of that bonus_index,
	/// then its bonus_index 0 row each time) to the present box.
	///
	/// Recovery: item_use of a healing item (Tm_item type 0) takes one and raises the energy (NowHp, with the time
	/// recovery since HealingHpDate as the client counts it: a point each 180 s up to MaxHp) by the item's value, up to
	/// MaxHp, and restarts the recovery clock; of an ammunition pack (type 11) it takes one and adds the item's value to the
	/// co-op hunt's ammunition (UseAmmunitionPack). coin_consume sells the Tm_coin_shop_list row of item_template_id for its
	/// coin price (free coins, CoinPresented, go first) and gives its gain; too few coins are refused.
	///
	/// Medal exchange: medal_get_medal_shop_list lists the player's exchanges of the seed's Tm_medal_shop_list offers
	/// (RocMedalShop: the offer and how many times); medal_consume takes an offer's price in medals, gives its gain, and is
	/// refused when the player has too few medals or a limited offer is used up.
	///
	/// A gain (coin shop row or medal offer) is an item (through the inventory's AddItem), arena tickets or a gear (AddEquip).
	/// Replies carry the player's items (RocItemList) and values (RocPlayerSync, RocPlayerAsync) they change.
	/// </summary>
	public partial class GameApi
	{
		private const uint ERR_PURCHASE_BADREQUEST = 0x8055;
		private const uint ERR_PURCHASE_EXISTS = 0x8058;
		private const uint ERR_PLAYER_INSUFFICIENT_COIN = 0x8012;
		private const uint ERR_ITEM_GET = 0x8021;
		private const uint ERR_ITEM_USE_TYPE = 0x8023;
		private const uint ERR_BUY_ITEM_NO_ITEM = 0x8027;
		private const uint ERR_SHOP_BADREQUEST = 0x8077;
		private const uint ERR_SHOP_LIMIT = 0x8079;
		private const uint ERR_PLAYER_INSUFFICIENT_MEDAL = 0x8097;
		// Tm_item type of healing items (ServerDefine.ITEM_TYPE_HEALING).
		private const int ITEM_TYPE_HEALING = 0;
		// Tm_item type of ammunition packs (ServerDefine.ITEM_TYPE_AMMUNITION_PACK).
		private const int ITEM_TYPE_AMMUNITION_PACK = 0x0B;
		// ServerDefine.PRESENT_TYPE_*: what a shop row or medal offer gives.
		private const int PRESENT_TYPE_ITEM = 2;
		private const int PRESENT_TYPE_COLOSSEUM_TICKET = 6;
		private const int PRESENT_TYPE_EQUIP = 12;
		/// <summary>ServerDefine.PRESENT_SENDTYPE_COIN_BONUS_EVENT_ITEM: a present of the coin shop's bonus item event.</summary>
		private const int PRESENT_SENDTYPE_COIN_BONUS_EVENT_ITEM = 0x22;

		partial void RegisterShop()
		{
			m_handlers["coin_bonus_event"] = CoinBonusEvent;
			m_handlers["user_register_birth_datetime"] = UserRegisterBirthDatetime;
			m_handlers["coin_purchase_googleplay"] = CoinPurchaseGoogleplay;
			m_handlers["item_use"] = ItemUse;
			m_handlers["coin_consume"] = CoinConsume;
			m_handlers["medal_get_medal_shop_list"] = MedalGetMedalShopList;
			m_handlers["medal_consume"] = MedalConsume;
		}

		private ApiReply CoinBonusEvent(Player player, ApiRequest request)
		{
			RefreshPurchaseMonth(player);
			List<object> items = new List<object>();
			JsonElement bonusEvent;
			int interval;
			if (TryGetBonusItemEvent(out bonusEvent, out interval))
			{
				JsonElement next;
				long reached = player.BonusItemCoins / interval;
				items.Add(m_seed.BuildRecord("RocCoinBonusEventItem", new Dictionary<string, object>
				{
					{ "BonusItemEventTemplateId", bonusEvent.GetProperty("template_id").GetInt32() },
					{ "EndDatetime", bonusEvent.GetProperty("end_datetime").GetInt64() },
					{ "NextIndex", TryGetBonusItem(bonusEvent, reached + 1, out next) ? reached + 1 : 0 },
					{ "NextPurchase", interval - player.BonusItemCoins % interval }
				}));
			}
			ApiReply reply = Reply(player, "RocPlayerAsync");
			reply.Add("RocCoinBonusEvent", m_seed.BuildRecord("RocCoinBonusEvent", new Dictionary<string, object> { { "BonusEventItem", items } }));
			return reply;
		}

		/// <summary>The bonus item event that runs (the seed's coin_bonus_item_event) and its interval_coin; false when none runs.</summary>
		private bool TryGetBonusItemEvent(out JsonElement bonusEvent, out int interval)
		{
			JsonElement row;
			interval = 0;
			if (!m_seed.TryGetSection("coin_bonus_item_event", out bonusEvent)
				|| !m_seed.TryGetRow("Tm_bonus_item_event", "bonus_item_event_template_id", bonusEvent.GetProperty("template_id").GetInt32(), out row))
			{
				return false;
			}
			interval = GetInt("Tm_bonus_item_event", row, "interval_coin");
			return true;
		}

		/// <summary>The event's Tm_bonus_item row of a bonus_index; false when it has none.</summary>
		private bool TryGetBonusItem(JsonElement bonusEvent, long bonusIndex, out JsonElement found)
		{
			const string TABLE = "Tm_bonus_item";
			foreach (JsonElement row in TableRows(TABLE, "bonus_item_event_template_id", bonusEvent.GetProperty("template_id").GetInt32()))
			{
				if (GetInt(TABLE, row, "bonus_index") == bonusIndex)
				{
					found = row;
					return true;
				}
			}
			found = default(JsonElement);
			return false;
		}

		/// <summary>
		/// Counts coins bought toward the bonus item event that runs, and puts each bonus they reach in the present box.
		/// </summary>
		private void GiveBonusItems(Player player, long coins)
		{
			const string TABLE = "Tm_bonus_item";
			JsonElement bonusEvent;
			int interval;
			if (!TryGetBonusItemEvent(out bonusEvent, out interval))
			{
				return;
			}
			for (long step = player.BonusItemCoins / interval + 1; step <= (player.BonusItemCoins + coins) / interval; step++)
			{
				JsonElement row;
				if (TryGetBonusItem(bonusEvent, step, out row) || TryGetBonusItem(bonusEvent, 0, out row))
				{
					Dictionary<string, object> bonus = new Dictionary<string, object>
					{
						{ "Type", GetInt(TABLE, row, "present_type") }, { "TemplateId", GetInt(TABLE, row, "present_template_id") },
						{ "Value", GetInt(TABLE, row, "present_value") }
					};
					PutPresent(player, new Dictionary<string, object>
					{
						{ "Type", PRESENT_SENDTYPE_COIN_BONUS_EVENT_ITEM }, { "Entries", new List<Dictionary<string, object>> { bonus } }
					});
				}
			}
			player.BonusItemCoins += coins;
		}

		private ApiReply UserRegisterBirthDatetime(Player player, ApiRequest request)
		{
			player.Values["BirthDatetime"] = request.GetLong("birth_datetime");
			return Reply(player, "RocLogin");
		}

		private ApiReply CoinPurchaseGoogleplay(Player player, ApiRequest request)
		{
			string receipt = request["receipt"];
			string productId;
			string orderId;
			try
			{
				JsonElement purchase = JsonDocument.Parse(receipt).RootElement;
				productId = purchase.GetProperty("productId").GetString();
				orderId = purchase.GetProperty("orderId").GetString();
			}
			catch (Exception e) when (e is JsonException || e is InvalidOperationException || e is System.Collections.Generic.KeyNotFoundException)
			{
				return new ApiReply(ERR_PURCHASE_BADREQUEST, player.PlayerId, player.SessionId);
			}
			string signature = Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(receipt)));
			long coins = ShopCoins(productId);
			if (coins <= 0 || request["signature"] != signature)
			{
				return new ApiReply(ERR_PURCHASE_BADREQUEST, player.PlayerId, player.SessionId);
			}
			if (!player.PurchaseOrders.Add(orderId))
			{
				return new ApiReply(ERR_PURCHASE_EXISTS, player.PlayerId, player.SessionId);
			}

			long quantity = request.GetLong("quantity");
			RefreshPurchaseMonth(player);
			player.Values["Coin"] = Convert.ToInt64(player.Get("Coin")) + coins * quantity;
			player.Values["CoinPurchased"] = Convert.ToInt64(player.Get("CoinPurchased")) + coins * quantity;
			player.Values["PurchaseMonth"] = Convert.ToInt64(player.Get("PurchaseMonth")) + request.GetLong("unitprice") * quantity;
			GiveBonusItems(player, coins * quantity);
			return Reply(player, "RocPlayerAsync");
		}

		private ApiReply ItemUse(Player player, ApiRequest request)
		{
			PlayerItem item = FindItemByIndex(player, (int)request.GetLong("item_index"));
			JsonElement row;
			if (item == null || !m_seed.TryGetRow("Tm_item", "item_template_id", item.TemplateId, out row))
			{
				return new ApiReply(ERR_ITEM_GET, player.PlayerId, player.SessionId);
			}
			int type = GetInt("Tm_item", row, "type");
			if (type == ITEM_TYPE_AMMUNITION_PACK)
			{
				return UseAmmunitionPack(player, item.TemplateId, GetInt("Tm_item", row, "value"));
			}
			if (type != ITEM_TYPE_HEALING)
			{
				return new ApiReply(ERR_ITEM_USE_TYPE, player.PlayerId, player.SessionId);
			}
			ConsumeItem(player, item.TemplateId, 1);
			long maxHp = Convert.ToInt64(player.Get("MaxHp"));
			long hp = EnergyNow(player);
			player.Values["NowHp"] = Math.Max(hp, Math.Min(maxHp, hp + GetInt("Tm_item", row, "value")));
			player.Values["HealingHpDate"] = UnixNow();
			return ReplyWithItems(player, "RocPlayerHp");
		}

		private ApiReply CoinConsume(Player player, ApiRequest request)
		{
			JsonElement row;
			if (!m_seed.TryGetRow("Tm_coin_shop_list", "item_template_id", (int)request.GetLong("item_template_id"), out row)
				|| GetInt("Tm_coin_shop_list", row, "draw_flag") <= 0)
			{
				return new ApiReply(ERR_BUY_ITEM_NO_ITEM, player.PlayerId, player.SessionId);
			}
			if (!SpendCoins(player, GetInt("Tm_coin_shop_list", row, "coin")))
			{
				return new ApiReply(ERR_PLAYER_INSUFFICIENT_COIN, player.PlayerId, player.SessionId);
			}
			Give(player, GetInt("Tm_coin_shop_list", row, "gain_type"), GetInt("Tm_coin_shop_list", row, "gain_template_id"),
				GetInt("Tm_coin_shop_list", row, "gain_value"));
			return ReplyWithItems(player, "RocPlayerSync", "RocPlayerAsync");
		}

		private ApiReply MedalGetMedalShopList(Player player, ApiRequest request)
		{
			List<object> exchanges = new List<object>();
			foreach (KeyValuePair<int, int> exchange in player.MedalExchanges)
			{
				exchanges.Add(m_seed.BuildRecord("RocMedalShop", new Dictionary<string, object> { { "ItemTemplateId", exchange.Key }, { "Count", exchange.Value } }));
			}
			ApiReply reply = Reply(player);
			reply.Add("RocMedalShopList", m_seed.BuildRecord("RocMedalShopList", new Dictionary<string, object> { { "MedalShopList", exchanges } }));
			return reply;
		}

		private ApiReply MedalConsume(Player player, ApiRequest request)
		{
			int offer = (int)request.GetLong("item_template_id");
			JsonElement row;
			if (!m_seed.TryGetRow("Tm_medal_shop_list", "item_template_id", offer, out row))
			{
				return new ApiReply(ERR_SHOP_BADREQUEST, player.PlayerId, player.SessionId);
			}
			int count;
			player.MedalExchanges.TryGetValue(offer, out count);
			int limit = GetInt("Tm_medal_shop_list", row, "limit_count");
			if (limit > 0 && count >= limit)
			{
				return new ApiReply(ERR_SHOP_LIMIT, player.PlayerId, player.SessionId);
			}
			long medals = Convert.ToInt64(player.Get("Medal"));
			long price = GetInt("Tm_medal_shop_list", row, "price");
			if (medals < price)
			{
				return new ApiReply(ERR_PLAYER_INSUFFICIENT_MEDAL, player.PlayerId, player.SessionId);
			}
			player.Values["Medal"] = medals - price;
			player.MedalExchanges[offer] = count + 1;
			Give(player, GetInt("Tm_medal_shop_list", row, "type"), GetInt("Tm_medal_shop_list", row, "template_id"),
				GetInt("Tm_medal_shop_list", row, "gain_value"));
			ApiReply reply = ReplyWithItems(player, "RocPlayerSync");
			reply.Add("RocMedalShop", m_seed.BuildRecord("RocMedalShop", new Dictionary<string, object>
			{
				{ "ItemTemplateId", offer }, { "Count", count + 1 }, { "UpdateDate", UnixNow() }
			}));
			return reply;
		}

		/// <summary>
		/// Takes price coins from the player, free coins (CoinPresented) first; false, with nothing taken, when he has fewer.
		/// </summary>
		private bool SpendCoins(Player player, long price)
		{
			long coins = Convert.ToInt64(player.Get("Coin"));
			if (coins < price)
			{
				return false;
			}
			long presented = Convert.ToInt64(player.Get("CoinPresented"));
			player.Values["Coin"] = coins - price;
			player.Values["CoinPresented"] = Math.Max(0, presented - price);
			player.Values["CoinPurchased"] = Convert.ToInt64(player.Get("CoinPurchased")) - Math.Max(0, price - presented);
			return true;
		}

		/// <summary>
		/// Gives a gain of a shop row or medal offer: value items of an item template, value arena tickets, or a gear.
		/// </summary>
		private void Give(Player player, int type, int templateId, int value)
		{
			switch (type)
			{
				case PRESENT_TYPE_ITEM:
					AddItem(player, templateId, value);
					break;
				case PRESENT_TYPE_COLOSSEUM_TICKET:
					player.Values["ColosseumTicketCount"] = Convert.ToInt64(player.Get("ColosseumTicketCount")) + value;
					break;
				case PRESENT_TYPE_EQUIP:
					AddEquip(player, templateId);
					break;
				default:
					throw new InvalidOperationException("seed: a shop gain of present type " + type + " is not given here");
			}
		}

		/// <summary>
		/// A success reply with the named records of the player's values and the player's items (RocItemList).
		/// </summary>
		private ApiReply ReplyWithItems(Player player, params string[] records)
		{
			ApiReply reply = Reply(player, records);
			reply.Add("RocItemList", BuildItemListRecord(player));
			return reply;
		}

		/// <summary>
		/// The coins of the shown product (draw_flag above zero) of Tm_android_shop_list whose android_id the product ID
		/// holds; 0 when none.
		/// </summary>
		private long ShopCoins(string productId)
		{
			JsonElement rows;
			if (productId == null || !m_seed.TryGetTable("Tm_android_shop_list", out rows))
			{
				return 0;
			}
			int id = m_seed.GetColumn("Tm_android_shop_list", "android_id");
			int coins = m_seed.GetColumn("Tm_android_shop_list", "coin_0");
			int drawFlag = m_seed.GetColumn("Tm_android_shop_list", "draw_flag");
			foreach (JsonElement row in rows.EnumerateArray())
			{
				if (row[drawFlag].GetInt32() > 0 && productId.IndexOf(row[id].GetString(), StringComparison.Ordinal) >= 0)
				{
					return row[coins].GetInt64();
				}
			}
			return 0;
		}

		/// <summary>
		/// Starts this month's spending from zero when the month (Japan time) has changed since the last purchase.
		/// </summary>
		private void RefreshPurchaseMonth(Player player)
		{
			DateTime japan = DateTime.SpecifyKind(Clock(), DateTimeKind.Utc).AddSeconds(JST_OFFSET_SECONDS);
			int month = japan.Year * 100 + japan.Month;
			if (player.PurchaseMonthOf != month)
			{
				player.PurchaseMonthOf = month;
				player.Values["PurchaseMonth"] = 0L;
			}
		}
	}
}
