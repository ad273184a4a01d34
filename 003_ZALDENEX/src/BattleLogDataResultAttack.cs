/*
 * Logs the outcome of an attack on one player's card. The server constructor reads the target
 * player, the result type and the card's before and after values. The battle event decides how
 * those values are stored: for events 21 and 22 (isMpDamage) they go into the four-argument card
 * after a fixed 100,100, otherwise into the two-argument card. For event 14 a fifth value sets the
 * success flag. The isResult properties each compare BattleEvent with one fixed number, and
 * isCritical and isBlock test the result type.
 */
using UnityEngine;
using ZALDENEX.Net;

public class BattleLogDataResultAttack : IBattleLogData
{
	//-----------------------------------
	//パブリック関数
	//-----------------------------------
	//サーバーデータとして作成
	public BattleLogDataResultAttack(RocBattleLog log): base(log)
	{
		//サーバーログ
		//[0]:ダメージを受けるプレイヤー
		//[1]:battle_event
		//[2]:damageCard→before_hp
		//[3]:damageCard→after_hp
		PlayerIdx = GetTargetPlayer((int)log.Values[0]);

		// Values[1] is cast straight to EAttackResultType, so the server numbers must line up with
		// that enum.
		AttackResult = (BattleDefine.EAttackResultType)log.Values[1];

		// BattleEvent is already set here because base(log) runs before this body. Example: event
		// 21 makes isResultMSlash true, so the card becomes (100, 100, Values[2], Values[3]).
		if (!isMpDamage)
		{
			DamageCard = new BattleLogCard((int)log.Values[2],
				                       (int)log.Values[3]);
		}
		else
		{
			DamageCard = new BattleLogCard(100,100,
			                               (int)log.Values[2],
			                               (int)log.Values[3]);
		}
		
		if (isResultMegaMagic)
		{
			// Only event 14 reads Values[4], so such logs must carry at least five values; any
			// value above zero means the damage landed.
			m_isSuccess = (log.Values[4] > 0);
		}
	}
	
	//静的にカード情報から
	public BattleLogDataResultAttack(BattleDefine.EBattlePlayer playerIdx,
	                                 BattleDefine.EAttackResultType result,
	                                 BattleLogCard card,int btlEvent):base(BattleDefine.EBattleEventTrriger.eResult,btlEvent)
	{
		PlayerIdx = playerIdx;
		AttackResult = result;
		// m_isSuccess is not touched here, so entries built from values always report success.
		DamageCard = card;
	}
	
	//-----------------------------------
	//パブリックプロバティ
	//-----------------------------------
	//ダメージを受けるプレイヤー
	public BattleDefine.EBattlePlayer PlayerIdx{ get; private set; }

	//結果内容
	public BattleDefine.EAttackResultType AttackResult{ get; private set; }

	//ダメージを受けるカード
	public BattleLogCard DamageCard{ get; private set; }

	public bool isCritical{get{return AttackResult == BattleDefine.EAttackResultType.eCritical;}}
	public bool isBlock{get{return AttackResult == BattleDefine.EAttackResultType.eBlock;}}

	/// <summary>
	/// Defaults to true and changes only for event 14 in the server constructor.
	/// </summary>
	private bool m_isSuccess = true; //ダメージを受けたかどうか
	public bool isSuccess{get{return m_isSuccess;}}

	public ServerDefine AttackEvent
	{
		get{ return (ServerDefine)BattleEvent;}
		private set{}
	}
	
	public bool isMpDamage{get{return isResultMSlash || isResultMMagic;}}
	public bool isResultSlash{get{return BattleEvent == 8;}}
	public bool isResultMagic{get{return BattleEvent == 9;}}
	public bool isResultCritical{get{return BattleEvent == 10;}}
	public bool isResultAttack{get{return BattleEvent == 20;}}
	public bool isResultMegaMagic{get{return BattleEvent == 14;}}
	public bool isResultMSlash{get{return BattleEvent == 21;}}
	public bool isResultMMagic{get{return BattleEvent == 22;}}

	/// <summary>
	/// Prints the target player, the result type and whether the damaged card is dead.
	/// </summary>
	public override string DumpStr()
	{
		string strDump = GetDumpHeader();
		
		//for debug
		strDump += GetLogLine("DamageIdx:" + PlayerIdx);
		strDump += GetLogLine("AttackResult:" + AttackResult);
		strDump += GetLogLine("isDead:" + DamageCard.IsDead());
		return strDump;
	}
}
