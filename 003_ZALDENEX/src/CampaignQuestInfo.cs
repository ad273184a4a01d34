/*
 * Presents a campaign quest through the QuestInfo contract by joining a RocCampaignQuest record
 * with master tables that ParamManager looks up by quest id. The constructor and UpdateFrom store
 * the record, then run UpdateInfo. UpdateInfo reloads the quest and text tables, and the mission
 * table for mission quests, then decides team versus single from the campaign table and finally
 * calls SetReward. Most overrides read one table column directly or return a fixed 0, false or
 * eNone, while the progress getters read running totals from the record. The reward grid is built
 * on the first UpdateInfo only, and after construction m_StartCount changes only through
 * IncrementStartCount and DecrementStartCount.
 */
using System;
using UnityEngine;

using ZALDENEX;
using ZALDENEX.Net;

/// <summary>
/// The constructor always runs UpdateInfo, so the table fields are assigned before any getter can
/// run; the getters then read those fields and the record directly.
/// </summary>
public class CampaignQuestInfo : QuestInfo
{
    /// <summary>
    /// キャンペーンのクエストで選べる報酬は２つ
    /// </summary>
    public const int CAMPAIGN_REWARD_MAX_NUM = 2;

    /** TMテーブル情報 */
    ZALDENEX.Net.RocCampaignQuest m_RocCampaignQuest;

    /** TMテーブル情報 */
    ZALDENEX.Net.Tm_campaign_quest_list m_TmCampaignQuestList;

    /** TMテーブル情報 */
    ZALDENEX.Net.Tm_campaign_quest_text_list m_TmCampaignQuestTextList;

    /** TMテーブル情報 */
    ZALDENEX.Net.Tm_campaign_mission_list m_TmCampaignMissionList;

    /** Iosでの問題解決の為に追加 */
    int m_StartCount;

    /// <summary>
    /// クエストの報酬情報を保持する２次元配列
    /// [0][x]→Dランク報酬どちらか
    /// [1][x]→Cランク報酬どちらか
    /// [2][x]→Bランク報酬どちらか
    /// [3][x]→Aランク報酬どちらか
    /// [x][0]→報酬１
    /// [x][1]→報酬２
    /// </summary>
    QuestRewardInfo[,] m_Rewards;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="rocCampaignQuest">キャンペーンクエスト情報</param>
    public CampaignQuestInfo(ZALDENEX.Net.RocCampaignQuest rocCampaignQuest)
    {
        // The record must be stored first because UpdateInfo() takes the quest id from it, and
        // QuestState and the progress getters read it; StartDate is seeded here, and later
        // UpdateFrom calls only move it to a later time.
        m_RocCampaignQuest = rocCampaignQuest;
        this.StartDate = rocCampaignQuest.StartDatetime;
        // The start count is copied once here; UpdateFrom replaces the record but leaves this copy
        // alone, so local increments and decrements survive a refresh.
        m_StartCount = rocCampaignQuest.StartCount;
        UpdateInfo();
    }

    // <summary>
    /// クエストID
    /// Rocのキャンペーンクエストがあればそちらを優先させる
    /// </summary>
    public override int ID
    {
        // With isRoc true the record's id wins; otherwise the quest table's campaign_quest_id is
        // used, so ID stays usable even where CampaignQuestId reports 0.
        get { return (isRoc) ? m_RocCampaignQuest.CampaignQuestId : m_TmCampaignQuestList.campaign_quest_id; }
    }

    /// <summary>
    /// クエストの状態 (クエスト側の状態とレコード側の状態をName統一する為、返却型追加)
    /// </summary>
    public override QuestDefine.EState QuestState
    {
        get
        {

            // Maps the campaign state onto the shared quest states: eOpen becomes eOccur while the
            // record flags the quest as new and eCheck otherwise, eStart becomes eExec, eClear
            // stays eClear, eArchive becomes eComplete, eTimeOut becomes eTimerOver, and eSuspend,
            // eNone and any unlisted value all end as eCheck.
            switch (this.CampaignQuestState)
            {
                case CampaignDefine.EQuestState.eNone:
                    break;

                case CampaignDefine.EQuestState.eOpen:
                    // IsNew is read from the record directly; since CampaignQuestState reports
                    // eArchive whenever isRoc is false, this branch is reached only with isRoc
                    // true.
                    if (m_RocCampaignQuest.IsNew > 0)
                    {
                        // 新規の場合、発生にする
                        return QuestDefine.EState.eOccur;
                    }
                    // 遊べる状態
                    return QuestDefine.EState.eCheck;

                case CampaignDefine.EQuestState.eStart:
                    // 挑戦中
                    return QuestDefine.EState.eExec;

                case CampaignDefine.EQuestState.eClear:
                    // 挑戦中にクエストの条件を満たしたらクリア状態になる
                    // 必ずリビルドしてからの挑戦になるので、クリアとは別に挑戦中の区切りを増やしている
                    return QuestDefine.EState.eClear;

                case CampaignDefine.EQuestState.eArchive:
                    // クリア・クリア報酬付き永続状態
                    return QuestDefine.EState.eComplete;

                case CampaignDefine.EQuestState.eTimeOut:
                    return QuestDefine.EState.eTimerOver;

                case CampaignDefine.EQuestState.eSuspend:

                    return QuestDefine.EState.eCheck;
            }
            /// このゲームにない
            return QuestDefine.EState.eCheck;
        }
    }

    /// <summary>
    /// リプレイ権使用フラグ
    /// </summary>
    public override bool isReplay
    {
        get { return IsReplay(); }
    }

    /// <summary>
    /// クリアフラグ
    /// </summary>
    public override bool isCleared
    {
        // Fixed at false whatever the state; the clear and complete stages show up only through
        // QuestState.
        get { return false; }
    }

