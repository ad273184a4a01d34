/*
 * Marks the end of a turn; keeps only what the base reads from the server log.
 */
using UnityEngine;
using ZALDENEX.Net;

public class BattleLogDataTurnOver : IBattleLogData
{
	//-----------------------------------
	//パブリック関数
	//-----------------------------------
	//サーバーログ
	public BattleLogDataTurnOver(RocBattleLog roc):base(roc)
	{
	}
}
