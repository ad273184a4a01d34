/*
 * Holds one reward's display name and quantity text, built either from a team reward record or
 * from a quest-table reward slot. The default state is invalid, with name "-" and empty Num. Both
 * constructors leave the entry invalid for a null item or an index outside
 * 0..CAMPAIGN_REWARD_MAX_NUM-1. An index equal to eREWARD1 reads the first slot's fields, and any
 * other in-range index reads the second slot's.
 */
using UnityEngine;

public class QuestRewardInfo
{
    string m_RewardName = "-";
    string m_Num = string.Empty;

    public QuestRewardInfo()
    {
        isValid = false;
    }

    public QuestRewardInfo(ZALDENEX.Net.Tm_campaign_quest_team_reward_list item, int index)
    {
        isValid = (item != null);
        if (isValid == false)
        {
            return;
        }

        // インデックスの範囲チェック
        if (index < 0 || index >= CampaignQuestInfo.CAMPAIGN_REWARD_MAX_NUM)
        {
            isValid = false;
            return;
        }

        if (index == (int)SELECT_QUEST_REWARD.eREWARD1)
        {
            SetInfo(item.type_0, item.template_id_0, item.value_0);
        }
        else
        {
            SetInfo(item.type_1, item.template_id_1, item.value_1);
        }
    }

    public QuestRewardInfo(ZALDENEX.Net.Tm_campaign_quest_list item, int index)
    {
        isValid = (item != null);
        if (isValid == false)
        {
            return;
        }

        // インデックスの範囲チェック
        if (index < 0 || index >= CampaignQuestInfo.CAMPAIGN_REWARD_MAX_NUM)
        {
            isValid = false;
            return;
        }

        if (index == (int)SELECT_QUEST_REWARD.eREWARD1)
        {
            SetInfo(item.reward_0_type, item.reward_0_template_id, item.reward_0_value);
        }
        else
        {
            SetInfo(item.reward_1_type, item.reward_1_template_id, item.reward_1_value);
        }
    }

    /// <summary>
    /// アイテム情報があるかどうか
    /// </summary>
    public bool isValid { get; private set; }
    
    /// <summary>
    /// アイテム名
    /// </summary>
    public string Name
    {
        get { return m_RewardName; }
    }

    /// <summary>
    /// 個数
    /// </summary>
    public string Num
    {
        get { return m_Num; }
    }

    void SetInfo(int type, int templateId, int value)
    {
        m_RewardName = PresentName.GetName(type, templateId);

        int quantity = value;
        // A character reward always counts as quantity 1; any other type with a quantity of 0 or
        // less stays invalid, keeps an empty Num, but still has its name set.
        if (type == (int)QuestDefine.EReward.eChara)
            quantity = 1;

        isValid = (quantity > 0);
        if (isValid == false)
        {
            return;
        }

        m_Num = PresentName.GetQuantity(type, quantity, -1);
    }
}
