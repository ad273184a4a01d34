// Game server stand-in: a player's part in the running campaign (entry, team, reads, quests and the team's activity log).
using System.Collections.Generic;

namespace GameServer
{
	/// <summary>
	/// The player's part in the seed's campaign, which GameApiCampaign.cs reads and changes.
	/// </summary>
	public partial class Player
	{
		/// <summary>Not entered (CAMPAIGN_PLAYERSTATE none).</summary>
		public const int CAMPAIGN_NONE = 0;
		/// <summary>Registered; waits for the campaign to open and for a team.</summary>
		public const int CAMPAIGN_MATCHING = 1;
		/// <summary>In a team; plays the campaign's quests.</summary>
		public const int CAMPAIGN_START = 2;

		/// <summary>The player's entry (the client's CampaignDefine.EPlayerState numbers).</summary>
		public int CampaignPlayerState { get; set; }

		/// <summary>The player's team (1 and up); 0 before one is made.</summary>
		public int CampaignTeamIndex { get; set; }

		/// <summary>Set by campaign_set_start_read and campaign_set_close_read.</summary>
		public bool CampaignStartRead { get; set; }
		public bool CampaignCloseRead { get; set; }

		/// <summary>The campaign's quests as the player stands in them, by campaign_quest_id; filled when the team is made.</summary>
		public SortedDictionary<int, PlayerCampaignQuest> CampaignQuests { get; } = new SortedDictionary<int, PlayerCampaignQuest>();

		/// <summary>The team's activity log, newest first (RocCampaignActivity values by field name).</summary>
		public List<Dictionary<string, object>> CampaignActivity { get; } = new List<Dictionary<string, object>>();
	}
}
