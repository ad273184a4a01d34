/*
 * Records a card entering play, keeping the player index and card index read from the log entry at
 * construction.
 */
using UnityEngine;

public class BattleLogInfoEntree : IBattleLogInfo {

	public BattleLogInfoEntree( IBattleLogData log ) : base( BattleDefine.EBattleEvent.eCardIn, log ) {
		PlayerIdx = log.Player_Index;
		CardIdx = log.Card_Index;
	}

	public BattleDefine.EBattlePlayer PlayerIdx { get; private set; }
	public int CardIdx { get; private set; }

	public bool isEntree{ get { return BattleEvent == BattleDefine.EBattleEvent.eCardIn; } }

	/// <summary>
	/// Builds the header, player and card index lines into a local string.
	/// </summary>
	public override void Dump() {
		string str = string.Empty;
		str += GetLogHeader();
		str += GetLogLine( "PlayerIdx:" + PlayerIdx.ToString() );
		str += GetLogLine( "CardIdx:" + CardIdx.ToString() );
	}
}
