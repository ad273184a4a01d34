/// <summary>
/// Colosseum standings shared by the colosseum managers: the rank classes a season ends in.
/// </summary>
public class ColosseumInfoMngBase
{
	/// <summary>Rank classes (RocPlayerStatus.ColosseumRankPrev), lowest first.</summary>
	public enum RankClass
	{
		RankD = 0,
		RankC,
		RankB,
		RankBPlus,
		RankA,
		RankAPlus,
		RankS,
		RankSPlus,
	}
}
