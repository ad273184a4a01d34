/*
 * Tracks which abilities a card unlocks as its level rises during a merge. Init reads five unlock
 * levels from the rarity table for the base card's rank, and pairs each one with the base card's
 * ability in the same slot. CheckNewAbility is then called with higher levels and appends the
 * ability of every threshold crossed to the acquired list. The queries compare that list with the
 * abilities the card already holds, and UpdateNewAbility drops entries granted elsewhere. Init
 * must run before any other call, and Final releases the lists.
 */
using UnityEngine;
using System.Collections.Generic;
using ZALDENEX.Net;

public class ZMRAbilityList {					// ZMR用カードアビリティリスト

	/// <summary>
	/// Unlock level per slot; index i pairs with index i of m_BaseAbilityList, so both hold five
	/// entries after Init.
	/// </summary>
	private int[] m_LevelList;					// 合成レベル
	private CardAbilityInfo m_BaseAbility;		// ベース        アビリティ情報
	private CardInfo m_Card;					// ベースカード情報
	/// <summary>
	/// Highest level already checked. Only thresholds strictly above it, and at or below the next
	/// level checked, unlock, so a threshold equal to the card's starting level never unlocks.
	/// </summary>
	private int m_CheckLevel = 1;				// 現在成長レベル
	private List<int> m_BaseAbilityList;		// ベースカードアビリティ情報
	/// <summary>
	/// Abilities unlocked so far, in unlock order; it may include ones the card already holds and
	/// may contain repeats.
	/// </summary>
	private List<int> m_NewAbilityList;			// 通常ベース アビリティ情報

	public ZMRAbilityList () {}

	public CardAbilityInfo BaseAbility {
		get { return m_BaseAbility; }
	}	//************************************

	public bool isNewAbility {
		get { return (NewAbilityNum > 0); }
	}	//************************************

	/// <summary>
	/// Counts only unlocked abilities the card does not already hold, while AcquiredNum counts
	/// every unlocked entry.
	/// </summary>
	public int NewAbilityNum {
		get { return GetNewAbilityId().Length; }
	}	//************************************不足分の数

	public int AcquiredNum {
		get { return m_NewAbilityList.Count; }
	}	//************************************取得数

	// Methods
	public void Init(CardInfo card) {		// 開始

		m_LevelList = new int[5];
		m_BaseAbilityList = new List<int>();
		m_NewAbilityList = new List<int>();
		m_Card = card;

		//レアリティ
		Tm_card_rarity_list rarity_list = ZALDENEXApp.SharedInstance.ParamManager.GetTmCardRarityList((int)m_Card.BaseCard.Rank);
		m_LevelList[0] = rarity_list.level_ability_0;
		m_LevelList[1] = rarity_list.level_ability_1;
		m_LevelList[2] = rarity_list.level_ability_2;
		m_LevelList[3] = rarity_list.level_ability_3;
		m_LevelList[4] = rarity_list.level_ability_4;

		m_BaseAbility = m_Card.CardAbility;			//ベースアビリティ入れる
		// Starting from the card's current level means thresholds it has already reached count as
		// passed.
		m_CheckLevel = m_Card.Level;					//見るレベル

		m_BaseAbilityList.Add(m_Card.BaseCard.Ability0);
		m_BaseAbilityList.Add(m_Card.BaseCard.Ability1);
		m_BaseAbilityList.Add(m_Card.BaseCard.Ability2);
		m_BaseAbilityList.Add(m_Card.BaseCard.Ability3);
		m_BaseAbilityList.Add(m_Card.BaseCard.Ability4);
	}//************************************

	public void Final() {					// 終了

		m_Card = null;
		if (m_NewAbilityList != null) {
			m_NewAbilityList.Clear();
			m_NewAbilityList = null;
		}
		if (m_BaseAbilityList != null) {
			m_BaseAbilityList.Clear();
			m_BaseAbilityList = null;
		}
		m_LevelList = null;
	}//************************************

