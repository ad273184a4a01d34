/// <summary>
/// The battle result of the tutorial arena's fixed battles, built from the tutorial battle log
/// files instead of a server reply.
/// </summary>
public class TutlrialBattleResultMng : BattleResultMng
{
	public TutlrialBattleResultMng()
	{
		Init();
	}
}
