/*
 * Logs a revive attempt with the player, whether it succeeded and the revived card's values. The
 * server constructor reads the player from Values[0] and the card from Values[2] and [3]; the
 * value constructor uses trigger eResult and battle event 17.
 */
using UnityEngine;
using ZALDENEX.Net;

public class BattleLogDataReraise : IBattleLogData
{
	//-----------------------------------
	//パブリック関数
	//-----------------------------------
	public BattleLogDataReraise(RocBattleLog log): base(log)
	{
		//サーバーログ
		//[0]:プレイヤー
		//[1]:成否
		//[2]:HP
		//[3]:MP
		
		PlayerIdx = GetTargetPlayer((int)log.Values[0]);

		// Only the value 1 counts as success; 0 or any other number gives false.
		isSuccess = (int)log.Values[1] == 1;
		m_ReraiseCard = new BattleLogCard((int)log.Values[2],(int)log.Values[3]);
	}
	
	public BattleLogDataReraise(BattleDefine.EBattlePlayer playerIdx,bool bSuccess,
	                            BattleLogCard card)
		:base(BattleDefine.EBattleEventTrriger.eResult, 17)
	{
		PlayerIdx = playerIdx;

		isSuccess = bSuccess;
		m_ReraiseCard = card;
	}
	
	//-----------------------------------
	//パブリックプロバティ
	//-----------------------------------
	//プレイヤー
	public BattleDefine.EBattlePlayer PlayerIdx{ get; private set; }

	public bool isSuccess{get; private set;}

	//蘇生するカード
	private BattleLogCard m_ReraiseCard = null;
	public BattleLogCard ReraiseCard
	{
		get { return m_ReraiseCard; }
		private set{}
	}
}
