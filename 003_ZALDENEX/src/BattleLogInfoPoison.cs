/*
 * Records a poison entry, reading the player index from the stored entry on each access.
 */
using UnityEngine;

public class BattleLogInfoPoison : IBattleLogInfo {
	private BattleLogData m_Data;
	public BattleLogInfoPoison( BattleLogData data )
		: base( BattleDefine.EBattleEvent.ePoison, data ) {
		m_Data = data;
	}

	public BattleDefine.EBattlePlayer PlayerIdx { get { return m_Data.Player_Index; } }
}
