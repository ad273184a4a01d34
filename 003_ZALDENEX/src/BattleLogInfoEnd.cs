/*
 * Marks the end of the battle log; it carries the eEnd event and no log entry.
 */
using UnityEngine;

public class BattleLogInfoEnd : IBattleLogInfo {
	public BattleLogInfoEnd() : base( BattleDefine.EBattleEvent.eEnd, null ) {

	}
}
