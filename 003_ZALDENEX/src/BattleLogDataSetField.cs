/*
 * Logs a card being placed on the field, keeping the player and the card's slot index. The server
 * constructor casts Values[0] straight to EBattlePlayer with no GetTargetPlayer step, so the
 * server's player number is kept as it is. Both constructors give trigger eCardIn; the value
 * constructor uses battle event 1. Dump is overridden to print nothing, while DumpStr still builds
 * the text.
 */
using UnityEngine;
using ZALDENEX.Net;

public class BattleLogDataSetField : IBattleLogData
{
	//-----------------------------------
	//パブリック関数
	//-----------------------------------
	//サーバーログから
	public BattleLogDataSetField(RocBattleLog rocLog):base(rocLog)
	{
		SetField_PlayerIdx = (BattleDefine.EBattlePlayer)rocLog.Values[0];
		SetField_CardIdx = (int)rocLog.Values[1];
		
		Trriger = BattleDefine.EBattleEventTrriger.eCardIn;
	}
	
	//値から
	public BattleLogDataSetField(BattleDefine.EBattlePlayer playerIdx,int cardIdx)
	:base(BattleDefine.EBattleEventTrriger.eCardIn,1)
	{
		SetField_PlayerIdx = playerIdx;
		SetField_CardIdx = cardIdx;
	}
	
	//-----------------------------------
	//パブリックプロバティ
	//-----------------------------------
	//フィールド配置カードのプレイヤー
	public BattleDefine.EBattlePlayer SetField_PlayerIdx{ get; set; }
	
	//フィールド配置カードのカードIdx（-1~5）
	public int SetField_CardIdx{ get; set; }

	public override void Dump()
	{
		//何かを吐くようにすると、カードアタック中にログが埋まるので要注意
		return;
	}
	
	public override string DumpStr()
	{
		string strDump = string.Empty;
		
		// Here the header is also wrapped with GetLogLine, unlike the other entries, which start
		// from the bare header.
		strDump += GetLogLine(GetDumpHeader());
		strDump += GetLogLine("Player:" + SetField_PlayerIdx);
		strDump += GetLogLine("CardIdx:" + SetField_CardIdx);
		
		return strDump;
	}
}
