/*
 * Computes hunt-quest progress from a CampaignQuestInfo. The quest's nonzero clear target picks
 * which counter is compared against it, either the player's own counter or the team total.
 * SetProgressNum formats "count/target" for the first matching primary target and appends the
 * second and third special targets. GetNormCnt instead sums all three special targets into one
 * pair, and GetRankRate and GetContribution build on it. Counts are clamped to 0..target before
 * use.
 */
using UnityEngine;

public class CUIQuestProgressHunt
{
	private CampaignQuestInfo m_QuestInfo;
	
	// ----------------------------------------------------
	public CUIQuestProgressHunt(CampaignQuestInfo questInfo)
	{
		m_QuestInfo = questInfo;
	}

	// ----------------------------------------------------
	public string GetProgress(bool isSingle)
	{
		return SetProgressNum(isSingle);
	}
	
	/// <summary>
	/// ランク用
	/// </summary>
	public float GetRankRate()
	{
		// Divides the player's clamped count by the team's clamped count, e.g. 12 of 40 gives 0.3.
		// Returns 0 when the team count is 0 or below, which includes quests with no matching
		// target.
		int cnt = 0;
		int total = 0;
		int norm = 1;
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
		// norm is scratch here and starts at 0, so with no matching target the clamp forces both
		// counts to 0. Otherwise both counts are clamped to the same target.
		int norm = 0;
		GetNormCnt(true, ref myCnt, ref norm);
		GetNormCnt(false, ref teamCnt, ref norm);
	}
	
	// ----------------------------------------------------
	/// <summary>
	/// 計数整形
	/// </summary>
	string GetCntTxt(int cnt, int norm)
	{
		// Clamps before formatting, so 7 kills on a target of 5 shows "5/5".
		LimitedNorm(ref cnt, ref norm);
		
		return cnt.ToString() + "/" + norm.ToString();
	}

	// ----------------------------------------------------
	/// <summary>
	/// 進捗取得
	/// </summary>
	string SetProgressNum(bool isSingle)
	{
		int cnt = 0;
		int norm = 1;
		string str = string.Empty;
		// 通常ノルマ
		if(m_QuestInfo.ClrCond_HuntKillTotal > 0) {
			norm = m_QuestInfo.ClrCond_HuntKillTotal;
			cnt = HuntZombieCount(isSingle);
			str = GetCntTxt(cnt, norm);
		}
		// ボム
		else if(m_QuestInfo.ClrCond_HuntBombTotal > 0) {
			norm = m_QuestInfo.ClrCond_HuntBombTotal;
			cnt = HuntGimmickCount(isSingle);
			str = GetCntTxt(cnt, norm);
		}
		// カード
		else if(m_QuestInfo.ClrCond_HuntCardNum > 0) {
			norm = m_QuestInfo.ClrCond_HuntCardNum;
			cnt = HuntCardCount(isSingle);
			str = GetCntTxt(cnt, norm);
		}
		// レアリティ
		else if(m_QuestInfo.ClrCond_HuntCountRarity > 0) {
			norm = m_QuestInfo.ClrCond_HuntCountRarity;
			cnt = HuntRarityCount(isSingle);
			str = GetCntTxt(cnt, norm);
		}
		// 属性
		else if(m_QuestInfo.ClrCond_HuntCountAttribute > 0) {
			norm = m_QuestInfo.ClrCond_HuntCountAttribute;
			cnt = HuntAttributeCount(isSingle);
			str = GetCntTxt(cnt, norm);
		}
		// 特殊
		else if(m_QuestInfo.ClrCond_HuntSilhouette01Num > 0) {
			norm = m_QuestInfo.ClrCond_HuntSilhouette01Num;
			cnt = HuntSilhouette0Count(isSingle);
			str = GetCntTxt(cnt, norm);
		}
		// 特殊２
		if(m_QuestInfo.ClrCond_HuntSilhouette02Num > 0) {
			norm = m_QuestInfo.ClrCond_HuntSilhouette02Num;
			cnt = HuntSilhouette1Count(isSingle);
			str = str + " " +  GetCntTxt(cnt, norm);
		}
		// 特殊3
		if(m_QuestInfo.ClrCond_HuntSilhouette03Num > 0) {
			norm = m_QuestInfo.ClrCond_HuntSilhouette03Num;
			cnt = HuntSilhouette2Count(isSingle);
			str = str + " " +  GetCntTxt(cnt, norm);
		}
		return str;
	}

