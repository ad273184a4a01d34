/*
 * Base for battle log entries: it stores the event kind and a list of info items that derived
 * constructors fill through AddLogInfoItem, and lets callers fetch an item by its concrete type.
 */
using UnityEngine;
using System.Collections.Generic;
using ZALDENEX.Net;

// バトルログ情報
public abstract class IBattleLogInfo {
    // ========== Public variables ==========
    // -------- プロパティ --------
    public BattleDefine.EBattleEvent	BattleEvent { get; private set; }	// 対応するバトルイベント

    // ========== Public methods ==========
    // -------- プロパティ系  --------
    public IBattleLogInfo(BattleDefine.EBattleEvent battleEvent, IBattleLogData data) {
        // The data argument is not kept here; derived classes read it themselves.
        BattleEvent	= battleEvent;
    }

    // -------- Virtual --------
    // ログを収納する
    protected virtual void AddLogInfoItem(IBattleLogInfoItem item) {
        m_Item.Add(item);
    }
    // 戦闘イベント結果取得
    public virtual BattleLogInfoResult.EType GetBattleEventResult() { return BattleLogInfoResult.EType.None; }
    // ダンプ
    public virtual void Dump(){
    }

    // -------- アクセス --------
    public int GetItemCount() { return m_Item.Count; }

    // ========== Protected methods ==========
    // -------- 内部処理系 --------
    // ログヘッダ
    protected string GetLogHeader() {
        return GetLogLine("BattleLog EventType:" + BattleEvent.ToString() );
    }
    // 一行分のログを生成
    protected string GetLogLine( string text ) {
        return text + "\n";
    }


    // -------- Get系 --------
    // ログ情報からイベントの結果を取得する
    public AbilityType GetEventResultInfo<AbilityType>() where AbilityType : IBattleLogInfoItem, new() {
        // The probe exists only to supply its item type to IsMatch; the parameterless constructors
        // of the item types keep that type while invalid.
        AbilityType findObj = new AbilityType();
        // Returns the first valid item whose type matches, or null; invalid items are skipped.
        IBattleLogInfoItem result = m_Item.Find( (item) => { return item.isValid && item.IsMatch(findObj ); } );
        if ( result == null ) { return null; }
        return (AbilityType)result;
    }
    // ========== Seialize private variables ==========
    List< IBattleLogInfoItem >	m_Item = new List< IBattleLogInfoItem >();
}
