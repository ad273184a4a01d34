/*
 * Empty log entry; the value constructor uses trigger eResult and battle event 0.
 */
using UnityEngine;

public class BattleLogDataNone : IBattleLogData
{
	public BattleLogDataNone(ZALDENEX.Net.RocBattleLog log): base(log)
	{
	}

	public BattleLogDataNone()
	:base(BattleDefine.EBattleEventTrriger.eResult,0)
	{
	}
}