    /// <summary>
    /// クエストの開放時間
    /// </summary>
    public override ulong QuestOpenTime
    {
        // Open and close times are fixed at 0 here; the quest's schedule is exposed instead
        // through StartDateTime and EndDateTime, read from the record.
        get { return 0; }
    }

    /// <summary>
    /// クエストの終了時間
    /// </summary>
    public override ulong QuestCloseTime
    {
        get { return 0; }
    }

    /// <summary>
    /// 探索階層進行ステータス  Rocのみ
    /// </summary>
    public override int Mission_NowFloor
    {
        get { return 0; }
    }

    /// <summary>
    /// 探索中の座標ID 
    /// </summary>
    public override int Mission_NowHexIndex
    {
        get { return 0; }
    }

    public override int SeanarioID
    {
        get
        {
            // Only mission quests have a scenario id, taken from the mission table; hunt and any
            // other type yield 0 and never touch the mission table, which UpdateInfo loads only
            // for missions.
            switch (this.Type)
            {
                case QuestDefine.EType.eMission:
                    return m_TmCampaignMissionList.campaign_mission_id;
            }


            return 0;
        }
    }


    /// <summary>
    /// クエストカテゴリ
    /// </summary>
    public override QuestDefine.EQuestCategory Category
    {
        get { return QuestDefine.EQuestCategory.eNormal; }
    }

    /// <summary>
    /// クエスト種類
    /// </summary>
    public override QuestDefine.EType Type
    {
        // The raw table integer is cast to the enum without a range check, so an unknown value
        // passes through as an unnamed EType; UpdateInfo, SeanarioID and GetHuntProgressInfo all
        // branch on this.
        get { return (QuestDefine.EType)m_TmCampaignQuestList.type; }
    }
    /// <summary>
    /// ナンバー
    /// </summary>
    public override int Number
    {
        get { return 0; }
    }

    /// <summary>
    /// 難易度
    /// </summary>
    public override int Difficulty
    {
        get { return m_TmCampaignQuestList.difficulty; }
    }

    /// <summary>
    /// 必ず1度さくせんに編成する必要があるか
    /// </summary>
    public override bool NotRechallenge
    {
        get { return false; }
    }

    /// <summary>
    /// 連続成功が途切れるとそのクエストの成功数をリセットするかどうか
    /// </summary>
    public override bool NotDestruction
    {
        get { return false; }
    }

    /// <summary>
    /// 特別推奨クエストか
    /// </summary>
    public override bool IsSpecial
    {
        get { return false; }
    }

    /// <summary>
    /// 報酬種類１
    /// </summary>
    public override QuestDefine.EReward Reward1_1
    {
        // Only the first entry of each reward pair comes from the quest table, reward_0 for slot 1
        // and reward_1 for slot 2; every _2 variant is fixed at eNone, 0 or id 0.
        get { return (QuestDefine.EReward)m_TmCampaignQuestList.reward_0_type; }
    }
    public override QuestDefine.EReward Reward1_2
    {
        get { return QuestDefine.EReward.eNone; }
    }

    /// <summary>
    /// 報酬種類２
    /// </summary>
    public override QuestDefine.EReward Reward2_1
    {
        get { return (QuestDefine.EReward)m_TmCampaignQuestList.reward_1_type; }
    }
    public override QuestDefine.EReward Reward2_2
    {
        get { return QuestDefine.EReward.eNone; }
    }

    /// <summary>
    /// 報酬数値１
    /// </summary>
    public override int RewardNum1_1
    {
        get { return m_TmCampaignQuestList.reward_0_value; }
    }
    public override int RewardNum1_2
    {
        get { return 0; }
    }

    /// <summary>
    /// 報酬数値２
    /// </summary>
    public override int RewardNum2_1
    {
        get { return m_TmCampaignQuestList.reward_1_value; }
    }
    public override int RewardNum2_2
    {
        get { return 0; }
    }

    /// <summary>
    /// 報酬１ のID (Type 1&2)
    /// </summary>
    public override int Reward1_1_Idx
    {
        get { return m_TmCampaignQuestList.reward_0_template_id; }
    }
    public override int Reward1_2_Idx
    {
        get { return 0; }
    }

    /// <summary>
    /// 報酬２ のID (Type 3&4)
    /// </summary>
    public override int Reward2_1_Idx
    {
        get { return m_TmCampaignQuestList.reward_1_template_id; }
    }
    public override int Reward2_2_Idx
    {
        get { return 0; }
    }

    /// <summary>
    /// 報酬のフェイム経験値
    /// </summary>
    public override int RewardFameExp
    {
        get { return 0; }
    }

    /// <summary>
    /// 報酬のフェイム経験値2
    /// </summary>
    public override int RewardFameExp2
    {
        get { return 0; }
    }

    /// <summary>
    /// クエスト名はRocから取れるようにしない
    /// </summary>
    public override string Title
    {
        // The title is looked up by ID, so it follows the same isRoc choice of id that ID makes.
        get { return LocalizeName.CampaignQuestTitle(this.ID); }
    }

    /// <summary>
    /// クライアント名１
    /// </summary>
    public override string ClientName1
    {
        // Text-table columns hold localization keys; each getter resolves its key through
        // Localization.instance on every read rather than caching the result.
        get { return Localization.instance.Get(m_TmCampaignQuestTextList.client_name_1); }
    }

    /// <summary>
    /// クライアント名２
    /// </summary>
    public override string ClientName2
    {
        get { return Localization.instance.Get(m_TmCampaignQuestTextList.client_name_2); }
    }

    /// <summary>
    /// クライアント文１
    /// </summary>
    public override string ClientMes01
    {
        get { return Localization.instance.Get(m_TmCampaignQuestTextList.client_message_1); }
    }
    /// <summary>
    /// クライアント文２
    /// </summary>
    public override string ClientMes02
    {
        get { return Localization.instance.Get(m_TmCampaignQuestTextList.client_message_1); }
    }

