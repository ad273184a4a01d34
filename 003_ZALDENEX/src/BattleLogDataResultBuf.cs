/*
 * Logs a stat change on one player's card: attack, guard, speed and magic. Going by the server
 * comments, the four numbers are new values for up events, amounts of decrease for down events and
 * the stat values for reset events; the class stores them as they come in NewATK to NewINT. The
 * value constructor takes the battle event from the caller, and the isBuf and isReset flags are
 * read from it.
 */
using UnityEngine;
using ZALDENEX.Net;

public class BattleLogDataResultBuf : IBattleLogData
{
	//-----------------------------------
	//パブリック関数
	//-----------------------------------
	//サーバーデータ
	public BattleLogDataResultBuf(RocBattleLog log): base(log)
	{
		//サーバーログ
		//[0]:バフを受けるプレイヤー
		//[1]:verUP系は新:攻撃力
		//ver-DOWN系は減少値
		//ver-リセット系は攻撃力
		//[2]:verUP系は新:ガード値
		//ver-DOWN系は減少値
		//ver-リセット系はガード値
		//[3]:verUP系は新:素早さ
		//ver-DOWN系は減少値
		//ver-リセット系は素早さ
		//[4]:verUP系は新:魔力値
		//ver-DOWN系は減少値
		//ver-リセット系は魔力値
		
		PlayerIdx = GetTargetPlayer((int)log.Values[0]);
		
		// Values[1] to [4] map in order to attack, guard, speed and magic.
		NewATK = (int)log.Values[1];
		NewDEF = (int)log.Values[2];
		NewSPD = (int)log.Values[3];
		NewINT = (int)log.Values[4];
	}
	
	//静的に作成
	public BattleLogDataResultBuf(BattleDefine.EBattlePlayer playerIdx,
	                              int ATK,
	                              int DEF,
	                              int SPD,
	                              int INT,int btlEvent):base(BattleDefine.EBattleEventTrriger.eResult,btlEvent)
	{
		PlayerIdx = playerIdx;
		
		NewATK = ATK;
		NewDEF = DEF;
		NewSPD = SPD;
		NewINT = INT;
	}
	
	//-----------------------------------
	//パブリックプロバティ
	//-----------------------------------
	//ダメージを受けるプレイヤー
	public BattleDefine.EBattlePlayer PlayerIdx{ get; private set; }

	public int NewATK{ get; private set; }
	public int NewDEF{ get; private set; }
	public int NewSPD{ get; private set; }
	public int NewINT{ get; private set; }
	
	/// <summary>
	/// Event 6 makes both isBuf and isReset true, 4 only isBuf, 7 only isReset; any other event
	/// makes both false.
	/// </summary>
	public bool isBuf{get{return BattleEvent == 4 || BattleEvent == 6;}}
	public bool isReset{get{return BattleEvent == 6 || BattleEvent == 7;}}
}
