/*
 * Logs a heal of one player's card. The server constructor reads the player from Values[0] and the
 * card's before and after HP from [1] and [2]; the value constructor uses trigger eResult and
 * battle event 11. The card is read through HealCard.
 */
using UnityEngine;
using ZALDENEX.Net;

public class BattleLogDataResultHeal : IBattleLogData
{
	//-----------------------------------
	//パブリック関数
	//-----------------------------------
	//サーバーデータとして作成
	public BattleLogDataResultHeal(RocBattleLog log): base(log)
	{
		//サーバーログ
		//[0]:回復するプレイヤー
		//[1]:回復するカード→before-HP
		//[2]:回復するカード→after-HP
		
		PlayerIdx = GetTargetPlayer((int)log.Values[0]);

		m_Card = new BattleLogCard((int)log.Values[1],(int)log.Values[2]);
	}
	
	public BattleLogDataResultHeal(BattleDefine.EBattlePlayer playerIdx,
	                               BattleLogCard card)
		:base(BattleDefine.EBattleEventTrriger.eResult, 11)
	{
		PlayerIdx = playerIdx;
		
		m_Card = card;
	}
	
	//-----------------------------------
	//パブリックプロバティ
	//-----------------------------------
	//回復するプレイヤー
	public BattleDefine.EBattlePlayer PlayerIdx{ get; private set; }

	//回復するカード
	private BattleLogCard m_Card = null;
	public BattleLogCard HealCard
	{
		get { return m_Card; }
		private set{}
	}
}
