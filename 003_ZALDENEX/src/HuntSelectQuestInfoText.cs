/*
 * Turns a QuestInfo into the strings of a hunt quest panel: title, clear condition, up to three
 * areas, targets and progress counts. Target and count follow one priority of clear conditions:
 * kills, gimmicks, a specific card, a rarity count, an attribute count, and then per-slot
 * silhouettes. The first condition with a positive value decides. Category conditions fill only
 * slot 0, while silhouettes fill each slot whose requirement is non-zero. Counts are clamped to
 * the requirement and shown as num/norm with a localized suffix.
 */
using UnityEngine;
using ZALDENEX.Net;

public class HuntSelectQuestInfoText
{
	private QuestInfo m_QuestInfo;

	public HuntSelectQuestInfoText(QuestInfo questInfo)
	{
		m_QuestInfo = questInfo;
	}

	public string Title {
		get { return GetTitle(); }
	}

	public string ClearCondition {
		get { return GetClearCondition(); }
	}

	public string Area1 {
		get { return GetArea(0); }
	}

	public string Area2 {
		get { return GetArea(1); }
	}

	public string Area3 {
		get { return GetArea(2); }
	}

	public string Target1 {
		get { return GetTarget(0); }
	}

	public string Target2 {
		get { return GetTarget(1); }
	}

	public string Target3 {
		get { return GetTarget(2); }
	}

	public string TargetNum1 {
		get { return GetTargetNum(0); }
	}

	public string TargetNum2 {
		get { return GetTargetNum(1); }
	}

	public string TargetNum3 {
		get { return GetTargetNum(2); }
	}

	private string GetTitle()
	{
		return m_QuestInfo.Title;
	}

	private string GetClearCondition()
	{
		return m_QuestInfo.QuestSummaryMes01;
	}

	private string GetArea(int idx)
	{
		// エリアが３つあるとき逆変換で各町名を取得するのは不可能なのでエリアが１つの時決め打ちで取得する
		if (idx != 0) {
			return string.Empty;
		}
		// The area is the localized name of the hunt template named in the clear condition.
		return Localization.instance.Get(ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntNameList(m_QuestInfo.ClrCond_HuntTemplateID).name);
	}

	private string GetTarget(int idx)
	{
		// 沸きポップ数
		if (m_QuestInfo.ClrCond_HuntKillTotal > 0) {
			// The first positive condition wins, so a quest with both a kill total and a gimmick
			// total shows only the kill target.
			return IdxZeroOnly(idx, Localization.Localize("HUNT_DEADMAN"));
		} else if (m_QuestInfo.ClrCond_HuntBombTotal > 0) {
			// The key uses the low 8 bits of the template ID as two digits, e.g. 0x0305 gives
			// HUNT_GIMMIC_05.
			return IdxZeroOnly(idx, Localization.Localize("HUNT_GIMMIC_" + (m_QuestInfo.ClrCond_HuntTemplateID & 0xff).ToString("00")));
		} else if (m_QuestInfo.ClrCond_HuntCardNum > 0) {
			return IdxZeroOnly(idx, GetCardName(m_QuestInfo.ClrCond_HuntCardTemplateID));
		} else if (m_QuestInfo.ClrCond_HuntCountRarity > 0) {
			return IdxZeroOnly(idx, GetRarity(m_QuestInfo.ClrCond_HuntCardRarity));
		} else if (m_QuestInfo.ClrCond_HuntCountAttribute > 0) {
			return IdxZeroOnly(idx, GetAttr(m_QuestInfo.ClrCond_HuntCardAttribute));
		}

		CardDefine.ESilhouette silhouette = CardDefine.ESilhouette.eHuman;
		int num  = 0;
		int norm = 0;
		GetTargetInfo(idx, ref silhouette, ref num, ref norm);
		// A silhouette slot with a zero requirement is blank; otherwise the key is the
		// silhouette's enum value in two digits, e.g. 3 gives HUNT_SILHOUETTE_03.
		return norm == 0 ? string.Empty : Localization.Localize("HUNT_SILHOUETTE_" + ((int)silhouette).ToString("00"));
	}

	private string GetCardName(int id)
	{
		return LocalizeName.CardName(id);
	}

	private string GetRarity(int rarity)
	{
		// Rarity is zero-based here, so 2 is shown as Rare3.
		return "Rare" + (rarity + 1).ToString();
	}

	private string GetAttr(int attribute)
	{
		return LocalizeName.AttributeName((GameDefine.EAttr)attribute);
	}

