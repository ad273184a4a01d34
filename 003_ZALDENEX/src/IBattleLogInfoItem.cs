/*
 * Base for the items in a battle log entry, carrying an item type and a validity flag; IsMatch
 * compares item types only, not contents.
 */
using UnityEngine;

// バトルログ情報アイテム
public abstract class IBattleLogInfoItem {
    // ========== Public method ==========
    // -------- プロパティ系  --------
    public IBattleLogInfoItem(BattleDefine.EBattleLogInfoItemType itemType, bool bValid = false, bool checkValid = true) {
        ItemType	= itemType;
        isValid		= bValid;
        // With checkValid left true, an invalid item's type becomes eNone; probes pass false so
        // their type survives.
        if (!isValid && checkValid) {
            ItemType	= BattleDefine.EBattleLogInfoItemType.eNone;
        }
    }

    // 有効データかどうか
    public bool	isValid		{ get; private set; }

    // -------- Virtual method ---------
    public virtual bool IsMatch( IBattleLogInfoItem other ) { return ItemType == other.ItemType;}
    // ダメージ情報取得
    public virtual BattleLogCard GetDamageCard() { return null; }
    // 攻撃側情報取得
    public virtual BattleLogCard GetAttackCard() { return null; }

    // ========== Protected variables ==========
    // -------- アクセス --------
    protected BattleDefine.EBattleLogInfoItemType ItemType	{	// 情報
        get;
        set;
    }
}