    /// <summary>
    /// クエスト概要文１
    /// </summary>
    public override string QuestSummaryMes01
    {
        get { return Localization.instance.Get(m_TmCampaignQuestTextList.summary_1); }
    }

    /// <summary>
    /// クエスト概要文２
    /// </summary>
    public override string QuestSummaryMes02
    {
        get { return Localization.instance.Get(m_TmCampaignQuestTextList.summary_2); }
    }

    /// <summary>
    /// 開始時イベントナンバー
    /// </summary>
    public override int StartEventID
    {
        // Event ids are returned raw from the text table with no localization lookup.
        get { return m_TmCampaignQuestTextList.event_start; }
    }

    /// <summary>
    /// 終了時イベントナンバー
    /// </summary>
    public override int EndEventID
    {
        get { return m_TmCampaignQuestTextList.event_end; }
    }

    /// <summary>
    /// 対象シーンが街の場合の都市ID
    /// </summary>
    public override int Mission_CityID
    {
        get { return m_TmCampaignQuestTextList.scene_worldmap_id; }
    }

    /// <summary>
    /// 対象シーンがダンジョンの場合のダンジョンID
    /// </summary>
    public override int Mission_DumgeonID
    {
        get { return m_TmCampaignQuestTextList.scene_dungeonicon_id; }
    }

    /// <summary>
    /// 討伐条件 対象カードテンプレートID
    /// </summary>
    public override int ClrCond_HuntTemplateID
    {
        get
        {
            // Hunt conditions come straight from quest-table columns;
            // CampaignTeamMemberInfo.SetProgressNum treats a positive count here as the active
            // condition when picking a member counter.
            return m_TmCampaignQuestList.hunt_template_id;
        }
    }

    /// <summary>
    /// 討伐条件 カードでドンした際の与ダメ
    /// </summary>
    public override int ClrCond_HuntDamageTotal
    {
        get
        {
            return 0;
        }
    }

    /// <summary>
    /// 討伐条件 討伐失敗のテキスト
    /// </summary>
    public override int ClrCond_HuntMissShotTotal
    {
        get
        {
            return 0;
        }
    }

    /// <summary>
    /// 討伐条件 ゾンビ討伐数
    /// </summary>
    public override int ClrCond_HuntKillTotal
    {
        get { return m_TmCampaignQuestList.hunt_zombie_count; }
    }

    /// <summary>
    /// 討伐条件 ギミックの破壊数
    /// </summary>
    public override int ClrCond_HuntBombTotal
    {
        get { return m_TmCampaignQuestList.hunt_gimmick_count; }
    }

    /// <summary>
    /// 討伐条件 シルエット討伐 指定ID１
    /// </summary>
    public override CardDefine.ESilhouette ClrCond_HuntSilhouette01ID
    {
        get { return (CardDefine.ESilhouette)m_TmCampaignQuestList.hunt_silhouette_0; }
    }

    /// <summary>
    /// 討伐条件 シルエット討伐 指定ID２
    /// </summary>
    public override CardDefine.ESilhouette ClrCond_HuntSilhouette02ID
    {
        get { return (CardDefine.ESilhouette)m_TmCampaignQuestList.hunt_silhouette_1; }
    }

    /// <summary>
    /// 討伐条件 シルエット討伐 指定ID３
    /// </summary>
    public override CardDefine.ESilhouette ClrCond_HuntSilhouette03ID
    {
        get { return (CardDefine.ESilhouette)m_TmCampaignQuestList.hunt_silhouette_2; }
    }

    /// <summary>
    /// 討伐条件 シルエット討伐 指定ID１数
    /// </summary>
    public override int ClrCond_HuntSilhouette01Num
    {
        get { return m_TmCampaignQuestList.hunt_silhouette_0_count; }
    }

    /// <summary>
    /// 討伐条件 シルエット討伐 指定ID２数
    /// </summary>
    public override int ClrCond_HuntSilhouette02Num
    {
        get { return m_TmCampaignQuestList.hunt_silhouette_1_count; }
    }

    /// <summary>
    /// 討伐条件 シルエット討伐 指定ID３数
    /// </summary>
    public override int ClrCond_HuntSilhouette03Num
    {
        get { return m_TmCampaignQuestList.hunt_silhouette_2_count; }
    }

    /// <summary>
    /// 討伐条件 シルエット破壊 指定ID１
    /// </summary>
    public override CardDefine.ESilhouette ClrCond_HuntSilhouette01ID_Bomb
    {
        // The _Bomb silhouette getters read the same hunt_silhouette columns as the plain ones, so
        // the kill and destroy conditions share one id and one count per slot.
        get { return (CardDefine.ESilhouette)m_TmCampaignQuestList.hunt_silhouette_0; }
    }

    /// <summary>
    /// 討伐条件 シルエット破壊 指定ID２
    /// </summary>
    public override CardDefine.ESilhouette ClrCond_HuntSilhouette02ID_Bomb
    {
        get { return (CardDefine.ESilhouette)m_TmCampaignQuestList.hunt_silhouette_1; }
    }

    /// <summary>
    /// 討伐条件 シルエット破壊 指定ID３
    /// </summary>
    public override CardDefine.ESilhouette ClrCond_HuntSilhouette03ID_Bomb
    {
        get { return (CardDefine.ESilhouette)m_TmCampaignQuestList.hunt_silhouette_2; }
    }

    /// <summary>
    /// 討伐条件 シルエット破壊 指定ID１数
    /// </summary>
    public override int ClrCond_HuntSilhouette01Num_Bomb
    {
        get { return m_TmCampaignQuestList.hunt_silhouette_0_count; }
    }

    /// <summary>
    /// 討伐条件 シルエット破壊 指定ID２数
    /// </summary>
    public override int ClrCond_HuntSilhouette02Num_Bomb
    {
        get { return m_TmCampaignQuestList.hunt_silhouette_1_count; }
    }

