/*
 * Logs a drain, where one card loses HP or MP and another gains it. The server constructor reads
 * the target player, the result type, the damaged card's before and after values at [2] and [3],
 * and the draining card's at [4] and [5]. The value constructor stores the two cards it is given,
 * and isDrainHP and isDrainMP test events 12 and 13.
 */
using UnityEngine;
using ZALDENEX.Net;

public class BattleLogDataResultDrain : IBattleLogData
{
	//-----------------------------------
	//パブリック関数
	//-----------------------------------
	//サーバーデータとして作成
	public BattleLogDataResultDrain(RocBattleLog log): base(log)
	{
		//サーバーログ
		//[0]:ダメージを受けるプレイヤー
		//[1]:battle_event
		//[2]:ダメージを受けるカード→before-HP
		//[3]:ダメージを受けるカード→after-HP
		//[4]:回復するカード→before-HP
		//[5]:回復するカード→after-HP
		
		PlayerIdx = GetTargetPlayer((int)log.Values[0]);

		AttackResult = (BattleDefine.EAttackResultType)log.Values[1];

		// Event 12 uses the two-argument card for both sides. Any other event, 13 included, puts a
		// fixed 100,100 first, so the values land in the four-argument form, for example (100,
		// 100, Values[2], Values[3]).
		if (isDrainHP)
		{
			m_DamageCard = new BattleLogCard((int)log.Values[2],(int)log.Values[3]);
			m_DrainCard = new BattleLogCard((int)log.Values[4],(int)log.Values[5]);
		}
		else
		{
			m_DamageCard = new BattleLogCard(100,100,(int)log.Values[2],(int)log.Values[3]);
			m_DrainCard = new BattleLogCard(100,100,(int)log.Values[4],(int)log.Values[5]);
		}
	}
	
	//静的にカード情報から
	public BattleLogDataResultDrain(BattleDefine.EBattlePlayer playerIdx,
	              BattleDefine.EAttackResultType result,
	              BattleLogCard damage,BattleLogCard drain,int btlEvent):base(BattleDefine.EBattleEventTrriger.eResult,btlEvent)
	{
		PlayerIdx = playerIdx;
		AttackResult = result;
		
		m_DamageCard = damage;
		m_DrainCard = drain;
	}
	
	//-----------------------------------
	//パブリックプロバティ
	//-----------------------------------
	//ダメージを受けるプレイヤー
	public BattleDefine.EBattlePlayer PlayerIdx{ get; private set; }

	//結果内容
	public BattleDefine.EAttackResultType AttackResult{ get; private set; }

	//ダメージを受けるカード
	private BattleLogCard m_DamageCard = null;
	public BattleLogCard DamageCard
	{
		get { return m_DamageCard; }
		private set{}
	}

	//回復を受けるカード
	private BattleLogCard m_DrainCard = null;
	public BattleLogCard DrainCard
	{
		get { return m_DrainCard; }
		private set{}
	}
	
	public bool isDrainHP{get{return BattleEvent == 12;}}
	public bool isDrainMP{get{return BattleEvent == 13;}}
}
