using UnityEngine;

// ターンオーバーログ
public class BattleLogInfoTurnOver : IBattleLogInfo {
    // ========== Public method ==========
    // -------- コンストラクタ --------
    public BattleLogInfoTurnOver(IBattleLogData log) : base(BattleDefine.EBattleEvent.eTurnOver, log) {
    }

}