    /// <summary>
    /// 討伐条件 シルエット破壊 指定ID３数
    /// </summary>
    public override int ClrCond_HuntSilhouette03Num_Bomb
    {
        get { return m_TmCampaignQuestList.hunt_silhouette_2_count; }
    }

    /// <summary>
    /// 討伐条件 スロット情報 カード指定
    /// </summary>
    public override int ClrCond_HuntCardTemplateID
    {
        get { return m_TmCampaignQuestList.hunt_card_template_id; }
    }

    /// <summary>
    /// 討伐条件 スロット情報 カードのスロット数 
    /// </summary>
    public override int ClrCond_HuntCardNum
    {
        get { return m_TmCampaignQuestList.hunt_card_count; }
    }

    /// <summary>
    /// 討伐条件 スロット情報 カードのレアリティ
    /// </summary>
    public override int ClrCond_HuntCardRarity
    {
        get { return m_TmCampaignQuestList.hunt_card_rarity; }
    }

    /// <summary>
    /// 討伐条件 スロット情報 レアリティのスロット数 
    /// </summary>
    public override int ClrCond_HuntCountRarity
    {
        get { return m_TmCampaignQuestList.hunt_rarity_count; }
    }

    /// <summary>
    /// 討伐条件 スロット情報 カードの属性
    /// </summary>
    public override int ClrCond_HuntCardAttribute
    {
        get { return m_TmCampaignQuestList.hunt_card_attribute; }
    }

    /// <summary>
    /// 討伐条件 スロット情報 属性のスロット数 
    /// </summary>
    public override int ClrCond_HuntCountAttribute
    {
        get { return m_TmCampaignQuestList.hunt_attribute_count; }
    }

    /// <summary>
    /// 　討伐対象敵が一度の反応で削りきる必要があるか
    /// </summary>
    public override bool ClrCond_isHuntOneTime
    {
        get { return false; }
    }

    /// <summary>
    /// クリア条件 探索階層
    /// </summary>
    public override int Mission_Floor
    {
        // Mission getters read m_TmCampaignMissionList, which UpdateInfo fills only for mission
        // quests; call them only when Type is eMission.
        get { return m_TmCampaignMissionList.floor; }
    }

    /// <summary>
    /// クリア条件 探索階層での移動マス数
    /// </summary>
    public override int Mission_Step
    {
        get { return m_TmCampaignMissionList.step; }
    }

    public override int Mission_LevelDirection
    {
        get { return m_TmCampaignMissionList.direction; }
    }

    /// <summary>
    /// クリア条件 探索に失敗した場合に発生するイベント番号
    /// </summary>
    public override int Mission_FailedEventID
    {
        get { return m_TmCampaignMissionList.failed_event_id; }
    }

    //! 探索クリア失敗時に発生するイベント番号
    public override int Mission_ClearFailEventID
    {
        // Returns the same failed_event_id as Mission_FailedEventID.
        get { return Mission_FailedEventID; }
    }

    /// <summary>
    /// クリア条件 探索クリア条件が対象イベント数の場合、イベントの番号
    /// </summary>
    public int Mission_ClearEventID
    {
        // The mission clear ids and counts come from the quest table, not the mission table, so
        // they can be read for any quest type.
        get { return m_TmCampaignQuestList.mission_clear_event_id; }
    }
    /// <summary>
    /// クリア条件 探索クリア条件が対象イベント数の場合、必要なイベントの数
    /// </summary>
    public int Mission_ClearEventNum
    {
        get { return m_TmCampaignQuestList.mission_clear_event_count; }
    }

    /// <summary>
    /// クリア条件 探索クリア条件が対象敵討伐数の場合、敵の番号
    /// </summary>
    public int Mission_ClearEnemyID
    {
        get { return m_TmCampaignQuestList.mission_clear_enemy_id; }
    }
    /// <summary>
    /// クリア条件 探索クリア条件が対象敵討伐数の場合、必要な討伐数
    /// </summary>
    public int Mission_ClearEnemyNum
    {
        get { return m_TmCampaignQuestList.mission_clear_enemy_count; }
    }
    /// <summary>
    /// クリア条件 到達すべき最終階層要素数
    /// </summary>
    public override int Mission_LevelMax
    {
        // The final floor and final step are the mission table's floor and step, reached through
        // Mission_Floor and Mission_Step.
        get { return this.Mission_Floor; }
    }

    /// <summary>
    /// クリア条件 到達すべき最終階の移動ステップ
    /// </summary>
    public override int Mission_FloorStep
    {
        get { return this.Mission_Step; }
    }

    /// <summary>
    /// マップ生成タイプ
    /// </summary>
    public override int Mission_MapType
    {
        get { return m_TmCampaignMissionList.type; }
    }

    /// <summary>
    /// 探索背景ID
    /// </summary>
    public override int Mission_BgId
    {
        get { return m_TmCampaignMissionList.bg_id; }
    }

    /// <summary>
    /// 移動時回復値
    /// </summary>
    public override int Mission_MoveHP
    {
        get { return m_TmCampaignMissionList.move_hp; }
    }

    /// <summary>
    /// 移動時増加EXP
    /// </summary>
    public override int Mission_MoveExp
    {
        get { return m_TmCampaignMissionList.move_exp; }
    }

    /// <summary>
    /// リビルド成功時回復値
    /// </summary>
    public override int Mission_Retry_MoveHP
    {
        get { return m_TmCampaignMissionList.move_retry_hp; }
    }

    /// <summary>
    /// リビルド成功時増加EXP
    /// </summary>
    public override int Mission_Retry_MoveExp
    {
        get { return m_TmCampaignMissionList.move_retry_exp; }
    }

    /// <summary>
    /// キャンペーンクエストかどうか
    /// </summary>
    public override bool IsCampaign
    {
        get { return true; }
    }

