/*
 * Builds the menu entry for one multiplay operation from a server record and the parameter tables.
 * Create constructs an instance and calls setDate, which reads the template ID, open and close
 * times, image URL and clear flag from the record, then looks up the area, event flag and cost and
 * builds the localized texts. setReward is a separate call that needs the template ID set by
 * setDate; it fills five reward arrays from lot-reward tables, each left null rather than empty
 * when no rows exist. EndDate turns the close time into an optional countdown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZALDENEX.Net;


public class MultiPlayOperationInfo
{

    private string m_OperationName = null;
    private string m_OperationArea = null;
    private string m_OperationOverView = null;
    private string m_OperationImgURL = null;

    private int m_EventFlg = 0;
    private int m_Vitality = 0;
    private int m_TemplateID = 0;
    private int m_AreaID = 0;

    private bool m_Cleared;

    private ulong m_CloseTime = 0;
    private ulong m_StartTime = 0;

    // 報酬
    private MultiPlayResultReward[] m_LeaderBasicRewardArray;    // リーダー
    private MultiPlayResultReward[] m_LeaderSuccessRewardArray;    // リーダークリア
    private MultiPlayResultReward[] m_NormalSuccessRewardArray;    // 全員クリア
    private MultiPlayResultReward[] m_NormalDropRewardArray;       // ドロップ
    private MultiPlayResultReward[] m_FirstClearRewardArray;       // 初回クリア

    private EndDate m_Enddate;


    public string OperationName { get { return m_OperationName; } }
    public string OperationArea { get { return m_OperationArea; } }
    public string OperationOverView { get { return m_OperationOverView; } }
    public int EventFlg { get { return m_EventFlg; } }
    public int Vitality { get { return m_Vitality; } }
    public int TemplateID { get { return m_TemplateID; } }
    public bool Cleared { get { return m_Cleared; } }
    public int AreaID { get { return m_AreaID; } }
    /// <summary>
    /// False when the close time is 0; TimeLimit is then null.
    /// </summary>
    public bool IsLimited { get { return m_Enddate._isDisplay; } }
    public TimeLimitCounter TimeLimit { get { return m_Enddate._timeLimit; } }
    public ulong OpenTime { get { return this.m_StartTime; } }
    /// <summary>
    /// Never null: a missing URL reads as an empty string.
    /// </summary>
    public string OperationImgURL {
        get {
            if (m_OperationImgURL != null) {
                return m_OperationImgURL;
            }

            return string.Empty;
        }
    }

    public MultiPlayResultReward[] LeaderBasicRewardArray { get { return m_LeaderBasicRewardArray; } }
    public MultiPlayResultReward[] LeaderSuccessRewardArray { get { return m_LeaderSuccessRewardArray; } }
    public MultiPlayResultReward[] NormalSuccessRewardArray { get { return m_NormalSuccessRewardArray; } }
    public MultiPlayResultReward[] NormalDropRewardArray { get { return m_NormalDropRewardArray; } }
    public MultiPlayResultReward[] FirstClearRewardArray { get { return m_FirstClearRewardArray; } }


    /// <summary>
    /// The returned object has no reward arrays until setReward is called.
    /// </summary>
    public static MultiPlayOperationInfo Create(RocMultiplayOperationMenu roc)
    {

        MultiPlayOperationInfo buf = new MultiPlayOperationInfo();

        buf.setDate(roc);

        return buf;
    }

    public void setDate(RocMultiplayOperationMenu roc)
    {
        m_TemplateID = (int)roc.OperationTemplateId;

        m_CloseTime = roc.DatetimeClose;

        m_OperationImgURL = roc.OperationImg;

        // The parameter row must be read before the area key is built, since the area ID comes
        // from it.
        Tm_multiplay_operation_list paramList = ZALDENEXApp.SharedInstance.ParamManager.GetTmMultiplayOperationList(m_TemplateID);

        m_AreaID = paramList.area_id;
        m_EventFlg = paramList.event_flg;

        // Keys use the ID as 8-digit lowercase hex: template 255 gives
        // MULTIPLAY_OPERATION_NAME_000000ff.
        m_OperationName = Localization.Localize("MULTIPLAY_OPERATION_NAME_" + m_TemplateID.ToString("x8"));
        m_OperationArea = Localization.Localize("MULTIPLAY_OPERATION_AREA_" + m_AreaID.ToString("x8"));
        m_OperationOverView = Localization.Localize("MULTIPLAY_OPERATION_OVERVIEW_" + m_TemplateID.ToString("x8"));

        m_Vitality = paramList.cost;

        m_StartTime = roc.DatetimeOpen;

        // Any non-zero flag counts as cleared, not only 1.
        if (roc.ClearFlg != 0) {
            m_Cleared = true;
        }
        else {
            m_Cleared = false;
        }

        // A close time of 0 gives an EndDate with no countdown.
        m_Enddate = new EndDate(m_CloseTime);
    }

    /// <summary>
    /// Re-reads the operation row by m_TemplateID, so setDate must have run first; on a fresh
    /// instance the ID is 0.
    /// </summary>
    public void setReward()
    {
        Tm_multiplay_operation_list paramList = ZALDENEXApp.SharedInstance.ParamManager.GetTmMultiplayOperationList(m_TemplateID);

        ZALDENEX.Net.Tm_multiplay_lot_reward_list[] leaderBasicRewardArray = ZALDENEXApp.SharedInstance.ParamManager.GetTmMultiplayLotRewardListArray(paramList.ptl_base_rwd);
        // Leader basic rewards come from a single table; no table means null.
        if (leaderBasicRewardArray == null) {
            m_LeaderBasicRewardArray = null;
        }
        else {
            m_LeaderBasicRewardArray = new MultiPlayResultReward[leaderBasicRewardArray.Length];
            for (int i = 0; i < leaderBasicRewardArray.Length; ++i) {
                m_LeaderBasicRewardArray[i] = new MultiPlayResultReward(leaderBasicRewardArray[i]);
            }
        }

        ZALDENEX.Net.Tm_multiplay_lot_reward_list[] leaderSuccessRewardArrayA = ZALDENEXApp.SharedInstance.ParamManager.GetTmMultiplayLotRewardListArray(paramList.ptl_clr_rwd_A);
        ZALDENEX.Net.Tm_multiplay_lot_reward_list[] leaderSuccessRewardArrayB = ZALDENEXApp.SharedInstance.ParamManager.GetTmMultiplayLotRewardListArray(paramList.ptl_clr_rwd_B);

        // A missing table counts as zero rows, so one missing table of the pair does not stop the
        // other from being used.
        int leaderSuccessArrayANum = 0;
        int leaderSuccessArrayBNum = 0;

        if (leaderSuccessRewardArrayA != null) { 
            leaderSuccessArrayANum = leaderSuccessRewardArrayA.Length;
        }
        else {
            leaderSuccessArrayANum = 0;
        }

        if (leaderSuccessRewardArrayB != null) { 
            leaderSuccessArrayBNum = leaderSuccessRewardArrayB.Length;
        }
        else {
            leaderSuccessArrayBNum = 0;
        }

        if ((leaderSuccessArrayANum + leaderSuccessArrayBNum) == 0) {
            m_LeaderSuccessRewardArray = null;
        }
        else {
            // Concatenates A then B. Example: A has 2 rows and B has 3, so the total has 5 and B
            // is copied from offset 2.
            Tm_multiplay_lot_reward_list[] leaderSuccessRewardArrayTotal = new Tm_multiplay_lot_reward_list[leaderSuccessArrayANum + leaderSuccessArrayBNum];

            // The length checks also keep CopyTo away from null tables.
            if (leaderSuccessArrayANum != 0) {
                leaderSuccessRewardArrayA.CopyTo(leaderSuccessRewardArrayTotal, 0);
            }
            if (leaderSuccessArrayBNum != 0) {
                leaderSuccessRewardArrayB.CopyTo(leaderSuccessRewardArrayTotal, leaderSuccessArrayANum);
            }

            m_LeaderSuccessRewardArray = new MultiPlayResultReward[leaderSuccessRewardArrayTotal.Length];
            for (int i = 0; i < leaderSuccessRewardArrayTotal.Length; ++i) {
                m_LeaderSuccessRewardArray[i] = new MultiPlayResultReward(leaderSuccessRewardArrayTotal[i]);
            }
        }

        // Normal clear rewards merge three tables the same way as the leader clear rewards.
        ZALDENEX.Net.Tm_multiplay_lot_reward_list[] normalSuccessRewardArrayA = ZALDENEXApp.SharedInstance.ParamManager.GetTmMultiplayLotRewardListArray(paramList.clr_rwd_A);
        ZALDENEX.Net.Tm_multiplay_lot_reward_list[] normalSuccessRewardArrayB = ZALDENEXApp.SharedInstance.ParamManager.GetTmMultiplayLotRewardListArray(paramList.clr_rwd_B);
        ZALDENEX.Net.Tm_multiplay_lot_reward_list[] normalSuccessRewardArrayC = ZALDENEXApp.SharedInstance.ParamManager.GetTmMultiplayLotRewardListArray(paramList.clr_rwd_C);

        int normalSuccessArrayANum = 0;
        int normalSuccessArrayBNum = 0;
        int normalSuccessArrayCNum = 0;

        if (normalSuccessRewardArrayA != null) {
            normalSuccessArrayANum = normalSuccessRewardArrayA.Length;
        }
        else {
            normalSuccessArrayANum = 0;
        }

        if (normalSuccessRewardArrayB != null) {
            normalSuccessArrayBNum = normalSuccessRewardArrayB.Length;
        }
        else {
            normalSuccessArrayBNum = 0;
        }

        if (normalSuccessRewardArrayC != null) {
            normalSuccessArrayCNum = normalSuccessRewardArrayC.Length;
        }
        else {
            normalSuccessArrayCNum = 0;
        }


        if ((normalSuccessArrayANum + normalSuccessArrayBNum + normalSuccessArrayCNum) == 0) {
            m_NormalSuccessRewardArray = null;
        }
        else {
            ZALDENEX.Net.Tm_multiplay_lot_reward_list[] normalSuccessRewardArrayTotal = new Tm_multiplay_lot_reward_list[normalSuccessArrayANum + normalSuccessArrayBNum + normalSuccessArrayCNum];

            if (normalSuccessArrayANum != 0) {
                normalSuccessRewardArrayA.CopyTo(normalSuccessRewardArrayTotal, 0);
            }

            if (normalSuccessArrayBNum != 0) {
                normalSuccessRewardArrayB.CopyTo(normalSuccessRewardArrayTotal, normalSuccessArrayANum);
            }

            if (normalSuccessArrayCNum != 0) {
                // C starts after A and B: with A at 3 rows, B at 0 and C at 2, C lands at offsets
                // 3 and 4.
                normalSuccessRewardArrayC.CopyTo(normalSuccessRewardArrayTotal, normalSuccessArrayANum + normalSuccessArrayBNum);
            }

            m_NormalSuccessRewardArray = new MultiPlayResultReward[normalSuccessRewardArrayTotal.Length];
            for (int i = 0; i < normalSuccessRewardArrayTotal.Length; ++i) {
                m_NormalSuccessRewardArray[i] = new MultiPlayResultReward(normalSuccessRewardArrayTotal[i]);
            }
        }

        // First-clear rewards merge their three tables in the same A, B, C order.
        ZALDENEX.Net.Tm_multiplay_lot_reward_list[] firstClearRewardListA = ZALDENEXApp.SharedInstance.ParamManager.GetTmMultiplayLotRewardListArray(paramList.first_rwd_A);
        ZALDENEX.Net.Tm_multiplay_lot_reward_list[] firstClearRewardListB = ZALDENEXApp.SharedInstance.ParamManager.GetTmMultiplayLotRewardListArray(paramList.first_rwd_B);
        ZALDENEX.Net.Tm_multiplay_lot_reward_list[] firstClearRewardListC = ZALDENEXApp.SharedInstance.ParamManager.GetTmMultiplayLotRewardListArray(paramList.first_rwd_C);

        int firstClearArrayANum = 0;
        int firstClearArrayBNum = 0;
        int firstClearArrayCNum = 0;

        if (firstClearRewardListA != null) {
            firstClearArrayANum = firstClearRewardListA.Length;
        }
        else {
            firstClearArrayANum = 0;
        }
        if (firstClearRewardListB != null) {
            firstClearArrayBNum = firstClearRewardListB.Length;
        }
        else {
            firstClearArrayBNum = 0;
        }
        if (firstClearRewardListC != null) {
            firstClearArrayCNum = firstClearRewardListC.Length;
        }
        else {
            firstClearArrayCNum = 0;
        }

        // All three tables empty yields null, matching the other arrays.
        if ((firstClearArrayANum + firstClearArrayBNum + firstClearArrayCNum) == 0) {
            m_FirstClearRewardArray = null;
        }
        else {
            ZALDENEX.Net.Tm_multiplay_lot_reward_list[] firstClearRewardListTotal = new Tm_multiplay_lot_reward_list[firstClearArrayANum + firstClearArrayBNum + firstClearArrayCNum];

            if (firstClearArrayANum != 0) {
                firstClearRewardListA.CopyTo(firstClearRewardListTotal, 0);
            }

            if (firstClearArrayBNum != 0) {
                firstClearRewardListB.CopyTo(firstClearRewardListTotal, firstClearArrayANum);
            }

            if (firstClearArrayCNum != 0) {
                firstClearRewardListC.CopyTo(firstClearRewardListTotal, firstClearArrayANum + firstClearArrayBNum);
            }

            m_FirstClearRewardArray = new MultiPlayResultReward[firstClearRewardListTotal.Length];
            for (int i = 0; i < firstClearRewardListTotal.Length; ++i) {
                m_FirstClearRewardArray[i] = new MultiPlayResultReward(firstClearRewardListTotal[i]);
            }

        }

        // Waveリストから引く
        // ドロップ報酬
        ZALDENEX.Net.Tm_multiplay_wave_list[] waveParamList = ZALDENEXApp.SharedInstance.ParamManager.GetTmMultiplayWaveListArray(m_TemplateID);
        List<ZALDENEX.Net.Tm_multiplay_lot_reward_list> buffList = new List<Tm_multiplay_lot_reward_list>();

        // Goes through every wave of this template; for each rarity group of a wave's drop group,
        // all rows of its item group are appended in order. Rows repeated across waves or groups
        // are kept as duplicates.
        for (int i = 0; i < waveParamList.Length; ++i) {
            Tm_multiplay_lot_container_rarity_list[] dropRewardRarityGroupArray = ZALDENEXApp.SharedInstance.ParamManager.GetTmMultiplayLotContainerRarityListArray(waveParamList[i].drop_reward_rarity_group_id);
            // Waves without a rarity group are skipped.
            if (dropRewardRarityGroupArray != null) {
                for (int j = 0; j < dropRewardRarityGroupArray.Length; ++j) {
                    ZALDENEX.Net.Tm_multiplay_lot_reward_list[] rewardListArray = ZALDENEXApp.SharedInstance.ParamManager.GetTmMultiplayLotRewardListArray(dropRewardRarityGroupArray[j].item_group_id);
                    for (int k = 0; k < rewardListArray.Length; ++k) {
                        buffList.Add(rewardListArray[k]);
                    }
                }
            }
        }


        // No drop rows at all leaves null, not an empty array.
        if (buffList.Count != 0) {
            m_NormalDropRewardArray = new MultiPlayResultReward[buffList.Count];
            for (int i = 0; i < buffList.Count; ++i) {
                m_NormalDropRewardArray[i] = new MultiPlayResultReward(buffList[i]);
            }
        }
        else {
            m_NormalDropRewardArray = null;
        }
    }


    public class EndDate
    {
        public bool _isDisplay;
        public TimeLimitCounter _timeLimit;

        public EndDate(ulong endDate)
        {
            // A close time of 0 means no limit: _isDisplay is false and _timeLimit stays null.
            _isDisplay = (endDate != 0);

            if (_isDisplay) {
                _timeLimit = new TimeLimitCounter();
                // The countdown exists only for a non-zero close time and is set from it through
                // UpdateJST.
                _timeLimit.UpdateJST(endDate);
                _timeLimit.Dump();
            }
        }
    }

};