	private void GetTargetInfo(int idx, ref CardDefine.ESilhouette silhouette, ref int num, ref int norm)
	{
		HuntProgressInfo progress = m_QuestInfo.GetHuntProgressInfo();
		// Any index other than 0, 1 or 2 leaves the caller's defaults, so norm stays 0 and the
		// slot comes out empty.
		switch (idx) {
		case 0:
			silhouette	= m_QuestInfo.ClrCond_HuntSilhouette01ID;
			num			= progress.Silhouette0Num;
			norm		= m_QuestInfo.ClrCond_HuntSilhouette01Num;
			break;
		case 1:
			silhouette	= m_QuestInfo.ClrCond_HuntSilhouette02ID;
			num			= progress.Silhouette1Num;
			norm		= m_QuestInfo.ClrCond_HuntSilhouette02Num;
			break;
		case 2:
			silhouette	= m_QuestInfo.ClrCond_HuntSilhouette03ID;
			num			= progress.Silhouette2Num;
			norm		= m_QuestInfo.ClrCond_HuntSilhouette03Num;
			break;
		}
	}

	private void SetOneTimeResult(ref int num)
	{
		// Applies only to one-time conditions: unless the quest is cleared, progress is shown as
		// 0.
		if (!m_QuestInfo.ClrCond_isHuntOneTime) { return ; }

		bool isClear = (m_QuestInfo.QuestState == QuestDefine.EState.eClear);
		num = isClear ? num : 0;
	}

	private string GetTargetNum(int idx)
	{
		bool isClear = (m_QuestInfo.QuestState == QuestDefine.EState.eClear);
		HuntProgressInfo progress = m_QuestInfo.GetHuntProgressInfo();
		int num  = 0;
		int norm = 0;
		if (m_QuestInfo.ClrCond_HuntKillTotal > 0) {
			num  = progress.KilledNum;
			norm = m_QuestInfo.ClrCond_HuntKillTotal;
			// A cleared quest and an overshoot both show the full requirement: kill total 10 with
			// 12 kills gives 10/10. For a one-time quest that is not yet cleared, 7 kills becomes
			// 0/10.
			num  = isClear || num > norm ? norm : num;
			SetOneTimeResult(ref num);
			return IdxZeroOnly(idx, Num(num, norm));
		} else if (m_QuestInfo.ClrCond_HuntBombTotal > 0) {
			num  = progress.GimickNum;
			norm = m_QuestInfo.ClrCond_HuntBombTotal;
			num  = isClear || num > norm ? norm : num;
			SetOneTimeResult(ref num);
			return IdxZeroOnly(idx, Num(num, norm));
		} else if (m_QuestInfo.ClrCond_HuntCardNum > 0) {
			num  = progress.CardNum;
			norm = m_QuestInfo.ClrCond_HuntCardNum;
			num  = isClear || num > norm ? norm : num;
			SetOneTimeResult(ref num);
			return IdxZeroOnly(idx, Num(num, norm));
		} else if (m_QuestInfo.ClrCond_HuntCountRarity > 0) {
			num  = progress.RarityNum;
			norm = m_QuestInfo.ClrCond_HuntCountRarity;
			num  = isClear || num > norm ? norm : num;
			SetOneTimeResult(ref num);
			return IdxZeroOnly(idx, Num(num, norm));
		} else if (m_QuestInfo.ClrCond_HuntCountAttribute > 0) {
			num  = progress.AttributeNum;
			norm = m_QuestInfo.ClrCond_HuntCountAttribute;
			num  = isClear || num > norm ? norm : num;
			SetOneTimeResult(ref num);
			return IdxZeroOnly(idx, Num(num, norm));
		}

		CardDefine.ESilhouette silhouette = CardDefine.ESilhouette.eHuman;
		GetTargetInfo(idx, ref silhouette, ref num, ref norm);
		num  = isClear || num > norm ? norm : num;
		SetOneTimeResult(ref num);
		// Silhouette counts go through the same clamp and one-time rule, separately for each slot.
		return norm == 0 ? string.Empty : Num(num, norm);
	}

	private string Num(int num, int norm)
	{
		LimitedNorm(ref num, ref norm);
		// The count is clamped into 0..norm first, e.g. num -1 with norm 5 gives 0/5 followed by
		// the localized suffix.
		return num.ToString() + "/" + norm.ToString() + Localization.Localize("CAMPAIGN_QUEST_INFO_06");
	}

	// インデックスが０の時のみ取得し、
	// それ以外のインデックスは空文字で返す
	private string IdxZeroOnly(int idx, string retStr)
	{
		return idx != 0 ? string.Empty : retStr;
	}

	private void LimitedNorm(ref int count, ref int norm)
	{
		// Only count is adjusted; norm is passed by ref but left as it is.
		count = Mathf.Clamp(count, 0, norm);
	}
}
