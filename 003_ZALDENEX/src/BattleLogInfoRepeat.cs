/*
 * Records a repeat entry. Player, ability and attack count are read from the stored entry on each
 * access, and the target is the other player.
 */
using UnityEngine;

public class BattleLogInfoRepeat : IBattleLogInfo {
	private BattleLogData m_Data;
	public BattleLogInfoRepeat( BattleLogData data )
		: base( BattleDefine.EBattleEvent.eRepeat, data ) {
		m_Data = data;
	}

	public BattleDefine.EBattlePlayer PlayerIdx { get { return m_Data.Player_Index; } }
	/// <summary>
	/// A new AbilityInfo is built from the template id on every read, so callers reading it often
	/// should keep the result.
	/// </summary>
	public AbilityInfo abilityInfo { get { return new AbilityInfo( m_Data.Ability_TemplateId ); } }
	public int AttackCount { get { return m_Data.Attack_Count; } }
	public BattleDefine.EBattlePlayer TargetIdx { get {
			if( PlayerIdx == BattleDefine.EBattlePlayer.ePlayer1 ) {
				return BattleDefine.EBattlePlayer.ePlayer2;
			}
			return BattleDefine.EBattlePlayer.ePlayer1;
		}
	}

}
