/*
 * Records one ability activation in the battle log, built either from a server log entry or from
 * values already held by the client. Both constructors look up the ability's AbilityInfo by ID.
 * When it is found, its Trigger code picks the event trigger through SetTrigger, and its Type is
 * kept as AbilityType and mapped to an EventResult through SetEventResult. When no info is found
 * the constructor returns early, so the trigger stays as the base constructor left it and no type
 * is set. DumpStr repeats the lookup to print the ability name.
 */
using UnityEngine;
using ZALDENEX.Net;

public class BattleLogDataAbility : IBattleLogData
{
	//-----------------------------------
	//パブリック関数
	//-----------------------------------
	public BattleLogDataAbility(RocBattleLog rocLog): base(rocLog)
	{
		// Server layout: Values[0] is the player, [1] the ability ID, and [2] to [5] the four card
		// values, passed in that order to the four-argument BattleLogCard constructor.
		PlayerIdx = GetTargetPlayer((int)rocLog.Values[0]);
		AbilityId = (int)rocLog.Values[1];
		m_Card = new BattleLogCard((int)rocLog.Values[2],
		                          (int)rocLog.Values[3],
		                          (int)rocLog.Values[4],
		                          (int)rocLog.Values[5]);
		// Set before the lookup so the entry still reads eNone when the ID is unknown or the type
		// matches no case below.
		EventResult = BattleDefine.EBattleEventResultType.eNone;
		
		//イベントトリガーの自動登録
		AbilityInfo info = GameMng.Inst.BattleMng.AbilityMng.GetAbilityInfo(AbilityId);
		if (info == null)
		{
			return;
		}
		
		// The integer Trigger is cast to ServerDefine so it can be matched against the cases in
		// SetTrigger; the inline comments there give the meaning of each code.
		SetTrigger((ServerDefine)info.Trigger);
		
		AbilityType = (ServerDefine)info.Type;
		
		SetEventResult(AbilityType);
	}

	/// <summary>
	/// The value constructor passes battle event 3 to the base and does the same lookup as the
	/// server constructor.
	/// </summary>
	public BattleLogDataAbility(BattleDefine.EBattlePlayer playerIdx,
	                            int abilityID,
	                            BattleLogCard card,
	                            BattleDefine.EBattleEventTrriger trriger,
	                            ServerDefine abilityType):base(trriger, 3)
	{
		PlayerIdx = playerIdx;
		AbilityId = abilityID;
		m_Card = card;
		
		AbilityInfo info = GameMng.Inst.BattleMng.AbilityMng.GetAbilityInfo(AbilityId);
		if (info == null)
		{
			return;
		}
		
		SetTrigger((ServerDefine)info.Trigger);
		AbilityType = (ServerDefine)info.Type;
		SetEventResult(AbilityType);
	}

	//-----------------------------------
	//パブリックプロバティ
	//-----------------------------------
	public BattleDefine.EBattlePlayer PlayerIdx{ get; private set; }

	public int AbilityId{ get; private set; }

	public BattleLogCard CardStatus
	{
		get { return m_Card; }
		private set {}
	}

	public BattleDefine.EBattleEventResultType EventResult{ get; private set; }

	public ZALDENEX.Net.ServerDefine AbilityType{ get; private set; }

	//-----------------------------------
	//プライベート関数
	//-----------------------------------
	//トリガー
	private void SetTrigger(ZALDENEX.Net.ServerDefine trigger)
	{
		// A trigger code matching no case leaves Trriger unchanged. Two different codes, the
		// placement one and the evolution one, both map to eSupport.
		switch (trigger)
		{
			case ZALDENEX.Net.ServerDefine.DLG_MAINTENANCE: //無条件(進化以外全て)
				Trriger = BattleDefine.EBattleEventTrriger.ePassive;
				break;
			case ZALDENEX.Net.ServerDefine.PLAYER_INVALID_ID: //手札に加えられた時(ドロー/利用/疾走)
				Trriger = BattleDefine.EBattleEventTrriger.eQuick;
				break;
			case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_CONSTRAINT: //配置時(ドロー/疾走以外)
				Trriger = BattleDefine.EBattleEventTrriger.eSupport;
				break;
			case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_DENIED: //攻撃前(HPはダメージ前)
				Trriger = BattleDefine.EBattleEventTrriger.eAttack;
				break;
			case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_TRANSFER: //攻撃を受けた後
				Trriger = BattleDefine.EBattleEventTrriger.eReaction;
				break;
			case ZALDENEX.Net.ServerDefine.NODLG_BOOT: //進化を発動する
				Trriger = BattleDefine.EBattleEventTrriger.eSupport;
				break;
		}
	}

