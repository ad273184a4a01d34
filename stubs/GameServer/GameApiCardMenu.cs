// Game server stand-in: the card menu's calls (merge, re-death, ability reset, gems, sell, equipment, collection), answered
// from the seed's master tables and the player's cards, items and equips.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace GameServer
{
	/// <summary>
	/// The card menu (ZombieSelect's routes). Each call works out its result from the seed's master tables as the client's
	/// own preview does, changes the player's inventory through GameApiInventory.cs and answers with the records the client
	/// applies:
	///   card_fusion (base_card_index, sacrifice_card_index_csv, ability_index_csv): the sacrifices' fusion exp
	///       (Tm_card_rarity fusionexp_*, Tm_card add_exp, a quarter of a levelled sacrifice's exp) raises the base's exp
	///       and level (Tm_card_levelup total_exp, up to its LevelMax) for (level + sacrifice level) * 5 gp each; each
	///       Tm_card_rarity level_ability_N passed brings Tm_card ability_N, into a free slot or over the slot that
	///       ability_index_csv names for it (-1: not learnt); the sacrifices leave → RocCardFusion
	///   card_reincarnat_prepare (base_card_index, sacrifice_card_index_csv): each sacrifice adds Tm_reincarnate_point
	///       points for Tm_reincarnate_gp gp (the same card: the points still missing), up to the Tm_reincarnate_levelup
	///       point of the base's rarity; the sacrifices leave → RocCardList, RocValueInfo (gp)
	///   card_reincarnat (base_card_index): a base with all its points is born again: level 1, LevelMax the rarity's
	///       level_max_after, re-death count + 1 → RocCardList
	///   card_ability_reset (base_card_index, reset_ability_index_csv, use_type, item_index): the three abilities chosen
	///       (n: Tm_card ability for -1, ability_n otherwise) for an ability reset ticket (use_type 0, by item index) or
	///       the coins of the Tm_coin_shop_list row of item_template_id RESET_SHOP_ITEM_ID (use_type 1) → RocCardAbilityReset
	///   item_consume_gem_param (target_item_index, target_item_count, target_card_index): a stat gem (Tm_item type 1-6)
	///       raises that stat's Ext value by value * count, up to the client's CardCocktailLimit → RocCard, RocValueInfo
	///   item_consume_gem_ability (target_item_index, target_card_index, target_ability_index): an ability gem (type 7)
	///       teaches the ability of its value, into a free slot or over the slot named → RocCard, RocValueInfo
	///   card_sell (target_index_csv): the cards leave for their Tm_card_rarity sell_value → RocCardSell
	///   collection_get_cardlist_all: each card template the player holds, first got date → RocCollectionCardlist
	///   equip_levelup (base_equip_index, sacrifice_equip_index_csv, ...): one level a material, for the Tm_equip_levelup
	///       row of the base's level (kits and money a material); the materials leave → RocEquipLevelup
	///   equip_dispose (equip_index_csv): the equips leave → RocEquipList of those gone
	///   equip_favorite / equip_is_new (equip_index_csv): favourite mark turned over / new mark off → a RocEquip each
	///   card_equip (card_index, equip_index): a card wearing the equip takes it off, else puts it on (off its other
	///       card, and the card's other equip off) → RocCardEquip
	/// A card, item or equip the player does not hold, or too little gp, coins or kits, is a bad request and changes nothing.
	/// </summary>
	public partial class GameApi
	{
		/// <summary>RocValueInfo type of coins (the client's GameDefine.EValue; VALUE_ITEM and VALUE_GP are GameApiAzito.cs's).</summary>
		private const int VALUE_COIN = 7;

		/// <summary>Tm_item types: the stat gems (HP .. INT, the client's CocktailDefine.EStatus), the ability gem, the ability reset ticket.</summary>
		private const int ITEM_GEM_HP = 1;
		private const int ITEM_GEM_INT = 6;
		private const int ITEM_GEM_ABILITY = 7;
		private const int ITEM_ABILITY_RESET = 9;

		/// <summary>The Tm_coin_shop_list item_template_id whose coins an ability reset costs (the client's ZMEUIAbilityReset.AR_SHOP_ITEM_ID).</summary>
		private const int RESET_SHOP_ITEM_ID = 9;

		/// <summary>The Ext stat a stat gem raises, by gem type, and the Tm_card columns of that stat's range.</summary>
		private static readonly string[] GEM_STATS = { null, "hp", "mp", "atk", "def", "spd", "int" };

		partial void RegisterCardMenu()
		{
			m_handlers["card_fusion"] = CardFusion;
			m_handlers["card_reincarnat_prepare"] = CardReincarnatPrepare;
			m_handlers["card_reincarnat"] = CardReincarnat;
			m_handlers["card_ability_reset"] = CardAbilityReset;
			m_handlers["item_consume_gem_param"] = ItemConsumeGemParam;
			m_handlers["item_consume_gem_ability"] = ItemConsumeGemAbility;
			m_handlers["card_sell"] = CardSell;
			m_handlers["collection_get_cardlist_all"] = CollectionGetCardlistAll;
			m_handlers["equip_levelup"] = EquipLevelup;
			m_handlers["equip_dispose"] = EquipDispose;
			m_handlers["equip_favorite"] = EquipFavorite;
			m_handlers["equip_is_new"] = EquipIsNew;
			m_handlers["card_equip"] = CardEquip;
		}

		/// <summary>
		/// Merges the sacrifices into the base card: exp and levels, the abilities of the levels passed, the gp it costs.
		/// </summary>
		private ApiReply CardFusion(Player player, ApiRequest request)
		{
			PlayerCard baseCard;
			List<PlayerCard> sacrifices;
			List<int> deletes = ParseIndexes(request["ability_index_csv"]);
			if (!FindBaseAndSacrifices(player, request, out baseCard, out sacrifices) || sacrifices.Count == 0 || deletes == null)
			{
				return Error(player, ResultCode.ERR_CARD_BADREQUEST);
			}

			// As the client's MergeCardDeck estimate: the sacrifices by their exp, each costing (level so far + its level) * 5.
			int level = baseCard.Level;
			int exp = baseCard.Exp;
			long cost = 0;
			foreach (PlayerCard sacrifice in sacrifices.OrderByDescending(card => FusionExp(baseCard, card)))
			{
				cost += (level + sacrifice.Level) * 5;
				exp += FusionExp(baseCard, sacrifice);
				level = LevelOfExp(exp, baseCard.LevelMax);
			}
			if (GetGp(player) < cost)
			{
				return Error(player, ResultCode.ERR_CARD_INSUFFICIENT_GP);
			}

			int oldLevel = baseCard.Level;
			baseCard.Level = level;
			baseCard.Exp = Math.Min(exp, TotalExp(baseCard.LevelMax));
			LearnLevelAbilities(baseCard, oldLevel, deletes);
			SetGp(player, GetGp(player) - cost);
			RemoveCards(player, sacrifices.Select(card => card.Index));

			ApiReply reply = Reply(player);
			reply.Add("RocCardFusion", m_seed.BuildRecord("RocCardFusion", new Dictionary<string, object>
			{
				{ "BaseCard", new List<object> { BuildCardRecord(player, baseCard) } },
				{ "SacrificeCardIndexList", sacrifices.Select(card => (object)card.Index).ToList() },
				{ "NowCard", player.Cards.Count }, { "NowGp", GetGp(player) },
			}));
			return reply;
		}

		/// <summary>
		/// Puts the sacrifices' re-death points into the base card (up to its rarity's maximum), for their gp.
		/// </summary>
		private ApiReply CardReincarnatPrepare(Player player, ApiRequest request)
		{
			PlayerCard baseCard;
			List<PlayerCard> sacrifices;
			if (!FindBaseAndSacrifices(player, request, out baseCard, out sacrifices) || sacrifices.Count == 0)
			{
				return Error(player, ResultCode.ERR_CARD_BADREQUEST);
			}
			JsonElement levelup;
			if (!TryGetReincarnateLevelup(baseCard, out levelup))
			{
				return Error(player, ResultCode.ERR_CARD_BADREQUEST);
			}
			int maxPoint = GetInt("Tm_reincarnate_levelup", levelup, "point");
			int restMoney = (maxPoint - baseCard.ReincarnatePoint) * GetInt("Tm_reincarnate_levelup", levelup, "gp");

			// As the client's ReDeathEstimate: sacrifices count until their cost reaches what the missing points cost.
			int point = baseCard.ReincarnatePoint;
			long cost = 0;
			foreach (PlayerCard sacrifice in sacrifices)
			{
				if (restMoney <= cost)
				{
					break;
				}
				if (sacrifice.TemplateId == baseCard.TemplateId && CardInt(sacrifice, "special") <= 0)
				{
					point = maxPoint;
					cost += restMoney;
					continue;
				}
				JsonElement pointRow;
				JsonElement gpRow;
				if (!TryGetReincarnateRow("Tm_reincarnate_point", baseCard, sacrifice, out pointRow) || !TryGetReincarnateRow("Tm_reincarnate_gp", baseCard, sacrifice, out gpRow))
				{
					return Error(player, ResultCode.ERR_CARD_BADREQUEST);
				}
				point += GetInt("Tm_reincarnate_point", pointRow, "point");
				cost += Math.Min(restMoney, GetInt("Tm_reincarnate_gp", gpRow, "gp"));
			}
			cost = Math.Min(cost, restMoney);
			long oldGp = GetGp(player);
			if (oldGp < cost)
			{
				return Error(player, ResultCode.ERR_CARD_INSUFFICIENT_GP);
			}

			baseCard.ReincarnatePoint = Math.Min(point, maxPoint);
			SetGp(player, oldGp - cost);
			RemoveCards(player, sacrifices.Select(card => card.Index));
			ApiReply reply = Reply(player);
			reply.Add("RocCardList", BuildCardListRecord(player));
			reply.Add("RocValueInfo", BuildValueInfo(VALUE_GP, 0, 0, GetGp(player), oldGp));
			return reply;
		}

		/// <summary>
		/// A base card with all its re-death points is born again at level 1, with its rarity's higher level cap.
		/// </summary>
		private ApiReply CardReincarnat(Player player, ApiRequest request)
		{
			PlayerCard baseCard;
			JsonElement levelup;
			if (!player.Cards.TryGetValue((int)request.GetLong("base_card_index"), out baseCard) || !TryGetReincarnateLevelup(baseCard, out levelup)
				|| baseCard.ReincarnatePoint < GetInt("Tm_reincarnate_levelup", levelup, "point"))
			{
				return Error(player, ResultCode.ERR_CARD_BADREQUEST);
			}
			baseCard.ReincarnateCount++;
			baseCard.ReincarnatePoint = 0;
			baseCard.Level = 1;
			baseCard.Exp = 0;
			baseCard.LevelMax = GetInt("Tm_card_rarity", RarityRow(baseCard), "level_max_after");
			ApiReply reply = Reply(player);
			reply.Add("RocCardList", BuildCardListRecord(player));
			return reply;
		}

		/// <summary>
		/// Sets the card's three abilities to those chosen, for a reset ticket or the ticket's coins.
		/// </summary>
		private ApiReply CardAbilityReset(Player player, ApiRequest request)
		{
			PlayerCard card;
			List<int> chosen = ParseIndexes(request["reset_ability_index_csv"]);
			if (!player.Cards.TryGetValue((int)request.GetLong("base_card_index"), out card) || chosen == null || chosen.Count != 3)
			{
				return Error(player, ResultCode.ERR_CARD_BADREQUEST);
			}
			JsonElement row = CardRow(card);
			int[] abilities = new int[3];
			for (int i = 0; i < 3; i++)
			{
				string column = chosen[i] < 0 ? "ability" : "ability_" + chosen[i];
				if (chosen[i] < -1 || chosen[i] > 4 || GetInt("Tm_card", row, column) <= 0)
				{
					return Error(player, ResultCode.ERR_CARD_BADREQUEST);
				}
				abilities[i] = GetInt("Tm_card", row, column);
			}

			List<object> used;
			if (request.GetLong("use_type") == 0)
			{
				PlayerItem ticket = FindItemByIndex(player, (int)request.GetLong("item_index"));
				if (ticket == null || ItemType(ticket.TemplateId) != ITEM_ABILITY_RESET || !ConsumeItem(player, ticket.TemplateId, 1))
				{
					return Error(player, ResultCode.ERR_ITEM_USE_ITEM);
				}
				used = BuildValueInfo(VALUE_ITEM, ticket.TemplateId, ticket.Index, ticket.Count, ticket.Count + 1);
			}
			else
			{
				JsonElement shop;
				long coin = Convert.ToInt64(player.Get("Coin"));
				if (!m_seed.TryGetRow("Tm_coin_shop_list", "item_template_id", RESET_SHOP_ITEM_ID, out shop) || coin < GetInt("Tm_coin_shop_list", shop, "coin"))
				{
					return Error(player, ResultCode.ERR_CARD_BADREQUEST);
				}
				player.Values["Coin"] = coin - GetInt("Tm_coin_shop_list", shop, "coin");
				used = BuildValueInfo(VALUE_COIN, 0, 0, Convert.ToInt64(player.Get("Coin")), coin);
			}
			card.Ability0 = abilities[0];
			card.Ability1 = abilities[1];
			card.Ability2 = abilities[2];

			ApiReply reply = Reply(player);
			reply.Add("RocCardAbilityReset", m_seed.BuildRecord("RocCardAbilityReset", new Dictionary<string, object>
			{
				{ "BaseCard", new List<object> { BuildCardRecord(player, card) } }, { "UseValue", new List<object> { used } },
			}));
			return reply;
		}

		/// <summary>
		/// Uses stat gems on a card: the gem's stat rises by value * count, no higher than the client's limit for it.
		/// </summary>
		private ApiReply ItemConsumeGemParam(Player player, ApiRequest request)
		{
			PlayerCard card;
			PlayerItem gem = FindItemByIndex(player, (int)request.GetLong("target_item_index"));
			int count = (int)request.GetLong("target_item_count");
			if (!player.Cards.TryGetValue((int)request.GetLong("target_card_index"), out card) || gem == null || count <= 0)
			{
				return Error(player, ResultCode.ERR_CARD_BADREQUEST);
			}
			int type = ItemType(gem.TemplateId);
			if (type < ITEM_GEM_HP || type > ITEM_GEM_INT || !ConsumeItem(player, gem.TemplateId, count))
			{
				return Error(player, ResultCode.ERR_ITEM_USE_ITEM);
			}
			int rise = GetInt("Tm_item", GetTableRow("Tm_item", "item_template_id", gem.TemplateId), "value") * count;
			int limit = GemLimit(card, GEM_STATS[type]);
			switch (type)
			{
				case 1: card.ExtHp = Math.Min(limit, card.ExtHp + rise); break;
				case 2: card.ExtMp = Math.Min(limit, card.ExtMp + rise); break;
				case 3: card.ExtAtk = Math.Min(limit, card.ExtAtk + rise); break;
				case 4: card.ExtDef = Math.Min(limit, card.ExtDef + rise); break;
				case 5: card.ExtSpd = Math.Min(limit, card.ExtSpd + rise); break;
				default: card.ExtInt = Math.Min(limit, card.ExtInt + rise); break;
			}
			return GemReply(player, card, gem, count);
		}

		/// <summary>
		/// Uses an ability gem on a card: its ability goes into a free slot, or over the slot named when all three are taken.
		/// </summary>
		private ApiReply ItemConsumeGemAbility(Player player, ApiRequest request)
		{
			PlayerCard card;
			PlayerItem gem = FindItemByIndex(player, (int)request.GetLong("target_item_index"));
			int slot = (int)request.GetLong("target_ability_index");
			if (!player.Cards.TryGetValue((int)request.GetLong("target_card_index"), out card) || gem == null || slot < 0 || slot > 2)
			{
				return Error(player, ResultCode.ERR_CARD_BADREQUEST);
			}
			if (ItemType(gem.TemplateId) != ITEM_GEM_ABILITY || !ConsumeItem(player, gem.TemplateId, 1))
			{
				return Error(player, ResultCode.ERR_ITEM_USE_ITEM);
			}
			int[] abilities = { card.Ability0, card.Ability1, card.Ability2 };
			int free = Array.IndexOf(abilities, 0);
			abilities[free >= 0 ? free : slot] = GetInt("Tm_item", GetTableRow("Tm_item", "item_template_id", gem.TemplateId), "value");
			card.Ability0 = abilities[0];
			card.Ability1 = abilities[1];
			card.Ability2 = abilities[2];
			return GemReply(player, card, gem, 1);
		}

		/// <summary>
		/// Sells the cards for their rarity's sell_value (the card menu's sale and the hunt result's). A card not held, named
		/// twice or not sellable (Tm_card disable_sell): a bad request, nothing sold.
		/// </summary>
		private ApiReply CardSell(Player player, ApiRequest request)
		{
			List<int> indexes = ParseIndexes(request["target_index_csv"]);
			if (indexes == null || indexes.Count == 0 || indexes.Any(index => !player.Cards.ContainsKey(index)) || indexes.Distinct().Count() != indexes.Count
				|| indexes.Any(index => GetInt("Tm_card", GetTableRow("Tm_card", "card_template_id", player.Cards[index].TemplateId), "disable_sell") != 0))
			{
				return Error(player, ResultCode.ERR_CARD_BADREQUEST);
			}
			long oldGp = GetGp(player);
			long money = indexes.Sum(index => (long)GetInt("Tm_card_rarity", RarityRow(player.Cards[index]), "sell_value"));
			RemoveCards(player, indexes);
			SetGp(player, oldGp + money);
			ApiReply reply = Reply(player);
			reply.Add("RocCardSell", m_seed.BuildRecord("RocCardSell", new Dictionary<string, object> { { "NewMoney", GetGp(player) }, { "OldMoney", oldGp } }));
			return reply;
		}

		/// <summary>
		/// The collection book: each card template among the player's cards, with the date the first of them was got.
		/// </summary>
		private ApiReply CollectionGetCardlistAll(Player player, ApiRequest request)
		{
			List<object> cards = new List<object>();
			foreach (IGrouping<int, PlayerCard> template in player.Cards.Values.GroupBy(card => card.TemplateId).OrderBy(group => group.Key))
			{
				cards.Add(m_seed.BuildRecord("RocCollectionCard", new Dictionary<string, object>
				{
					{ "CardTemplateId", template.Key }, { "RegisterDate", template.Min(card => card.RegisterDate) },
				}));
			}
			ApiReply reply = Reply(player);
			reply.Add("RocCollectionCardlist", m_seed.BuildRecord("RocCollectionCardlist", new Dictionary<string, object>
			{
				{ "CardList", cards }, { "PresentInfoList", new List<object>() },
			}));
			return reply;
		}

		/// <summary>
		/// Mixes the materials into the base equip: a level each (up to its LevelMax), for the kits and money of its level's row.
		/// </summary>
		private ApiReply EquipLevelup(Player player, ApiRequest request)
		{
			PlayerEquip baseEquip;
			List<int> materials = ParseIndexes(request["sacrifice_equip_index_csv"]);
			if (!player.Equips.TryGetValue((int)request.GetLong("base_equip_index"), out baseEquip) || materials == null || materials.Count == 0
				|| baseEquip.Level >= baseEquip.LevelMax || materials.Distinct().Count() != materials.Count
				|| materials.Any(index => index == baseEquip.Index || !player.Equips.ContainsKey(index) || player.Equips[index].CardIndex >= 0))
			{
				return Error(player, ResultCode.ERR_EQUIP_BADREQUEST);
			}
			JsonElement row = GetTableRow("Tm_equip_levelup", "level", baseEquip.Level);
			int kitId = GetInt("Tm_equip_levelup", row, "equip_levelup_kit_id");
			int kits = GetInt("Tm_equip_levelup", row, "equip_levelup_kit_num") * materials.Count;
			long money = (long)GetInt("Tm_equip_levelup", row, "equip_levelup_money") * materials.Count;
			long oldGp = GetGp(player);
			if (oldGp < money)
			{
				return Error(player, ResultCode.ERR_EQUIP_INSUFFICIENT_GP);
			}
			PlayerItem kit;
			player.Items.TryGetValue(kitId, out kit);
			int kitIndex = kit != null ? kit.Index : 0;
			if (!ConsumeItem(player, kitId, kits))
			{
				return Error(player, ResultCode.ERR_EQUIP_LEVELUP_KIT);
			}

			int oldLevel = baseEquip.Level;
			baseEquip.Level = Math.Min(baseEquip.LevelMax, baseEquip.Level + materials.Count);
			SetGp(player, oldGp - money);
			List<PlayerEquip> removed = RemoveEquips(player, materials);
			int kitCount = kit != null ? kit.Count : 0;
			ApiReply reply = Reply(player);
			reply.Add("RocEquipLevelup", m_seed.BuildRecord("RocEquipLevelup", new Dictionary<string, object>
			{
				{ "BaseEquipList", new List<object> { BuildEquipRecord(baseEquip) } }, { "CntSuccess", baseEquip.Level - oldLevel },
				{ "LevelupKit", new List<object> { BuildValueInfo(VALUE_ITEM, kitId, kitIndex, kitCount, kitCount + kits) } },
				{ "SacrificeEquipList", removed.Select(equip => (object)BuildEquipRecord(equip)).ToList() },
				{ "NowEquip", player.Equips.Count }, { "NowGp", GetGp(player) },
			}));
			return reply;
		}

		/// <summary>
		/// Throws the equips away (off their cards); the RocEquipList names those gone, as the client takes it after equip_dispose.
		/// </summary>
		private ApiReply EquipDispose(Player player, ApiRequest request)
		{
			List<int> indexes = ParseIndexes(request["equip_index_csv"]);
			if (indexes == null || indexes.Count == 0 || indexes.Any(index => !player.Equips.ContainsKey(index)))
			{
				return Error(player, ResultCode.ERR_EQUIP_BADREQUEST);
			}
			List<PlayerEquip> removed = RemoveEquips(player, indexes);
			ApiReply reply = Reply(player);
			reply.Add("RocEquipList", m_seed.BuildRecord("RocEquipList", new Dictionary<string, object>
			{
				{ "EquipList", removed.Select(equip => (object)BuildEquipRecord(equip)).ToList() },
			}));
			return reply;
		}

		private ApiReply EquipFavorite(Player player, ApiRequest request)
		{
			return ChangeEquips(player, request, equip => equip.Favorite = !equip.Favorite);
		}

		private ApiReply EquipIsNew(Player player, ApiRequest request)
		{
			return ChangeEquips(player, request, equip => equip.IsNew = false);
		}

		/// <summary>
		/// Takes the equip off the card wearing it, or puts it on the card (off the card that wore it, and the card's other equip off).
		/// </summary>
		private ApiReply CardEquip(Player player, ApiRequest request)
		{
			PlayerCard card;
			PlayerEquip equip;
			if (!player.Cards.TryGetValue((int)request.GetLong("card_index"), out card) || !player.Equips.TryGetValue((int)request.GetLong("equip_index"), out equip))
			{
				return Error(player, ResultCode.ERR_CARD_BADREQUEST);
			}
			List<object> otherCards = new List<object>();
			List<object> otherEquips = new List<object>();
			if (card.EquipIndex == equip.Index)
			{
				card.EquipIndex = -1;
				equip.CardIndex = -1;
			}
			else
			{
				PlayerEquip worn;
				if (player.Equips.TryGetValue(card.EquipIndex, out worn))
				{
					worn.CardIndex = -1;
					otherEquips.Add(BuildEquipRecord(worn));
				}
				PlayerCard wearer;
				if (player.Cards.TryGetValue(equip.CardIndex, out wearer))
				{
					wearer.EquipIndex = -1;
					otherCards.Add(BuildCardRecord(player, wearer));
				}
				card.EquipIndex = equip.Index;
				equip.CardIndex = card.Index;
			}
			ApiReply reply = Reply(player);
			reply.Add("RocCardEquip", m_seed.BuildRecord("RocCardEquip", new Dictionary<string, object>
			{
				{ "CardList", new List<object> { BuildCardRecord(player, card) } }, { "EquipList", new List<object> { BuildEquipRecord(equip) } },
				{ "AnotherCardList", otherCards }, { "AnotherEquipList", otherEquips },
			}));
			return reply;
		}

		/// <summary>Changes each equip of equip_index_csv and answers a RocEquip for each.</summary>
		private ApiReply ChangeEquips(Player player, ApiRequest request, Action<PlayerEquip> change)
		{
			List<int> indexes = ParseIndexes(request["equip_index_csv"]);
			if (indexes == null || indexes.Count == 0 || indexes.Any(index => !player.Equips.ContainsKey(index)))
			{
				return Error(player, ResultCode.ERR_EQUIP_BADREQUEST);
			}
			ApiReply reply = Reply(player);
			foreach (int index in indexes.Distinct())
			{
				change(player.Equips[index]);
				reply.Add("RocEquip", BuildEquipRecord(player.Equips[index]));
			}
			return reply;
		}

		/// <summary>The base card (base_card_index) and the sacrifices (sacrifice_card_index_csv, others than the base); false when one is not held.</summary>
		private static bool FindBaseAndSacrifices(Player player, ApiRequest request, out PlayerCard baseCard, out List<PlayerCard> sacrifices)
		{
			sacrifices = null;
			List<int> indexes = ParseIndexes(request["sacrifice_card_index_csv"]);
			if (!player.Cards.TryGetValue((int)request.GetLong("base_card_index"), out baseCard) || indexes == null || indexes.Distinct().Count() != indexes.Count
				|| indexes.Any(index => index == request.GetLong("base_card_index") || !player.Cards.ContainsKey(index)))
			{
				return false;
			}
			sacrifices = indexes.Select(index => player.Cards[index]).ToList();
			return true;
		}

		/// <summary>
		/// The exp a sacrifice gives the base (the client's MergeCardInfo.GetExp): its rarity's fusionexp for another
		/// attribute, the same attribute or the same card, or its Tm_card add_exp when set; at least a quarter of its exp
		/// once levelled.
		/// </summary>
		private int FusionExp(PlayerCard baseCard, PlayerCard sacrifice)
		{
			JsonElement rarity = RarityRow(sacrifice);
			string column = "fusionexp_someattr";
			if (baseCard.TemplateId == sacrifice.TemplateId)
			{
				column = "fusionexp_samecard";
			}
			else if (CardInt(baseCard, "attribute") == CardInt(sacrifice, "attribute"))
			{
				column = "fusionexp_sameattr";
			}
			int exp = CardInt(sacrifice, "add_exp") != 0 ? CardInt(sacrifice, "add_exp") : GetInt("Tm_card_rarity", rarity, column);
			return sacrifice.Level > 1 ? Math.Max(exp, sacrifice.Exp / 4) : exp;
		}

		/// <summary>
		/// Each Tm_card_rarity level_ability_N above oldLevel up to the card's level teaches Tm_card ability_N (none for 0,
		/// nor one the card holds): into a free slot; while all three slots are taken each ability passed takes the next
		/// deletes entry, the slot it goes over (-1: not learnt), as the client's ability select sends them.
		/// </summary>
		private void LearnLevelAbilities(PlayerCard card, int oldLevel, List<int> deletes)
		{
			int[] abilities = { card.Ability0, card.Ability1, card.Ability2 };
			int next = 0;
			for (int i = 0; i < 5; i++)
			{
				int level = GetInt("Tm_card_rarity", RarityRow(card), "level_ability_" + i);
				if (level <= oldLevel || level > card.Level)
				{
					continue;
				}
				int ability = CardInt(card, "ability_" + i);
				bool learns = ability > 0 && Array.IndexOf(abilities, ability) < 0;
				int free = Array.IndexOf(abilities, 0);
				if (free < 0)
				{
					int slot = next < deletes.Count ? deletes[next] : -1;
					next++;
					if (learns && slot >= 0 && slot < 3)
					{
						abilities[slot] = ability;
					}
				}
				else if (learns)
				{
					abilities[free] = ability;
				}
			}
			card.Ability0 = abilities[0];
			card.Ability1 = abilities[1];
			card.Ability2 = abilities[2];
		}

		/// <summary>The highest level up to levelMax whose Tm_card_levelup total_exp the exp reaches.</summary>
		private int LevelOfExp(int exp, int levelMax)
		{
			int level = 1;
			while (level < levelMax && TotalExp(level + 1) <= exp)
			{
				level++;
			}
			return level;
		}

		/// <summary>The total exp of a level (Tm_card_levelup total_exp).</summary>
		private int TotalExp(int level)
		{
			return GetInt("Tm_card_levelup", GetTableRow("Tm_card_levelup", "level", level), "total_exp");
		}

		/// <summary>
		/// The most gems may add to a stat (the client's CardCocktailLimit): a fifth of the stat's value at the level cap
		/// (before re-death) or at the rarity's level_max_after (after).
		/// </summary>
		private int GemLimit(PlayerCard card, string stat)
		{
			JsonElement rarity = RarityRow(card);
			int levelMax = GetInt("Tm_card_rarity", rarity, "level_max_before");
			int level = card.ReincarnateCount == 0 ? levelMax : GetInt("Tm_card_rarity", rarity, "level_max_after");
			int min = CardInt(card, stat + "_min");
			int max = CardInt(card, stat + "_max");
			float value = min + (float)(max - min) / (levelMax - 1) * (level - 1);
			return (int)Math.Floor(value * 0.2f);
		}

		private ApiReply GemReply(Player player, PlayerCard card, PlayerItem gem, int count)
		{
			ApiReply reply = Reply(player);
			reply.Add("RocCard", BuildCardRecord(player, card));
			reply.Add("RocValueInfo", BuildValueInfo(VALUE_ITEM, gem.TemplateId, gem.Index, gem.Count, gem.Count + count));
			return reply;
		}

		/// <summary>The Tm_reincarnate_levelup row of the card's rarity and special; false when it has none (no re-death).</summary>
		private bool TryGetReincarnateLevelup(PlayerCard card, out JsonElement row)
		{
			return TryFindRow("Tm_reincarnate_levelup", out row, ("rarity", CardInt(card, "rarity")), ("special", CardInt(card, "special")));
		}

		/// <summary>The Tm_reincarnate_point or Tm_reincarnate_gp row of a base and a sacrifice (by rarity and special).</summary>
		private bool TryGetReincarnateRow(string table, PlayerCard baseCard, PlayerCard sacrifice, out JsonElement row)
		{
			return TryFindRow(table, out row, ("base_rarity", CardInt(baseCard, "rarity")), ("base_special", CardInt(baseCard, "special")),
				("sacrifice_rarity", CardInt(sacrifice, "rarity")), ("sacrifice_special", CardInt(sacrifice, "special")));
		}

		/// <summary>The first row of a seed table whose columns hold the values given (a key of several columns; one column:
		/// Seed.TryGetRow); false when none does.</summary>
		private bool TryFindRow(string table, out JsonElement found, params (string Column, int Value)[] keys)
		{
			JsonElement rows;
			found = default(JsonElement);
			if (!m_seed.TryGetTable(table, out rows))
			{
				return false;
			}
			foreach (JsonElement row in rows.EnumerateArray())
			{
				if (keys.All(key => GetInt(table, row, key.Column) == key.Value))
				{
					found = row;
					return true;
				}
			}
			return false;
		}

		private JsonElement CardRow(PlayerCard card)
		{
			return GetTableRow("Tm_card", "card_template_id", card.TemplateId);
		}

		private int CardInt(PlayerCard card, string column)
		{
			return GetInt("Tm_card", CardRow(card), column);
		}

		private JsonElement RarityRow(PlayerCard card)
		{
			return GetTableRow("Tm_card_rarity", "rarity", CardInt(card, "rarity"));
		}

		private int ItemType(int itemTemplateId)
		{
			return GetInt("Tm_item", GetTableRow("Tm_item", "item_template_id", itemTemplateId), "type");
		}

		private static long GetGp(Player player)
		{
			return Convert.ToInt64(player.Get("Gp"));
		}

		private static void SetGp(Player player, long gp)
		{
			player.Values["Gp"] = gp;
		}

		/// <summary>A RocValueInfo: the new and old value of a kind (an item: its template and index).</summary>
		private List<object> BuildValueInfo(int type, int itemTemplateId, int itemIndex, long now, long old)
		{
			return m_seed.BuildRecord("RocValueInfo", new Dictionary<string, object>
			{
				{ "Type", type }, { "ItemTemplateId", itemTemplateId }, { "ItemIndex", itemIndex }, { "NowValue", now }, { "OldValue", old },
			});
		}

		private static ApiReply Error(Player player, uint code)
		{
			return new ApiReply(code, player.PlayerId, player.SessionId);
		}
	}
}
