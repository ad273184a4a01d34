/*
 * Turns a result-type battle log into a log entry: the constructor stores item data for the log
 * and maps its server event code to an EType, which callers read back through
 * GetBattleEventResult. Logs that are not results produce an entry with no items and a result of
 * None. Four status-related codes are wrapped in a BattleLogResultInfoBuf so their stat changes
 * can be queried; every other result log is handed to the base item list as it is.
 */
using UnityEngine;

public class BattleLogInfoResult : IBattleLogInfo {
	// ========== Public variables ==========
	// -------- Enum --------
	public enum EType {
		/// <summary>
		/// None is the first member and so the zero value, which m_Result holds until ToEType
		/// assigns it.
		/// </summary>
		None,
		Damage,			// ダメージ（即死含む)
		Death,			// 即死（死亡したときだけ)
		Drain,			// ドレイン
		Healing,		// 回復（HP)
		Status,			// ステータス変化
		Save,			// メアレス
		Avoid,			// ガード（Repeat と精査必要)
		Reraise,		// リレイズ
		Blink,			// 瞬き
		MpSuck,			// MP吸収
		AttackOrDeath,	// 攻撃（即死するかも）
		HealthSwap,		// HPスワップ
		Repeat,			// リピート（ガード）
		QuickAvoid,		// （限定スキル）見切り
		Deform,			// 変形
		Poison,			// 毒
		Constant,		// 常時
		SacrificeAttack,// （限定スキル）犠牲攻撃
		SpecifyStatus,	// （限定スキル）ランダムのステータスを指定数値上昇orステータスを指定数値にする
		DamageWithStatus,// （限定スキル）ステータス値に応じてダメージが増加（与えたダメージの一部をヒール）
		Pressure,		// （限定スキル）威圧
		Tolerance,		// （限定スキル）麻痺・混乱（スキル無効）
		PreventAction,	// （限定スキル）ターン開始前に行動は行えず、敵又は味方を1体回復
		Predator,		// （限定スキル）吸収
		Confuse,		// （限定スキル）混乱
		ConfuseAttack,	// （限定スキル）混乱攻撃
		Reflection,		// （限定スキル）反射
	};
	
	
	
	// ========== Public methods ==========
	// -------- コンストラクタ --------
	public BattleLogInfoResult(IBattleLogData log) : base( BattleDefine.EBattleEvent.eResult, log ) {
		// A non-result log skips both setup and type mapping, leaving GetItemCount at 0 and
		// GetBattleEventResult returning None.
		if ( !log.IsResult() ) {
			return;
		}

		// セットアップ
		SetResult( log );

		// タイプ決定
		m_Result = ToEType((ZALDENEX.Net.ServerDefine)log.BattleEvent);
	}

	// 戦闘イベントの結果が必要になったら使う
	public override EType GetBattleEventResult() {
		// Overrides the base version, which always returns None, with the value mapped in the
		// constructor.
		return m_Result;
	}

	// ========== Private methods ==========
	// -------- 内部処理系 --------
	// リザルトセット
	void SetResult(IBattleLogData log) {
		// The four cases here are the same four codes that ToEType maps to Status, so every Status
		// result carries a BattleLogResultInfoBuf that GetEventResultInfo can find.
		switch((ZALDENEX.Net.ServerDefine)log.BattleEvent) {
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_ABILITY_RESET: /*BATTLE_EVENT_RESULT_ABILITY_RESET*/
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_EQUIP_LEVELUP_KIT: /*BATTLE_EVENT_RESULT_STATUS_RESET*/
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_AMMUNITION_PACK: /*BATTLE_EVENT_RESULT_AMMUNITION_PACK*/
		case ZALDENEX.Net.ServerDefine.PRESENT_TYPE_EQUIP: /*BATTLE_EVENT_RESULT_EQUIP*/
			{
				// バフ情報追加
				AddLogInfoItem(new BattleLogResultInfoBuf(log));
			}
			break;
		default:
			{
				// Any other code stores the log itself through the base AddLogInfoItem.
				base.AddLogInfoItem(log);
			}break;
		}
	}


