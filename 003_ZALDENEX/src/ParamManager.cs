/*
 * Looks up rows in the game's master-data tables and runs the startup load that fills them.
 * BootLoad stores a progress object and a completion callback, then BootLoadEx starts one table
 * load at a time in the order Enum.GetValues returns the ParamName values. DidLoadComplete, the
 * override that receives each loader's completion, counts m_loadEndCount down and either starts
 * the next table or reports the outcome, so only one table is in flight at once. The cache helpers
 * act on the same m_loaderTable keyed by ParamName. Every other public method searches the items
 * array of a table returned by GetParam: single-row lookups return the first match in array order
 * or null, and multi-row lookups return an array that is empty when nothing matches.
 */
using System;
using System.Collections.Generic;
using ZALDENEX.Net;

/// <summary>
/// Game用パラメータ管理クラス
/// </summary>
public class ParamManager : ParamManagerBase
{
    /// <summary>Game用パラメータ</summary>
    public ParamManager()
    {
    }

    /// <summary>ローカルキャッシュのクリア(全部)</summary>
    public override void ClearLoaclCacheAll()
    {
        // Loops over every ParamName value rather than over the table's entries, so it relies on
        // m_loaderTable holding an entry for each enum member; nothing here skips a missing key.
        foreach (ParamName name in Enum.GetValues(typeof(ParamName)))
        {
            // Every loader is cleared whatever its VersionType, which is what sets this apart from
            // the filtered ClearLocalCache below.
            m_loaderTable[name].ClearLocalCache();
        }
    }

    /// <summary>ローカルキャッシュのクリア</summary>
    /// <param name="type">クリアするVersionType</param>
    public override void ClearLocalCache(VersionType type)
    {
        // Walks only the entries actually registered in m_loaderTable and clears a loader when its
        // key maps to the requested VersionType through GetVersionType; loaders of other types
        // keep their cache untouched.
        foreach (KeyValuePair<ParamName, ParamFile> data in m_loaderTable)
        {
            if (data.Key.GetVersionType() == type)
            {
                data.Value.ClearLocalCache();
            }
        }
    }

    /// <summary>ダウンロード件数の事前取得</summary>
    /// <param name="progressData">進捗管理オブジェクト</param>
    public override void CheckDownloadingNum(DownloadingProgessData progressData)
    {
        // Counts the tables that will need a download before BootLoad runs, so the progress object
        // knows its total in advance. For example, 40 tables of which 3 have no cache report 3.
        int needData = 0;
        foreach (ParamName name in Enum.GetValues(typeof(ParamName)))
        {
            // A table with an existing cache is not counted, matching the rule that only uncached
            // tables add to the expected download total.
            if (m_loaderTable[name].IsExistCache() == false)
            {
                ++needData;
            }
        }

        // Reported in one call after the loop, including when the count is zero.
        progressData.AddNeedDownlaodNum(needData);
    }

    // ブートロード起動
    /// <summary>
    /// ブートロードを起動する
    /// </summary>
    /// <param name="progressData">ダウンロード進捗管理用</param>
    /// <param name="loadComplete">ロード完了コールバック</param>
    public override void BootLoad(DownloadingProgessData progressData, Action<bool> loadComplete)
    {
        // The progress object is kept in a field because the download delegate installed by
        // BootLoadEx and the finish step in DidLoadComplete both read it later, after this method
        // has returned.
        m_progressData = progressData;
        ParamName[] paramNameArray = (ParamName[])Enum.GetValues(typeof(ParamName));

        // Stored before any load starts, since DidLoadComplete invokes it once the chain ends by
        // error or by success.
        m_didLoadComplete = loadComplete;
        // m_loadEndCount is the number of tables still to load; BootLoadEx derives which table
        // comes next from it, so it must hold the full count before the first BootLoadEx call.
        m_loadEndCount = paramNameArray.Length;
        BootLoadEx();
    }
    private void BootLoadEx()
    {
        // A negative count means there is nothing left to start, so the call returns without
        // touching any loader.
        if (m_loadEndCount < 0) { return; }

        ParamName[] paramNameArray = (ParamName[])Enum.GetValues(typeof(ParamName));

        // Turns the remaining count into an index from the front. With 3 tables: count 3 gives
        // index 0, after one completion count 2 gives index 1, then count 1 gives index 2, so
        // tables load strictly in enum order.
        ParamName rankType = paramNameArray[paramNameArray.Length - m_loadEndCount];
        ParamFile loader = (ParamFile)m_loaderTable[rankType];
        // The hook is installed before Load so that each finished download advances the progress
        // object by one; the downloaded bytes themselves are ignored here.
        loader.DidDownloadDelegate = delegate(byte[] b)
        {
            // Reads m_progressData when the delegate runs, not when it was created, so it depends
            // on the field still being set at that moment; DidLoadComplete clears it only after
            // the last table.
            m_progressData.AddDownloadEndNum(1);
        };

        // Starts this one table; the next table is started only from DidLoadComplete, which keeps
        // the loads sequential.
        loader.Load();
    }

    /// <summary>ロード完了通知を受けた際の処理(継承先での実処理)</summary>
    /// <param name="loader">呼び出し元のデータファイルクラス</param>
    protected override void DidLoadComplete(ParamFile loader)
    {
        // An error ends the whole chain: the callback gets true, m_loadEndCount is not decremented
        // and no further table is started, so tables after this one stay unloaded by this boot
        // run.
        if (loader.IsError)
        {
            UnityEngine.Debug.LogError("ParamFileError");
            m_didLoadComplete(true);
            return;
        }

        ////////////////////////////////////////////////////// 
        // ここから次のロード処理の起動を行います.
        --m_loadEndCount;
        // The decrement above happens before this test. With 3 tables, the third completion takes
        // the count from 1 to 0, which is the point where the boot load is finished.
        if (0 >= m_loadEndCount)
        {
            // The progress reference is dropped only on success; the error path returns without
            // clearing it.
            m_progressData = null;

            // Memory.GCCollect runs once, after the last table and before the success callback.
            Memory.GCCollect();

            // false is the success signal here, the opposite of the true passed on the error path,
            // so callers read the flag as "failed".
            m_didLoadComplete(false);
            return;
        }

        // 次のロード開始
        BootLoadEx();
        ////////////////////////////////////////////////////// 
    }

    //***********************************************Databaseから呼び出す処理*******
    #region Tm_startup_deck

    /// <summary>Tm_startup_deckテーブルの配列を取得する</summary>
    /// <param name="groupid">グループ番号</param>
    /// <returns>Startup</returns>
    public Tm_startup_deck_list[] GetTmStartupDeckList(int groupid)
    {
        // FindAll keeps the table's row order and returns an empty array when no row carries this
        // group.
        Tm_startup_deck_list[] ret = Array.FindAll(GetParam<Tm_startup_deck>().items, i => i.group == groupid);

        return ret;
    }

    public bool CheckStartupDeck(int CardTemplateID)
    {
        // A card counts only if a row has its card_template_id and neither deck_0 nor deck_1
        // equals -1; a matching row with either set to -1 gives false, the same result as a card
        // with no row at all.
        Tm_startup_deck_list ret = Array.Find(GetParam<Tm_startup_deck>().items, i => (i.card_template_id == CardTemplateID && i.deck_0 != -1 && i.deck_1 != -1));
        if (ret == null) return false;
        return true;
    }
    #endregion

    #region Tm_item
    /// <summary>Tm_itemテーブルを取得する</summary>
    /// <param name="id">ID</param>
    /// <returns>Tm_item_list</returns>
    public Tm_item_list GetTmItemList(int id)
    {
        // Returns the first row with this item_template_id or null; any later row with the same id
        // is never returned by this overload.
        Tm_item_list ret = Array.Find(GetParam<Tm_item>().items, i => i.item_template_id == id);

        return ret;
    }
    public Tm_item_list[] GetTmItemList(ServerDefine itemType)
    {
        // The ServerDefine value is compared through its int value with the type column, so the
        // enum's numbers must match the values stored in the table.
        Tm_item_list[] ret = Array.FindAll(GetParam<Tm_item>().items, i => i.type == (int)itemType);

        return ret;
    }
    public Tm_item_list[] GetTmItemList()
    {
        // No filtering at all: the result is whatever items array GetParam holds for Tm_item.
        return GetParam<Tm_item>().items;

    }

