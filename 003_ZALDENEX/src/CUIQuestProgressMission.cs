/*
 * Computes mission-quest progress. An event target takes precedence over an enemy target, and
 * isSingle selects the player's counter or the team total. Counts are clamped to 0..target.
 * GetProgress formats "count/target", GetRankRate divides the player count by the team count, and
 * GetContribution returns both counts.
 */
using UnityEngine;

public class CUIQuestProgressMission
{
	private CampaignQuestInfo m_QuestInfo;
	
	// ----------------------------------------------------
	public CUIQuestProgressMission(CampaignQuestInfo questInfo)
	{
		m_QuestInfo = questInfo;
	}

	// ----------------------------------------------------
	/// <summary>
	/// 進捗取得用
	/// </summary>
	public string GetProgress(bool isSingle = false)
	{
		int cnt = 0;
		// With neither target set, cnt and norm keep these starting values and the text reads
		// "0/1".
		int norm = 1;
		GetNormCnt(isSingle, ref cnt, ref norm);
		return cnt.ToString() + "/" + norm.ToString();
	}
	
	/// <summary>
	/// ランク用
	/// </summary>
	public float GetRankRate()
	{
		int cnt = 0;
		int total = 0;
		int norm = 1;
		// Player count over team count, e.g. 3 of 12 gives 0.25; 0 when the team count is 0.
		GetNormCnt(true, ref cnt, ref norm);
		GetNormCnt(false, ref total, ref norm);
		
		if(total <= 0) return 0f;
		float cntF = (float)cnt/(float)total;
		return cntF;
	}
	
	/// <summary>
	/// 貢献度取得用
	/// </summary>
    public void GetContribution(ref int myCnt, ref int teamCnt)
	{
		// norm starts at 0, so with no target both counts clamp to 0.
		int norm = 0;
		GetNormCnt(true, ref myCnt, ref norm);
		GetNormCnt(false, ref teamCnt, ref norm);
	}
	
	// ----------------------------------------------------
	/// <summary>
	/// ノルマ計数取得
	/// </summary>
	void GetNormCnt(bool isSingle, ref int cnt, ref int norm)
	{
		if(isSingle)
			GetNormCnt_Single(ref cnt, ref norm);
		else
			GetNormCnt_Total(ref cnt, ref norm);
		LimitedNorm(ref cnt, ref norm);
	}
	
	void GetNormCnt_Single(ref int cnt, ref int norm)
	{
		// The event count wins whenever both targets are set, and the enemy target is then
		// ignored.
		if(m_QuestInfo.Mission_ClearEventNum > 0) {
			GetNormCnt_Single_Event(ref cnt, ref norm);
			return;
		}
		else if(m_QuestInfo.Mission_ClearEnemyNum > 0) {
			GetNormCnt_Single_Enemy(ref cnt, ref norm);
			return;
		}
	}
	
	void GetNormCnt_Single_Event(ref int cnt, ref int norm)
	{
		cnt = m_QuestInfo.MissionEventCount;
		norm = m_QuestInfo.Mission_ClearEventNum;
	}
	
	void GetNormCnt_Single_Enemy(ref int cnt, ref int norm)
	{
		cnt = m_QuestInfo.MissionEnemyCount;
		norm = m_QuestInfo.Mission_ClearEnemyNum;
	}
	    
    void GetNormCnt_Total(ref int cnt, ref int norm)
    {
		if(m_QuestInfo.Mission_ClearEventNum > 0) {
			GetNormCnt_Total_Event(ref cnt, ref norm);
			return;
		}
		else if(m_QuestInfo.Mission_ClearEnemyNum > 0) {
			GetNormCnt_Total_Enemy(ref cnt, ref norm);
			return;
		}
    }
	
	void GetNormCnt_Total_Event(ref int cnt, ref int norm)
	{
		cnt = m_QuestInfo.MissionEventCountTotal;
		norm = m_QuestInfo.Mission_ClearEventNum;
	}
	
	void GetNormCnt_Total_Enemy(ref int cnt, ref int norm)
	{
		cnt = m_QuestInfo.MissionEnemyCountTotal;
		norm = m_QuestInfo.Mission_ClearEnemyNum;
	}
	
	/// <summary>
	/// パーセント表示時は、最大値を超えないように制限する
	/// </summary>
	void LimitedNorm(ref int count, ref int norm)
	{
		count = Mathf.Clamp(count, 0, norm);
	}
}
