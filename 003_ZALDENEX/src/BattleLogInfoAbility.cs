/*
 * Wraps one ability entry of the battle log. It takes the acting player, the target card and the
 * ability template from that entry, and takes the status index from the entry after it. The
 * ability's Type, cast to ServerDefine, is the key for three parallel switch tables: ToEventResult
 * picks the result category, GetTargetPlayer picks the caster's side or the rival's, and IsAvoid
 * flags a subset of types. IsBuf builds on the category. GetBufText builds on IsBuf and the
 * per-stat buff values in AbilityInfo to choose the enhance-text ids to show.
 */
using UnityEngine;

using ZALDENEX.Net;

public class BattleLogInfoAbility : IBattleLogInfo {

	/// <summary>
	/// Card taken from the entry's Card_Target and handed out unchanged by CardStatus.
	/// </summary>
	private BattleLogCard m_AbilityCard;
	private AbilityInfo m_Info;
	/// <summary>
	/// Entry that follows this one. Only GetBufText reads it, and only after IsBuf has passed, so
	/// its Status_Index can narrow the buff text to one stat.
	/// </summary>
	private IBattleLogData m_nextLog;

	/// <summary>
	/// Everything is read from log once here. The AbilityInfo is built from Ability_TemplateId, so
	/// every later getter works from that object rather than from the raw entry.
	/// </summary>
	public BattleLogInfoAbility( IBattleLogData log, IBattleLogData nextLog ) : base( BattleDefine.EBattleEvent.eAbility, log ) {
		PlayerIdx = log.Player_Index;
		m_AbilityCard = log.Card_Target;
		m_nextLog = nextLog;
		m_Info = new AbilityInfo( log.Ability_TemplateId );
	}

	public BattleDefine.EBattlePlayer PlayerIdx { get; private set; }
	//-======================-
	//:		外部からDumpに含まれているデータを取得する処理
	//-======================-
	public int AbilityID {
		// These getters fall back to 0 while m_Info is null. The constructor always assigns it, so
		// they normally pass the AbilityInfo values through.
		get { return m_Info == null ? 0 : m_Info.TemplateID;}
	}
	public BattleLogCard CardStatus {
		get { return m_AbilityCard; }
	}
	public int AbilityEffectID1 {
		get { return m_Info == null ? 0 : m_Info.EffectId1; }
	}
	public int AbilityEffectID2 {
		get { return m_Info == null ? 0 : m_Info.EffectId2; }
	}
	public int AbilityAtkEffID {
		get { return m_Info == null ? 0 : m_Info.AtkEffectId; }
	}
	public int AbilityDefEffID {
		get { return m_Info == null ? 0 : m_Info.DefEffectId; }
	}

	//発動先
	public BattleDefine.EBattlePlayer TargetPlayerIdx {
		// Resolved on each read from AbilityType via GetTargetPlayer. For example, with PlayerIdx
		// ePlayer1, a DLG_MAINTENANCE type gives ePlayer2, while ITEM_TYPE_GEM_ABI gives ePlayer1.
		get { return GetTargetPlayer( AbilityType ); }
	}

	public AbilityInfo AbilityInfo {
		get { return m_Info; }
	}

	public ZALDENEX.Net.ServerDefine AbilityType {
		// The raw int Type cast to ServerDefine. This value is the key for ToEventResult,
		// GetTargetPlayer and IsAbilityType.
		get { return (ZALDENEX.Net.ServerDefine)m_Info.Type; }
	}

	public override BattleLogInfoResult.EType GetBattleEventResult() {
		// Categorises the ability by its type; a type missing from the table yields EType.None.
		return ToEventResult( AbilityType );
	}

	private BattleDefine.EBattlePlayer GetSelfIndex() {
		return PlayerIdx;
	}

	/// <summary>
	/// Any index other than ePlayer1 maps to ePlayer1, so ePlayer2 gives ePlayer1 and ePlayer1
	/// gives ePlayer2.
	/// </summary>
	private BattleDefine.EBattlePlayer GetRivalIndex() {
		return PlayerIdx == BattleDefine.EBattlePlayer.ePlayer1 ?  BattleDefine.EBattlePlayer.ePlayer2 : BattleDefine.EBattlePlayer.ePlayer1;
	}