    #endregion

    #region Tm_item_name

    /// <summary>Tm_item_nameテーブルを取得する</summary>
    /// <param name="id">ID</param>
    /// <returns>Tm_item_name_list</returns>
    public Tm_item_name_list GetTmItemNameList(int id)
    {
        // First row with the item_template_id, or null when the item has no name row.
        Tm_item_name_list ret = Array.Find(GetParam<Tm_item_name>().items, i => i.item_template_id == id);

        return ret;
    }
    #endregion

    #region Tm_mission_floor

    /// <summary>Tm_mission_floorテーブル取得 floorを元に</summary>
    /// <param name="scenarioID">scenarioID</param>
    /// <param name="floor">floor</param>
    /// <returns>Tm_mission_floor_list</returns>
    public Tm_mission_floor_list GetTmMissionFloorList(int scenarioID, int floor)
    {
        // Both floor bounds are inclusive. For a row with floor_start 1 and floor_end 5, floors 1
        // through 5 match it and floor 6 does not; if ranges overlap, the first row in table order
        // wins.
        Tm_mission_floor_list ret = Array.Find(GetParam<Tm_mission_floor>().items, i => (i.mission_scenario_id == scenarioID) && (i.floor_start <= floor) && (i.floor_end >= floor));
        return ret;
    }
    #endregion

    #region TM_mission_event_land_mark
    /// <summary>Tm_mission_event_roomテーブルを取得する</summary>
    /// <param name="scenarioID">scenarioID</param>
    /// <param name="floor">floor</param>
    /// <param name="roomIdx">roomIdx</param>
    /// <returns>"Tm_mission_event_room_list</returns>
    public Tm_mission_event_room_list GetTmMissionEventRoomList(int scenarioID, int floor, int roomIdx)
    {
        // All three keys must match; a null result means no room row exists for that scenario,
        // floor and room index.
        Tm_mission_event_room_list ret = Array.Find(GetParam<Tm_mission_event_room>().items, i => (i.mission_scenario_id == scenarioID) && (i.floor == floor) && (i.room_index == roomIdx));
        return ret;
    }
    /// <summary>Tm_mission_event_roomテーブルを取得する floor単位</summary>
    /// <param name="scenarioID">scenarioID</param>
    /// <param name="floor">floor</param>
    /// <returns>"Tm_mission_event_room_list[]</returns>
    public Tm_mission_event_room_list[] GetTmMissionEventRoomListAry(int scenarioID, int floor)
    {
        // Same filter as the single-room lookup above minus the room index, so it returns every
        // room of one floor in table order.
        Tm_mission_event_room_list[] ret = Array.FindAll(GetParam<Tm_mission_event_room>().items, i => (i.mission_scenario_id == scenarioID) && (i.floor == floor));
        return ret;
    }
    /// <summary>Tm_mission_event_roomテーブルを取得する scenario単位</summary>
    /// <param name="scenarioID">scenarioID</param>
    /// <returns>"Tm_mission_event_room_list[]</returns>
    public Tm_mission_event_room_list[] GetTmMissionEventRoomAllListByScenarioID(int scenarioID)
    {
        // Widens the filter to the whole scenario, returning rooms of every floor in table order,
        // not grouped or sorted.
        Tm_mission_event_room_list[] ret = Array.FindAll(GetParam<Tm_mission_event_room>().items, i => (i.mission_scenario_id == scenarioID));
        return ret;
    }

    #endregion

    #region mission_event_battle
    public Tm_mission_event_battle_list GetTmMissionEventBattleList(int battleEventID, int battleIdx)
    {
        // Matches battleEventID against mission_battle_id and battleIdx against battle_index;
        // first match or null.
        Tm_mission_event_battle_list ret = Array.Find(GetParam<Tm_mission_event_battle>().items, i => (i.mission_battle_id == battleEventID) && (i.battle_index == battleIdx));
        return ret;
    }
    #endregion

    #region Tm_mission_event_treasure
    public Tm_mission_event_treasure_list GetTmMissionEventTreasure(int eventTreasureID, int treasureIdx)
    {
        // Matches eventTreasureID against mission_treasure_id and treasureIdx against
        // treasure_index; first match or null.
        Tm_mission_event_treasure_list ret = Array.Find(GetParam<Tm_mission_event_treasure>().items, i => (i.mission_treasure_id == eventTreasureID) && (i.treasure_index == treasureIdx));
        return ret;
    }
    #endregion

    #region Tm_mission_reward_debri
    public Tm_mission_reward_debri_list GetTmMissionRewardDebriList(int debriRank, int debriIndex)
    {
        // The row is chosen by the pair of rank and index; either one alone is not enough to pick
        // a row.
        Tm_mission_reward_debri_list ret = Array.Find(GetParam<Tm_mission_reward_debri>().items, i => (i.rank == debriRank) && (i.index == debriIndex));
        return ret;
    }
    #endregion

    #region TmMissionJunction
    /// <summary>Tm_mission_event_junctionテーブルを取得する</summary>
    /// <param name="scenarioID">scenarioID</param>
    /// <param name="floor">floor</param>
    public Tm_mission_event_junction_list[] GetTmMissionJunction(int scenarioID, int floor)
    {
        // Returns every junction row of the floor in table order; an empty array means the floor
        // has no junctions.
        Tm_mission_event_junction_list[] ret = Array.FindAll(GetParam<Tm_mission_event_junction>().items, i => (i.mission_scenario_id == scenarioID) && (i.floor == floor));
        return ret;
    }
    #endregion
    #region TmMissionEnemy
    /// <summary>Tm_mission_enemyテーブルを取得する</summary>
    /// <param name="enemyGroupId">enemyGroupId</param>
    public Tm_mission_enemy_list GetTmMissionEnemy(int enemyGroupId)
    {
        // enemyGroupId is compared with mission_enemy_id and the first matching row is returned.
        Tm_mission_enemy_list ret = Array.Find(GetParam<Tm_mission_enemy>().items, i => (i.mission_enemy_id == enemyGroupId));
        return ret;
    }
    #endregion

    #region TmAbility

    #region Tm_ability
    /// <summary>Tm_abilityテーブルを取得する</summary>
    /// <param name="abilityTemplateID">abilityTemplateID</param>
    public Tm_ability_list GetTmAbilityList(int abilityTemplateID)
    {
        // First Tm_ability row with this ability_template_id, or null.
        Tm_ability_list ret = Array.Find(GetParam<Tm_ability>().items, i => (i.ability_template_id == abilityTemplateID));
        return ret;
    }
    #endregion

    #region Tm_ability_name
    /// <summary>Tm_ability_nameテーブルを取得する</summary>
    /// <param name="abilityTemplateID">abilityTemplateID</param>
    public Tm_ability_name_list GetTmAbilityNameList(int abilityTemplateID)
    {
        // Name rows are searched separately from Tm_ability rows, so an ability can exist without
        // a name row; this then returns null.
        Tm_ability_name_list ret = Array.Find(GetParam<Tm_ability_name>().items, i => i.ability_template_id == abilityTemplateID);

        return ret;
    }
    #endregion

    #endregion


    #region Tm_card
    /// <summary>Tm_cardテーブル取得 cardTemplateIDより</summary>
    /// <param name="cardTemplateId">cardTemplateId</param>
    /// <returns>Tm_card_list</returns>
    public Tm_card_list GetTmCardList(int cardTemplateId, bool isAssert = true)
    {
        // First row whose card_template_id matches, or null when the card is absent.
        Tm_card_list ret = Array.Find(GetParam<Tm_card>().items, i => (i.card_template_id == cardTemplateId));
        if (isAssert)
        {
        }
        return ret;
    }

    /// <summary>ハント情報から、Tm_cardを取得</summary>
    /// <param name="info">info</param>
    /// <returns>Tm_card_list</returns>
    public Tm_card_list[] GetTmCardList(HuntStageInfo info)
    {
        // info is dereferenced inside the predicate for each row examined, and its HuntID is
        // compared with each card's hunt_template_id.
        Tm_card_list[] ret = Array.FindAll(GetParam<Tm_card>().items, i => (i.hunt_template_id == info.HuntID));
        return ret;
    }