	// ----------------------------------------------------
	/// <summary>
	/// ノルマ計数取得
	/// </summary>
	void GetNormCnt(bool isSingle, ref int count, ref int norm)
	{
		// 通常ノルマ
		if(m_QuestInfo.ClrCond_HuntKillTotal > 0) {
			norm = m_QuestInfo.ClrCond_HuntKillTotal;
			count = HuntZombieCount(isSingle);
		}
		// ボム
		else if(m_QuestInfo.ClrCond_HuntBombTotal > 0) {
			norm = m_QuestInfo.ClrCond_HuntBombTotal;
			count = HuntGimmickCount(isSingle);
		}
		// カード
		else if(m_QuestInfo.ClrCond_HuntCardNum > 0) {
			norm = m_QuestInfo.ClrCond_HuntCardNum;
			count = HuntCardCount(isSingle);
		}
		// レアリティ
		else if(m_QuestInfo.ClrCond_HuntCountRarity > 0) {
			norm = m_QuestInfo.ClrCond_HuntCountRarity;
			count = HuntRarityCount(isSingle);
		}
		// 属性
		else if(m_QuestInfo.ClrCond_HuntCountAttribute > 0) {
			norm = m_QuestInfo.ClrCond_HuntCountAttribute;
			count = HuntAttributeCount(isSingle);
		}
		// 特殊3種のいづれか
		else if(m_QuestInfo.ClrCond_HuntSilhouette01Num > 0 || m_QuestInfo.ClrCond_HuntSilhouette02Num > 0
				| m_QuestInfo.ClrCond_HuntSilhouette03Num > 0) {
			// Any special target sums the three special targets and the three counts into one
			// pair, e.g. targets 5+2+0 = 7 and counts 3+1+0 = 4. The clamp then applies to the
			// sum, not to each part.
			norm = m_QuestInfo.ClrCond_HuntSilhouette01Num;
			count = HuntSilhouette0Count(isSingle);
			norm += m_QuestInfo.ClrCond_HuntSilhouette02Num;
			count += HuntSilhouette1Count(isSingle);
			norm += m_QuestInfo.ClrCond_HuntSilhouette03Num;
			count += HuntSilhouette2Count(isSingle);
		}
		// Runs even when no target matched, clamping the caller's initial count to 0..norm.
		LimitedNorm(ref count, ref norm);
	}
	
	/// <summary>
	/// パーセント表示時は、最大値を超えないように制限する
	/// </summary>
	void LimitedNorm(ref int count, ref int norm)
	{
		// Only count changes; norm is passed by ref but left as is.
		count = Mathf.Clamp(count, 0, norm);
	}

	// ----------------------------------------------------
	// ハントクエ進捗取得用
	int HuntZombieCount(bool isSingle)
	{
		// Each accessor returns the player's own counter when isSingle is true and the team total
		// otherwise.
		return (isSingle) ? m_QuestInfo.HuntZombieCount : m_QuestInfo.HuntZombieCountTotal;
	}
	int HuntGimmickCount(bool isSingle)
	{
		return (isSingle) ? m_QuestInfo.HuntGimmickCount : m_QuestInfo.HuntGimmickCountTotal;
	}
	int HuntSilhouette0Count(bool isSingle)
	{
		return (isSingle) ? m_QuestInfo.HuntSilhouette0Count : m_QuestInfo.HuntSilhouette0CountTotal;
	}
	int HuntSilhouette1Count(bool isSingle)
	{
		return (isSingle) ? m_QuestInfo.HuntSilhouette1Count : m_QuestInfo.HuntSilhouette1CountTotal;
	}
	int HuntSilhouette2Count(bool isSingle)
	{
		return (isSingle) ? m_QuestInfo.HuntSilhouette2Count : m_QuestInfo.HuntSilhouette2CountTotal;
	}
	int HuntCardCount(bool isSingle)
	{
		return (isSingle) ? m_QuestInfo.HuntCardCount : m_QuestInfo.HuntCardCountTotal;
	}
	int HuntRarityCount(bool isSingle)
	{
		return (isSingle) ? m_QuestInfo.HuntRarityCount : m_QuestInfo.HuntRarityCountTotal;
	}
	int HuntAttributeCount(bool isSingle)
	{
		return (isSingle) ? m_QuestInfo.HuntAttributeCount : m_QuestInfo.HuntAttributeCountTotal;
	}
}