	private void SetEventResult(ZALDENEX.Net.ServerDefine abilityType)
	{
		// Several ability types share one result, for example both reflection types and the plain
		// damage type give eDamage. A type matching no case leaves EventResult unchanged.
		switch (abilityType)
		{
			case ZALDENEX.Net.ServerDefine.PLAYER_INVALID_ID:
			case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_CONSTRAINT:
			case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_DENIED:
			case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_TRANSFER:
				EventResult = BattleDefine.EBattleEventResultType.eStatus;
				break;
			case ZALDENEX.Net.ServerDefine.DLG_MAINTENANCE:
			case ZALDENEX.Net.ServerDefine.NODLG_BOOT:
			case ZALDENEX.Net.ServerDefine.ITEM_TYPE_GEM_INT: //ダメージを与える
			case ZALDENEX.Net.ServerDefine.CARD_ATTR_10: //魔法属性反射
				EventResult = BattleDefine.EBattleEventResultType.eDamage;
				break;
			case ZALDENEX.Net.ServerDefine.ITEM_TYPE_GEM_ABI: //HPを回復
				EventResult = BattleDefine.EBattleEventResultType.eHealing;
				break;
			case ZALDENEX.Net.ServerDefine.CARD_PERSONALITY_TOTALCOUNT: //ドレイン
			case ZALDENEX.Net.ServerDefine.CARD_ATTR_09: //力属性反射
				EventResult = BattleDefine.EBattleEventResultType.eDrain;
				break;
			case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_FRIEND: //死にかけの時復活する
			case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_FRIEND_CANCEL:  //死んだ時に復活する
			case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_CAMPAIGN: //直接死を与える
				EventResult = BattleDefine.EBattleEventResultType.eDeath;
				break;
			case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_TRADE: //蘇生
				EventResult = BattleDefine.EBattleEventResultType.eReraise;
				break;
			case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_TRADE_CANCEL: //身代わり
				EventResult = BattleDefine.EBattleEventResultType.eSave;
				break;
			case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_TRADE_RESEND_CANCEL: //身代わり回避無効
				EventResult = BattleDefine.EBattleEventResultType.eAvoid;
				break;
			case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_MANAGEMENT: //死にかけのとき回避
			case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_CAMPAIGN_QUEST_SINGLE: //防御壁
				EventResult = BattleDefine.EBattleEventResultType.eDamage;
				break;
			case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_CAMPAIGN_QUEST_TEAM: //疾走
				EventResult = BattleDefine.EBattleEventResultType.eBlink;
				break;
		}
	}
	

	/// <summary>
	/// Calls GetAbilityInfo again on every dump, and leaves out the name line when the lookup
	/// fails.
	/// </summary>
	public override string DumpStr()
	{
		string strDump = GetDumpHeader();
		
		strDump += GetLogLine("PlayerIdx:" + PlayerIdx);
		strDump += GetLogLine("AbilityID" + AbilityId);
		
		AbilityInfo info = GameMng.Inst.BattleMng.AbilityMng.GetAbilityInfo(AbilityId);
		if (info != null)
		{
			strDump += GetLogLine("AbilityName" + info.Name);
		}
		
		return strDump;
	}

	/// <summary>
	/// Card values for the activation, read-only from outside through CardStatus.
	/// </summary>
	private BattleLogCard m_Card;
}
