using UnityEngine;

/// <summary>
/// Reward lines of a campaign quest panel: the first-choice reward of each rank of a team quest,
/// or the rewards of a single quest, as name and amount.
/// </summary>
public class CUIRewardLabels : MonoBehaviour
{
	public void Init( CampaignQuestInfo questInfo )
	{
		UILabel[] labels = GetComponentsInChildren<UILabel>( true );
		for( int i = 0; i < labels.Length; i++ )
		{
			QuestRewardInfo reward = questInfo.isTeamQuest
				? questInfo.GetCampaignReward( (CampaignDefine.ERank)i, (int)SELECT_QUEST_REWARD.eREWARD1 )
				: questInfo.GetCampaignReward( i );
			bool isValid = reward != null && reward.isValid;
			labels[i].gameObject.SetActive( isValid );
			if( isValid )
			{
				labels[i].text = reward.Name + " " + reward.Num;
			}
		}
	}
}
