/*
 * Empty class whose constructor takes no arguments and sets nothing.
 */
using UnityEngine;

public class BattleLogInfoSupportSkill {
    // ========== Public method ==========
    // -------- コンストラクタ --------
    public BattleLogInfoSupportSkill() {
    }
}