    /// <summary>图鉴展示用 取得 </summary>
    /// <returns>Tm_card_list</returns>
    public Tm_card_list[] GetTmCardTradeList()
    {
        //トレード不可おめがは除く
        Tm_card_list[] ret = Array.FindAll(GetParam<Tm_card>().items, i => (i.disable_trade == 0));

        // Only rows with disable_trade equal to 0 are kept; any other value excludes the card.
        return ret;
    }

    /// <summary>图鉴展示用 取得 </summary>
    /// <param name="rarelity">rarelity</param>
    /// <returns>Tm_card_list</returns>
    public Tm_card_list[] GetTmCardTradeList(int rarelity)
    {
        //トレード不可おめがは除く
        Tm_card_list[] ret = Array.FindAll(GetParam<Tm_card>().items, i => (i.disable_trade == 0 && i.rarity == rarelity));

        // Applies the same disable_trade rule as the overload above and additionally requires an
        // exact rarity match.
        return ret;
    }

    /// <summary>Tm_cardテーブル取得 page指定</summary>
    /// <param name="page">page</param>
    /// <returns>Tm_card_list</returns>
    public Tm_card_list[] GetTmCardListByPage(int page)
    {
        // Rows on the page whose hunt_template_id is 0 are left out, so a page may return fewer
        // cards than the table places on it.
        Tm_card_list[] ret = Array.FindAll(GetParam<Tm_card>().items, i => (i.collection_page == page && i.hunt_template_id != 0));

        return ret;
    }
    #endregion

    #region Tm_card_personality

    /// <summary>Tm_card_personalityテーブルを取得する</summary>
    /// <param name="iPersonality">iPersonality</param>
    /// <returns>Tm_card_personality_list</returns>
    public Tm_card_personality_list GetTmCardPersonalityList(int iPersonality)
    {
        // First row whose personality equals iPersonality, or null.
        Tm_card_personality_list ret = Array.Find(GetParam<Tm_card_personality>().items, i => i.personality == iPersonality);

        return ret;
    }
    #endregion


    #region Tm_card_rarity
    /// <summary>Tm_card_rarityテーブルを取得する</summary>
    /// <param name="iRarity">iRarity</param>
    /// <returns>Tm_card_rarity_list</returns>
    public Tm_card_rarity_list GetTmCardRarityList(int iRarity)
    {
        // First row whose rarity equals iRarity, or null.
        Tm_card_rarity_list ret = Array.Find(GetParam<Tm_card_rarity>().items, i => i.rarity == iRarity);

        return ret;
    }
    #endregion


    #region Tm_card_levelup
    /// <summary>Tm_card_levelupテーブルを取得する</summary>
    public Tm_card_levelup_list GetTmCardLevelupList(int level)
    {
        // One row per level is expected; the first row with the level is returned, or null past
        // the table's end.
        Tm_card_levelup_list ret = Array.Find(GetParam<Tm_card_levelup>().items, i => (i.level == level));

        return ret;
    }
    #endregion

    #region Tm_reincarnate_levelup
    /// <summary>Tm_reincarnate_levelupテーブルを取得する</summary>
    public Tm_reincarnate_levelup_list GetTmReincarnateLevelupList(int iRarity, int iSpecial)
    {
        // The row is keyed by both rarity and special; GetNeedRedeathCostRate further down runs
        // the same query.
        Tm_reincarnate_levelup_list ret = Array.Find(GetParam<Tm_reincarnate_levelup>().items, i => (i.rarity == iRarity) && (i.special == iSpecial));

        return ret;
    }
    #endregion

    #region TmColosseum

    #region Tm_colosseum
    /// <summary>Tm_colosseumテーブル取得 colosseumTemplateIDより</summary>
    /// <param name="colosseumTemplateID">colosseumTemplateID</param>
    public Tm_colosseum_list GetTmColosseumList(int colosseumTemplateID)
    {
        // First colosseum row with this template id, or null.
        Tm_colosseum_list ret = Array.Find(GetParam<Tm_colosseum>().items, i => i.colosseum_template_id == colosseumTemplateID);

        return ret;
    }
    #endregion

    #region Tm_colosseum_league
    /// <summary>Tm_colosseum_leagueテーブル取得 colosseumTemplateID、leagueIndexより</summary>
    public Tm_colosseum_league_list GetTmColosseumLeague(int colosseumTemplateID, int leagueIndex, bool isAssert = true)
    {
        // Requires both the colosseum id and the league index; the result is null when that league
        // is not defined for the colosseum.
        Tm_colosseum_league_list ret = Array.Find(GetParam<Tm_colosseum_league>().items, i => i.colosseum_template_id == colosseumTemplateID && i.league_index == leagueIndex);

        if (isAssert == true)
        {
        }
        else if (ret == null)
        {
        }

        return ret;

    }

    /// <summary>Tm_colosseum_leagueテーブル取得 colosseumTemplateID、のみ</summary>
    public Tm_colosseum_league_list[] GetTmColosseumLeagueList(int colosseumTemplateID)
    {
        // Returns every league row of the colosseum in table order, not sorted by league_index.
        Tm_colosseum_league_list[] ret = Array.FindAll(GetParam<Tm_colosseum_league>().items, i => i.colosseum_template_id == colosseumTemplateID);

        return ret;
    }
    #endregion

    #region Tm_colosseum_league_filter
    /// <summary>Tm_colosseum_league_filter取得 colosseumTemplateId、leagueIndexより</summary>
    public Tm_colosseum_league_filter_list[] GetTmColosseumLeagueFilter(int colosseumTemplateId, int leagueIndex)
    {
        // Returns all filter rows of one league; an empty array means the league has no filters.
        Tm_colosseum_league_filter_list[] ret = Array.FindAll(GetParam<Tm_colosseum_league_filter>().items, i => i.colosseum_template_id == colosseumTemplateId && i.league_index == leagueIndex);

        return ret;
    }
    #endregion
    #region Tm_colosseum_rival
    /// <summary>Tm_colosseum_rivalテーブル取得 colosseumTemplateID、leagueIndex、rival_indexより</summary>
    public Tm_colosseum_rival_list GetTmColosseumRivalList(int colosseumID, int leagueIndex, int playerID)
    {
        // playerID is compared with the rival_index column, so the caller passes a rival index
        // here.
        Tm_colosseum_rival_list ret = Array.Find(GetParam<Tm_colosseum_rival>().items, i => (i.colosseum_template_id == colosseumID) && (i.league_index == leagueIndex) && (i.rival_index == playerID));

        return ret;

    }
    #endregion

    #region Tm_colosseum_npc_npc
    /// <summary>Tm_colosseum_npc_npc_list テーブル取得 colosseumTemplateID、npc_indexより</summary>
    public Tm_colosseum_npc_npc_list GetTmColosseumNPCList(int colosseumID, int leagueIndex, int playerID)
    {
        // Rows are matched on colosseum_template_id and on npc_index compared with playerID; the
        // first such row is returned.
        Tm_colosseum_npc_npc_list ret = Array.Find(GetParam<Tm_colosseum_npc_npc>().items, i => (i.colosseum_template_id == colosseumID) && (i.npc_index == playerID));

        return ret;

    }
    #endregion
    #region Tm_colosseum_rival_card
    /// <summary>Tm_colosseum_rival_cardテーブル取得 _colosseumTemplateID、leagueIndex、rival_indexより</summary>
    public Tm_colosseum_rival_card_list[] GetTmColosseumRivalCardList(int colosseumTemplateID, int leagueIndex, int rivalIndex)
    {
        // Builds the result with an explicit loop instead of Array.FindAll; the effect is the
        // same, rows kept in table order.
        Tm_colosseum_rival_card tmCard = GetParam<Tm_colosseum_rival_card>();
        List<Tm_colosseum_rival_card_list> lists = new List<Tm_colosseum_rival_card_list>();
        foreach (Tm_colosseum_rival_card_list list in tmCard.items)
        {
            // All three keys must match for a card to belong to the rival; cards of the same rival
            // index in another league are excluded.
            if (
                list.colosseum_template_id == colosseumTemplateID &&
                list.league_index == leagueIndex &&
                list.rival_index == rivalIndex
                )
            {
                lists.Add(list);
            }
        }

        // ToArray gives the caller a fresh array, empty when the rival has no cards.
        return lists.ToArray();
    }
    #endregion

