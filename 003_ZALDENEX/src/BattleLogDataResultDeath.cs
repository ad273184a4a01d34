/*
 * Logs a death-related result on one player's card: the target player, the result type, a success
 * flag and the card's HP and MP. The server constructor chooses the card form by battle event,
 * while the value constructor chooses it by the success flag. Result is only filled in by the
 * server constructor.
 */
using UnityEngine;
using ZALDENEX.Net;

public class BattleLogDataResultDeath : IBattleLogData
{
	//-----------------------------------
	//パブリック関数
	//-----------------------------------
	//サーバーデータとして作成
	public BattleLogDataResultDeath(RocBattleLog log): base(log)
	{
		//サーバーログ
		//[0]:ダメージを受けるプレイヤー
		//[1]:battle_event
		//[2]:成否
		//[3]:HP
		//[4]:MP
		
		PlayerIdx = GetTargetPlayer((int)log.Values[0]);
		
		m_Result = (BattleDefine.EAttackResultType)log.Values[1];
		// Only the value 1 counts as success.
		isSuccess = (int)log.Values[2] == 1;
		
		// For events 15 and 24 the two values go into the two-argument card; for any other event,
		// such as 16, they follow a fixed 100,100 in the four-argument form.
		if (isDeath)
		{
			m_DamageCard = new BattleLogCard((int)log.Values[3],(int)log.Values[4]);
		}
		else
		{
			m_DamageCard = new BattleLogCard(100,100,(int)log.Values[3],(int)log.Values[4]);
		}
	}
	
	//静的にカード情報から
	public BattleLogDataResultDeath(BattleDefine.EBattlePlayer playerIdx,bool bSuccess, 
	                                BattleLogCard card,int btlEvent):base(BattleDefine.EBattleEventTrriger.eResult,btlEvent)
	{
		PlayerIdx = playerIdx;
		isSuccess = bSuccess;
		
		// On success all four of the given card's values are copied; on failure only PrevHP and
		// NewHP are kept, in the two-argument form.
		if (bSuccess)
		{
			m_DamageCard = new BattleLogCard(card.PrevHP,card.PrevMP,card.NewHP,card.NewMP);
		}
		else
		{
			m_DamageCard = new BattleLogCard(card.PrevHP,card.NewHP);
		}
	}
	
	//-----------------------------------
	//パブリックプロバティ
	//-----------------------------------
	//ダメージを受けるプレイヤー
	public BattleDefine.EBattlePlayer PlayerIdx{ get; private set; }
	
	//結果
	private BattleDefine.EAttackResultType m_Result;
	/// <summary>
	/// Entries built from values never set m_Result, so this returns the enum's default for them.
	/// </summary>
	public BattleDefine.EAttackResultType Result{get{return m_Result;}}

	//成否
	public bool isSuccess{get; private set;}
	//ダメージを受けなかったら初期化またはnull
	//ダメージを受けるカード
	private BattleLogCard m_DamageCard;
	public BattleLogCard DamageCard{get{return m_DamageCard;}}
	
	public bool isDeath{get{return BattleEvent == 15 || BattleEvent == 24;}}
	public bool isMeath{get{return BattleEvent == 16;}}
	public bool isAtk{get{return BattleEvent == 24;}}
}