	/// <summary>
	/// Returns at least two slots, padded with eNone. A non-buff ability gives {eNone, eNone}.
	/// Otherwise each stat whose GetBufStatus is nonzero adds its id in ATK, DEF, SPD, INT order:
	/// ATK and SPD set gives {eATK, eSPD}, and all four set collapses to {eALL, eNone}. Exactly
	/// three set gives three entries, since the padding only fills up to two.
	/// </summary>
	public BattleDefine.EBattleEnhanceTextId[] GetBufText() {
		System.Collections.Generic.List<BattleDefine.EBattleEnhanceTextId> list = new System.Collections.Generic.List<BattleDefine.EBattleEnhanceTextId>(); 
		list.Add( BattleDefine.EBattleEnhanceTextId.eNone );
		list.Add( BattleDefine.EBattleEnhanceTextId.eNone );

		// The two eNone placeholders are the answer for non-buff abilities; they are cleared
		// before the real stats are collected.
		if( !IsBuf() ) return list.ToArray();
		list.Clear();
		// Without a status index on the next entry, all four stats are checked. With one, only the
		// stat at that index (0 ATK, 1 DEF, 2 SPD, 3 INT) is checked. Any other index leaves the
		// list empty, which the padding turns into {eNone, eNone}.
		if( !m_nextLog.isStatusIndexed) {
			AddBufText( ref list, AbilityDefine.EStatus.eAtk, BattleDefine.EBattleEnhanceTextId.eATK );
			AddBufText( ref list, AbilityDefine.EStatus.eDef, BattleDefine.EBattleEnhanceTextId.eDEF );
			AddBufText( ref list, AbilityDefine.EStatus.eSpd, BattleDefine.EBattleEnhanceTextId.eSPD );
			AddBufText( ref list, AbilityDefine.EStatus.eInt, BattleDefine.EBattleEnhanceTextId.eINT );
		} else {
			switch( m_nextLog.Status_Index ) {
			case 0:
				AddBufText( ref list, AbilityDefine.EStatus.eAtk, BattleDefine.EBattleEnhanceTextId.eATK );
				break;
			case 1:
				AddBufText( ref list, AbilityDefine.EStatus.eDef, BattleDefine.EBattleEnhanceTextId.eDEF );
				break;
			case 2:
				AddBufText( ref list, AbilityDefine.EStatus.eSpd, BattleDefine.EBattleEnhanceTextId.eSPD );
				break;
			case 3:
				AddBufText( ref list, AbilityDefine.EStatus.eInt, BattleDefine.EBattleEnhanceTextId.eINT );
				break;
			}
		}
		// Four ids can only come from the unindexed branch, where every stat was nonzero.
		if( list.Count == 4 ) {
			list.Clear();
			list.Add( BattleDefine.EBattleEnhanceTextId.eALL );
		}
		// Pads to two entries; a list of two or more is left as it is.
		for( int i=list.Count; i<2; ++i ) {
			list.Add( BattleDefine.EBattleEnhanceTextId.eNone );
		}
		return list.ToArray();
	}
	private void AddBufText( ref System.Collections.Generic.List<BattleDefine.EBattleEnhanceTextId> list, AbilityDefine.EStatus state, BattleDefine.EBattleEnhanceTextId text ) {
		// Adds the id for any nonzero buff value, whatever its sign.
		if( this.AbilityInfo.GetBufStatus( state ) != 0 ) {
			list.Add( text );
		}
	}

	public bool IsAbilityType( ZALDENEX.Net.ServerDefine abiType ) {
		return abiType == AbilityType;
	}

	/// <summary>Same, for a type given as a number (BattleDefine.EBattleMixEffect values).</summary>
	public bool IsAbilityType( int abiType ) {
		// The int is cast straight to ServerDefine before comparing, so any value compares, named
		// in the enum or not.
		return IsAbilityType( (ZALDENEX.Net.ServerDefine)abiType );
	}

	public bool IsBuf() {
		// True for types mapped to Status, SpecifyStatus or DamageWithStatus; this gate decides
		// whether GetBufText looks at any stat at all. With the table below, that means
		// PLAYER_INVALID_ID, the three ACCOUNT_STATUS types, PRESENT_SENDTYPE_COLOSSEUM_NPC,
		// PRESENT_SENDTYPE_COLOSSEUM_RANKING_DIVIDE_3 and PRESENT_SENDTYPE_COIN_BONUS_EVENT_ITEM.
		return ToEventResult(AbilityType) == BattleLogInfoResult.EType.Status || ToEventResult(AbilityType) == BattleLogInfoResult.EType.SpecifyStatus || ToEventResult(AbilityType) == BattleLogInfoResult.EType.DamageWithStatus;
	}
	public bool IsSave() {
		// PRESENT_SENDTYPE_TRADE_CANCEL is the only type ToEventResult maps to Save, so this
		// matches exactly the Save result.
		return IsAbilityType( ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_TRADE_CANCEL );
	}

