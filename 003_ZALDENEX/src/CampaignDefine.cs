/// <summary>
/// Definitions of campaigns, numbered as the server's CAMPAIGN_* codes.
/// </summary>
public static class CampaignDefine
{
	/// <summary>
	/// Team reward ranks, lowest first; RANK_STR holds their names.
	/// </summary>
	public static readonly string[] RANK_STR = { "D", "C", "B", "A", "S" };

	/// <summary>
	/// Campaign period (CAMPAIGN_EVENTSTATE_*).
	/// </summary>
	public enum EState
	{
		eRegister = 0,
		eOpen = 1,
		eCollect = 2,
		eClose = 3,
	}

	/// <summary>
	/// The player's entry (CAMPAIGN_PLAYERSTATE_*).
	/// </summary>
	public enum EPlayerState
	{
		eNone = 0,
		eMatching = 1,
		eStart = 2,
	}

	/// <summary>
	/// Single-player or team campaign (CAMPAIGN_TYPE_*).
	/// </summary>
	public enum ECampaignType
	{
		SINGLE = 0,
		TEAM = 1,
	}

	/// <summary>
	/// State of a campaign quest (CAMPAIGN_QUESTSTATE_*); eNew marks a quest not yet seen.
	/// </summary>
	public enum EQuestState
	{
		eNone = 0,
		eOpen = 1,
		eStart = 2,
		eClear = 3,
		eArchive = 4,
		eTimeOut = 5,
		eSuspend = 6,
		eNew = 7,
	}

	/// <summary>
	/// Team reward rank.
	/// </summary>
	public enum ERank
	{
		eD = 0,
		eC,
		eB,
		eA,
		eS,
		eMax,
	}
}
