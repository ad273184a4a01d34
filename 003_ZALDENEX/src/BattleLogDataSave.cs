/*
 * Logs a save-type outcome: the player and whether it worked, where only Values[1] equal to 1
 * counts as success. The value constructor takes the battle event from the caller, and isSave,
 * isAvoid and isBlink test for events 18, 19 and 23.
 */
using UnityEngine;
using ZALDENEX.Net;

public class BattleLogDataSave : IBattleLogData
{
	//-----------------------------------
	//パブリック関数
	//-----------------------------------
	public BattleLogDataSave(RocBattleLog log): base(log)
	{
		//サーバーログ
		//[0]:プレイヤー
		//[1]:成否
		
		PlayerIdx = GetTargetPlayer((int)log.Values[0]);

		isSuccess = (int)log.Values[1] == 1;
	}
	
	public BattleLogDataSave(BattleDefine.EBattlePlayer playerIdx,bool bSuccess,int btlEvent):base(BattleDefine.EBattleEventTrriger.eResult,btlEvent)
	{
		PlayerIdx = playerIdx;

		isSuccess = bSuccess;
	}
	
	//-----------------------------------
	//パブリックプロバティ
	//-----------------------------------
	//ダメージを受けるプレイヤー
	public BattleDefine.EBattlePlayer PlayerIdx{ get; private set; }
	
	//成否
	public bool isSuccess{get; private set;}
	
	public bool isSave{get{return BattleEvent == 18;}}
	public bool isAvoid{get{return BattleEvent == 19;}}
	public bool isBlink{get{return BattleEvent == 23;}}
}