    /// <summary>
    /// 複数人協力型のクエスト進捗管理か
    /// </summary>
    public override bool IsMultiplyProgress
    {
        get
        {
            return false;
        }
    }

    /// <summary>
    /// クエスト完了条件ｎヅメ
    /// </summary>
    public override QuestDefine.EQuestClearType Mission_CompleteType
    {
        get
        {
            // Fixed at eSum for every campaign quest.
            return QuestDefine.EQuestClearType.eSum;
        }
    }

    /// <summary>
    /// クエスト完了条件に必要なﾁｪｯｸ数
    /// </summary>
    public override int Mission_CompleteEventNum
    {
        get
        {

            // Takes the larger of the event and enemy requirements; for example, 3 required events
            // and 0 required enemies gives 3, and 2 and 5 gives 5.
            return Mathf.Max(
                   Mission_ClearEventNum,
                    Mission_ClearEnemyNum
                    );
        }
    }

    /// <summary>
    /// アイコンを表示するか
    /// </summary>
    public override bool isIconActive
    {
        get
        {
            // The icon shows only in eExec, which QuestState produces only from the campaign state
            // eStart.
            if (QuestState == QuestDefine.EState.eExec)
                return true;
            else
                return false;
        }
    }

    /// <summary>
    /// 時間切れかどうか
    /// </summary>
    public override bool isTimeOver
    {
        get { return false; }
    }

    /// <summary>
    /// キャンペーンのクエストを終了するのに、クリアを求められている状態
    /// スタートカウント減算するための処理。
    /// </summary>
    /// <returns></returns>
    public bool IsClose()
    {
        // Only eComplete, eTimerOver and any state outside the four listed count as closed;
        // QuestState maps eSuspend and eNone to eCheck, so those are not closed. Example: eArchive
        // maps to eComplete, so this returns true.
        switch (this.QuestState)
        {
            case QuestDefine.EState.eOccur:
            case QuestDefine.EState.eCheck:
            case QuestDefine.EState.eExec:
            case QuestDefine.EState.eClear:
                return false;
        }
        return true;
    }

    /// <summary>
    /// 開始回数の加算
    /// </summary>
    public void IncrementStartCount()
    {
        // These counters have no bounds; nothing here clamps them or writes them back to the
        // record, and UpdateFrom does not reset them.
        ++m_StartCount;
    }

    /// <summary>
    /// 開始回数の減算
    /// </summary>
    public void DecrementStartCount()
    {
        --m_StartCount;
    }

    /// <summary>
    /// 進捗情報を返す
    /// </summary>
    /// <returns>進捗情報</returns>
    public override HuntProgressInfo GetHuntProgressInfo()
    {
        // A null record or a non-hunt quest yields an empty HuntProgressInfo; only hunt quests
        // build their progress from the record.
        if (m_RocCampaignQuest == null)
            return new HuntProgressInfo();

        if (this.Type == QuestDefine.EType.eHunt)
        {
            return new HuntProgressInfo(m_RocCampaignQuest);
        }

        return new HuntProgressInfo();
    }

    /// <summary>
    //! Rocの戻り値から情報を更新
    /// </summary>
    public bool UpdateFrom(ZALDENEX.Net.RocCampaignQuest rocCampaignQuest)
    {
        // A record for a different quest id is rejected with false and nothing changes. On a match
        // the record is replaced, StartDate only moves forward so an earlier start time is
        // ignored, and the tables are reloaded, though the reward grid stays as first built.
        if (m_RocCampaignQuest.CampaignQuestId == rocCampaignQuest.CampaignQuestId)
        {
            m_RocCampaignQuest = rocCampaignQuest;
            if (this.StartDate < m_RocCampaignQuest.StartDatetime)
                this.StartDate = m_RocCampaignQuest.StartDatetime;

            UpdateInfo();
            return true;
        }
        else
        {
            return false;
        }
    }

    //! このクエストにかかわる討伐対象の個数返却
    public override int GetTargetEnemyTypeNum()
    {
        // A campaign quest has at most one enemy target and one event target, so these return 1
        // when the id is non-zero and 0 otherwise.
        return (Mission_ClearEnemyID != 0) ? 1 : 0;
    }

    //! このクエストにかかわる探索のイベント対象の個数返却
    public override int GetTargetEventTypeNum()
    {
        return (Mission_ClearEventID != 0) ? 1 : 0;
    }

    //! クエストテキストの引数を返却
    public override object[] GetQuestTextArgs()
    {
        object[] args = GetTextArgs();
        return args;
    }

    public override int IsClearEventId(int eventId)
    {
        // Returns 0 on a match, the only target slot, and -1 otherwise; an eventId of 0 is
        // rejected first, so a quest whose Mission_ClearEventID is 0 never matches 0.
        if (eventId == 0)
        {
            return (-1);
        }
        return (Mission_ClearEventID == eventId) ? 0 : -1;
    }

    public override int GetClearEventNum(int eventId)
    {
        // Unlike IsClearEventId there is no zero guard here: with Mission_ClearEventID 0, asking
        // for id 0 returns Mission_ClearEventNum.
        if (Mission_ClearEventID == eventId)
        {
            return Mission_ClearEventNum;
        }
        return 0;
    }

    public override int GetClearEventNum_Now(int eventId)
    {
        if (Mission_ClearEventID == eventId)
        {
            // The current count is the record total, read without the isRoc check that
            // MissionEventCountTotal applies.
            return m_RocCampaignQuest.MissionEventCountTotal;
        }
        return 0;
    }

    public override int IsClearEnemyId(int enemyId)
    {
        if (enemyId == 0)
        {
            return (-1);
        }
        // Same rule as IsClearEventId, applied to enemies: an id of 0 always gives -1, a match
        // gives 0.
        return (Mission_ClearEnemyID == enemyId) ? 0 : -1;
    }

