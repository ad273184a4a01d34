/*
 * Combines a quest's server progress record (RocQuest) with its master-table rows (quest list,
 * quest text, and either the hunt or the mission row) into one read model for the quest. The
 * constructor and UpdateFrom store the server record, then UpdateInfo loads the rows for the quest
 * template and rebuilds the countdown timer. Most properties read straight through to those rows,
 * and QuestState merges the server state with timer expiry. For mission quests, eight enemy slots
 * and eight event slots each pair a target id with a required count. The clear-progress methods
 * compare those counts with the record's counters, and IsLastEvent uses them to decide whether a
 * floor's last room finishes the quest.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ZALDENEX;
using ZALDENEX.Net;

public class QuestInfo : IQuestInfo
{
    /// <summary>
    /// Server-side progress record. It is replaced or partly overwritten by UpdateFrom, and read by
    /// the state and progress members.
    /// </summary>
    private RocQuest				m_RocQuest				= null;
    /// <summary>
    /// Master rows are reloaded by UpdateInfo. Only one of the hunt row and the mission row is
    /// loaded for a given quest Type, and the other keeps its previous value (null unless set
    /// earlier).
    /// </summary>
    private Tm_quest_list			m_TmQuestList			= null;
    private Tm_quest_text_list		m_TmQuestTextList		= null;
    private Tm_quest_hunt_list		m_TmQuestHuntList		= null;
    private Tm_mission_list			m_TmMissionList			= null;
    /// <summary>
    /// Created non-null so QuestState can read isLimit at once; UpdateInfo replaces it with a timer
    /// built from the record's remaining time.
    /// </summary>
    private CountDownTimer			m_TimeLimit				= new CountDownTimer();

    /// <summary>
    /// Open and close times of the quest window. UpdateFrom only overwrites a stored value that is
    /// already non-zero.
    /// </summary>
    private ulong m_DatetimeOpen							= 0;
    private ulong m_DatetimeClose							= 0;


    /// <summary>
    /// Leaves the record and every table reference null, so members that read them throw until they
    /// are assigned.
    /// </summary>
    protected QuestInfo() { }

    /// <summary>
    /// Adopts the server record and copies its start and window times before the master rows are
    /// loaded.
    /// </summary>
    public QuestInfo(RocQuest rocQuest)
    {
        m_RocQuest = rocQuest;
        
        StartDate = m_RocQuest.StartDate;
        m_DatetimeOpen = m_RocQuest.DatetimeOpen;
        m_DatetimeClose = m_RocQuest.DatetimeClose;

        // Runs last because ID can read m_RocQuest, which is assigned above, and m_TmQuestList is
        // still null at this point.
        UpdateInfo(ID);
    }


    public virtual int ID { get { return isRoc ? m_RocQuest.QuestTemplateId : m_TmQuestList.quest_template_id; } }

    /// <summary>
    /// A completed quest reports eComplete even if its timer has run out; any other state becomes
    /// eTimerOver once the timer's limit is reached.
    /// </summary>
    public virtual QuestDefine.EState QuestState { get {
 
             return m_RocQuest.State == (int)QuestDefine.EState.eComplete
                 ? (QuestDefine.EState)m_RocQuest.State
                 : m_TimeLimit.isLimit
                 ? QuestDefine.EState.eTimerOver
                 : (QuestDefine.EState)m_RocQuest.State;
        } }

    public virtual bool isReplay { get { return IsReplay(); } }
    public UInt64 StartDate { get; protected set; }
    /// <summary>
    /// Formats StartDate, not a separate completion timestamp, as a 14-digit JST string, e.g. year,
    /// month, day, hour, minute, second run together.
    /// </summary>
    public string CompleteDate
    {
        get
        {
            return UnixTimeHelper.GetDateTimeJST(StartDate).ToString("yyyyMMddHHmmss");
        }
    }
    /// <summary>
    /// True after at least one earlier clear, which also switches RewardLotID to the second reward
    /// lot.
    /// </summary>
    public virtual bool isCleared { get { return m_RocQuest.ArchiveCount > 0; } }
    /// <summary>
    /// Reads the first mission progress entry, and falls back to 0 when the record has no mission
    /// entries.
    /// </summary>
    public virtual int Mission_NowFloor { get { return IsMissionInfo() ? m_RocQuest.Mission[0].Floor : 0; } }
    public virtual int Mission_NowHexIndex { get { return IsMissionInfo() ? m_RocQuest.Mission[0].HexIndex : 0; } }

    

    public virtual UInt64 QuestOpenTime { get { return m_DatetimeOpen; } }
    public virtual UInt64 QuestCloseTime { get { return m_DatetimeClose; } }

    #region link to Tm_quest_list
    public virtual int SeanarioID { get { return m_TmQuestList.seanario_id; } }
    /// <summary>
    /// Clamps the raw category into the eMain..eEvent range, so out-of-range table values map to
    /// the nearest end instead of an undefined enum value.
    /// </summary>
    public virtual QuestDefine.EQuestCategory Category { get { return (QuestDefine.EQuestCategory)Mathf.Clamp(m_TmQuestList.category, (int)QuestDefine.EQuestCategory.eMain, (int)QuestDefine.EQuestCategory.eEvent); } }
    public virtual QuestDefine.EType Type { get { return (QuestDefine.EType)m_TmQuestList.type; } }
    public virtual int Number { get { return m_TmQuestList.number; } }
    public virtual int Difficulty { get { return m_TmQuestList.difficulty; } }
    /// <summary>
    /// A 0 in can_restart means the quest cannot be retried; NotDestruction applies the same rule
    /// to can_giveup.
    /// </summary>
    public virtual bool NotRechallenge { get { return (m_TmQuestList.can_restart == 0); } }
    public virtual bool NotDestruction { get { return (m_TmQuestList.can_giveup == 0); } }
    public virtual bool IsSpecial { get { return Category == QuestDefine.EQuestCategory.eSub; } }
    /// <summary>
    /// Relies on enum ordering: every category numbered at or above eLimited counts as limited.
    /// </summary>
    public virtual bool isLimitedQuest { get { return Category >= QuestDefine.EQuestCategory.eLimited; } }
    public virtual bool IsRandomRewardQuest { get { return RewardLotID > 0; } }
    public virtual QuestDefine.EReward Reward1_1 { get { return (QuestDefine.EReward)m_TmQuestList.reward_0_0_type; } }
    public virtual QuestDefine.EReward Reward1_2 { get { return (QuestDefine.EReward)m_TmQuestList.reward_0_1_type; } }
    public virtual QuestDefine.EReward Reward2_1 { get { return (QuestDefine.EReward)m_TmQuestList.reward_1_0_type; } }
    public virtual QuestDefine.EReward Reward2_2 { get { return (QuestDefine.EReward)m_TmQuestList.reward_1_1_type; } }
    public virtual int RewardNum1_1 { get { return m_TmQuestList.reward_0_0_value; } }
    public virtual int RewardNum1_2 { get { return m_TmQuestList.reward_0_1_value; } }
    public virtual int RewardNum2_1 { get { return m_TmQuestList.reward_1_0_value; } }
    public virtual int RewardNum2_2 { get { return m_TmQuestList.reward_1_1_value; } }
    public virtual int Reward1_1_Idx { get { return m_TmQuestList.reward_0_0_template_id; } }
    public virtual int Reward1_2_Idx { get { return m_TmQuestList.reward_0_1_template_id; } }
    public virtual int Reward2_1_Idx { get { return m_TmQuestList.reward_1_0_template_id; } }
    public virtual int Reward2_2_Idx { get { return m_TmQuestList.reward_1_1_template_id; } }
    /// <summary>
    /// Picks lot 0 before the first clear and lot 1 afterwards, so IsRandomRewardQuest and
    /// GetRewardLotList can change once isCleared becomes true.
    /// </summary>
    public virtual int RewardLotID { get { return !isCleared ? m_TmQuestList.quest_reward_lot_0_template_id : m_TmQuestList.quest_reward_lot_1_template_id; } }
    public virtual int RewardFameExp { get { return m_TmQuestList.reward_exp_0; } }
    public virtual int RewardFameExp2 { get { return m_TmQuestList.reward_exp_1; } }
    #endregion

    #region link to Tm_quest_text_list
    public virtual string Title { get { return  LocalizeName.QuestTitle( ID ); } }
    public virtual string ClientName1 { get { return Localization.instance.Get(m_TmQuestTextList.client_name_1); } }
    public virtual string ClientName2 { get { return Localization.instance.Get(m_TmQuestTextList.client_name_2); } }
    public virtual string ClientMes01 { get { return LocalizeName.QuestClientMessage(ID); } }
    /// <summary>
    /// Both numbered client messages resolve only through ID, so they return the same text; the two
    /// summary properties below behave the same way.
    /// </summary>
    public virtual string ClientMes02 { get { return LocalizeName.QuestClientMessage(ID); } }
    public virtual string QuestSummaryMes01 { get { return LocalizeName.QuestSummary(ID);  } }
    public virtual string QuestSummaryMes02 { get { return LocalizeName.QuestSummary(ID);  } }
    public virtual int StartEventID { get { return m_TmQuestTextList.event_start; } }
    public virtual int EndEventID { get { return m_TmQuestTextList.event_end; } }
    public virtual int Mission_CityID { get { return m_TmQuestTextList.scene_worldmap_id; } }
    public virtual int Mission_DumgeonID { get { return m_TmQuestTextList.scene_dungeonicon_id; } }
    /// <summary>
    /// Reads the time-limit event from the quest list row, although it sits among the text-row
    /// members.
    /// </summary>
    public virtual int TimeOutEventID { get { return m_TmQuestList.time_limit_event_id; } }
    #endregion

    #region link to Tm_quest_hunt_list
    public virtual int ClrCond_HuntTemplateID { get { return m_TmQuestHuntList.hunt_template_id; } }
    public virtual int ClrCond_HuntDamageTotal { get { return m_TmQuestHuntList.count_damage; } }
    public virtual int ClrCond_HuntMissShotTotal { get { return m_TmQuestHuntList.count_missshot; } }
    public virtual int ClrCond_HuntKillTotal { get { return m_TmQuestHuntList.count_zombie; } }//!< 討伐数
    public virtual int ClrCond_HuntBombTotal { get { return m_TmQuestHuntList.count_gimmick; } }//!< 爆弾討伐数
    public virtual CardDefine.ESilhouette ClrCond_HuntSilhouette01ID { get { return (CardDefine.ESilhouette)m_TmQuestHuntList.silhouette_0; } }
    public virtual CardDefine.ESilhouette ClrCond_HuntSilhouette02ID { get { return (CardDefine.ESilhouette)m_TmQuestHuntList.silhouette_1; } }
    public virtual CardDefine.ESilhouette ClrCond_HuntSilhouette03ID { get { return (CardDefine.ESilhouette)m_TmQuestHuntList.silhouette_2; } }//!< シルエットID
    public virtual int ClrCond_HuntSilhouette01Num { get { return m_TmQuestHuntList.count_silhouette_0; } }
    public virtual int ClrCond_HuntSilhouette02Num { get { return m_TmQuestHuntList.count_silhouette_1; } }
    public virtual int ClrCond_HuntSilhouette03Num { get { return m_TmQuestHuntList.count_silhouette_2; } }//!< シルエット討伐数
    /// <summary>
    /// The _Bomb variants read the same silhouette columns as the members above and return
    /// identical values.
    /// </summary>
    public virtual CardDefine.ESilhouette ClrCond_HuntSilhouette01ID_Bomb { get { return (CardDefine.ESilhouette)m_TmQuestHuntList.silhouette_0; } }
    public virtual CardDefine.ESilhouette ClrCond_HuntSilhouette02ID_Bomb { get { return (CardDefine.ESilhouette)m_TmQuestHuntList.silhouette_1; } }
    public virtual CardDefine.ESilhouette ClrCond_HuntSilhouette03ID_Bomb { get { return (CardDefine.ESilhouette)m_TmQuestHuntList.silhouette_2; } }//!< シルエットID
    public virtual int ClrCond_HuntSilhouette01Num_Bomb { get { return m_TmQuestHuntList.count_silhouette_0; } }
    public virtual int ClrCond_HuntSilhouette02Num_Bomb { get { return m_TmQuestHuntList.count_silhouette_1; } }
    public virtual int ClrCond_HuntSilhouette03Num_Bomb { get { return m_TmQuestHuntList.count_silhouette_2; } }//!< シルエット討伐数
    public virtual int ClrCond_HuntCardTemplateID { get { return m_TmQuestHuntList.card_template_id; } }
    public virtual int ClrCond_HuntCardNum { get { return m_TmQuestHuntList.count_card; } }
    public virtual int ClrCond_HuntCardRarity { get { return m_TmQuestHuntList.card_rarity; } }
    public virtual int ClrCond_HuntCountRarity { get { return m_TmQuestHuntList.count_rarity; } }
    public virtual int ClrCond_HuntCardAttribute { get { return m_TmQuestHuntList.card_attribute; } }
    public virtual int ClrCond_HuntCountAttribute { get { return m_TmQuestHuntList.count_attribute; } }
    public virtual bool ClrCond_isHuntOneTime { get { return (m_TmQuestHuntList.one_time > 0); } }
    #endregion

    #region link to Tm_mission_list
    public virtual int Mission_Floor { get { return m_TmMissionList.floor; } }
    public virtual int Mission_Step { get { return m_TmMissionList.step; } }
    public virtual int Mission_LevelDirection { get { return m_TmMissionList.direction; } }
    public virtual int Mission_FailedEventID { get { return m_TmMissionList.failed_event_id; } }
    /// <summary>
    /// Alias of Mission_FailedEventID; Mission_LevelMax and Mission_FloorStep below are likewise
    /// aliases of Floor and Step.
    /// </summary>
    public virtual int Mission_ClearFailEventID { get { return Mission_FailedEventID; } }
    public virtual int Mission_CompleteEventID { get { return m_TmMissionList.success_event_id; } }
    public virtual int Mission_LevelMax { get { return Mission_Floor; } }
    public virtual int Mission_FloorStep { get { return Mission_Step; } }
    public virtual int Mission_MapType { get { return m_TmMissionList.type; } }
    public virtual int Mission_BgId { get { return m_TmMissionList.bg_id; } }
    public virtual int Mission_MoveHP { get { return m_TmMissionList.move_hp; } }
    public virtual int Mission_MoveExp { get { return m_TmMissionList.move_exp; } }

    public virtual int Mission_Retry_MoveHP { get { return m_TmMissionList.move_retry_hp; } }
    public virtual int Mission_Retry_MoveExp { get { return m_TmMissionList.move_retry_exp; } }
    public virtual bool IsCampaign { get { return false; } }
    public virtual bool IsMultiplyProgress { get { return (m_TmMissionList.flag > 0); } }
    /// <summary>
    /// The map icon stays active while the quest runs and also after its timer expires.
    /// </summary>
    public virtual bool isIconActive {
        get {
            return
                (QuestState == QuestDefine.EState.eExec
                || QuestState == QuestDefine.EState.eTimerOver);
        }
    }
    public virtual bool isTimeOver { get { return (QuestState == QuestDefine.EState.eTimerOver); } }
    #endregion

    public bool isDisposed { get; protected set; }
    public CountDownTimer EndTimer { get { return m_TimeLimit; } }
    
    /// <summary>
    /// Counts running, suspended and cleared quests as active; completed or timed-out quests are
    /// not, which IsReplay relies on.
    /// </summary>
    public bool isActive
    {
        get
        {
            switch (QuestState)
            {
                case QuestDefine.EState.eExec:
                case QuestDefine.EState.eSuspend:
                case QuestDefine.EState.eClear:
                    return true;
                default:
                    break;
            }
            return false;
        }
    }

    /// <summary>
    /// A final_clear_type of 0 selects eSum (counts are added together); any other value selects
    /// eIndependent (each slot is judged on its own).
    /// </summary>
    public virtual QuestDefine.EQuestClearType Mission_CompleteType
    {
        get
        {
            return (m_TmMissionList.final_clear_type == 0)
                ? QuestDefine.EQuestClearType.eSum
                : QuestDefine.EQuestClearType.eIndependent;
        }
    }

    /// <summary>
    /// クリアに必要な総数
    /// </summary>
    public virtual int Mission_CompleteEventNum {
        get {
            // An explicit final_clear_count above zero overrides every derived total.
            if (m_TmMissionList.final_clear_count > 0) return m_TmMissionList.final_clear_count;

            // In sum mode the enemy counts win when they total above zero; otherwise the event
            // counts are summed, e.g. enemy counts 3 and 2 give 5.
            if (Mission_CompleteType == QuestDefine.EQuestClearType.eSum)
            {
                var n = (m_TmMissionList.clear_enemy_count_0
                       + m_TmMissionList.clear_enemy_count_1
                       + m_TmMissionList.clear_enemy_count_2
                       + m_TmMissionList.clear_enemy_count_3
                       + m_TmMissionList.clear_enemy_count_4
                       + m_TmMissionList.clear_enemy_count_5
                       + m_TmMissionList.clear_enemy_count_6
                       + m_TmMissionList.clear_enemy_count_7);
                if (n > 0) return n;
                return (m_TmMissionList.clear_event_count_0
                       + m_TmMissionList.clear_event_count_1
                       + m_TmMissionList.clear_event_count_2
                       + m_TmMissionList.clear_event_count_3
                       + m_TmMissionList.clear_event_count_4
                       + m_TmMissionList.clear_event_count_5
                       + m_TmMissionList.clear_event_count_6
                       + m_TmMissionList.clear_event_count_7
                    );
            }

            // In independent mode the norm is the number of target slots, e.g. enemy ids set in
            // slots 0 and 1 give 2; event slots are used only when no enemy slot is set.
            var nEnemy = GetTargetEnemyTypeNum();
            if (nEnemy > 0) return nEnemy;
            return GetTargetEventTypeNum();
        }
    }

    /// <summary>
    /// Scans every reward lot row, keeps those belonging to the current RewardLotID, and returns
    /// them in a new list, which is empty when nothing matches.
    /// </summary>
    public virtual List<Tm_quest_reward_lot_list> GetRewardLotList()
    {
        List<Tm_quest_reward_lot_list> lotResult = new List<Tm_quest_reward_lot_list>();
        Tm_quest_reward_lot lot = ZALDENEXApp.SharedInstance.ParamManager.GetParam<Tm_quest_reward_lot>();
        foreach (Tm_quest_reward_lot_list l in lot.items)
        {
            if(l.quest_reward_lot_template_id == RewardLotID)
            {
                lotResult.Add(l);
            }
        }
        // Orders entries by ascending reward_lot_index.
        lotResult.Sort((a,b) => { return a.reward_lot_index - b.reward_lot_index; });
        return lotResult;
    }
    
    /// <summary>
    /// Both checks go through the Sum methods, which return 0 when the mission row is missing or no
    /// slot of that kind is set.
    /// </summary>
    public bool IsClearConditoin_Enemy() { return GetClearEnemySum() > 0; }
    public bool IsClearCondition_Event() { return GetClearEventSum() > 0; }


    public QuestOrderTermInfo GetOrderTerm()
    {
        return new QuestOrderTermInfo( this);
    }

    /// <summary>
    /// isDisposed is set only here; Dispose does not set it.
    /// </summary>
    public void SetDisposed() { isDisposed = true; }

    /// <summary>
    /// Returns the slot index 0..7 whose event id matches, or -1 for ids at or below zero or no
    /// match; with duplicate ids the lowest slot wins, e.g. a match on clear_event_id_2 returns 2.
    /// </summary>
    public virtual int IsClearEventId(int eventId)
    {
        if (eventId <= 0) return -1;
        int result = 0;
        if (eventId == m_TmMissionList.clear_event_id_0) return result;
        ++result;
        if (eventId == m_TmMissionList.clear_event_id_1) return result;
        ++result;
        if (eventId == m_TmMissionList.clear_event_id_2) return result;
        ++result;
        if (eventId == m_TmMissionList.clear_event_id_3) return result;
        ++result;
        if (eventId == m_TmMissionList.clear_event_id_4) return result;
        ++result;
        if (eventId == m_TmMissionList.clear_event_id_5) return result;
        ++result;
        if (eventId == m_TmMissionList.clear_event_id_6) return result;
        ++result;
        if (eventId == m_TmMissionList.clear_event_id_7) return result;
        return -1;
    }

    /// <summary>
    /// 指定イベントのクリア必要数を返す
    /// </summary>
    public virtual int GetClearEventNum(int eventId)
    {
        // Returns the required count of the first matching slot, or 0 if none matches; there is no
        // check for ids at or below zero, so 0 matches the first slot whose id is 0.
        if (eventId == m_TmMissionList.clear_event_id_0) return m_TmMissionList.clear_event_count_0;
        if (eventId == m_TmMissionList.clear_event_id_1) return m_TmMissionList.clear_event_count_1;
        if (eventId == m_TmMissionList.clear_event_id_2) return m_TmMissionList.clear_event_count_2;
        if (eventId == m_TmMissionList.clear_event_id_3) return m_TmMissionList.clear_event_count_3;
        if (eventId == m_TmMissionList.clear_event_id_4) return m_TmMissionList.clear_event_count_4;
        if (eventId == m_TmMissionList.clear_event_id_5) return m_TmMissionList.clear_event_count_5;
        if (eventId == m_TmMissionList.clear_event_id_6) return m_TmMissionList.clear_event_count_6;
        if (eventId == m_TmMissionList.clear_event_id_7) return m_TmMissionList.clear_event_count_7;
        return 0;
    }
    /// <summary>
    /// 指定イベントのクリア済み回数を返す
    /// </summary>
    public virtual int GetClearEventNum_Now(int eventId)
    {
        // Uses the same slot lookup as GetClearEventNum but returns the server counter for that
        // slot.
        if (eventId == m_TmMissionList.clear_event_id_0) return m_RocQuest.ClearEventCount0;
        if (eventId == m_TmMissionList.clear_event_id_1) return m_RocQuest.ClearEventCount1;
        if (eventId == m_TmMissionList.clear_event_id_2) return m_RocQuest.ClearEventCount2;
        if (eventId == m_TmMissionList.clear_event_id_3) return m_RocQuest.ClearEventCount3;
        if (eventId == m_TmMissionList.clear_event_id_4) return m_RocQuest.ClearEventCount4;
        if (eventId == m_TmMissionList.clear_event_id_5) return m_RocQuest.ClearEventCount5;
        if (eventId == m_TmMissionList.clear_event_id_6) return m_RocQuest.ClearEventCount6;
        if (eventId == m_TmMissionList.clear_event_id_7) return m_RocQuest.ClearEventCount7;
        return 0;
    }


    /// <summary>
    /// Same lookup as IsClearEventId over the enemy group slots: index 0..7 on a match, -1
    /// otherwise.
    /// </summary>
    public virtual int IsClearEnemyId(int enemyId)
    {
        if (enemyId <= 0) return -1;
        int result = 0;
        if (enemyId == m_TmMissionList.clear_enemy_id_0) return result;
        ++result;
        if (enemyId == m_TmMissionList.clear_enemy_id_1) return result;
        ++result;
        if (enemyId == m_TmMissionList.clear_enemy_id_2) return result;
        ++result;
        if (enemyId == m_TmMissionList.clear_enemy_id_3) return result;
        ++result;
        if (enemyId == m_TmMissionList.clear_enemy_id_4) return result;
        ++result;
        if (enemyId == m_TmMissionList.clear_enemy_id_5) return result;
        ++result;
        if (enemyId == m_TmMissionList.clear_enemy_id_6) return result;
        ++result;
        if (enemyId == m_TmMissionList.clear_enemy_id_7) return result;
        return -1;
    }
    /// <summary>
    /// 指定グループのクリア必要数を返す
    /// </summary>
    public virtual int GetClearEnemyNum(int enemyId)
    {
        // Required count for the matching enemy group slot, 0 when the group is not a target.
        if (enemyId == m_TmMissionList.clear_enemy_id_0) return m_TmMissionList.clear_enemy_count_0;
        if (enemyId == m_TmMissionList.clear_enemy_id_1) return m_TmMissionList.clear_enemy_count_1;
        if (enemyId == m_TmMissionList.clear_enemy_id_2) return m_TmMissionList.clear_enemy_count_2;
        if (enemyId == m_TmMissionList.clear_enemy_id_3) return m_TmMissionList.clear_enemy_count_3;
        if (enemyId == m_TmMissionList.clear_enemy_id_4) return m_TmMissionList.clear_enemy_count_4;
        if (enemyId == m_TmMissionList.clear_enemy_id_5) return m_TmMissionList.clear_enemy_count_5;
        if (enemyId == m_TmMissionList.clear_enemy_id_6) return m_TmMissionList.clear_enemy_count_6;
        if (enemyId == m_TmMissionList.clear_enemy_id_7) return m_TmMissionList.clear_enemy_count_7;
        return 0;
    }
    /// <summary>
    /// 指定グループのクリア済み回数を返す
    /// </summary>
    public virtual int GetClearEnemyNum_Now(int enemyId)
    {
        // Current server counter for the matching enemy group slot, 0 when the group is not a
        // target.
        if (enemyId == m_TmMissionList.clear_enemy_id_0) return m_RocQuest.ClearEnemyCount0;
        if (enemyId == m_TmMissionList.clear_enemy_id_1) return m_RocQuest.ClearEnemyCount1;
        if (enemyId == m_TmMissionList.clear_enemy_id_2) return m_RocQuest.ClearEnemyCount2;
        if (enemyId == m_TmMissionList.clear_enemy_id_3) return m_RocQuest.ClearEnemyCount3;
        if (enemyId == m_TmMissionList.clear_enemy_id_4) return m_RocQuest.ClearEnemyCount4;
        if (enemyId == m_TmMissionList.clear_enemy_id_5) return m_RocQuest.ClearEnemyCount5;
        if (enemyId == m_TmMissionList.clear_enemy_id_6) return m_RocQuest.ClearEnemyCount6;
        if (enemyId == m_TmMissionList.clear_enemy_id_7) return m_RocQuest.ClearEnemyCount7;
        return 0;
    }


    /// <summary>
    /// 災害情報用
    /// </summary>
    public virtual int GetClearEnemyNormTotal_Hunt()
    {
        // Adds the kill, bomb, silhouette, card, rarity and attribute targets; damage and
        // missed-shot totals are not part of this sum.
        return  m_TmQuestHuntList.count_zombie +
                m_TmQuestHuntList.count_gimmick +
                m_TmQuestHuntList.count_silhouette_0 +
                m_TmQuestHuntList.count_silhouette_1 +
                m_TmQuestHuntList.count_silhouette_2 +
                m_TmQuestHuntList.count_card +
                m_TmQuestHuntList.count_rarity +
                m_TmQuestHuntList.count_attribute ;
    }
    public virtual int GetClearEnemyNowTotal_Hunt()
    {
        // Returns 0 when the record has no hunt entries; otherwise only the first entry is summed.
        if (m_RocQuest.Hunt.Length <= 0) return 0;
        var infoHuntProgress = m_RocQuest.Hunt[0];
        return infoHuntProgress.CountZombie +
                infoHuntProgress.CountGimmick +
                infoHuntProgress.CountSilhouette0 +
                infoHuntProgress.CountSilhouette1 +
                infoHuntProgress.CountSilhouette2 +
                infoHuntProgress.CountCard +
                infoHuntProgress.CountRarity +
                infoHuntProgress.CountAttribute ;
    }

    /// <summary>
    /// Both branches return Mission_CompleteEventNum, so when both enemy and event slots exist the
    /// enemy and event norms can come out as the same value, e.g. a final_clear_count of 4 makes
    /// both return 4.
    /// </summary>
    public virtual int GetClearEnemySum()
    {
        if (m_TmMissionList == null) return 0;
        if (GetTargetEnemyTypeNum() == 0) return 0;

        if (Mission_CompleteType == QuestDefine.EQuestClearType.eSum)
        {
            return Mission_CompleteEventNum;
        }
        else
        {
            return Mission_CompleteEventNum;
        }
    }
    public virtual int GetClearEnemySum_Now()
    {
        // Progress only counts while the quest is running or cleared; every other state reports 0.
        if (QuestState != QuestDefine.EState.eExec && QuestState != QuestDefine.EState.eClear) return 0;
        // Sum mode adds the raw counters; independent mode counts slots whose requirement is met,
        // e.g. norms 3 and 2 with counters 3 and 1 give 1.
        if (Mission_CompleteType == QuestDefine.EQuestClearType.eSum)
        {
            return  m_RocQuest.ClearEnemyCount0 +
                    m_RocQuest.ClearEnemyCount1 +
                    m_RocQuest.ClearEnemyCount2 +
                    m_RocQuest.ClearEnemyCount3 +
                    m_RocQuest.ClearEnemyCount4 +
                    m_RocQuest.ClearEnemyCount5 +
                    m_RocQuest.ClearEnemyCount6 +
                    m_RocQuest.ClearEnemyCount7;
        }
        else
        {
            var result = 0;
            if (IsClearEvent(m_TmMissionList.clear_enemy_count_0, m_RocQuest.ClearEnemyCount0)) ++result;
            if (IsClearEvent(m_TmMissionList.clear_enemy_count_1, m_RocQuest.ClearEnemyCount1)) ++result;
            if (IsClearEvent(m_TmMissionList.clear_enemy_count_2, m_RocQuest.ClearEnemyCount2)) ++result;
            if (IsClearEvent(m_TmMissionList.clear_enemy_count_3, m_RocQuest.ClearEnemyCount3)) ++result;
            if (IsClearEvent(m_TmMissionList.clear_enemy_count_4, m_RocQuest.ClearEnemyCount4)) ++result;
            if (IsClearEvent(m_TmMissionList.clear_enemy_count_5, m_RocQuest.ClearEnemyCount5)) ++result;
            if (IsClearEvent(m_TmMissionList.clear_enemy_count_6, m_RocQuest.ClearEnemyCount6)) ++result;
            if (IsClearEvent(m_TmMissionList.clear_enemy_count_7, m_RocQuest.ClearEnemyCount7)) ++result;
            return result;
        }
    }

    /// <summary>
    /// A norm of 0 marks an unused slot, which never counts as met even when its counter is 0.
    /// </summary>
    private bool IsClearEvent(int norm, int count)
    {
        if (norm == 0) return false;
        return (count >= norm);
    }

    public virtual int GetClearEventSum()
    {
        if (m_TmMissionList == null) return 0;
        // Returns 0 when no event slot is set, so IsClearCondition_Event is false for enemy-only
        // missions.
        if (GetTargetEventTypeNum() == 0) return 0;

        if (Mission_CompleteType == QuestDefine.EQuestClearType.eSum)
        {
            return Mission_CompleteEventNum;
        }
        else
        {
            return Mission_CompleteEventNum;
        }
    }
    public virtual int GetClearEventSum_Now()
    {
        // Mirrors GetClearEnemySum_Now over the event counters.
        if (QuestState != QuestDefine.EState.eExec && QuestState != QuestDefine.EState.eClear) return 0;
        if (Mission_CompleteType == QuestDefine.EQuestClearType.eSum)
        {
            return  m_RocQuest.ClearEventCount0 +
                    m_RocQuest.ClearEventCount1 +
                    m_RocQuest.ClearEventCount2 +
                    m_RocQuest.ClearEventCount3 +
                    m_RocQuest.ClearEventCount4 +
                    m_RocQuest.ClearEventCount5 +
                    m_RocQuest.ClearEventCount6 +
                    m_RocQuest.ClearEventCount7;
        }
        else
        {
            var result = 0;
            if (IsClearEvent(m_TmMissionList.clear_event_count_0, m_RocQuest.ClearEventCount0)) ++result;
            if (IsClearEvent(m_TmMissionList.clear_event_count_1, m_RocQuest.ClearEventCount1)) ++result;
            if (IsClearEvent(m_TmMissionList.clear_event_count_2, m_RocQuest.ClearEventCount2)) ++result;
            if (IsClearEvent(m_TmMissionList.clear_event_count_3, m_RocQuest.ClearEventCount3)) ++result;
            if (IsClearEvent(m_TmMissionList.clear_event_count_4, m_RocQuest.ClearEventCount4)) ++result;
            if (IsClearEvent(m_TmMissionList.clear_event_count_5, m_RocQuest.ClearEventCount5)) ++result;
            if (IsClearEvent(m_TmMissionList.clear_event_count_6, m_RocQuest.ClearEventCount6)) ++result;
            if (IsClearEvent(m_TmMissionList.clear_event_count_7, m_RocQuest.ClearEventCount7)) ++result;
            return result;
        }
    }

    /// <summary>
    /// Decides whether finishing this floor's last room will satisfy the quest. Anything other than
    /// the last room returns false.
    /// </summary>
    public virtual bool IsLastEvent(MissionFloorArea floor)
    {
        if( floor.Type != MissionFloorArea.EType.eLastRoom) return false;
        // Checks the state of the quest held by the global mission info, not necessarily this
        // instance.
        if( GameMng.Inst.MissionInfo.QuestInfo.QuestState == QuestDefine.EState.eClear ) return true;

        // Already met on both kinds of target means the last room is the end.
        if( GetClearEnemySum() <= GetClearEnemySum_Now() && GetClearEventSum() <= GetClearEventSum_Now()) return true;

        if (Mission_CompleteType == QuestDefine.EQuestClearType.eSum)
        {
            return IsLastEvent_typeSum(floor);
        }
        else
        {
            // Independent mode: e_sum and a_sum hold the number of slots already met, and the
            // room's pending battle or event may add one more.
            var e_sum = GetClearEnemySum_Now();
            var a_sum = GetClearEventSum_Now();
            var bNormEvent = (GetClearEventSum() > 0);
            var bNormEnemy = (GetClearEnemySum() > 0);
            if (bNormEnemy)
            {
                // Counts the pending battle as one extra kill when its group is a target. For
                // example, norm 5 and counter 4 give now 5, which completes that slot.
                var clearEnemyCountForFloorClearFlag =
                    (IsClearEnemyId(floor.LastRoom_Battle_EnemyGroupID) != -1) ? 1 : 0;
                var norm = GetClearEnemyNum(floor.LastRoom_Battle_EnemyGroupID);
                var now = GetClearEnemyNum_Now(floor.LastRoom_Battle_EnemyGroupID) + clearEnemyCountForFloorClearFlag;
                if (norm > now) return false;
                // Only a battle that brings its slot exactly to the norm adds a newly met slot;
                // already-met slots do not add again. For example, with 3 target slots, 2 met and
                // this one completing, e_sum becomes 3 and the result is true.
                if (norm > 0 && norm == now) ++e_sum;
                // When enemy targets exist, the event branch is never checked.
                return (GetClearEnemySum() <= e_sum);
            }
            else if (bNormEvent)
            {
                // Same rule as the enemy branch, using the floor's event id and the event slots.
                var floorClearCountForEvntfloorClearFlag =
                    (IsClearEventId(floor.GetEventId()) != -1) ? 1 : 0;
                var norm = GetClearEventNum(floor.GetEventId());
                var now = GetClearEventNum_Now(floor.GetEventId()) + floorClearCountForEvntfloorClearFlag;
                if (norm > now) return false;
                if (norm > 0 && norm == now) ++a_sum;
                return (GetClearEventSum() <= a_sum);
            }
            else
            {
                return false;
            }
        }
    }

    /// <summary>
    /// クリア条件リストの合計を判断に使う場合
    /// </summary>
    private bool IsLastEvent_typeSum(MissionFloorArea floor)
    {
        // Sum mode: compares the remaining count against the single unit this room can add.
        var bNormEnemy = (GetClearEnemySum() > 0);
        var bNormEvent = (GetClearEventSum() > 0);

        var restEnemyCount = 0;
        var restEventCount = 0;
        var todayEnemyCount = 0;
        var todayEventCount = 0;

        if (bNormEnemy)
        {
            // Remaining count never drops below zero when the counters already exceed the norm.
            restEnemyCount = Mathf.Max(GetClearEnemySum() - GetClearEnemySum_Now(), 0);
            // The room contributes at most 1 per kind, and only if its enemy group or event is a
            // target.
            todayEnemyCount = ((IsClearEnemyId(floor.LastRoom_Battle_EnemyGroupID) != -1) ? 1 : 0);

        }
        if (bNormEvent)
        {
            restEventCount = Mathf.Max(GetClearEventSum() - GetClearEventSum_Now(), 0);
            todayEventCount = ((IsClearEventId(floor.GetEventId()) != -1) ? 1 : 0);
        }
        // A room that advances neither kind cannot finish the quest.
        if (todayEnemyCount == 0 && todayEventCount == 0) return false;

        var e_sum = restEnemyCount - todayEnemyCount;
        var a_sum = restEventCount - todayEventCount;

        // True when this room's unit covers the remainder, e.g. an enemy norm of 10 with 9 done
        // gives 1 - 1 = 0, and no event norm gives 0, so the result is true.
        return (e_sum <= 0 && a_sum <= 0);
    }

    /// <summary>
    /// クリアしたか
    /// </summary>
    public bool IsClear()
    {
        // Both cleared and completed quests count as cleared.
        if (QuestState != QuestDefine.EState.eClear && QuestState != QuestDefine.EState.eComplete) return false;
        return true;
    }
    public bool IsComplete() { return (QuestState == QuestDefine.EState.eComplete); }
    public bool IsReplay()
    {
        // Replayable when completed and retries are allowed, or when cleared before and no longer
        // active.
        if (QuestState == QuestDefine.EState.eComplete && !NotRechallenge) return true;
        if (isCleared && !isActive) return true;
        return false;
    }
    /// <summary>
    /// HUNT 情報を返す
    /// </summary>
    public virtual HuntProgressInfo GetHuntProgressInfo()
    {
        // Returns an empty info when there is no record or no hunt entry; otherwise it wraps only
        // the first hunt entry.
        if (m_RocQuest == null ) return new HuntProgressInfo();
        if (m_RocQuest.Hunt != null && m_RocQuest.Hunt.Length > 0) return new HuntProgressInfo(m_RocQuest.Hunt[0]);
        return new HuntProgressInfo();
    }

    /// <summary>
    /// 情報更新する
    /// </summary>
    public void UpdateFrom(RocQuest rocQuest, bool progressUpdate)
    {
        // Ignores null input and records for another quest template, so a mismatched update leaves
        // this instance untouched.
        if (rocQuest == null) return;
        if (ID != rocQuest.QuestTemplateId) return;
        // A progress update swaps in the whole new record; otherwise the existing record takes the
        // new data without its progress fields.
        if (progressUpdate) {
            m_RocQuest = rocQuest;
        } else {
            m_RocQuest.SetRocQuestWithoutProgress(rocQuest);            
        }

        // StartDate only moves forward and is never set to an earlier value.
        if (StartDate < m_RocQuest.StartDate) StartDate = m_RocQuest.StartDate;

        // The new time is applied only when both the incoming and the stored values are non-zero,
        // so a window stored as 0 stays 0.
        if (m_RocQuest.DatetimeOpen != 0)
        {
            if(m_DatetimeOpen != 0)
            {
                m_DatetimeOpen = m_RocQuest.DatetimeOpen;
            }
        }

        if (m_RocQuest.DatetimeClose != 0)
        {
            if (m_DatetimeClose != 0)
            {
                m_DatetimeClose = m_RocQuest.DatetimeClose;
            }
        }
        
        // Reloads the master rows and rebuilds the timer from the updated record's remaining time.
        UpdateInfo(ID);
    }

    public virtual int GetTargetEnemyTypeNum()
    {
        int result = 0;
        // Counts slots with a positive enemy group id; ids at or below zero are treated as empty.
        if (m_TmMissionList.clear_enemy_id_0 > 0) ++result;
        if (m_TmMissionList.clear_enemy_id_1 > 0) ++result;
        if (m_TmMissionList.clear_enemy_id_2 > 0) ++result;
        if (m_TmMissionList.clear_enemy_id_3 > 0) ++result;
        if (m_TmMissionList.clear_enemy_id_4 > 0) ++result;
        if (m_TmMissionList.clear_enemy_id_5 > 0) ++result;
        if (m_TmMissionList.clear_enemy_id_6 > 0) ++result;
        if (m_TmMissionList.clear_enemy_id_7 > 0) ++result;
        return result;
    }
    public virtual int GetTargetEventTypeNum()
    {
        int result = 0;
        // Event slots count any non-zero id, including negative ones, unlike the enemy check
        // above.
        if (m_TmMissionList.clear_event_id_0 != 0) ++result;
        if (m_TmMissionList.clear_event_id_1 != 0) ++result;
        if (m_TmMissionList.clear_event_id_2 != 0) ++result;
        if (m_TmMissionList.clear_event_id_3 != 0) ++result;
        if (m_TmMissionList.clear_event_id_4 != 0) ++result;
        if (m_TmMissionList.clear_event_id_5 != 0) ++result;
        if (m_TmMissionList.clear_event_id_6 != 0) ++result;
        if (m_TmMissionList.clear_event_id_7 != 0) ++result;
        return result;
    }


    #region 破棄処理
    public virtual void Dispose()
    {
        // After this, most members throw on their null references, and QuestState throws because
        // the timer is gone.
        m_RocQuest               = null;
        m_TmQuestList            = null;
        m_TmQuestTextList        = null;
        m_TmQuestHuntList        = null;
        m_TmMissionList          = null;
        m_TimeLimit = null;
    }
    #endregion

    public void Dump(ref string str)
    {
        // Appends to the caller's string, so repeated calls accumulate lines.
        str += "ID    : " + ID + "\n";
        str += "QuestState : " + QuestState + "\n";
    }
    public void Dump()
    {
        // Builds the dump into a local string that is not returned.
        var str = String.Empty;
        Dump(ref str);
    }

    public override object[] GetQuestTextArgs()
    {
        // The base argument array is filled from index 0; its length must cover 15 hunt slots or
        // 20 mission slots.
        object[] ret = GetTextArgs();

        var nStart = 0;
        // Hunt layout: indices 0..14 hold the field name, damage, miss-shot, kill, bomb, three
        // silhouette counts, card name, card count, rarity, rarity count, attribute name,
        // attribute count and field nickname.
        if (Type == QuestDefine.EType.eHunt)
        {
            ret[nStart++] = LocalizeName.HuntFieldName( ClrCond_HuntTemplateID );
            ret[nStart++] = ClrCond_HuntDamageTotal;
            ret[nStart++] = ClrCond_HuntMissShotTotal;
            ret[nStart++] = ClrCond_HuntKillTotal;
            ret[nStart++] = ClrCond_HuntBombTotal;
            ret[nStart++] = ClrCond_HuntSilhouette01Num;
            ret[nStart++] = ClrCond_HuntSilhouette02Num;
            ret[nStart++] = ClrCond_HuntSilhouette03Num;
            ret[nStart++] = LocalizeName.CardName( ClrCond_HuntCardTemplateID );
            ret[nStart++] = ClrCond_HuntCardNum;
            // Rarity is shifted by one for display.
            ret[nStart++] = ClrCond_HuntCardRarity +1;
            ret[nStart++] = ClrCond_HuntCountRarity;
            ret[nStart++] = LocalizeName.AttributeName((GameDefine.EAttr)ClrCond_HuntCardAttribute);
            ret[nStart++] = ClrCond_HuntCountAttribute;
            ret[nStart++] = LocalizeName.HuntFieldNickname(ClrCond_HuntTemplateID);
        }
        else if( Type == QuestDefine.EType.eMission )
        {
            // Mission layout: 0..7 event counts, 8 event total, 9..16 enemy counts, 17 enemy
            // total, 18 final_clear_count and 19 field name.
            ret[nStart++] = m_TmMissionList.clear_event_count_0;
            ret[nStart++] = m_TmMissionList.clear_event_count_1;
            ret[nStart++] = m_TmMissionList.clear_event_count_2;
            ret[nStart++] = m_TmMissionList.clear_event_count_3;
            ret[nStart++] = m_TmMissionList.clear_event_count_4;
            ret[nStart++] = m_TmMissionList.clear_event_count_5;
            ret[nStart++] = m_TmMissionList.clear_event_count_6;
            ret[nStart++] = m_TmMissionList.clear_event_count_7;
            // Accumulates into ret[8], which must already hold a boxed int because unboxing null
            // throws. For example, counts 2 and 1 added to 0 give 3.
            for (var i = 0; i < nStart; ++i) { ret[nStart] = (int)ret[nStart] + (int)ret[i]; }
            // Skips past the total slot, so nEventEnd and nStart both become 9.
            var nEventEnd = ++nStart;
            
            ret[nStart++] = m_TmMissionList.clear_enemy_count_0;
            ret[nStart++] = m_TmMissionList.clear_enemy_count_1;
            ret[nStart++] = m_TmMissionList.clear_enemy_count_2;
            ret[nStart++] = m_TmMissionList.clear_enemy_count_3;
            ret[nStart++] = m_TmMissionList.clear_enemy_count_4;
            ret[nStart++] = m_TmMissionList.clear_enemy_count_5;
            ret[nStart++] = m_TmMissionList.clear_enemy_count_6;
            ret[nStart++] = m_TmMissionList.clear_enemy_count_7;
            // Sums indices 9..16 into ret[17] with the same boxed-int precondition.
            for (var i = nEventEnd ; i < nStart; ++i) { ret[nStart] = (int)ret[nStart] + (int)ret[i]; }
            // Pre-increment writes to 18 and 19, leaving 17 for the enemy total.
            ret[++nStart] = m_TmMissionList.final_clear_count;
            ret[++nStart] = LocalizeName.QuestFieldName(SeanarioID);
        }

        return ret;
    }

    void UpdateInfo(int questId)
    {
        // Must run first: Type and SeanarioID below read m_TmQuestList.
        m_TmQuestList = ZALDENEXApp.SharedInstance.ParamManager.GetTmQuestList(questId);
        m_TmQuestTextList = ZALDENEXApp.SharedInstance.ParamManager.GetTmQuestTextList(questId);

        // Only hunt and mission types load a scenario row, keyed by SeanarioID rather than the
        // quest id; other types load neither.
        switch(Type)
        {
            case QuestDefine.EType.eHunt: m_TmQuestHuntList = ZALDENEXApp.SharedInstance.ParamManager.GetTmQuestHuntList(SeanarioID); break;
            case QuestDefine.EType.eMission: m_TmMissionList = ZALDENEXApp.SharedInstance.ParamManager.GetTmMissionList(SeanarioID); break;
        }

        // Restarts the countdown from the record's remaining time on every update; with no record,
        // the previous timer is kept.
        if (m_RocQuest != null) m_TimeLimit = new CountDownTimer(m_RocQuest.LeastTime);
    }

    private bool IsHuntInfo()
    {
        // True only when the record exists and holds at least one hunt entry.
        if (m_RocQuest != null
            && m_RocQuest.Hunt != null
            && m_RocQuest.Hunt.Length > 0)
            return true;

        return false;
    }

    private bool IsMissionInfo()
    {
        // True only when the record exists and holds at least one mission entry; Mission_NowFloor
        // and Mission_NowHexIndex rely on this.
        if (m_RocQuest != null
            && m_RocQuest.Mission != null
            && m_RocQuest.Mission.Length > 0)
            return true;

        return false;
    }
}