	public override void Dump() {
		// Collects the header plus the player index and result category lines into a local string.
		string str = GetLogHeader();
		str += GetLogLine( "PlayerIdx:" + PlayerIdx.ToString() );
		str += GetLogLine( "ResultType:" + GetBattleEventResult().ToString() );
	}
	private BattleLogInfoResult.EType ToEventResult( ZALDENEX.Net.ServerDefine abilityType ) {
		// Each case returns at once, and several types share a category: five map to Status, and
		// three each map to Healing and Repeat. A type added here but not to GetTargetPlayer is
		// aimed at the caster by that method's default.
		switch( abilityType ) {
		case ZALDENEX.Net.ServerDefine.PLAYER_INVALID_ID: return BattleLogInfoResult.EType.Status;
		case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_CONSTRAINT: return BattleLogInfoResult.EType.Status;
		case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_DENIED: return BattleLogInfoResult.EType.Status;
		case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_TRANSFER: return BattleLogInfoResult.EType.Status;
		case ZALDENEX.Net.ServerDefine.DLG_MAINTENANCE: return BattleLogInfoResult.EType.Damage;
		case ZALDENEX.Net.ServerDefine.NODLG_BOOT: return BattleLogInfoResult.EType.Damage;
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_GEM_INT: return BattleLogInfoResult.EType.Damage;
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_GEM_ABI: return BattleLogInfoResult.EType.Healing;
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_EVENTHUNT_TICKET: return BattleLogInfoResult.EType.Drain;
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_ABILITY_RESET: return BattleLogInfoResult.EType.Drain;
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_EQUIP_LEVELUP_KIT: return BattleLogInfoResult.EType.Damage;
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_AMMUNITION_PACK: return BattleLogInfoResult.EType.Death;
		case ZALDENEX.Net.ServerDefine.PRESENT_TYPE_EQUIP: return BattleLogInfoResult.EType.Death;
		case ZALDENEX.Net.ServerDefine.PRESENT_TYPE_HUNTFEVER: return BattleLogInfoResult.EType.Reraise;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_TRADE_CANCEL: return BattleLogInfoResult.EType.Save;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_TRADE_RESEND_CANCEL: return BattleLogInfoResult.EType.Avoid;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_MANAGEMENT: return BattleLogInfoResult.EType.Damage;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_CAMPAIGN_QUEST_SINGLE: return BattleLogInfoResult.EType.Damage;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_CAMPAIGN_QUEST_TEAM: return BattleLogInfoResult.EType.Blink;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_CAMPAIGN: return BattleLogInfoResult.EType.Death;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_FRIEND_GACHA: return BattleLogInfoResult.EType.MpSuck;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_FRIEND_HUNT: return BattleLogInfoResult.EType.AttackOrDeath;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COMPENSATION: return BattleLogInfoResult.EType.Damage;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_RECIEVEINVITE: return BattleLogInfoResult.EType.QuickAvoid;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_LOGINCAMPAIGN: return BattleLogInfoResult.EType.Repeat;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_TUTORIAL_COMPLETE: return BattleLogInfoResult.EType.Damage;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_MEDAL: return BattleLogInfoResult.EType.HealthSwap;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_NPC: return BattleLogInfoResult.EType.Status;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_INTERIMRANKING_DIVIDE_2: return BattleLogInfoResult.EType.Damage;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_INTERIMRANKING_DIVIDE_1: return BattleLogInfoResult.EType.Deform;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_INTERIMRANKING_DIVIDE_3: return BattleLogInfoResult.EType.Poison;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_RANKING_DIVIDE_1: return BattleLogInfoResult.EType.Healing;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_RANKING_DIVIDE_2: return BattleLogInfoResult.EType.SacrificeAttack;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_RANKING_DIVIDE_3: return BattleLogInfoResult.EType.SpecifyStatus;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COIN_BONUS_EVENT_ITEM: return BattleLogInfoResult.EType.DamageWithStatus;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_MULTIPLAY_REWARD_LEADER_BASE: return BattleLogInfoResult.EType.Pressure;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_MULTIPLAY_REWARD_OPERATION: return BattleLogInfoResult.EType.Tolerance;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_MULTIPLAY_REWARD_ONETIME_CLEAR: return BattleLogInfoResult.EType.Healing;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_MULTIPLAY_REWARD_ONETIME_MATCH: return BattleLogInfoResult.EType.Repeat;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_HUNT_SET: return BattleLogInfoResult.EType.Repeat;
		case ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_REGENERATE: return BattleLogInfoResult.EType.PreventAction;
		case ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_HP_SACRIFICE: return BattleLogInfoResult.EType.Predator;
		case ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_RANDOM_BUF: return BattleLogInfoResult.EType.Confuse;
		case ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_DEBUF_ATTACK: return BattleLogInfoResult.EType.Reflection;
		}
		// Unlisted types, including any value not named in ServerDefine, end up as None, which
		// IsBuf treats as not a buff.
		return BattleLogInfoResult.EType.None;
	}

