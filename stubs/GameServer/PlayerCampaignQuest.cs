// Game server stand-in: a player's state in one quest of the running campaign (what the client's RocCampaignQuest tells of it).
using System.Collections.Generic;

namespace GameServer
{
	/// <summary>
	/// One Tm_campaign_quest quest of the campaign as the player stands in it: its state (the client's
	/// CampaignDefine.EQuestState numbers), whether it is new to the player, when the player started it, how many times it
	/// was started, and the player's own counts (RocCampaignQuest's HuntZombieCount ... MissionEnemyCount by field name).
	/// </summary>
	public class PlayerCampaignQuest
	{
		/// <summary>Not started (CAMPAIGN_QUESTSTATE open).</summary>
		public const int OPEN = 1;
		/// <summary>Running.</summary>
		public const int START = 2;
		/// <summary>Its norm was met while it ran; the reward waits.</summary>
		public const int CLEAR = 3;
		/// <summary>The reward was taken.</summary>
		public const int ARCHIVE = 4;
		/// <summary>Stopped by the player; it can be started again.</summary>
		public const int SUSPEND = 6;

		/// <summary>The Tm_campaign_quest campaign_quest_id.</summary>
		public int QuestId { get; set; }

		public int State { get; set; } = OPEN;

		/// <summary>True until campaign_set_quest_read.</summary>
		public bool IsNew { get; set; } = true;

		/// <summary>When the player last started it (Unix seconds); 0 before.</summary>
		public long StartDatetime { get; set; }

		/// <summary>How many times it was started (RocCampaignQuest.StartCount).</summary>
		public int StartCount { get; set; }

		/// <summary>The player's own counts by RocCampaignQuest field name (HuntZombieCount, MissionEventCount ...).</summary>
		public Dictionary<string, long> Counts { get; } = new Dictionary<string, long>();

		/// <summary>Where the player stands in the quest's mission (a mission quest that runs); null otherwise.</summary>
		public MissionRun Mission { get; set; }
	}
}