    #region m_colosseum_reward
    /// <summary>Tm_colosseum_rewardテーブル取得 _colosseumIdより</summary>
    public Tm_colosseum_reward_list[] GetTmColosseumRewardList(int colosseumId, int leagueIdx)
    {
        // Collects the reward rows of one league before ordering them by rank below.
        Tm_colosseum_reward_list[] ret = Array.FindAll(GetParam<Tm_colosseum_reward>().items, i => i.colosseum_template_id == colosseumId && i.league_index == leagueIdx);

        // The matches are copied into a list, which the following Sort reorders in place.
        List<Tm_colosseum_reward_list> sortRist = new List<Tm_colosseum_reward_list>();
        foreach (Tm_colosseum_reward_list item in ret)
        {
            sortRist.Add(item);
        }

        // Orders rows by ascending start_rank. For start_rank values 11, 1 and 4 the result is 1,
        // 4, 11; rows with equal start_rank compare as 0 and List.Sort does not promise to keep
        // their table order.
        sortRist.Sort((x, y) =>
        {
            if (x.start_rank == y.start_rank)
            {
                return 0;
            }

            return x.start_rank < y.start_rank ? -1 : 1;
        });

        return sortRist.ToArray();
    }

    #region m_colosseum_tier_text
    /// <summary>Tm_colosseum_tier_text テーブル取得 tierIdより</summary>
    public Tm_colosseum_tier_text_list GetTmColosseumTierTextList(int tierId)
    {
        // First row with this tier_id, or null.
        Tm_colosseum_tier_text_list ret = Array.Find(GetParam<Tm_colosseum_tier_text>().items, i => (i.tier_id == tierId));

        return ret;

    }
    #endregion

    #endregion


    #endregion

    #region Hunt

    #region Tm_hunt_gimmick

    /// <summary>Tm_hunt_gimmickテーブル取得 gimmickIDより</summary>
    /// <param name="gimmickID">gimmickID</param>
    /// <returns>Tm_hunt_gimmick_list</returns>
    public Tm_hunt_gimmick_list GetTmHuntGimmickList(int gimmickID)
    {
        // First gimmick row with this id, or null.
        Tm_hunt_gimmick_list ret = Array.Find(GetParam<Tm_hunt_gimmick>().items, i => i.hunt_gimmick_id == gimmickID);

        return ret;
    }
    #endregion

    #region Tm_hunt_silhouette_param
    /// <summary>Tm_hunt_silhouette_paramテーブル取得 huntID、silhouetteより</summary>
    /// <param name="huntID">huntID</param>
    /// <param name="silhouette">silhouette</param>
    /// <returns>Tm_hunt_silhouette_param_list</returns>
    public Tm_hunt_silhouette_param_list GetTmHuntSilhouetteParamList(int huntID, int silhouette)
    {
        // Matches on hunt and silhouette together; the single-argument overload below returns all
        // silhouettes of the hunt.
        Tm_hunt_silhouette_param_list ret = Array.Find(GetParam<Tm_hunt_silhouette_param>().items, i => (i.hunt_template_id == huntID) && (i.silhouette == silhouette));

        return ret;
    }

    /// <summary>Tm_hunt_silhouette_paramテーブル取得</summary>
    /// <param name="huntID">huntID</param>
    /// <returns>Tm_hunt_silhouette_param_list</returns>
    public Tm_hunt_silhouette_param_list[] GetTmHuntSilhouetteParamList(int huntID)
    {
        // Collects every silhouette row of the hunt in table order with an explicit loop; the
        // array is empty when none match.
        List<Tm_hunt_silhouette_param_list> lists = new List<Tm_hunt_silhouette_param_list>();
        Tm_hunt_silhouette_param tMParam = GetParam<Tm_hunt_silhouette_param>();

        foreach (Tm_hunt_silhouette_param_list list in tMParam.items)
        {
            if (list.hunt_template_id == huntID)
            {
                lists.Add(list);
            }
        }
        return lists.ToArray();
    }
    #endregion

    #region Tm_hunt_silhouette_pattern
    /// <summary>Tm_hunt_silhouette_patternテーブル取得</summary>
    public Tm_hunt_silhouette_pattern_list[] GetTmHuntSilhouettePatternList(int huntID)
    {
        // Same loop pattern as the silhouette parameters above, applied to the pattern table and
        // keyed on hunt_template_id alone.
        List<Tm_hunt_silhouette_pattern_list> retList = new List<Tm_hunt_silhouette_pattern_list>();
        Tm_hunt_silhouette_pattern param = GetParam<Tm_hunt_silhouette_pattern>();

        foreach (Tm_hunt_silhouette_pattern_list list in param.items)
        {
            if (list.hunt_template_id == huntID)
            {
                retList.Add(list);
            }
        }
        return retList.ToArray();
    }
    #endregion

    #region Tm_hunt_name
    /// <summary>Tm_hunt_nameテーブル取得 huntIDのみ</summary>
    /// <param name="huntID">huntID</param>
    /// <returns>Tm_hunt_name_list</returns>
    public Tm_hunt_name_list GetTmHuntNameList(int huntID)
    {
        // First name row for the hunt, or null.
        Tm_hunt_name_list ret = Array.Find(GetParam<Tm_hunt_name>().items, i => i.hunt_template_id == huntID);

        return ret;
    }
    #endregion

    #region Tm_hunt
    /// <summary>Tm_huntテーブルの先頭を取得</summary>
    /// <returns>Tm_hunt_list</returns>
    public Tm_hunt_list GetTmHuntList_tutorial()
    {
        // Guards both a null and an empty items array so that the index below can't fail; either
        // case returns null.
        if (GetParam<Tm_hunt>().items == null || GetParam<Tm_hunt>().items.Length == 0)
            return null;

        // "First" means row 0 of the array as stored, with no sorting or id check applied.
        return GetParam<Tm_hunt>().items[0];
    }

    /// <summary>Tm_huntテーブル取得 huntIDのみ</summary>
    /// <param name="huntID">huntID</param>
    /// <returns>Tm_hunt_list</returns>
    public Tm_hunt_list GetTmHuntList(int huntID)
    {
        // First Tm_hunt row with this hunt_template_id, or null.
        Tm_hunt_list ret = Array.Find(GetParam<Tm_hunt>().items, i => i.hunt_template_id == huntID);

        return ret;
    }
    #endregion

    #region Tm_hunt_ticket
    /// <summary>
    /// When useType is omitted the default is used; only a row whose hunt and use_type both match
    /// is returned, otherwise null.
    /// </summary>
    public Tm_hunt_ticket_list GetTmHuntTicketList(int huntID, int useType = 5)
    {
        // use_typeに合致したものを返す
        Tm_hunt_ticket_list ret = Array.Find(GetParam<Tm_hunt_ticket>().items, i => (i.hunt_template_id == huntID) && (i.use_type == useType));

        return ret;
    }

    /// <summary> Tm_hunt_ticketテーブルをhuntIDで取得する </summary>
    public Tm_hunt_ticket_list[] GetTmHuntTicketLists(int huntID)
    {
        // Returns every ticket row of the hunt regardless of use_type.
        Tm_hunt_ticket_list[] ret = Array.FindAll(GetParam<Tm_hunt_ticket>().items, i => (i.hunt_template_id == huntID));

        return ret;
    }

    /// <summary> Tm_hunt_ticketテーブルをhuntIDで取得する </summary>
    public Tm_hunt_ticket_list[] GetTmHuntTicketLists(int huntID, int useType)
    {
        // Like the lookup above, but keeps every row with the use_type instead of only the first.
        Tm_hunt_ticket_list[] ret = Array.FindAll(GetParam<Tm_hunt_ticket>().items, i => (i.hunt_template_id == huntID && i.use_type == useType));

        return ret;
    }
    #endregion


    #region Tm_carrier_supply
    public Tm_carrier_supply_list GetTmCarrierSupplyList(int index)
    {
        // index is compared with lot_index; the first matching row is returned or null.
        Tm_carrier_supply_list ret = Array.Find(GetParam<Tm_carrier_supply>().items, i => (i.lot_index == index));
        return ret;
    }
    #endregion