	// Type相互変換
	EType ToEType(ZALDENEX.Net.ServerDefine battleEvType) {
		// Each listed code returns directly, and a code with no case falls through to None after
		// the switch. Several distinct codes share one EType, so the server code cannot be told
		// back from the EType.
		switch(battleEvType) {
		// The first seven cases all collapse to None, the same value returned for unknown codes.
		case ZALDENEX.Net.ServerDefine.PLAYER_INVALID_ID: /*BATTLE_EVENT_RESULT_NONE*/				{ return EType.None;		}
		case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_CONSTRAINT: /*BATTLE_EVENT_RESULT_EXCEPTION*/		{ return EType.None;		}
		case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_DENIED: /*BATTLE_EVENT_RESULT_INVALID*/			{ return EType.None;		}
		case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_TRANSFER: /*BATTLE_EVENT_RESULT_ANIME*/			{ return EType.None;		}
		case ZALDENEX.Net.ServerDefine.DLG_MAINTENANCE: /*BATTLE_EVENT_RESULT_ESCAPE*/				{ return EType.None;		}
		case ZALDENEX.Net.ServerDefine.NODLG_BOOT: /*BATTLE_EVENT_RESULT_ITEM_DROP*/					{ return EType.None;		}
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_GEM_ABI: /*BATTLE_EVENT_RESULT_ITEM_GET*/				{ return EType.None;		} // Useはされないはず
		// This code and the two regenerate codes further down all map to Constant.
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_GEM_INT: /*BATTLE_EVENT_RESULT_CONST_EQUIP*/			{ return EType.Constant;	}
		// These four Status mappings must stay in step with the cases in SetResult, which wrap
		// exactly these codes in a buf item.
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_ABILITY_RESET: /*BATTLE_EVENT_RESULT_ABILITY_RESET*/		{ return EType.Status;		} // ステータス変化
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_EQUIP_LEVELUP_KIT: /*BATTLE_EVENT_RESULT_STATUS_RESET*/	{ return EType.Status;		} // ステータス変化
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_AMMUNITION_PACK: /*BATTLE_EVENT_RESULT_AMMUNITION_PACK*/	{ return EType.Status;		} // ステータス変化(10/17手直し)
		case ZALDENEX.Net.ServerDefine.PRESENT_TYPE_EQUIP: /*BATTLE_EVENT_RESULT_EQUIP*/				{ return EType.Status;		} // ステータス変化(10/17手直し)
		// Twelve codes in this switch map to Damage, starting with the three here.
		case ZALDENEX.Net.ServerDefine.PRESENT_TYPE_HUNTFEVER: /*BATTLE_EVENT_RESULT_ATTACK*/			{ return EType.Damage;		}
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_TRADE_CANCEL: /*BATTLE_EVENT_RESULT_MAGIC*/		{ return EType.Damage;		}
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_TRADE_RESEND_CANCEL: /*BATTLE_EVENT_RESULT_ETC_MAGIC*/{ return EType.Damage;		}
		// Healing comes only from this code.
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_MANAGEMENT: /*BATTLE_EVENT_RESULT_CURE*/		{ return EType.Healing;		}
		// Both this code and the next map to Drain.
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_CAMPAIGN_QUEST_SINGLE: /*BATTLE_EVENT_RESULT_SUCK*/	{ return EType.Drain;		}
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_CAMPAIGN_QUEST_TEAM: /*BATTLE_EVENT_RESULT_POISON_1*/{ return EType.Drain;		}
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_CAMPAIGN: /*BATTLE_EVENT_RESULT_POISON_2_3_4*/	{ return EType.Damage;		}
		// Death is returned for this code, the next one, and two further codes below.
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_FRIEND_GACHA: /*BATTLE_EVENT_RESULT_DETH*/		{ return EType.Death;		}
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_FRIEND_HUNT: /*BATTLE_EVENT_RESULT_INSTANTDETH*/	{ return EType.Death;		}
		// Reraise, Save and Avoid each come from a single code here.
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COMPENSATION: /*BATTLE_EVENT_RESULT_REVIVE*/		{ return EType.Reraise;		}
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_RECIEVEINVITE: /*BATTLE_EVENT_RESULT_SAVE*/		{ return EType.Save;		}
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_LOGINCAMPAIGN: /*BATTLE_EVENT_RESULT_AVOID*/		{ return EType.Avoid;		}
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_TUTORIAL_COMPLETE: /*BATTLE_EVENT_RESULT_REPEAT*/	{ return EType.Damage;		} // マジック演出が発動しないので実質Sub_Effectのダメージ演出のみの制御
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_MEDAL: /*BATTLE_EVENT_RESULT_MULTIPLE*/			{ return EType.Damage;		}
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_NPC: /*BATTLE_EVENT_RESULT_DEBUF*/											{ return EType.Damage;		} // 毒が付与
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_INTERIMRANKING_DIVIDE_1: /*BATTLE_EVENT_RESULT_BLINK*/							{ return EType.Blink;		} // 瞬き演出
		// This code yields Death, while the code two cases below yields AttackOrDeath.
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_INTERIMRANKING_DIVIDE_2: /*BATTLE_EVENT_RESULT_ATTACK_OR_DETH*/							{ return EType.Death;		}
		// Only this code yields MpSuck.
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_INTERIMRANKING_DIVIDE_3: /*BATTLE_EVENT_RESULT_MP_SUCK*/								{ return EType.MpSuck;		} // MPは回復するが実質攻撃の DEthは仕様書に存在
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_RANKING_DIVIDE_1: /*BATTLE_EVENT_RESULT_HP_SWAP*/								{ return EType.AttackOrDeath;	}
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_RANKING_DIVIDE_2: /*BATTLE_EVENT_RESULT_REPEAT_SINGLE*/							{ return EType.Damage;		}
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_RANKING_DIVIDE_3: /*BATTLE_EVENT_RESULT_MISS_HUNT*/								{ return EType.QuickAvoid;	} // 見切り演出
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COIN_BONUS_EVENT_ITEM: /*BATTLE_EVENT_RESULT_PART_DEFORM*/								{ return EType.Damage;		}
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_MULTIPLAY_REWARD_LEADER_BASE: /*BATTLE_EVENT_RESULT_DAMAGE_CARD*/						{ return EType.Damage;		} // マジック演出の発動は無しだが、状態変化（毒）がIs情報で取れている場合は演出が必要。
		// Only this code yields HealthSwap; the next one returns Damage and the one after it
		// Deform.
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_MULTIPLAY_REWARD_OPERATION: /*BATTLE_EVENT_RESULT_RESURRECTION*/							{ return EType.HealthSwap;	}
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_MULTIPLAY_REWARD_ONETIME_CLEAR: /*BATTLE_EVENT_RESULT_SHOCK*/							{ return EType.Damage;		} // 追加 6/14
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_MULTIPLAY_REWARD_ONETIME_MATCH: /*BATTLE_EVENT_RESULT_DRAIN_SINGLE*/							{ return EType.Deform;		} // 変形演出のみ
		// Poison comes only from this code.
		case ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_HUNT_SET: /*BATTLE_EVENT_RESULT_POISON_ST*/	{ return EType.Poison;		} // 毒
		case ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_REGENERATE: /*BATTLE_EVENT_RESULT_REGENERATE*/									{ return EType.Constant;	}
		// From here the case labels are named after result codes; each still maps one code to one
		// EType.
		case ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_HP_SACRIFICE: /*BATTLE_EVENT_RESULT_HP_SACRIFICE*/								{ return EType.SacrificeAttack; }
		case ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_RANDOM_BUF: /*BATTLE_EVENT_RESULT_RANDOM_BUF*/								{ return EType.SpecifyStatus; }
		case ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_DEBUF_ATTACK: /*BATTLE_EVENT_RESULT_DEBUF_ATTACK*/							{ return EType.DamageWithStatus; }
		case ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_PRESSURE: /*BATTLE_EVENT_RESULT_PRESSURE*/										{ return EType.Pressure; }
		case ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_TOLERANCE: /*BATTLE_EVENT_RESULT_TOLERANCE*/									{ return EType.Tolerance; }
		case ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_M_REGENERATE: /*BATTLE_EVENT_RESULT_M_REGENERATE*/								{ return EType.Constant; }
		case ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_REPEAT_MAGICK: /*BATTLE_EVENT_RESULT_REPEAT_MAGICK*/								{ return EType.Damage; }
		case ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_REPEAT_DEATH: /*BATTLE_EVENT_RESULT_REPEAT_DEATH*/									{ return EType.Death; }
		case ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_PREVENT_ACTION: /*BATTLE_EVENT_RESULT_PREVENT_ACTION*/							{ return EType.PreventAction; }
		// This code also maps to None, so callers cannot tell it from an unmapped code by the
		// result alone.
		case ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_TURNOVER: /*BATTLE_EVENT_RESULT_TURNOVER*/										{ return EType.None; }
		case ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_PREDATOR: /*BATTLE_EVENT_RESULT_PREDATOR*/										{ return EType.Predator; }
		case ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_CONFUSE_ATTACK: /*BATTLE_EVENT_RESULT_CONFUSE*/									{ return EType.Confuse; }
		// ConfuseAttack comes from this code, while Confuse comes from the case just above.
		case ZALDENEX.Net.ServerDefine.ITEM_TYPE_EVENTHUNT_TICKET: /*BATTLE_EVENT_RESULT_CONFUSE_ATTACK*/								{ return EType.ConfuseAttack; }
		case ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_REFLECTION: /*BATTLE_EVENT_RESULT_REFLECTION*/								{ return EType.Reflection; }
		}
		// Fallback for any code not listed, including values outside the enum after the cast.
		return EType.None;
	}


	// -------- Private variables ----------

	EType	m_Result;
}