    public override int GetClearEnemyNum(int enemyId)
    {
        // There is no zero guard here either; any id other than Mission_ClearEnemyID gives 0.
        return (Mission_ClearEnemyID == enemyId) ? Mission_ClearEnemyNum : 0;
    }

    public override int GetClearEnemyNum_Now(int enemyId)
    {
        if (enemyId == Mission_ClearEnemyID)
        {
            return m_RocCampaignQuest.MissionEnemyCountTotal;
        }
        return 0;
    }

    /// <summary>
    /// Sums the requirements of all eight hunt conditions; for example, 5 zombies plus 3 of
    /// silhouette 0, with the rest 0, gives 8.
    /// </summary>
    public override int GetClearEnemyNormTotal_Hunt()
    {
        return
            m_TmCampaignQuestList.hunt_zombie_count +
            m_TmCampaignQuestList.hunt_gimmick_count +
            m_TmCampaignQuestList.hunt_silhouette_0_count +
            m_TmCampaignQuestList.hunt_silhouette_1_count +
            m_TmCampaignQuestList.hunt_silhouette_2_count +
            m_TmCampaignQuestList.hunt_card_count +
            m_TmCampaignQuestList.hunt_rarity_count +
            m_TmCampaignQuestList.hunt_attribute_count
            ;
    }

    public override int GetClearEnemyNowTotal_Hunt()
    {
        // Adds the record's totals for the same eight conditions, in the same order as
        // GetClearEnemyNormTotal_Hunt; it reads the record directly, whereas the Hunt*CountTotal
        // properties report 0 when isRoc is false.
        return
            m_RocCampaignQuest.HuntZombieCountTotal +
            m_RocCampaignQuest.HuntGimmickCountTotal +
            m_RocCampaignQuest.HuntSilhouette0CountTotal +
            m_RocCampaignQuest.HuntSilhouette1CountTotal +
            m_RocCampaignQuest.HuntSilhouette2CountTotal +
            m_RocCampaignQuest.HuntCardCountTotal +
            m_RocCampaignQuest.HuntRarityCountTotal +
            m_RocCampaignQuest.HuntAttributeCountTotal
            ;
    }

    public override int GetClearEnemySum()
    {
        // The sums are just the single enemy or event requirement, and the matching record total,
        // because each campaign quest has at most one target of each kind.
        return Mission_ClearEnemyNum;
    }

    public override int GetClearEnemySum_Now()
    {
        return m_RocCampaignQuest.MissionEnemyCountTotal;
    }

    public override int GetClearEventSum()
    {
        return Mission_ClearEventNum;
    }

    public override int GetClearEventSum_Now()
    {
        return m_RocCampaignQuest.MissionEventCountTotal;
    }

    #region Roc
    /// <summary>
    /// 状態
    /// </summary>
    public CampaignDefine.EQuestState CampaignQuestState
    {
        // With isRoc false the state is reported as eArchive, which QuestState turns into
        // eComplete; otherwise the record's raw State integer is cast to the enum.
        get { return (CampaignDefine.EQuestState)((isRoc) ? m_RocCampaignQuest.State : (int)CampaignDefine.EQuestState.eArchive); }
    }

    /// <summary>
    /// 開始可能回数 Rocのみ
    /// </summary>
    public int StartCount
    {
        get
        {
            return m_StartCount;
        }
    }
    /// <summary>
    /// 討伐ゾンビ数全体 Rocのみ
    /// </summary>
    public int HuntZombieCountTotal
    {
        get
        {
            // Each Roc counter reports 0 when isRoc is false and otherwise returns the record
            // field of the same name.
            return (!isRoc) ? 0 : m_RocCampaignQuest.HuntZombieCountTotal;
        }
    }

    /// <summary>
    /// 破壊獅子数全体 Rocのみ
    /// </summary>
    public int HuntGimmickCountTotal
    {
        get
        {
            return (!isRoc) ? 0 : m_RocCampaignQuest.HuntGimmickCountTotal;
        }
    }

    /// <summary>
    /// 絵柄討伐種類1数 Rocのみ
    /// </summary>
    public int HuntSilhouette0CountTotal
    {
        get
        {
            return (!isRoc) ? 0 : m_RocCampaignQuest.HuntSilhouette0CountTotal;
        }
    }

    /// <summary>
    /// 絵柄討伐種類2数 Rocのみ
    /// </summary>
    public int HuntSilhouette1CountTotal
    {
        get
        {
            return (!isRoc) ? 0 : m_RocCampaignQuest.HuntSilhouette1CountTotal;
        }
    }

    /// <summary>
    /// 絵柄討伐種類3数 Rocのみ
    /// </summary>
    public int HuntSilhouette2CountTotal
    {
        get
        {
            return (!isRoc) ? 0 : m_RocCampaignQuest.HuntSilhouette2CountTotal;
        }
    }

    /// <summary>
    /// 条件達成カード数全体 Rocのみ
    /// </summary>
    public int HuntCardCountTotal
    {
        get
        {
            return (!isRoc) ? 0 : m_RocCampaignQuest.HuntCardCountTotal;
        }
    }

    /// <summary>
    /// 条件達成レアリティ数全体 Rocのみ
    /// </summary>
    public int HuntRarityCountTotal
    {
        get
        {
            return (!isRoc) ? 0 : m_RocCampaignQuest.HuntRarityCountTotal;
        }
    }

    /// <summary>
    /// 条件達成属性数全体 Rocのみ
    /// </summary>
    public int HuntAttributeCountTotal
    {
        get
        {
            return (!isRoc) ? 0 : m_RocCampaignQuest.HuntAttributeCountTotal;
        }
    }
    /// <summary>
    /// 条件達成イベント数全体 Rocのみ
    /// </summary>
    public int MissionEventCountTotal
    {
        get
        {
            return (!isRoc) ? 0 : m_RocCampaignQuest.MissionEventCountTotal;
        }
    }
    /// <summary>
    /// 条件達成生物出現数全体 Rocのみ
    /// </summary>
    public int MissionEnemyCountTotal
    {
        get
        {
            return (!isRoc) ? 0 : m_RocCampaignQuest.MissionEnemyCountTotal;
        }
    }

