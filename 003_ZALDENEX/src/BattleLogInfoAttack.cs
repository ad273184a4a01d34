/*
 * Records one attack entry of the battle log. The attacking player comes from the entry, the
 * target is always the other player, and the result is always Damage.
 */
using UnityEngine;

public class BattleLogInfoAttack : IBattleLogInfo {

	public BattleLogInfoAttack( IBattleLogData log ) : base( BattleDefine.EBattleEvent.eAttack, log ) {
		AttackPlayerIdx = log.Player_Index;
	}

	public BattleDefine.EBattlePlayer AttackPlayerIdx { get; private set; }

	public BattleDefine.EBattlePlayer TargetPlayerIndex{ get { return ( AttackPlayerIdx == BattleDefine.EBattlePlayer.ePlayer1 ? BattleDefine.EBattlePlayer.ePlayer2 : BattleDefine.EBattlePlayer.ePlayer1 ); } }

	public override BattleLogInfoResult.EType GetBattleEventResult() {
		return BattleLogInfoResult.EType.Damage;
	}
}
