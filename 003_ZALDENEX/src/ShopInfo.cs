/*
 * Read-only snapshot of a RocCoinShop entry: the item template ID, count, register date and update
 * date are copied once in the constructor, which CreateShopInfo simply calls.
 */
using UnityEngine;
using ZALDENEX.Net;

// 寄贈数の情報
// アイテム情報が取得できていないと正常に動作しない
public class ShopInfo
{
	public int ItemTemplateId { get; private set; }
	public int Count { get; private set; }
	public ulong RegisterDate { get; private set; }
	public ulong UpdateDate { get; private set; }
	
	public static ShopInfo CreateShopInfo(RocCoinShop rocCoinShop)
	{
		return new ShopInfo(rocCoinShop);
	}
	
	public ShopInfo(RocCoinShop rocCoinShop)
	{
		ItemTemplateId = rocCoinShop.ItemTemplateId;
		Count = rocCoinShop.Count;
		RegisterDate = rocCoinShop.RegisterDate;
		UpdateDate = rocCoinShop.UpdateDate;
	}
}
