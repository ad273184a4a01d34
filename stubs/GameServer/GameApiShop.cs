// Game server stand-in: the coin shop's calls (the coin bonus event, the age registration, Google Play purchases).
using System;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace GameServer
{
	/// <summary>
	/// The coin shop. coin_bonus_event answers that no bonus event runs, with the player's coins and this month's spending;
	/// user_register_birth_datetime keeps the age bracket the client sends (RocLogin.BirthDatetime).
	/// coin_purchase_googleplay checks a store receipt (its product a row of the seed's Tm_android_shop_list, the same
	/// substring match as the client's, its signature the stand-in store's, its order not sent before) and credits the row's
	/// coin_0 coins as purchased coins; the price paid adds to this month's spending (PurchaseMonth, Japan time).
	/// </summary>
	public partial class GameApi
	{
		private const uint ERR_PURCHASE_BADREQUEST = 0x8055;
		private const uint ERR_PURCHASE_EXISTS = 0x8058;

		partial void RegisterShop()
		{
			m_handlers["coin_bonus_event"] = CoinBonusEvent;
			m_handlers["user_register_birth_datetime"] = UserRegisterBirthDatetime;
			m_handlers["coin_purchase_googleplay"] = CoinPurchaseGoogleplay;
		}

		private ApiReply CoinBonusEvent(Player player, ApiRequest request)
		{
			RefreshPurchaseMonth(player);
			return Reply(player, "RocCoinBonusEvent", "RocPlayerAsync");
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
			return Reply(player, "RocPlayerAsync");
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