    /// <summary>
    /// 討伐ゾンビ数 Rocのみ
    /// </summary>
    public int HuntZombieCount
    {
        get
        {
            return (!isRoc) ? 0 : m_RocCampaignQuest.HuntZombieCount;
        }
    }

    /// <summary>
    /// 破壊獅子数 Rocのみ
    /// </summary>
    public int HuntGimmickCount
    {
        get
        {
            return (!isRoc) ? 0 : m_RocCampaignQuest.HuntGimmickCount;
        }
    }

    /// <summary>
    /// 絵柄討伐種類1数 Rocのみ
    /// </summary>
    public int HuntSilhouette0Count
    {
        get
        {
            return (!isRoc) ? 0 : m_RocCampaignQuest.HuntSilhouette0Count;
        }
    }

    /// <summary>
    /// 絵柄討伐種類2数 Rocのみ
    /// </summary>
    public int HuntSilhouette1Count
    {
        get
        {
            return (!isRoc) ? 0 : m_RocCampaignQuest.HuntSilhouette1Count;
        }
    }

    /// <summary>
    /// 絵柄討伐種類3数 Rocのみ
    /// </summary>
    public int HuntSilhouette2Count
    {
        get
        {
            return (!isRoc) ? 0 : m_RocCampaignQuest.HuntSilhouette2Count;
        }
    }

    /// <summary>
    /// 条件達成カード数 Rocのみ
    /// </summary>
    public int HuntCardCount
    {
        get
        {
            return (!isRoc) ? 0 : m_RocCampaignQuest.HuntCardCount;
        }
    }

    /// <summary>
    /// 条件達成レアリティ数 Rocのみ
    /// </summary>
    public int HuntRarityCount
    {
        get
        {
            return (!isRoc) ? 0 : m_RocCampaignQuest.HuntRarityCount;
        }
    }

    /// <summary>
    /// 条件達成属性数 Rocのみ
    /// </summary>
    public int HuntAttributeCount
    {
        get
        {
            return (!isRoc) ? 0 : m_RocCampaignQuest.HuntAttributeCount;
        }
    }
    /// <summary>
    /// 条件達成イベント数 Rocのみ
    /// </summary>
    public int MissionEventCount
    {
        get
        {
            return (!isRoc) ? 0 : m_RocCampaignQuest.MissionEventCount;
        }
    }
    /// <summary>
    /// 条件達成生物出現数 Rocのみ
    /// </summary>
    public int MissionEnemyCount
    {
        get
        {
            return (!isRoc) ? 0 : m_RocCampaignQuest.MissionEnemyCount;
        }
    }

    /// <summary>
    /// キャンペーンクエストID Rocのみ
    /// </summary>
    public int CampaignQuestId
    {
        get {
            // Returns 0 when isRoc is false, unlike ID, which falls back to the table id.
            return (!isRoc) ? 0 : m_RocCampaignQuest.CampaignQuestId;
        }
    }

    /// <summary>
    /// キャンペーンID
    /// </summary>
    public int CampaignID
    {
        get
        {
            // Read from the quest table, so UpdateInfo must load that table before it uses
            // CampaignID to fetch the campaign table and the team rewards.
            return m_TmCampaignQuestList.campaign_template_id;
        }
    }

    /// <summary>
    /// マルチキャンペーンかどうか
    /// </summary>
    public bool isTeamQuest
    {
        // Assigned only in UpdateInfo, before SetReward runs; it decides which GetCampaignReward
        // overload returns data.
        get;
        private set;
    }

    /// <summary>
    /// クエスト開始日時
    /// </summary>
    public DateTime StartDateTime
    {
        // Converts the record's Unix timestamp with UnixTimeHelper.GetDateTimeJST, reading the
        // record whatever isRoc says.
        get { return UnixTimeHelper.GetDateTimeJST(m_RocCampaignQuest.StartDatetime); }
    }

    /// <summary>
    /// クエスト終了日時
    /// </summary>
    public DateTime EndDateTime
    {
        get { return UnixTimeHelper.GetDateTimeJST(m_RocCampaignQuest.EndDatetime); }
    }

    #endregion

    /// <summary>
    /// ＴＭテーブル情報を基に各種情報を更新
    /// </summary>
    void UpdateInfo()
    {
        // Reloads the tables for the quest id held in the current record, so the caller must store
        // the record first.
        UpdateInfo(m_RocCampaignQuest.CampaignQuestId);
    }

    /// <summary>
    /// ＴＭテーブル情報を基に各種情報を更新
    /// </summary>
    void UpdateInfo(int questId)
    {
        // クエストの基本ステータス
        m_TmCampaignQuestList = ZALDENEXApp.SharedInstance.ParamManager.GetTmCampaignQuestList(questId, true);
        // クエストのテキスト類
        m_TmCampaignQuestTextList = ZALDENEXApp.SharedInstance.ParamManager.GetTmCampaignQuestTextList(questId, true);

        // Type reads the quest table fetched just above, so that fetch must come first; the
        // mission table is fetched only for mission quests and otherwise keeps whatever it held
        // before.
        switch (this.Type)
        {
            case QuestDefine.EType.eHunt:
                break;

            case QuestDefine.EType.eMission:
                m_TmCampaignMissionList = ZALDENEXApp.SharedInstance.ParamManager.GetTmCampaignMissionList(questId);
                break;
        }

        // CampaignID also reads the freshly loaded quest table; a campaign whose type is TEAM
        // marks this quest as a team quest.
        ZALDENEX.Net.Tm_campaign_list campaign_Data = ZALDENEXApp.SharedInstance.ParamManager.GetTmCampaignList(CampaignID);

        isTeamQuest = (campaign_Data.type == (int)CampaignDefine.ECampaignType.TEAM);

        // SetReward runs last because it needs CampaignID, ID and isTeamQuest, which all depend on
        // the tables loaded above.
        SetReward();
    }