    #region Tm_hunt_extension
    public Tm_hunt_extension_list GetTmHuntExtensionList(int huntID)
    {
        // At most one row per hunt is returned: the first with the hunt_template_id.
        Tm_hunt_extension_list ret = Array.Find(GetParam<Tm_hunt_extension>().items, i => (i.hunt_template_id == huntID));
        return ret;
    }
    #endregion

    #region Tm_hunt_extension_effect
    public Tm_hunt_extension_effect_list GetTmHuntExtensionEffectList(int huntID, int index)
    {
        // Keyed by hunt and lot_index together; first match or null.
        Tm_hunt_extension_effect_list ret = Array.Find(GetParam<Tm_hunt_extension_effect>().items, i => (i.hunt_template_id == huntID) && (i.lot_index == index));
        return ret;
    }
    #endregion
    #endregion

    #region GameDataSupplies

    #region Tm_player_levelup
    /// <summary>Tm_player_levelupテーブルを取得する</summary>
    /// <param name="level">level</param>
    /// <returns>Tm_player_levelup_list</returns>
    public Tm_player_levelup_list GetTmPlayerLevelUpList(int level, bool isAssert = true)
    {
        // First row with the level, or null when the level has no row.
        Tm_player_levelup_list ret = Array.Find(GetParam<Tm_player_levelup>().items, i => (i.level == level));
        if ((ret == null) && (isAssert))
        {
        }

        return ret;
    }

    /// <summary>Tm_player_levelupテーブルを取得する</summary>
    /// <param name="nowLevel">nowLevel</param>
    /// <returns>Tm_player_levelup_list</returns>
    public Tm_player_levelup_list GetTmPLayerNextLevelUpList(int nowLevel)
    {
        // Looks up level nowLevel + 1, so at the highest level in the table the result is null
        // when no further row exists.
        Tm_player_levelup_list ret = Array.Find(GetParam<Tm_player_levelup>().items, i => (i.level == nowLevel + 1));

        return ret;
    }
    #endregion

    #region Tm_loginbonus
    /// <summary>Tm_loginbonusを指定して取得する</summary>
    public Tm_loginbonus_list GetTmLoginBonusList(int templateID, bool isAssert = true)
    {
        // First login bonus row with this template id, or null.
        Tm_loginbonus_list ret = Array.Find(GetParam<Tm_loginbonus>().items, i => (i.loginbonus_template_id == templateID));

        if (isAssert)
        {
        }
        return ret;
    }
    #endregion

    #region Tm_loginbonus_bonus
    /// <summary>Tm_loginbonus_bonusテーブルを取得して返す</summary>
    public Tm_loginbonus_bonus_list[] GetTmLoginBonusBonusList(int templateID)
    {
        // All bonus rows of one login bonus template in table order.
        Tm_loginbonus_bonus_list[] ret = Array.FindAll(GetParam<Tm_loginbonus_bonus>().items, i => (i.loginbonus_template_id == templateID));

        return ret;
    }
    #endregion

    #region Tm_logincampaign_bonus
    /// <summary>Tm_logincampaign_bonusテーブルを取得して返す</summary>
    public Tm_logincampaign_bonus_list[] GetTmLoginCampaignBonusList(int templateID)
    {
        // Matches templateID against logincampaign_template_id and keeps every match.
        Tm_logincampaign_bonus_list[] ret = Array.FindAll(GetParam<Tm_logincampaign_bonus>().items, i => (i.logincampaign_template_id == templateID));

        return ret;
    }
    #endregion

    #region Tm_android_shop_list
    /// <summary>Tm_android_shop_listテーブルを取得して返す</summary>
    public Tm_android_shop_list_list[] GetTmAndroidShopListListAry()
    {
        // The whole Tm_android_shop_list items array is returned without any filter.
        Tm_android_shop_list ret = GetParam<Tm_android_shop_list>();
        return ret.items;
    }

    /// <summary>Tm_bonus_coin_androidテーブルを取得して返す</summary>
    public Tm_bonus_coin_android_list[] GetTmAndroidCoinListAry(int templateID)
    {
        // templateID is compared with bonus_coin_event_template_id; an empty array means the event
        // has no coin rows.
        Tm_bonus_coin_android_list[] ret = Array.FindAll(GetParam<Tm_bonus_coin_android>().items, i => (i.bonus_coin_event_template_id == templateID));

        return ret;
    }
    #endregion

    #region Tm_bonus_item
    /// <summary>Tm_bonus_itemテーブルを取得して返す</summary>
    public Tm_bonus_item_list[] GetTmBonusItemAry(int templateID)
    {
        // Every bonus item row of one event, in table order.
        Tm_bonus_item_list[] ret = Array.FindAll(GetParam<Tm_bonus_item>().items, i => (i.bonus_item_event_template_id == templateID));
        return ret;
    }
    #endregion

    #region Tm_bonus_item_event
    /// <summary>Tm_bonus_item_eventテーブルを取得して返す</summary>
    public Tm_bonus_item_event_list GetTmBonusItemEvent(int templateID)
    {
        // One event row for the template id, or null.
        Tm_bonus_item_event_list ret = Array.Find(GetParam<Tm_bonus_item_event>().items, i => (i.bonus_item_event_template_id == templateID));
        return ret;
    }
    #endregion

    #endregion

    /// <summary> Tm_questテーブル取得 _templateIDを元に </summary>
    /// <param name="questTemplateID">questTemplateID</param>
    /// <returns>Tm_quest_list</returns>
    public Tm_quest_list GetTmQuestList(int questTemplateID, bool isAssert = true)
    {
        // First quest row with this quest_template_id, or null.
        Tm_quest_list ret = Array.Find(GetParam<Tm_quest>().items, i => i.quest_template_id == questTemplateID);
        if (isAssert)
        {
        }

        return ret;
    }

    /// <summary> Tm_questテーブル取得 occur_charが設定されたもの </summary>
    /// <returns>Tm_quest_list</returns>
    public Tm_quest_list[] GetTmSubQuestAllList()
    {
        // A quest is returned only when occur_char is above 0; rows with 0 or a negative value are
        // excluded.
        Tm_quest_list[] ret = Array.FindAll(GetParam<Tm_quest>().items, i => i.occur_char > 0);

        return ret;
    }

    /// <summary>Tm_quest_textテーブル取得 _templateIDを元に</summary>
    /// <param name="questTemplateID">questTemplateID</param>
    /// <returns>Tm_quest_text_list</returns>
    public Tm_quest_text_list GetTmQuestTextList(int questTemplateID, bool isAssert = true)
    {
        // Quest text lives in its own table, so a quest can have a Tm_quest row but no text row;
        // then this returns null.
        Tm_quest_text_list ret = Array.Find(GetParam<Tm_quest_text>().items, i => i.quest_template_id == questTemplateID);
        if (isAssert)
        {
        }

        return ret;
    }


    #region Tm_quest_hunt
    /// <summary>Tm_quest_huntテーブル取得 _hunt_seanario_idを元に</summary>
    /// <param name="huntSeanarioID">huntSeanarioID</param>
    /// <returns>Tm_quest_hunt_list</returns>
    public Tm_quest_hunt_list GetTmQuestHuntList(int huntSeanarioID)
    {
        // First row whose hunt_seanario_id matches, or null.
        Tm_quest_hunt_list ret = Array.Find(GetParam<Tm_quest_hunt>().items, i => i.hunt_seanario_id == huntSeanarioID);

        return ret;
    }

    /// <summary>Tm_quest_hunt_cardテーブルに_CardTemplateIDがあるか</summary>
    /// <param name="CardTemplateID">CardTemplateID</param>
    /// <returns>bool</returns>
    public bool CheckTmQuestHuntCard(int CardTemplateID)
    {
        // Only the existence of a row with the card id matters; its other columns are not checked.
        Tm_quest_hunt_card_list ret = Array.Find(GetParam<Tm_quest_hunt_card>().items, i => i.card_template_id == CardTemplateID);
        if (ret == null) return false;  //見つからなかったらfalse
        return true;
    }
    #endregion

    #region Tm_mission
    /// <summary>Tm_missionテーブル取得 _missionSeaniroIDを元に</summary>
    /// <param name="missionSeanarioID">missionSeanarioID</param>
    /// <returns>Tm_mission_list</returns>
    public Tm_mission_list GetTmMissionList(int missionSeanarioID)
    {
        // First mission row for the scenario id, or null.
        Tm_mission_list ret = Array.Find(GetParam<Tm_mission>().items, i => i.mission_scenario_id == missionSeanarioID);

        return ret;
    }

