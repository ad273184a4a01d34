/*
 * Logs an attack by one player, taking the attacker from Values[0] of a server log entry or from a
 * given player index with battle event 2. Either way the trigger is eAttack, and DumpStr appends
 * the attacker to the header.
 */
using UnityEngine;
using ZALDENEX.Net;

public class BattleLogDataAttack : IBattleLogData
{
	//-----------------------------------
	//パブリック関数
	//-----------------------------------
	public BattleLogDataAttack(RocBattleLog log): base(log)
	{
		Attack_PlayerIdx = GetTargetPlayer((int)log.Values[0]);
		
		Trriger = BattleDefine.EBattleEventTrriger.eAttack;
	}

	public BattleLogDataAttack(BattleDefine.EBattlePlayer playerIdx)
		:base(BattleDefine.EBattleEventTrriger.eAttack, 2)
	{
		Attack_PlayerIdx = playerIdx;
	}

	//-----------------------------------
	//パブリックプロバティ
	//-----------------------------------
	public BattleDefine.EBattlePlayer Attack_PlayerIdx{get; private set;}

	public override string DumpStr()
	{
		string strDump = GetDumpHeader();
		strDump += GetLogLine("Attack_PlayerIdx:" + Attack_PlayerIdx);
		return strDump;
	}
}