	/// <summary>
	/// Static, so a type can be checked without an instance. Every type listed here is one that
	/// GetTargetPlayer aims at the rival. The list covers every type ToEventResult maps to Damage,
	/// Drain or Death, plus others such as PRESENT_SENDTYPE_FRIEND_HUNT (AttackOrDeath) and
	/// BATTLE_EVENT_RESULT_HP_SACRIFICE (Predator).
	/// </summary>
	public static bool IsAvoid( ZALDENEX.Net.ServerDefine abilityType ) {
		switch( abilityType ) {
		case ZALDENEX.Net.ServerDefine.DLG_MAINTENANCE: return true;
		case ZALDENEX.Net.ServerDefine.NODLG_BOOT: return true;
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_GEM_INT: return true;
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_EVENTHUNT_TICKET: return true;
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_ABILITY_RESET: return true;
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_EQUIP_LEVELUP_KIT: return true;
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_AMMUNITION_PACK: return true;
		case ZALDENEX.Net.ServerDefine.PRESENT_TYPE_EQUIP: return true;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_MANAGEMENT: return true;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_CAMPAIGN_QUEST_SINGLE: return true;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_CAMPAIGN: return true;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_FRIEND_GACHA: return true;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_FRIEND_HUNT: return true;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COMPENSATION: return true;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_LOGINCAMPAIGN: return true;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_TUTORIAL_COMPLETE: return true;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_INTERIMRANKING_DIVIDE_2: return true;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_INTERIMRANKING_DIVIDE_1: return true;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_INTERIMRANKING_DIVIDE_3: return true;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_RANKING_DIVIDE_2: return true;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COIN_BONUS_EVENT_ITEM: return true;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_MULTIPLAY_REWARD_LEADER_BASE: return true;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_MULTIPLAY_REWARD_ONETIME_MATCH: return true;
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_HUNT_SET: return true;
		case ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_HP_SACRIFICE: return true;
		}
		return false;
	}
	
	/// <summary>
	/// Maps each type to the caster's own side or the rival's. Every Healing type, such as
	/// ITEM_TYPE_GEM_ABI, goes to self, and every Damage type goes to the rival.
	/// </summary>
	private BattleDefine.EBattlePlayer GetTargetPlayer( ZALDENEX.Net.ServerDefine abilityType ) {
		switch( abilityType ) {
		case ZALDENEX.Net.ServerDefine.PLAYER_INVALID_ID: return GetSelfIndex();
		case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_CONSTRAINT: return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_DENIED: return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_TRANSFER: return GetSelfIndex();
		case ZALDENEX.Net.ServerDefine.DLG_MAINTENANCE: return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.NODLG_BOOT: return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_GEM_INT: return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_GEM_ABI: return GetSelfIndex();
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_EVENTHUNT_TICKET: return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_ABILITY_RESET: return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_EQUIP_LEVELUP_KIT: return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_AMMUNITION_PACK: return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_TYPE_EQUIP: return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_TYPE_HUNTFEVER: return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_TRADE_CANCEL: return GetSelfIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_TRADE_RESEND_CANCEL: return GetSelfIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_MANAGEMENT: return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_CAMPAIGN_QUEST_SINGLE: return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_CAMPAIGN_QUEST_TEAM: return GetSelfIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_CAMPAIGN: return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_FRIEND_GACHA: return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_FRIEND_HUNT: return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COMPENSATION: return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_RECIEVEINVITE: return GetSelfIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_LOGINCAMPAIGN: return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_TUTORIAL_COMPLETE: return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_MEDAL: return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_NPC: return GetSelfIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_INTERIMRANKING_DIVIDE_2: return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_INTERIMRANKING_DIVIDE_1: return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_INTERIMRANKING_DIVIDE_3: return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_RANKING_DIVIDE_1: return GetSelfIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_RANKING_DIVIDE_2: return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_RANKING_DIVIDE_3: return GetSelfIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COIN_BONUS_EVENT_ITEM: return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_MULTIPLAY_REWARD_LEADER_BASE: return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_MULTIPLAY_REWARD_OPERATION: return GetSelfIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_MULTIPLAY_REWARD_ONETIME_CLEAR: return GetSelfIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_MULTIPLAY_REWARD_ONETIME_MATCH: return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_HUNT_SET: return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_REGENERATE: return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_HP_SACRIFICE: return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_RANDOM_BUF: return GetRivalIndex();
		case ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_DEBUF_ATTACK: return GetSelfIndex();
		}
		// Types missing from the table fall back to the caster's own side.
		return GetSelfIndex();
	}
}