    /// <summary>「Tm_mission_name」テーブル取得 _seanarioIdを元に</summary>
    /// <param name="seanarioId">seanarioId</param>
    /// <returns>Tm_mission_name_list</returns>
    public Tm_mission_name_list GetTmMissionNameList(int seanarioId)
    {
        // The argument is compared with the mission_template_id column.
        Tm_mission_name_list ret = Array.Find(GetParam<Tm_mission_name>().items, i => i.mission_template_id == seanarioId);

        return ret;
    }


    #endregion

    #region Tm_campaign

    /// <summary>Tm_campaignテーブル取得 campaignTemplateIDを元に</summary>
    /// <param name="campaignTemplateID">campaignTemplateID</param>
    /// <returns>Tm_campaign_list</returns>
    public Tm_campaign_list GetTmCampaignList(int campaignTemplateID)
    {
        // First campaign row with this template id, or null.
        Tm_campaign_list ret = Array.Find(GetParam<Tm_campaign>().items, i => i.campaign_template_id == campaignTemplateID);

        return ret;
    }

    /// <summary>Tm_campaign_textテーブル取得 campaignTemplateIDを元に</summary>
    /// <param name="campaignTemplateID">campaignTemplateID</param>
    public Tm_campaign_text_list GetTmCampaignTextList(int campaignTemplateID)
    {
        // First text row of the campaign, or null.
        Tm_campaign_text_list ret = Array.Find(GetParam<Tm_campaign_text>().items, i => i.campaign_template_id == campaignTemplateID);

        return ret;
    }

    /// <summary>Tm_campaign_questテーブル取得 campaignQuestIDを元に</summary>
    /// <param name="campaignQuestID">campaignQuestID</param>
    public Tm_campaign_quest_list GetTmCampaignQuestList(int campaignQuestID, bool isAssert = true)
    {
        // Keyed by campaign_quest_id, unlike the next lookup, which gathers by
        // campaign_template_id.
        Tm_campaign_quest_list ret = Array.Find(GetParam<Tm_campaign_quest>().items, i => i.campaign_quest_id == campaignQuestID);
        if (isAssert)
        {
        }

        return ret;
    }

    /// <summary>Tm_campaign_questテーブル取得 campaignTemplateIDを元に</summary>
    /// <param name="campaignTemplateID">campaignTemplateID</param>
    public Tm_campaign_quest_list[] GetTmCampaignQuestListInCampaign(int campaignTemplateID, bool isAssert = true)
    {
        // Returns every quest of the campaign in table order; an empty array when the campaign has
        // none.
        Tm_campaign_quest_list[] ret = Array.FindAll(GetParam<Tm_campaign_quest>().items, i => i.campaign_template_id == campaignTemplateID);
        if (isAssert)
        {
        }

        return ret;
    }

    /// <summary>Tm_campaign_huntテーブル取得 campaignQuestIDを元に</summary>
    /// <param name="campaignQuestID">campaignQuestID</param>
    public Tm_campaign_hunt_list GetTmCampaignHuntList(int campaignQuestID)
    {
        // First hunt row attached to the campaign quest, or null.
        Tm_campaign_hunt_list ret = Array.Find(GetParam<Tm_campaign_hunt>().items, i => i.campaign_quest_id == campaignQuestID);

        return ret;
    }

    /// <summary>Tm_campaign_missionテーブル取得 campaignQuestIDを元に</summary>
    /// <param name="campaignQuestID">campaignQuestID</param>
    public Tm_campaign_mission_list GetTmCampaignMissionList(int campaignQuestID)
    {
        // The campaign mission row found here is also what GetTmCampaignMissionEventLastRoomList
        // uses to locate the last room.
        Tm_campaign_mission_list ret = Array.Find(GetParam<Tm_campaign_mission>().items, i => i.campaign_quest_id == campaignQuestID);

        return ret;
    }

    /// <summary>Tm_campaign_mission_nameテーブル取得 _campaignMissionIdを元に</summary>
    /// <param name="campaignMissionID">campaignMissionID</param>
    /// <returns>Tm_campaign_mission_name</returns>
    public Tm_campaign_mission_name_list GetTmCampaignMissionNameList(int campaignMissionID)
    {
        // First name row for the campaign mission id, or null.
        Tm_campaign_mission_name_list ret = Array.Find(GetParam<Tm_campaign_mission_name>().items, i => i.campaign_mission_id == campaignMissionID);

        return ret;
    }

    /// <summary>Tm_campaign_quest_textテーブル取得 campaignQuestIDを元に</summary>
    /// <param name="campaignQuestID">campaignQuestID</param>
    /// <returns>Tm_campaign_quest_text_list</returns>
    public Tm_campaign_quest_text_list GetTmCampaignQuestTextList(int campaignQuestID, bool isAssert = true)
    {
        // First text row for the campaign quest, or null.
        Tm_campaign_quest_text_list ret = Array.Find(GetParam<Tm_campaign_quest_text>().items, i => i.campaign_quest_id == campaignQuestID);
        if (isAssert)
        {
        }

        return ret;
    }

    /// <summary>Tm_campaign_mission_event_room_list[]テーブル取得 _floorを元に</summary>
    /// <param name="cmapaignMissionID">cmapaignMissionID</param>
    /// <param name="floor">floor</param>
    /// <returns>Tm_campaign_mission_event_room_list[]</returns>
    public Tm_campaign_mission_event_room_list[] GetTmCampaignMissionEventRoomListAry(int cmapaignMissionID, int floor)
    {
        // Every room row of one floor of the campaign mission, in table order.
        Tm_campaign_mission_event_room_list[] ret = Array.FindAll(GetParam<Tm_campaign_mission_event_room>().items, i => i.campaign_mission_id == cmapaignMissionID && i.floor == floor);
        return ret;
    }

    public Tm_campaign_mission_floor_list GetTmCampaignMissionFloorList(int scenarioID, int floor)
    {
        // Inclusive floor range check, as in GetTmMissionFloorList, but scenarioID is compared
        // with campaign_mission_id.
        Tm_campaign_mission_floor_list ret = Array.Find(GetParam<Tm_campaign_mission_floor>().items, i => (i.campaign_mission_id == scenarioID) && (i.floor_start <= floor) && (i.floor_end >= floor));
        return ret;
    }

    /// <summary>Tm_campaign_mission_event_room_listテーブル取得 campaignMissionID、floor、roomIndexを元に</summary>
    /// <param name="campaignMissionID">campaignMissionID</param>
    /// <returns>Tm_campaign_mission_event_room_list</returns>
    public Tm_campaign_mission_event_room_list GetTmCampaignMissionEventRoomList(int campaignMissionID, int floor, int roomIndex)
    {
        // All three keys must match; null when the room is not defined.
        Tm_campaign_mission_event_room_list ret = Array.Find(GetParam<Tm_campaign_mission_event_room>().items, i => i.campaign_mission_id == campaignMissionID && (i.floor == floor) && (i.room_index == roomIndex));
        return ret;
    }

    /// <summary>Tm_campaign_mission_event_room_listテーブル取得 最後の部屋</summary>
    /// <param name="questId">questId</param>
    /// <returns>Tm_campaign_mission_event_room_list</returns>
    public Tm_campaign_mission_event_room_list GetTmCampaignMissionEventLastRoomList(int questId)
    {
        // Fetches the campaign mission first because its floor and step give the last room's
        // coordinates; a mission row must exist for questId, since the predicate below reads it
        // directly.
        Tm_campaign_mission_list mission = GetTmCampaignMissionList(questId);
        // floor and step are taken as counts and turned into zero-based values. For a mission with
        // floor 3 and step 4, the last room is the row with floor 2 and position 3.
        Tm_campaign_mission_event_room_list ret = Array.Find(GetParam<Tm_campaign_mission_event_room>().items, i => i.campaign_mission_id == mission.campaign_mission_id && (i.floor == (mission.floor - 1)) && (i.position == (mission.step - 1)));
        return ret;
    }

