/*
 * Tracks the ability-driven states on a battle card. CardStateInfo wraps one ability log and
 * answers whether it is of a given server type. CardStatus keeps a list of these, which it looks
 * up, removes and turns into bit flags by type. Damage clears the states that end when the card is
 * hit, but only after isDamage has been set.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ZALDENEX.Net;

public class CardStateInfo {
    public CardStateInfo(BattleLogInfoAbility log) {
        m_Log = log;
    }

    public bool isAbility { get { return m_Log != null && m_Log.AbilityInfo != null; } }
    public BattleLogInfoAbility AbilityLog {  get { return m_Log; }  }
    /// <summary>
    /// Compares the ability's integer Type with the enum value cast to int.
    /// </summary>
    public bool IsState( ServerDefine abilityType ) { return m_Log.AbilityInfo.Type == (int)abilityType; }
    BattleLogInfoAbility			m_Log = null;
}


public class CardStatus {
    private bool m_poisoned = false;
    private bool m_confused = false;

    public CardStatus() {
        isDamage = false;
    }

    /// <summary>
    /// Only CardStatus reads this flag, in Damage, which then resets it.
    /// </summary>
    public bool isDamage { private get; set; }

    public bool isPoisoned {
        get { return m_poisoned; }
        set { m_poisoned = value; }
    }
    public bool isConfused {
        get { return m_confused; }
        set { m_confused = value; }
    }

    // 今持っているステートから必要なフラグを取得する (10/17 修正）
    public uint GetStateFlag( bool isBuf ) {
        // ステートデータから必要な情報を作ってみる
        uint ret = 0;

        // Each found state ORs in its own bits; for example, RECIEVEINVITE plus
        // MULTIPLAY_REWARD_ONETIME_CLEAR give 0x20 | 0x8000 = 0x8020.
        if (isBuf) {
            if (IsFindState(ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_CAMPAIGN_QUEST_TEAM)){ ret |= 0x10; }		// 見切り
            if (IsFindState(ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_RECIEVEINVITE)){ ret |= 0x20; }			// メアレス
            if (IsFindState(ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_MULTIPLAY_REWARD_ONETIME_CLEAR)){ ret |= 0x8000; }	// シールド
            if (IsFindState(ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_RANKING_DIVIDE_1)){ ret |= 0x40; }	// リレイズ
        } else {
            // This bit needs both the state entry and isPoisoned; the RANDOM_BUF bit below
            // likewise needs isConfused.
            if (IsFindState(ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_COLOSSEUM_INTERIMRANKING_DIVIDE_3) && isPoisoned){ ret |= 0x80000010; }				// 毒
            if (IsFindState(ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_MULTIPLAY_REWARD_LEADER_BASE)){ ret |= 0x80000020; }					// 威圧
            if (IsFindState(ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_REGENERATE)){ ret |= 0x80000040; }				// 混乱
            if (IsFindState(ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_RANDOM_BUF) && isConfused){ ret |= 0x80000080; }				// いばらの眠り
        }
        return ret;
    }

    // 消去処理
    public void Dispose() {
        m_Status.Clear();
    }
    /// <summary>
    /// Does nothing but clear the flag unless isDamage was set; each Remove here drops every entry
    /// of that type.
    /// </summary>
    public void Damage() {
        if (isDamage) {
            if (IsFindState(ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_TRADE_CANCEL)) { Remove(ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_TRADE_CANCEL); }			// マジック攻撃無効（ダメージを受けたら消える）
            if (IsFindState(ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_TRADE_RESEND_CANCEL)) { Remove(ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_TRADE_RESEND_CANCEL); }		// その他マジック攻撃無効（ダメージを受けたら消える）
            if (IsFindState(ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_CAMPAIGN_QUEST_TEAM)) { Remove(ZALDENEX.Net.ServerDefine.PRESENT_SENDTYPE_CAMPAIGN_QUEST_TEAM); }		// 見切り
        }
        isDamage = false;
    }

    /// <summary>
    /// Returns the first entry of the given type, or null when none exists.
    /// </summary>
    public CardStateInfo Get(ServerDefine abilityType) {
        return m_Status.Find((obj) => { return obj.IsState(abilityType); });
    }

    // 状態変化追加
    public void SetAbilityLogForStates(BattleLogInfoAbility log) {
        // There is no duplicate check, so the same type can be held more than once.
        m_Status.Add(new CardStateInfo(log));
    }

    // 指定タイプのログ情報のインデックスを取得する
    int FindStateIdx(ServerDefine abilityType) {
        return m_Status.FindIndex((obj) => { return obj.IsState(abilityType); });
    }

    // 指定の状態変化があるかどうかの検索
    bool IsFindState(ServerDefine abilityType) {
        return FindStateIdx(abilityType) != -1;
    }

    // ステートを消去
    public void Remove(ServerDefine abilityType, bool isAll = true) {
        // With isAll, every matching entry is removed; otherwise only the first match is removed,
        // and a missing type is ignored.
        if (isAll) {
            m_Status.RemoveAll((obj) => { return obj.IsState(abilityType); });
        } else {
            int idx = FindStateIdx(abilityType);
            if (idx != -1) {
                m_Status.RemoveAt(idx);
            }
        }
    }

    // ========== Seialize private variables ==========
    List<CardStateInfo> m_Status = new List<CardStateInfo>();
}
