// Game server stand-in: the inventory calls (card_get_list, item_get_list, equip_get_list, deck_get_list, deck_update,
// deck_name_update) and the methods the other areas' calls use to give, take and send cards, items and equips.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace GameServer
{
	/// <summary>
	/// The player's cards, items, equips and decks (PlayerInventory.cs).
	///
	/// Seed sections (a new player starts with them; no deck):
	///   new_player_cards   [{"template": card_template_id, "personality": n, "level": n (optional: at that level, with its
	///                      Tm_card_levelup total_exp; else level 1)}, ...]
	///   new_player_items   [{"template": item_template_id, "count": n}, ...]
	///   new_player_equips  [{"template": equip_template_id}, ...]
	/// The templates are rows of the seed's Tm_card, Tm_item and Tm_equip.
	///
	/// Calls: card_get_list → RocCardList; item_get_list → RocItemList; equip_get_list → RocEquipList;
	/// deck_get_list → RocDeckList (every deck slot, empty until made); deck_update (deck_index, deck_name, deck_field, deck_colosseum,
	/// position_index_csv, card_index_csv) stores the deck's cards by position, a deck_field or deck_colosseum of 1
	/// makes it the field or arena deck, an empty name keeps the stored one → RocDeckList, RocCardList;
	/// deck_name_update (deck_index, deck_name) → RocDeckName.
	///
	/// For the other areas' calls (change the inventory only through these):
	///   PlayerCard AddCard(Player player, int cardTemplateId, int personality)   a new card index; level 1, the
	///       rarity's level_max_before, ability_0..2 of Tm_card (as the client's own CardInfo(Tm_card_list)); new
	///   List&lt;PlayerCard&gt; RemoveCards(Player player, IEnumerable&lt;int&gt; cardIndexes)   the ones held are removed, also
	///       from the decks, and their equips come off; returns those removed
	///   List&lt;object&gt; BuildCardRecord(Player player, PlayerCard card)   its RocCard (for RocHuntEnd, RocCardFusion ...)
	///   List&lt;object&gt; BuildCardListRecord(Player player)   the RocCardList of all the player's cards
	///   PlayerItem AddItem(Player player, int itemTemplateId, int count)   a new kind gets a new item index
	///   bool ConsumeItem(Player player, int itemTemplateId, int count)   false (and nothing taken) when too few
	///   PlayerItem FindItemByIndex(Player player, int itemIndex)   null when none (item_use sends the item index)
	///   List&lt;object&gt; BuildItemRecord(PlayerItem item)   its RocItem
	///   List&lt;object&gt; BuildItemListRecord(Player player)   the RocItemList of all the player's items
	///   PlayerEquip AddEquip(Player player, int equipTemplateId)   a new equip index; level 1, LevelMax the highest
	///       Tm_equip_levelup level + 1
	///   List&lt;PlayerEquip&gt; RemoveEquips(Player player, IEnumerable&lt;int&gt; equipIndexes)   also off their cards
	///   List&lt;object&gt; BuildEquipRecord(PlayerEquip equip)   its RocEquip
	///   List&lt;PlayerCard&gt; FieldDeckCards(Player player), ColosseumDeckCards(Player player)   the deck's cards in
	///       place order; empty while the player has made no such deck
	/// </summary>
	public partial class GameApi
	{
		/// <summary>The decks a player can have (the client's PlayerDeckInfo slots).</summary>
		private const int DECK_MAX = 5;

		partial void RegisterInventory()
		{
			m_handlers["card_get_list"] = CardGetList;
			m_handlers["item_get_list"] = ItemGetList;
			m_handlers["equip_get_list"] = EquipGetList;
			m_handlers["deck_get_list"] = DeckGetList;
			m_handlers["deck_update"] = DeckUpdate;
			m_handlers["deck_name_update"] = DeckNameUpdate;
		}

		private ApiReply CardGetList(Player player, ApiRequest request)
		{
			ApiReply reply = Reply(player);
			reply.Add("RocCardList", BuildCardListRecord(player));
			return reply;
		}

		private ApiReply ItemGetList(Player player, ApiRequest request)
		{
			ApiReply reply = Reply(player);
			reply.Add("RocItemList", BuildItemListRecord(player));
			return reply;
		}

		private ApiReply EquipGetList(Player player, ApiRequest request)
		{
			List<object> equips = new List<object>();
			foreach (PlayerEquip equip in player.Equips.Values)
			{
				equips.Add(BuildEquipRecord(equip));
			}
			ApiReply reply = Reply(player);
			reply.Add("RocEquipList", m_seed.BuildRecord("RocEquipList", new Dictionary<string, object> { { "EquipList", equips } }));
			return reply;
		}

		private ApiReply DeckGetList(Player player, ApiRequest request)
		{
			ApiReply reply = Reply(player);
			reply.Add("RocDeckList", BuildDeckListRecord(player));
			return reply;
		}

		/// <summary>
		/// Stores the deck's cards in position order; a card the player does not hold, or positions that do not match the
		/// cards, is a bad request.
		/// </summary>
		private ApiReply DeckUpdate(Player player, ApiRequest request)
		{
			int index = (int)request.GetLong("deck_index");
			List<int> cards = ParseIndexes(request["card_index_csv"]);
			List<int> positions = ParseIndexes(request["position_index_csv"]);
			if (index < 0 || index >= DECK_MAX || cards == null || positions == null || cards.Count != positions.Count)
			{
				return new ApiReply(ResultCode.ERR_DECK_BADREQUEST, player.PlayerId, player.SessionId);
			}
			SortedDictionary<int, int> placed = new SortedDictionary<int, int>();
			for (int i = 0; i < cards.Count; i++)
			{
				if (!player.Cards.ContainsKey(cards[i]) || placed.ContainsKey(positions[i]) || placed.ContainsValue(cards[i]))
				{
					return new ApiReply(ResultCode.ERR_DECK_BADREQUEST, player.PlayerId, player.SessionId);
				}
				placed[positions[i]] = cards[i];
			}

			PlayerDeck deck = GetOrAddDeck(player, index);
			deck.CardIndexes.Clear();
			deck.CardIndexes.AddRange(placed.Values);
			if (request["deck_name"].Length > 0)
			{
				deck.Name = request["deck_name"];
			}
			if (request.GetLong("deck_field") == 1)
			{
				player.FieldDeckIndex = index;
			}
			if (request.GetLong("deck_colosseum") == 1)
			{
				player.ColosseumDeckIndex = index;
			}

			ApiReply reply = Reply(player);
			reply.Add("RocDeckList", BuildDeckListRecord(player));
			reply.Add("RocCardList", BuildCardListRecord(player));
			return reply;
		}

		private ApiReply DeckNameUpdate(Player player, ApiRequest request)
		{
			int index = (int)request.GetLong("deck_index");
			if (index < 0 || index >= DECK_MAX)
			{
				return new ApiReply(ResultCode.ERR_DECK_BADREQUEST, player.PlayerId, player.SessionId);
			}
			PlayerDeck deck = GetOrAddDeck(player, index);
			deck.Name = request["deck_name"];
			ApiReply reply = Reply(player);
			reply.Add("RocDeckName", m_seed.BuildRecord("RocDeckName", new Dictionary<string, object> { { "Index", index }, { "DeckName", deck.Name } }));
			return reply;
		}

		/// <summary>
		/// Gives a new player the seed's new_player_cards, new_player_items and new_player_equips.
		/// </summary>
		private void StartInventory(Player player)
		{
			JsonElement section;
			if (m_seed.TryGetSection("new_player_cards", out section))
			{
				foreach (JsonElement card in section.EnumerateArray())
				{
					PlayerCard added = AddCard(player, card.GetProperty("template").GetInt32(), card.GetProperty("personality").GetInt32());
					JsonElement level;
					if (card.TryGetProperty("level", out level))
					{
						added.Level = level.GetInt32();
						added.Exp = TotalExp(added.Level);
					}
				}
			}
			if (m_seed.TryGetSection("new_player_items", out section))
			{
				foreach (JsonElement item in section.EnumerateArray())
				{
					AddItem(player, item.GetProperty("template").GetInt32(), item.GetProperty("count").GetInt32());
				}
			}
			if (m_seed.TryGetSection("new_player_equips", out section))
			{
				foreach (JsonElement equip in section.EnumerateArray())
				{
					AddEquip(player, equip.GetProperty("template").GetInt32());
				}
			}
		}

		/// <summary>
		/// Gives the player a new card of a Tm_card template: a new card index, level 1, the rarity's level_max_before
		/// and the template's ability_0..2, marked new.
		/// </summary>
		internal PlayerCard AddCard(Player player, int cardTemplateId, int personality)
		{
			JsonElement card = GetTableRow("Tm_card", "card_template_id", cardTemplateId);
			JsonElement rarity = GetTableRow("Tm_card_rarity", "rarity", GetInt("Tm_card", card, "rarity"));
			PlayerCard added = new PlayerCard
			{
				Index = ++player.LastCardIndex,
				TemplateId = cardTemplateId,
				Personality = personality,
				Level = 1,
				LevelMax = GetInt("Tm_card_rarity", rarity, "level_max_before"),
				Ability0 = GetInt("Tm_card", card, "ability_0"),
				Ability1 = GetInt("Tm_card", card, "ability_1"),
				Ability2 = GetInt("Tm_card", card, "ability_2"),
				IsNew = true,
				RegisterDate = UnixNow(),
			};
			player.Cards[added.Index] = added;
			SyncCardCount(player);
			return added;
		}

		/// <summary>
		/// Takes the player's cards of the given card indexes (those not held are passed over) out of the card list and
		/// the decks, and their equips off them; returns the cards taken.
		/// </summary>
		internal List<PlayerCard> RemoveCards(Player player, IEnumerable<int> cardIndexes)
		{
			List<PlayerCard> removed = new List<PlayerCard>();
			foreach (int index in cardIndexes)
			{
				PlayerCard card;
				if (!player.Cards.TryGetValue(index, out card))
				{
					continue;
				}
				player.Cards.Remove(index);
				foreach (PlayerDeck deck in player.Decks.Values)
				{
					deck.CardIndexes.Remove(index);
				}
				PlayerEquip equip;
				if (player.Equips.TryGetValue(card.EquipIndex, out equip))
				{
					equip.CardIndex = -1;
				}
				removed.Add(card);
			}
			SyncCardCount(player);
			return removed;
		}

		/// <summary>
		/// The RocCard of one of the player's cards, with the decks it is in (RocCardDeckInfo).
		/// </summary>
		internal List<object> BuildCardRecord(Player player, PlayerCard card)
		{
			List<object> decks = new List<object>();
			foreach (PlayerDeck deck in player.Decks.Values)
			{
				int position = deck.CardIndexes.IndexOf(card.Index);
				if (position >= 0)
				{
					decks.Add(m_seed.BuildRecord("RocCardDeckInfo", new Dictionary<string, object>
					{
						{ "CardIndex", card.Index }, { "DeckIndex", deck.Index }, { "DeckFlg", 1 }, { "DeckPosition", position }
					}));
				}
			}
			return m_seed.BuildRecord("RocCard", new Dictionary<string, object>
			{
				{ "Id", card.TemplateId }, { "Index", card.Index }, { "Personality", card.Personality },
				{ "ReincarnateCount", card.ReincarnateCount }, { "ReincarnatePoint", card.ReincarnatePoint },
				{ "LevelMax", card.LevelMax }, { "Level", card.Level }, { "Exp", card.Exp },
				{ "ExtHp", card.ExtHp }, { "ExtMp", card.ExtMp }, { "ExtAtk", card.ExtAtk }, { "ExtDef", card.ExtDef },
				{ "ExtSpd", card.ExtSpd }, { "ExtInt", card.ExtInt },
				{ "Ability0", card.Ability0 }, { "Ability1", card.Ability1 }, { "Ability2", card.Ability2 },
				{ "UsedColosseum", card.UsedColosseum }, { "IsNew", card.IsNew ? 1 : 0 },
				{ "RegisterDate", card.RegisterDate },
				{ "IsEquipped0", card.EquipIndex >= 0 ? 1 : 0 }, { "IsEquipped0Index", card.EquipIndex },
				{ "CardDeckInfoList", decks },
			});
		}

		/// <summary>
		/// The RocCardList of all the player's cards, with the field and arena deck indexes.
		/// </summary>
		internal List<object> BuildCardListRecord(Player player)
		{
			List<object> cards = new List<object>();
			foreach (PlayerCard card in player.Cards.Values)
			{
				cards.Add(BuildCardRecord(player, card));
			}
			return m_seed.BuildRecord("RocCardList", new Dictionary<string, object>
			{
				{ "CardList", cards },
				{ "DeckIndexFiled", player.Decks.ContainsKey(player.FieldDeckIndex) ? player.FieldDeckIndex : -1 },
				{ "DeckIndexColosseum", player.Decks.ContainsKey(player.ColosseumDeckIndex) ? player.ColosseumDeckIndex : -1 },
			});
		}

		/// <summary>
		/// Adds count items of a Tm_item template; a kind the player has none of gets a new item index.
		/// </summary>
		internal PlayerItem AddItem(Player player, int itemTemplateId, int count)
		{
			GetTableRow("Tm_item", "item_template_id", itemTemplateId);
			PlayerItem item;
			if (!player.Items.TryGetValue(itemTemplateId, out item))
			{
				item = new PlayerItem { Index = ++player.LastItemIndex, TemplateId = itemTemplateId };
				player.Items[itemTemplateId] = item;
			}
			item.Count += count;
			return item;
		}

		/// <summary>
		/// Uses count items of a template; false, with nothing taken, when the player has fewer. A kind used up leaves
		/// the list (its RocItem, with count 0, still tells the client so).
		/// </summary>
		internal bool ConsumeItem(Player player, int itemTemplateId, int count)
		{
			PlayerItem item;
			if (!player.Items.TryGetValue(itemTemplateId, out item) || item.Count < count)
			{
				return false;
			}
			item.Count -= count;
			item.UseCount += count;
			if (item.Count == 0)
			{
				player.Items.Remove(itemTemplateId);
			}
			return true;
		}

		/// <summary>
		/// The player's items of an item index; null when none.
		/// </summary>
		internal PlayerItem FindItemByIndex(Player player, int itemIndex)
		{
			foreach (PlayerItem item in player.Items.Values)
			{
				if (item.Index == itemIndex)
				{
					return item;
				}
			}
			return null;
		}

		/// <summary>
		/// The RocItemList of all the player's items.
		/// </summary>
		internal List<object> BuildItemListRecord(Player player)
		{
			List<object> items = new List<object>();
			foreach (PlayerItem item in player.Items.Values)
			{
				items.Add(BuildItemRecord(item));
			}
			return m_seed.BuildRecord("RocItemList", new Dictionary<string, object> { { "ItemList", items } });
		}

		internal List<object> BuildItemRecord(PlayerItem item)
		{
			return m_seed.BuildRecord("RocItem", new Dictionary<string, object>
			{
				{ "ItemId", item.TemplateId }, { "ItemIndex", item.Index }, { "ItemCount", item.Count }, { "UseCount", item.UseCount }
			});
		}

		/// <summary>
		/// Gives the player a new equip of a Tm_equip template: a new equip index, level 1, and as LevelMax the level that
		/// the last Tm_equip_levelup row leads to.
		/// </summary>
		internal PlayerEquip AddEquip(Player player, int equipTemplateId)
		{
			GetTableRow("Tm_equip", "equip_template_id", equipTemplateId);
			int levelMax = 1;
			JsonElement rows;
			int level = m_seed.GetColumn("Tm_equip_levelup", "level");
			if (m_seed.TryGetTable("Tm_equip_levelup", out rows))
			{
				foreach (JsonElement row in rows.EnumerateArray())
				{
					levelMax = Math.Max(levelMax, row[level].GetInt32() + 1);
				}
			}
			PlayerEquip added = new PlayerEquip
			{
				Index = ++player.LastEquipIndex,
				TemplateId = equipTemplateId,
				Level = 1,
				LevelMax = levelMax,
				RegisterDate = UnixNow(),
				IsNew = true,
			};
			player.Equips[added.Index] = added;
			return added;
		}

		/// <summary>
		/// Takes the player's equips of the given indexes (those not held are passed over), also off the cards that wear
		/// them; returns the equips taken.
		/// </summary>
		internal List<PlayerEquip> RemoveEquips(Player player, IEnumerable<int> equipIndexes)
		{
			List<PlayerEquip> removed = new List<PlayerEquip>();
			foreach (int index in equipIndexes)
			{
				PlayerEquip equip;
				if (!player.Equips.TryGetValue(index, out equip))
				{
					continue;
				}
				player.Equips.Remove(index);
				PlayerCard card;
				if (player.Cards.TryGetValue(equip.CardIndex, out card))
				{
					card.EquipIndex = -1;
				}
				removed.Add(equip);
			}
			return removed;
		}

		internal List<object> BuildEquipRecord(PlayerEquip equip)
		{
			return m_seed.BuildRecord("RocEquip", new Dictionary<string, object>
			{
				{ "EquipTemplateId", equip.TemplateId }, { "EquipIndex", equip.Index }, { "LevelMax", equip.LevelMax },
				{ "Level", equip.Level }, { "RegisterDate", equip.RegisterDate },
				{ "IsEquippedCard", equip.CardIndex >= 0 ? 1 : 0 }, { "IsEquippedCardIndex", equip.CardIndex },
				{ "Favorite", equip.Favorite ? 1 : 0 }, { "IsNew", equip.IsNew ? 1 : 0 },
			});
		}

		/// <summary>The field deck's cards in place order; empty while the player has made no field deck.</summary>
		internal List<PlayerCard> FieldDeckCards(Player player)
		{
			return DeckCards(player, player.FieldDeckIndex);
		}

		/// <summary>The arena deck's cards in place order; empty while the player has made no arena deck.</summary>
		internal List<PlayerCard> ColosseumDeckCards(Player player)
		{
			return DeckCards(player, player.ColosseumDeckIndex);
		}

		private List<PlayerCard> DeckCards(Player player, int deckIndex)
		{
			List<PlayerCard> cards = new List<PlayerCard>();
			PlayerDeck deck;
			if (player.Decks.TryGetValue(deckIndex, out deck))
			{
				foreach (int index in deck.CardIndexes)
				{
					cards.Add(player.Cards[index]);
				}
			}
			return cards;
		}

		/// <summary>
		/// The RocDeckList of the player's deck slots (a slot not made yet is empty: the client always has a field and an
		/// arena deck, as its deck marks read them), each marked when it is the field or arena deck.
		/// </summary>
		private List<object> BuildDeckListRecord(Player player)
		{
			List<object> decks = new List<object>();
			for (int index = 0; index < DECK_MAX; index++)
			{
				PlayerDeck deck;
				if (!player.Decks.TryGetValue(index, out deck))
				{
					deck = new PlayerDeck { Index = index };
				}
				decks.Add(m_seed.BuildRecord("RocDeck", new Dictionary<string, object>
				{
					{ "Index", deck.Index }, { "DeckName", deck.Name },
					{ "DeckField", deck.Index == player.FieldDeckIndex ? 1 : 0 },
					{ "DeckColosseum", deck.Index == player.ColosseumDeckIndex ? 1 : 0 },
					{ "CardIndexList", deck.CardIndexes.ConvertAll(card => (object)card) },
					{ "SupportCardIndexList", new List<object>() },
				}));
			}
			return m_seed.BuildRecord("RocDeckList", new Dictionary<string, object> { { "DeckList", decks } });
		}

		private static PlayerDeck GetOrAddDeck(Player player, int index)
		{
			PlayerDeck deck;
			if (!player.Decks.TryGetValue(index, out deck))
			{
				deck = new PlayerDeck { Index = index };
				player.Decks[index] = deck;
			}
			return deck;
		}

		/// <summary>RocPlayerSync's NowCard follows the card list.</summary>
		private static void SyncCardCount(Player player)
		{
			player.Values["NowCard"] = player.Cards.Count;
		}

		/// <summary>The numbers of a comma-separated list (empty text: none); null when one is not a number.</summary>
		private static List<int> ParseIndexes(string csv)
		{
			List<int> values = new List<int>();
			if (csv.Length == 0)
			{
				return values;
			}
			foreach (string text in csv.Split(','))
			{
				int value;
				if (!int.TryParse(text, out value))
				{
					return null;
				}
				values.Add(value);
			}
			return values;
		}

		/// <summary>The seed row of a master-data table whose id column holds id; a seed without it is an error.</summary>
		private JsonElement GetTableRow(string table, string idColumn, int id)
		{
			JsonElement row;
			if (m_seed.TryGetRow(table, idColumn, id, out row))
			{
				return row;
			}
			throw new InvalidDataException("seed: " + table + " has no row of " + idColumn + " " + id);
		}

		private int GetInt(string table, JsonElement row, string column)
		{
			return row[m_seed.GetColumn(table, column)].GetInt32();
		}
	}
}