    /// <summary>
    /// キャンペーンの報酬情報を返す
    /// </summary>
    /// <param name="rank">ランク</param>
    /// <param name="index">どちらの報酬か</param>
    /// <returns>指定ランクの指定報酬</returns>
    public QuestRewardInfo GetCampaignReward(CampaignDefine.ERank rank, int index)
    {
        // This overload serves team quests only; a single quest, a missing grid, a rank past the
        // grid's rows (such as eMax) or an index of 2 or more returns an empty reward whose
        // isValid is false.
        if (this.IsCampaign == false || isTeamQuest == false || m_Rewards == null)
        {
            return new QuestRewardInfo();
        }

        if ((int)rank >= m_Rewards.GetLength(0))
        {
            return new QuestRewardInfo();
        }

        // 選べる報酬は２種類
        if (index >= CampaignQuestInfo.CAMPAIGN_REWARD_MAX_NUM)
        {
            return new QuestRewardInfo();
        }

        return m_Rewards[(int)rank, index];
    }

    /// <summary>
    /// 指定報酬情報を返す
    /// </summary>
    /// <param name="index">indexの報酬情報</param>
    /// <returns>キャンペーン単独報酬</returns>
    public QuestRewardInfo GetCampaignReward(int index)
    {
        // Counterpart for single quests: a team quest returns an empty reward, index selects the
        // row (0 or 1 in the 2x2 single grid), and column 0 is always the one read.
        if (this.IsCampaign == false || isTeamQuest == true || m_Rewards == null)
        {
            return new QuestRewardInfo();
        }

        if (index >= m_Rewards.GetLength(0))
        {
            return new QuestRewardInfo();
        }

        return m_Rewards[index, 0];
    }

    #region Reward
    /// <summary>
    /// 報酬情報を登録する
    /// </summary>
    void SetReward()
    {
        // Rewards are built only once; later UpdateInfo calls from UpdateFrom keep the first grid
        // even if the table rows have changed.
        if (m_Rewards != null)
            return;

        // IsCampaign returns true in this class, so this return is not taken here.
        if (this.IsCampaign == false)
        {
            return;
        }

        // マルチ専用
        if (this.isTeamQuest == false)
        {
            // Single quests get a 2x2 grid built from the quest table; team quests continue below
            // with one row per rank from the team reward table.
            SetSingleQuestReward();
            return;
        }
        // DBから報酬データをもらってくる
        ZALDENEX.Net.Tm_campaign_quest_team_reward_list[] dataAry = ZALDENEXApp.SharedInstance.ParamManager.GetTmCampaignQuestTeamRewardList(this.CampaignID, this.ID);

        // クエストの報酬種類
        m_Rewards = new QuestRewardInfo[(int)CampaignDefine.ERank.eMax, CAMPAIGN_REWARD_MAX_NUM];

        // 4種類の報酬情報を取り出す
        for (CampaignDefine.ERank rank = CampaignDefine.ERank.eD; rank < CampaignDefine.ERank.eMax; ++rank)
        {
            // 指定ランクの取り出す
            var item = GetRewardData(dataAry, rank);

            // randerIndexの要素に報酬種類を格納->m_Rewardsは２次元ArrayのArray
            m_Rewards[(int)rank, 0] = new QuestRewardInfo(item, (int)SELECT_QUEST_REWARD.eREWARD1);
            // Both choices in a rank row come from the same team reward record; a rank with no
            // record gets two invalid entries, because GetRewardData returns null for it.
            m_Rewards[(int)rank, 1] = new QuestRewardInfo(item, (int)SELECT_QUEST_REWARD.eREWARD2);
        }
    }

    /// <summary>
    /// 報酬情報を登録する
    /// </summary>
    void SetSingleQuestReward()
    {
        // クエストの報酬種類
        m_Rewards = new QuestRewardInfo[(int)CAMPAIGN_REWARD_MAX_NUM, CAMPAIGN_REWARD_MAX_NUM];

        // Row i is quest-table reward slot i (reward_0, then reward_1); both columns of a row are
        // built from the same slot, and GetCampaignReward(int) reads only column 0.
        for (int i = 0; i <  CAMPAIGN_REWARD_MAX_NUM; ++i )
        {
            // randerIndexの要素に報酬種類を格納->m_Rewardsは２次元ArrayのArray
            m_Rewards[i, 0] = new QuestRewardInfo(this.m_TmCampaignQuestList, i);
            m_Rewards[i, 1] = new QuestRewardInfo(this.m_TmCampaignQuestList, i);
        }
    }

    /// <summary>
    /// 報酬情報の取り出し
    /// </summary>
    /// <param name="dataAry">対象配列</param>
    /// <param name="rank">ランク</param>
    /// <returns>条件に合致した報酬情報の第一要素</returns>
    ZALDENEX.Net.Tm_campaign_quest_team_reward_list GetRewardData(ZALDENEX.Net.Tm_campaign_quest_team_reward_list[] dataAry, CampaignDefine.ERank rank)
    {
        // Returns the first record whose rank equals the requested one, so any later record with
        // the same rank is ignored; a null array or no match gives null, which QuestRewardInfo
        // turns into an invalid entry.
        if (dataAry == null)
        {
            return null;
        }

        // 指定ランクだけ抜き出す
        foreach (var item in dataAry)
        {
            if (item.rank == (int)rank)
            {
                return item;
            }
        }

        return null;
    }

    #endregion
}