    public Tm_campaign_quest_team_reward_list[] GetTmCampaignQuestTeamRewardList(int campaignTemplateID, int campaignQuestID)
    {
        // Both the campaign and the quest id must match; an empty array when no team reward is
        // defined.
        Tm_campaign_quest_team_reward_list[] ret = Array.FindAll(GetParam<Tm_campaign_quest_team_reward>().items, i => i.campaign_template_id == campaignTemplateID && i.campaign_quest_id == campaignQuestID);
        return ret;
    }
    #endregion

    #region Tm_icon

    /// <summary>ハントアイコン画像</summary>
    public Tm_icon_list GetTmIconList(int iconTemplateID, ref int index)
    {
        // Linear scan so that the row's array index can be reported through the ref parameter.
        Tm_icon_list[] icons = GetParam<Tm_icon>().items;
        for (int i = 0; i < icons.Length; i++)
        {
            if (icons[i].icon_template_id == iconTemplateID)
            {
                // index is written only on a match; when nothing matches it keeps the caller's
                // value and the method returns null.
                index = i;
                return icons[i];
            }
        }
        return null;
    }
    #endregion

    #region Tm_cheer_gacha

    /// <summary>全部と取りたかった 応援ガチャ情報</summary>
    public Tm_cheer_gacha_list[] GetTmCheerGacha()
    {
        // Returns the whole items array for Tm_cheer_gacha with no filter.
        return GetParam<Tm_cheer_gacha>().items;
    }
    #endregion

    #region Tm_coin_shop_list

    /// <summary>Tm_coin_shop_listテーブル取得 </summary>
    public Tm_coin_shop_list_list[] GetTmCoinShopList()
    {
        // Builds the list of shop rows to show, skipping rows flagged off.
        List<Tm_coin_shop_list_list> retList = new List<Tm_coin_shop_list_list>();
        Tm_coin_shop_list_list[] items = GetParam<Tm_coin_shop_list>().items;
        foreach (Tm_coin_shop_list_list item in items)
        {
            // Rows with draw_flag 0 or below are skipped; only positive values are listed, in
            // table order.
            if (item.draw_flag <= 0)
            {
                continue;
            }

            retList.Add(item);
        }

        return retList.ToArray();
    }


    /// <summary>Tm_coin_shop_listテーブル取得 templateIDを指定して取得する</summary>
    public Tm_coin_shop_list_list GetTmCoinShopList(int templateID)
    {
        // Unlike the parameterless overload, this ignores draw_flag, so it can return rows that
        // the list above hides.
        Tm_coin_shop_list_list ret = Array.Find(GetParam<Tm_coin_shop_list>().items, i => i.item_template_id == templateID);
        return ret;
    }

    public Tm_coin_shop_list_list GetTmCoinShopListByType(int type)
    {
        // Returns only the first row with the gain_type, even when several rows share it.
        Tm_coin_shop_list_list ret = Array.Find(GetParam<Tm_coin_shop_list>().items, i => i.gain_type == type);
        return ret;
    }
    #endregion


    #region  Tm_medal_shop_list

    /// <summary>Tm_medal_shop_listテーブル取得 templateIDを指定して取得する</summary>
    public Tm_medal_shop_list_list GetTmMedalShopList(int templateID)
    {
        // First medal shop row for the item template id, or null.
        Tm_medal_shop_list_list ret = Array.Find(GetParam<Tm_medal_shop_list>().items, i => i.item_template_id == templateID);

        return ret;
    }
    #endregion

    #region  Tm_ngword_text

    /// <summary>Tm_ngword_textテーブル取得</summary>
    public Tm_ngword_text_list[] GetTmNgWordTextList()
    {
        // The full word list is returned unfiltered.
        return GetParam<Tm_ngword_text>().items;
    }
    #endregion

    #region Tm_webview_host
    public Tm_webview_host_list[] GetTMWebviewHostList()
    {
        // The full host list is returned unfiltered.
        return GetParam<Tm_webview_host>().items;
    } 
    #endregion

    /////////////////////// ここから　UnitInfo間の取得処理です
    #region Player
    /// <summary>プレイヤーのMAXレベルを取得する</summary>
    /// <returns>Tm_player_levelupにあるレベルで一番大きいもの</returns>
    public int GetPlayerMaxLevel()
    {
        Tm_player_levelup levelUp = ZALDENEXApp.SharedInstance.ParamManager.GetParam<Tm_player_levelup>();
        // Returns the number of rows in the table, not the largest level value. The two agree only
        // when the rows are levels 1 to N with one row each. For example, 100 rows give 100. This
        // reads the table held by ZALDENEXApp.SharedInstance.ParamManager, not this instance's own
        // table.
        return levelUp.items.Length;
    }

    //プレイヤーのレベルから、累計経験値量のリストをとるメソッド(割合計算用)
    /// <summary>プレイヤーのレベルから、累計経験値量のリストをとるメソッド(割合計算用)</summary>
    /// <param name="lv">lv</param>
    /// <returns>int</returns>
    public int GetPlayerTotalExp(int lv)
    {
        // Clamps only from above. With 100 rows, lv 150 becomes 100 while lv 50 is used as is;
        // values below the first level are not adjusted.
        int maxLv = GetPlayerMaxLevel();
        if (lv >= maxLv)
        {
            lv = maxLv;
        }
        // The level must have a row, because total_exp is read from the result without a null
        // check.
        Tm_player_levelup_list tmPlayerLevelUp = GetTmPlayerLevelUpList(lv, true);

        int totalExp = tmPlayerLevelUp.total_exp;
        return totalExp;
    }
    #endregion

    #region Card

    #region Redeath

    //どんだけ転生のためにお金かかりますか
    public Tm_reincarnate_levelup_list GetNeedRedeathCostRate(int baseRarity, int baseSpecial)
    {
        // Same query as GetTmReincarnateLevelupList, keyed by rarity and special of the base card.
        Tm_reincarnate_levelup_list ret = Array.Find(GetParam<Tm_reincarnate_levelup>().items, i => (i.rarity == baseRarity) && (i.special == baseSpecial));
        return ret;
    }
    #region Tm_reincarnate_point
    //転生素材のリバインドポイントを返してやる 
    public int GetRedeathPoint(int baseRarity, int baseSpecial, int sacriRarity, int sacriSpecial, bool isAssert = true)
    {
        // The point row is selected by all four values: rarity and special of both the base and
        // the sacrificed card.
        Tm_reincarnate_point_list ret = Array.Find(GetParam<Tm_reincarnate_point>().items, i => (i.base_rarity == baseRarity) && (i.base_special == baseSpecial) && (i.sacrifice_rarity == sacriRarity) && (i.sacrifice_special == sacriSpecial));
        if (isAssert)
        {
        }

        // A row must exist for the four keys, because point is read straight from the result.
        return ret.point;
    }
    #endregion

    #region Tm_reincarnate_gp
    //転生する際に消費するGPの量を返してやる
    public int GetRedeathCost(int baseRarity, int baseSpecial, int sacriRarity, int sacriSpecial, bool isAssert = true)
    {
        // Uses the same four-key match as GetRedeathPoint, on the GP table.
        Tm_reincarnate_gp_list ret = Array.Find(GetParam<Tm_reincarnate_gp>().items, i => (i.base_rarity == baseRarity) && (i.base_special == baseSpecial) && (i.sacrifice_rarity == sacriRarity) && (i.sacrifice_special == sacriSpecial));
        if (isAssert)
        {
        }
        // As with the point lookup, the combination must have a row since gp is read directly.
        return ret.gp;
    }
    #endregion
    #endregion

    #endregion
    #region Equip

    // 装備品テンプレートIDからパラメータテンプレートを返す
    public Tm_equip_list GetTmEquipList(int templateID)
    {
        // First equipment row with this template id, or null.
        Tm_equip_list ret = Array.Find(GetParam<Tm_equip>().items, i => (i.equip_template_id == templateID));
        return ret;
    }

    // 装備効果からパラメータテンプレートを返す
    public Tm_equip_effect_list GetTmEquipEffectList(int effectID)
    {
        // First effect row with this effect template id, or null.
        Tm_equip_effect_list ret = Array.Find(GetParam<Tm_equip_effect>().items, i => (i.equip_effect_template_id == effectID));
        return ret;
    }