	public bool CheckNewAbility(int level) {//  アビリティチェック

		// An equal level is rejected too, and in either case the state is left unchanged.
		if (m_CheckLevel >= level) {					//カードレベルが現在の確認レベルより低いので、はじく
			return false;								//return
		}

		bool newFlg = false;		//新しく発見したか

		// Every threshold above the last checked level and up to this level unlocks, so a jump
		// straight from level 3 to 7 still unlocks a threshold of 5.
		for (int i = 0; i < m_LevelList.Length; i++) {
			if (m_LevelList[i] > m_CheckLevel && m_LevelList[i] <= level) {
				// SetNewAbility always returns true, so the result is true whenever at least one
				// threshold falls in range. E.g. unlock levels {10, 20, 30, 40, 50}, a checked
				// level of 15 and a call with 35 add the slot 1 and slot 2 abilities.
				newFlg |= SetNewAbility(m_BaseAbilityList[i]);
			}
		}
		// Stored after the loop so thresholds passed in this call are not counted again on the
		// next call.
		m_CheckLevel = level;			//レアリティレベル設定

		return newFlg;
	}//************************************

	public CardAbilityInfo GetNewAbility() {//   +不足分のアビリティを返す

		return new CardAbilityInfo(GetNewAbilityId());
	}//************************************

	public CardAbilityInfo GetAcquiredAbility() {// 入手済みのアビリティを返す

		return new CardAbilityInfo(m_NewAbilityList.ToArray());
	}//************************************

	public int[] GetNewAbilityTrue() {//         ゲットしたアビリティを返す

		return m_NewAbilityList.ToArray();
	}//************************************

	public int GetAbilityId(int index) {// 指定して取得

		// An index past the end of the acquired list yields 0 instead of throwing.
		if (AcquiredNum <= index) {
			return 0;					//return
		}

		return m_NewAbilityList[index];
	}//************************************

	public CardAbilityInfo GetAbilityByIdx(int index) {// 指定して取得（カードabinfo）

		if (AcquiredNum <= index) {
			return null;				//return
		}
        CardAbilityInfo ret = new CardAbilityInfo(m_NewAbilityList[index]) as CardAbilityInfo;
		return ret;
	}//************************************

	public bool IsNewAbility(int index) {// 指定した位置が新規習得アビリティか

		if (AcquiredNum <= index) {
			return false;				//return
		}
		// True when the ability at this position is not among the card's current abilities.
		return (!m_BaseAbility.IsAcquired(m_NewAbilityList[index]));
	}//************************************

	public bool IsDeleteSlot(int index) {//      枠外かどうか

		int dspIndex = 0;

		for (int i = 0; i <= index ; i++) {		// 指定番号までシークする

			if (IsNewAbility(i)) {		// 新規ならカウント
				dspIndex++;				// 表示位置をカウント
			}
		}

		// Counts new abilities at positions 0 through index and adds the card's existing ability
		// count; a total over 3 means this position falls outside the slots. E.g. a card with 2
		// abilities and new abilities at positions 0 and 1 gives 2 + 2 = 4 at index 1, so that
		// slot is out.
		return ((m_BaseAbility.GetAbilityNum() + dspIndex) > 3);
	}//************************************

	public void UpdateNewAbility(int[] cardAbility) {//  アップデート(他から取得した分を除外）

		Dump();

        // Walks backwards so RemoveAt cannot shift entries not yet compared. Each listed id
        // removes every matching entry, since the inner break only ends the search for the current
        // position.
        for (int p = m_NewAbilityList.Count-1; p >=0; p--) {
            for (int i = 0; i < cardAbility.Length; i++) {
				if (m_NewAbilityList[p] == cardAbility[i]) {
                    m_NewAbilityList.RemoveAt(p);
                    break;
                }
            }
		}
		Dump();
	}//************************************

	public void Dump() {
		CardAbilityInfo newAbilityTrue = GetNewAbility();
		string strLog="";
		strLog += "newAbilityNum:" + m_NewAbilityList.Count + "\n";
		strLog += "CardAbilityInfoNum:" + newAbilityTrue.GetAbilityNum() + "\n";
		for (int i = 0; i < newAbilityTrue.GetAbilityNum(); i++) {
			strLog += "ability" + i + ":" + newAbilityTrue.GetAbility(i).Name;
		}
	}

	// member Method

	private int[] GetNewAbilityId() {					// アビリティIDリスト


		List<int> tJ = new List<int>();
		// Filters with IsAcquired on the card's current abilities, keeping list order and any
		// repeats.
		tJ = m_NewAbilityList.FindAll(
			delegate(int templateId) {
				return (m_BaseAbility.IsAcquired(templateId) == false);
			}
		);
		return tJ.ToArray();
	}//************************************

	private bool SetNewAbility(int abilityID) {

		// Appends without checking for repeats or for abilities the card already holds; that
		// filtering happens in GetNewAbilityId.
		m_NewAbilityList.Add(abilityID);
		return true;			//新しくでたアビリティ

	}//************************************

}
