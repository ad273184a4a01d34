/*
 * Dispatches progress, rank and contribution queries to the hunt or mission calculator according
 * to the quest type. Any other type yields an empty string, a rate of 0, or "0/0". Both
 * calculators are built up front and share the same quest info.
 */
using UnityEngine;

public class CUIQuestProgressText
{
	private CampaignQuestInfo m_QuestInfo;
	
	/// <summary>
	/// クエストの進捗計算用クラス
	/// </summary>
	CUIQuestProgressHunt m_Hunt;
	CUIQuestProgressMission m_Mission;
	
	// ----------------------------------------------------
	public CUIQuestProgressText(CampaignQuestInfo questInfo)
	{
		m_QuestInfo = questInfo;
		m_Hunt = new CUIQuestProgressHunt(m_QuestInfo);
		m_Mission = new CUIQuestProgressMission(m_QuestInfo);
	}

	// ----------------------------------------------------
	/// <summary>
	/// 進捗説明文
	/// </summary>
	public string GetProgress(bool isSingle = false)
	{
		string str = string.Empty;
		switch(m_QuestInfo.Type){
		case QuestDefine.EType.eHunt:
			str = m_Hunt.GetProgress(isSingle);
			break;
		case QuestDefine.EType.eMission:
			str = m_Mission.GetProgress(isSingle);
			break;
		}
		return str;
	}
	
	/// <summary>
	/// ランク表示用
	/// </summary>
	public string GetRank(ZALDENEX.Net.Tm_campaign_quest_team_reward_list[] dataAry)
	{
		// Stays 0 for other quest types, which then maps to whatever row covers 0 percent.
		float rate = 0f;
		switch(m_QuestInfo.Type){
		case QuestDefine.EType.eHunt:
			rate = m_Hunt.GetRankRate();
			break;
		case QuestDefine.EType.eMission:
			rate = m_Mission.GetRankRate();
			break;
		}
		return RateToRank(rate, dataAry);
	}
	
	/// <summary>
	/// 貢献度表示用
	/// </summary>
	public string GetContribution()
	{
		// 貢献度
		int myCnt = 0;
		int teamCnt = 0;
		switch(m_QuestInfo.Type){
		case QuestDefine.EType.eHunt:
			m_Hunt.GetContribution(ref myCnt, ref teamCnt);
			break;
		case QuestDefine.EType.eMission:
			m_Mission.GetContribution(ref myCnt, ref teamCnt);
			break;
		}
		// 表示用
		return myCnt.ToString() + "/" + teamCnt.ToString();
	}
	
	/// <summary>
	/// ランクパーセント別
	/// </summary>
	string RateToRank(float rate, ZALDENEX.Net.Tm_campaign_quest_team_reward_list[] dataAry)
	{
		// Converts the rate to a truncated percent, e.g. 0.376 becomes 37. The first table row
		// whose inclusive contribution range contains it supplies the rank that indexes RANK_STR;
		// with no match, RANK_STR[0] is used.
		float fRate = 100.0f * rate;
		int val = (int)fRate;
		ZALDENEX.Net.Tm_campaign_quest_team_reward_list hit = System.Array.Find(
						dataAry, i => {return ((i.contribution_start <= val) && (val <= i.contribution_end));} );
		if(hit == null)
			return CampaignDefine.RANK_STR[0];
		else
			return CampaignDefine.RANK_STR[hit.rank];
	}
}