    // 装備強化レベルからパラメータテンプレートを返す
    public Tm_equip_levelup_list GetTmEquipLevelupList(int level)
    {
        // First level row, or null past the table's last level.
        Tm_equip_levelup_list ret = Array.Find(GetParam<Tm_equip_levelup>().items, i => (i.level == level));
        return ret;
    }

    // 強化キット一覧を取る
    public int[] GetTmEquipLevelupKitIdList()
    {
        // Gathers the distinct positive kit ids in the order they first appear. Kit ids 0, 3, 3, 2
        // give the array 3, 2.
        List<int> retList = new List<int>();
        foreach (Tm_equip_levelup_list item in GetParam<Tm_equip_levelup>().items)
        {
            // An id of 0 or below means the level has no kit and is skipped.
            if (item.equip_levelup_kit_id <= 0)
            {
                continue;
            }

            // Contains scans the list so far, which keeps each id once; the first occurrence fixes
            // its position.
            if (retList.Contains(item.equip_levelup_kit_id))
            {
                continue;
            }

            retList.Add(item.equip_levelup_kit_id);
        }

        return retList.ToArray();
    }
    //カードテンプレートIDから必要素材数を返す
    public Tm_scrap_list GetTmScrapViaID(int templateID)
    {
        // templateID is compared with card_template_id; first match or null.
        Tm_scrap_list ret = Array.Find(GetParam<Tm_scrap>().items, i => (i.card_template_id == templateID));
        return ret;
    }
    #endregion

    #region Tm_player_restriction
    //プレイヤー制限テーブルから情報を取得するメソッド
    public Tm_player_restriction_list GetTmPlayerRestruction(LevelDefine id)
    {
        // The LevelDefine value is matched through its int value against restriction_id.
        Tm_player_restriction_list ret = Array.Find(GetParam<Tm_player_restriction>().items, i => i.restriction_id == (int)id);
        return ret;
    }
    #endregion

    #region Tm_define
    // インデックスからリストを返す
    public Tm_define_list GetTmDefineList(ServerDefine idx)
    {
        // The ServerDefine value is matched through its int value against the index column.
        Tm_define_list ret = Array.Find(GetParam<Tm_define>().items, i => i.index == (int)idx);
        return ret;
    }
    #endregion

    #region Tm_huntfever_gauge

    /// <summary>
    /// Tm_huntfever_gaugeテーブル取得 現在どのレベル帯かを取得
    /// </summary>
    /// <param name="progress">現在のフィーバーゲージの値</param>
    /// <returns>現在該当するレベルのTm_huntfever_gauge_list</returns>
    public Tm_huntfever_gauge_list GetTmHuntFeverGauge(int progress)
    {
        // 参照するレベルはゲージ値が一番大きいものを参照する(レアリティが被る可能性あり)
        Tm_huntfever_gauge_list ret = null;
        // Selects, among rows whose gauge threshold progress has reached, the one with the highest
        // level. With rows (gauge 0, level 1), (100, 2), (300, 3) and progress 150, level 2 is
        // returned; a progress below every threshold returns null.
        foreach (Tm_huntfever_gauge_list item in GetParam<Tm_huntfever_gauge>().items)
        {
            // 現在値がこのガチャのゲージに達しているか
            if (progress < item.gauge)
            {
                // Rows whose gauge exceeds the current progress are not reached yet and can't be
                // chosen.
                continue;
            }

            // すでにあるなら、レベルを比較
            if (ret == null)
            {
                // The first reached row becomes the candidate, regardless of its level.
                ret = item;
            }
            else
            {
                // 入れ替えるか判定
                if (item.level <= ret.level)
                {
                    // A later row replaces the candidate only with a strictly higher level, so on
                    // equal levels the earlier row in the table stays.
                    continue;
                }

                ret = item;
            }
        }

        return ret;
    }

    /// <summary>
    /// Tm_huntfever_gaugeテーブル取得 現在の帯からパラメータを取得
    /// </summary>
    /// <param name="level">現帯のレベル</param>
    /// <returns>現在該当するレベルのTm_huntfever_gauge_list</returns>
    public Tm_huntfever_gauge_list GetTmHuntFeverGauge_fromLevel(int level)
    {
        // Looks up the band directly by level instead of by gauge value; first match or null.
        Tm_huntfever_gauge_list ret = Array.Find(GetParam<Tm_huntfever_gauge>().items, i => i.level == level);
        return ret;
    }
    #endregion

    #region Tm_multiplay_*
    /// <summary>Tm_multiplay_enemy_statusテーブル取得</summary>
    /// <param name="enemyID">enemyID</param>
    public Tm_multiplay_enemy_status_list GetTmMultiplayEnemyStatusList(int enemyID)
    {
        // First status row for the enemy id, or null.
        Tm_multiplay_enemy_status_list tmMultiEnemy = Array.Find(GetParam<Tm_multiplay_enemy_status>().items, i => i.enemy_id == enemyID);
        return tmMultiEnemy;
    }

    /// <summary>Tm_multiplay_enemy_aiテーブル取得</summary>
    /// <param name="aiID">aiID</param>
    public Tm_multiplay_enemy_ai_list GetTmMultiplayEnemyAIList(int aiID)
    {
        // First AI row for the id, or null.
        Tm_multiplay_enemy_ai_list tmMultiEnemyAI = Array.Find(GetParam<Tm_multiplay_enemy_ai>().items, i => i.ai_id == aiID);
        return tmMultiEnemyAI;
    }

    /// <summary>Tm_multiplay_wave_paternテーブル取得</summary>
    /// <param name="wavePaternID">wavePaternID</param>
    public Tm_multiplay_wave_patern_list GetTmMultiplayWavePaternList(int wavePaternID)
    {
        // First wave pattern row for the id, or null.
        Tm_multiplay_wave_patern_list tmMultiWavePatern = Array.Find(GetParam<Tm_multiplay_wave_patern>().items, i => i.wave_patern_id == wavePaternID);
        return tmMultiWavePatern;
    }

    /// <summary>Tm_multiplay_operationテーブル取得</summary>
    /// <param name="operationTemplateID">operationTemplateID</param>
    public Tm_multiplay_operation_list GetTmMultiplayOperationList(int operationTemplateID)
    {
        // First operation row for the template id, or null.
        Tm_multiplay_operation_list tmMultiOperation = Array.Find(GetParam<Tm_multiplay_operation>().items, i => i.operation_template_id == operationTemplateID);
        return tmMultiOperation;
    }

    /// <summary>Tm_multiplay_waveテーブル取得</summary>
    /// <param name="operationTemplateID">operationID</param>
    public Tm_multiplay_wave_list[] GetTmMultiplayWaveListArray(int operationTemplateID)
    {
        // Every wave row of the operation in table order; the order is not sorted by any wave
        // column.
        Tm_multiplay_wave_list[] tmMultiWaveList = Array.FindAll(GetParam<Tm_multiplay_wave>().items, i => i.operation_template_id == operationTemplateID);
        return tmMultiWaveList;
    }

    //マルチプレイホスト用・ミドルボス総長と戦っている間レアドロップアップするアレ
    /// <summary>Tm_multiplay_lot_container_rarityテーブル取得</summary>
    /// <param name="rewardGroupID">rewardGroupID</param>
    public Tm_multiplay_lot_container_rarity_list[] GetTmMultiplayLotContainerRarityListArray(int rewardGroupID)
    {
        // rewardGroupID is compared with drop_reward_rarity_group_id and every matching row is
        // kept.
        Tm_multiplay_lot_container_rarity_list[] tmMultiLotRatiryList = Array.FindAll(GetParam<Tm_multiplay_lot_container_rarity>().items, i => i.drop_reward_rarity_group_id == rewardGroupID);
        return tmMultiLotRatiryList;
    }

    /// <summary>Tm_multiplay_lot_rewardテーブル取得</summary>
    /// <param name="itemGroupID">itemGroupID</param>
    public Tm_multiplay_lot_reward_list[] GetTmMultiplayLotRewardListArray(int itemGroupID)
    {
        // Every reward row of the item group in table order; an empty array when the group has no
        // rows.
        Tm_multiplay_lot_reward_list[] tmMultiLotRewardList = Array.FindAll(GetParam<Tm_multiplay_lot_reward>().items, i => i.item_group_id == itemGroupID);
        return tmMultiLotRewardList;
    }
    #endregion
}
