/*
 * Read-only snapshot of a RocCoinDeposit: the issue and after dates and the remaining and consumed
 * counts are copied once in the constructor, and CreateShopInfo only wraps that constructor.
 */
using UnityEngine;
using ZALDENEX.Net;

// 寄贈数の情報
// アイテム情報が取得できていないと正常に動作しない
public class CoinDepositInfo
{
	public ulong IssuedDate { get; private set; }
	public ulong AfterDate { get; private set; }
	public int RemainingCount { get; private set; }
	public int ConsumedCount { get; private set; }
	
	public static CoinDepositInfo CreateShopInfo(RocCoinDeposit rocCoinDeposit)
	{
		return new CoinDepositInfo(rocCoinDeposit);
	}
	
	public CoinDepositInfo(RocCoinDeposit rocCoinDeposit)
	{
		IssuedDate = rocCoinDeposit.IssuedDate;
		AfterDate = rocCoinDeposit.AfterDate;
		RemainingCount = rocCoinDeposit.RemainingCount;
		ConsumedCount = rocCoinDeposit.ConsumedCount;
	}
}
