/// <summary>
/// Card battle sides as the server numbers them (RocBattle.WinnerSide): the player is side 0,
/// like BattleDefine.EBattlePlayer.ePlayer1.
/// </summary>
public static class BattleMgr
{
	public enum SIDE
	{
		PLAYER = (int)BattleDefine.EBattlePlayer.ePlayer1,
		ENEMY = (int)BattleDefine.EBattlePlayer.ePlayer2,
	}
}
