using ZALDENEX.Net;

/// <summary>
/// A player's profile (own or another player's): level, fame and the colosseum standing of the
/// current and the previous season, read from RocPlayerStatus.
/// </summary>
public class PersonalInfo
{
	/// <summary>Fame points per fame level.</summary>
	private const int FAME_EXP_PER_LEVEL = 100;

	public int PlayerId { get; private set; }
	public string Name { get; private set; }
	public int IconId { get; private set; }
	public int PlayerLevel { get; private set; }
	public int FameLevel { get; private set; }
	public int FameExp { get; private set; }
	public bool IsDeathRank { get; private set; }
	public int ColosseumTemplateId { get; private set; }
	public int LeagueIndex { get; private set; }
	public int ColosseumRank { get; private set; }
	public int ColosseumTemplateIdPrev { get; private set; }
	public int LeagueIndexPrev { get; private set; }
	public int ColosseumPrevRank { get; private set; }
	public int ColosseumTotalWinCnt { get; private set; }

	public PersonalInfo( RocPlayerStatus roc )
	{
		UpdateFrom( roc );
	}

	/// <summary>Profile with only the name card fields (the own player, shown beside friends).</summary>
	public PersonalInfo( int playerId, string name, int iconId, int playerLevel )
	{
		PlayerId	= playerId;
		Name		= name ?? string.Empty;
		IconId		= iconId;
		PlayerLevel	= playerLevel;
	}

	public void UpdateFrom( RocPlayerStatus roc )
	{
		PlayerId				= roc.PlayerId;
		Name					= ( roc.PlayerName != null ) ? roc.PlayerName : string.Empty;
		IconId					= roc.PlayerIcon;
		PlayerLevel				= roc.Level;
		FameLevel				= roc.FameLevel;
		FameExp					= roc.FameExp;
		IsDeathRank				= roc.IsColosseumLegend > 0;
		ColosseumTemplateId		= roc.ColosseumTemplateId;
		LeagueIndex				= roc.ColosseumLeagueIndex;
		ColosseumRank			= roc.ColosseumRank;
		ColosseumTemplateIdPrev	= roc.ColosseumTemplateIdPrev;
		LeagueIndexPrev			= roc.ColosseumLeagueIndexPrev;
		ColosseumPrevRank		= roc.ColosseumRankPrev;
		ColosseumTotalWinCnt	= roc.ColosseumTotalWinCount;
	}

	/// <summary>Fame points still needed for the next fame level.</summary>
	public int NeedNextLvExp
	{
		get { return ( FameLevel + 1 ) * FAME_EXP_PER_LEVEL - FameExp; }
	}

	/// <summary>Entered the colosseum this season.</summary>
	public bool isEntryColosseum
	{
		get { return ColosseumTemplateId > 0; }
	}

	/// <summary>Entered the colosseum last season.</summary>
	public bool isEntryColosseumPrev
	{
		get { return ColosseumTemplateIdPrev > 0; }
	}
}
