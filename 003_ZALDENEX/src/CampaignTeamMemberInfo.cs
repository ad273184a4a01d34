/*
 * Wraps one campaign team member's RocCampaignTeamMember record for display and turns that
 * member's share of quest progress into a count/norm string. UpdateFrom stores the record, and
 * every property and SetProgressNum read it, so UpdateFrom must be called before any of them after
 * the parameterless constructor. SetProgressNum takes the norm from the text before the first '/'
 * in CUIQuestProgressText's progress string, and the count from the member counter of the quest's
 * active condition.
 */
using ZALDENEX.Net;

public class CampaignTeamMemberInfo
{
    RocCampaignTeamMember m_rocCampaignTeamMember;

    public CampaignTeamMemberInfo() { }

    /// <summary>
    /// プレイヤー名
    /// </summary>
    public string PlayerName
    {
        // The stored name is decoded with UTF8Base64ToString on every read.
        get { return ZALDENEXNetAPI.UTF8Base64ToString(m_rocCampaignTeamMember.PlayerName); }
    }

    /// <summary>
    /// プレイヤーアイコン
    /// </summary> 
    public int PlayerIcon
    {
        get { return m_rocCampaignTeamMember.PlayerIcon; }
    }

    /// <summary>
    /// プレイヤーID
    /// </summary>
    public int PlayerId
    {
        get { return m_rocCampaignTeamMember.PlayerId; }
    }

    /// <summary>
    /// プレイヤーレベル
    /// </summary>
    public int Level
    {
        get { return m_rocCampaignTeamMember.Level; }
    }

    /// <summary>
    /// オンラインID
    /// </summary>
    public string OnlineID
    {
        get { return m_rocCampaignTeamMember.OnlineId; }
    }

    public void UpdateFrom(ZALDENEX.Net.RocCampaignTeamMember rocCampaignTeamMember)
    {
        m_rocCampaignTeamMember = rocCampaignTeamMember;
    }

    public string SetProgressNum(CampaignQuestInfo m_QuestInfo)
    {
        int cnt = 0;
        string progress = "";


        CUIQuestProgressText cuiQuestProgress = new CUIQuestProgressText(m_QuestInfo);
        string NormAndName = cuiQuestProgress.GetProgress(GameMng.Inst.PlayerInfo.Campaign.IsSingle);

        string[] Data = NormAndName.Split('/');

        // Conditions are tried in this order, and the first one with a positive requirement sets
        // cnt; for example, a quest needing 10 zombies uses HuntZombieCount even if a gimmick
        // count is also set.
        if (m_QuestInfo.ClrCond_HuntKillTotal > 0)
        {
            cnt = m_rocCampaignTeamMember.HuntZombieCount;
        }
        else if (m_QuestInfo.ClrCond_HuntBombTotal > 0)
        {
            cnt = m_rocCampaignTeamMember.HuntGimmickCount;
        }
        else if (m_QuestInfo.ClrCond_HuntCardNum > 0)
        {
            cnt = m_rocCampaignTeamMember.HuntCardCount;
        }
        else if (m_QuestInfo.ClrCond_HuntCountRarity > 0)
        {
            cnt = m_rocCampaignTeamMember.HuntRarityCount;
        }
        else if (m_QuestInfo.ClrCond_HuntCountAttribute > 0)
        {
            cnt = m_rocCampaignTeamMember.HuntAttributeCount;
        }
        else if (m_QuestInfo.Mission_ClearEventNum > 0)
        {
            cnt = m_rocCampaignTeamMember.MissionEventCount;
        }
        else if (m_QuestInfo.Mission_ClearEnemyNum > 0)
        {
            cnt = m_rocCampaignTeamMember.MissionEnemyCount;
        }
        else if (m_QuestInfo.ClrCond_HuntSilhouette01Num > 0)
        {
            cnt = m_rocCampaignTeamMember.HuntSilhouette0Count;
        }
        // These two checks are separate ifs, so a positive silhouette 2 or 3 requirement
        // overwrites whatever the chain above chose, and silhouette 3 wins over silhouette 2.
        if (m_QuestInfo.ClrCond_HuntSilhouette02Num > 0)
        {
            cnt = m_rocCampaignTeamMember.HuntSilhouette1Count;
        }
        if (m_QuestInfo.ClrCond_HuntSilhouette03Num > 0)
        {
            cnt = m_rocCampaignTeamMember.HuntSilhouette2Count;
        }

        // Example: if the progress text begins with "10/" and the member's counter is 4, the
        // result is "4/10"; with no positive requirement, cnt stays 0.
        progress = cnt.ToString() + "/" + Data[0];
        return progress;
        
    }
    string GetCntTxt(int cnt, int norm)
    {
        // Clamps count into 0..norm before formatting, so 12 against 10 reads "10/10" and -1 reads
        // "0/10"; norm itself is never changed.
        LimitedNorm(ref cnt, ref norm);
        return cnt.ToString() + "/" + norm.ToString();
    }

    void LimitedNorm(ref int count, ref int norm)
    {
        count = UnityEngine.Mathf.Clamp(count, 0, norm);
    }
}
