using ZALDENEX.Net;

/// <summary>
/// Battle log of a colosseum tutorial battle (a scripted log shipped with the game), in the form
/// the card battle replays (TutorialMng.Inst.Colosseum.BattleMng).
/// </summary>
public class TutlrialBattleResultMng
{
	public IBattleLogData[] BattleLog { get; private set; }

	public TutlrialBattleResultMng()
	{
		BattleLog = new IBattleLogData[0];
	}

	public void UpdateFrom( RocBattleLog[] logs )
	{
		if( logs == null )
		{
			BattleLog = new IBattleLogData[0];
			return;
		}
		BattleLog = new IBattleLogData[logs.Length];
		for( int i = 0; i < logs.Length; i++ )
		{
			BattleLog[i] = IBattleLogData.Create( logs[i] );
		}
	}

	public int[] GetEffectIdArray()
	{
		return IBattleLogData.GetEffectIdArray( BattleLog );
	}
}
