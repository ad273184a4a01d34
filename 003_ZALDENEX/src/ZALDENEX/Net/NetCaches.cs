/*
 * Applies each server response to the client's cached game state. Update first checks the result
 * code. For an accepted code it records the result and runs UpdateInternal. It then runs
 * UpdateByNetCommand, which sets flags from the command that was sent, and last UpdateByRO, which
 * hands each returned object to the matching manager by its class code. Several handlers read
 * those flags, so the command must be processed before the objects. Some flags are cleared once
 * consumed, while the rest persist until a later command overwrites them.
 */
using System;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
    /// <summary>
    /// Holds the last result code with the time it was recorded, plus flags that remember which
    /// command was last processed. Later result objects are interpreted through those flags. The
    /// flags live across calls and are not reset by ClearAll.
    /// </summary>
    public class NetCaches : MCNetCaches
    {
        /// <summary>
        /// Null before the first Update and after ClearAll; the public getter hides this by
        /// substituting a new empty RocResultCode.
        /// </summary>
        private RocResultCode m_lastResultBase;
        /// <summary>
        /// Starts at construction time and is refreshed by every assignment through LastResultBase,
        /// including the null assignment in ClearAll.
        /// </summary>
        private DateTime m_lastDateTime = DateTime.Now;

        /// <summary>
        /// True after a deck update command and false after a card list fetch. While it is true, an
        /// arriving RocCardList is not applied to card data.
        /// </summary>
        private bool m_UpdateDeck;
        /// <summary>
        /// Passed together with m_UpdateQuestProgress to QuestMng for each RocQuestList. Each quest
        /// command sets the pair: get list gives (false, true), read gives (true, false), and start
        /// or give-up gives (true, true).
        /// </summary>
        private bool m_UpdateQuestList;
        private bool m_UpdateQuestProgress;

        /// <summary>
        /// Chooses where a RocBattle goes. When true it goes to the mission floor and achievements;
        /// when false it goes to the colosseum. Mission step, process and enter set it; a colosseum
        /// battle clears it; every other command leaves it as it was.
        /// </summary>
        private bool m_Mission;
        /// <summary>
        /// Mission call kind passed with RocMission: 0 for last info or campaign quest start, 1 for
        /// step, 2 for process, 3 for enter. Campaign commands use the same numbering.
        /// </summary>
        private int m_MissionCallType;
        /// <summary>
        /// True only after last info or campaign quest start; every step, process or enter command
        /// clears it. It is passed with RocMission.
        /// </summary>
        private bool m_MissionContinue;
        /// <summary>
        /// True only after a mission step or campaign mission step command. It is passed with
        /// RocMissionStep.
        /// </summary>
        private bool m_MissionStep;
        /// <summary>
        /// Set by a login bonus gain command and consumed by the next RocPresentInfo, even if that
        /// object arrives in a later response; it is then cleared.
        /// </summary>
        private bool m_LoginBonusPresent;
        /// <summary>
        /// Set by campaign commands and cleared after each RocMission, RocMissionHexinfo or
        /// RocMissionStep. For example, a campaign step response carrying RocMission and then
        /// RocMissionStep passes true to the first and false to the second.
        /// </summary>
        private bool m_MissionCampaign;		//キャンペーン
        /// <summary>
        /// True after an activity log fetch and false after an activity list fetch. It is passed
        /// with RocCampaignActivityList.
        /// </summary>
        private bool m_CampaignActivityLog;		//キャンペーン
        /// <summary>
        /// True after a friend request list fetch and false after a friend list fetch. It is passed
        /// with RocFriendList and is never cleared by an object.
        /// </summary>
        private bool m_FriendRequest;
        /// <summary>
        /// Set by an equip dispose command, consumed by the next RocEquipList, and then reset.
        /// </summary>
        private bool m_RemoveEquips;

        /// <summary>
        /// 最後に受信した処理結果
        /// </summary>
        public RocResultCode LastResultBase
        {
            // Returns a fresh object on each read while the field is null, so changes made to that
            // object are not kept and two reads return different instances.
            get {
                if (m_lastResultBase == null) {
                    return new RocResultCode();
                }
                return m_lastResultBase; 
            }
            // Every assignment stamps the current time, so LastDateTime tracks when a result was
            // last recorded, not when its value changed.
            private set { 
                m_lastResultBase = value;
                m_lastDateTime = DateTime.Now;
            }
        }
        public DateTime LastDateTime { 
            get{return m_lastDateTime;}
        }

        /// <summary>
        /// Assigning null here also refreshes LastDateTime. The command flags are left untouched.
        /// </summary>
        public override void ClearAll()
        {
            LastResultBase = null;
            base.ClearAll();
        }

        /// <summary>
        /// The accepted set covers success, maintenance and several limit or duplicate-name codes,
        /// so those responses still update the caches. Any other code only records the result and
        /// discards the returned objects.
        /// </summary>
        public void Update(NetCommand cmd, RocResultCode resultBase, List<KeyValuePair<ServerClassCode, IMsgPack>> resultObjects)
        {
            /** 正規の応答と見てよい結果ならば**/
            if (      resultBase.ResultCode == ServerResultCodeHelper.ToDecimal(ServerResultCode.SUCCESS)
                   || resultBase.ResultCode == ServerResultCodeHelper.ToDecimal(ServerResultCode.ERROR_MAINTENANCE)
                   || resultBase.ResultCode == ServerResultCodeHelper.ToDecimal(ServerResultCode.ERR_PLAYER_TICKET_MAX)
                   || resultBase.ResultCode == ServerResultCodeHelper.ToDecimal(ServerResultCode.ERR_PLAYER_GP_MAX)
                   || resultBase.ResultCode == ServerResultCodeHelper.ToDecimal(ServerResultCode.ERR_PLAYER_COIN_MAX)
                   || resultBase.ResultCode == ServerResultCodeHelper.ToDecimal(ServerResultCode.ERR_CARD_FULL)
                   || resultBase.ResultCode == ServerResultCodeHelper.ToDecimal(ServerResultCode.ERR_ITEM_COUNT_MAX)
                   || resultBase.ResultCode == ServerResultCodeHelper.ToDecimal(ServerResultCode.ERR_PLAYER_MEDAL_MAX)
                   || resultBase.ResultCode == ServerResultCodeHelper.ToDecimal(ServerResultCode.ERR_EQUIP_FULL)
                   || resultBase.ResultCode == ServerResultCodeHelper.ToDecimal(ServerResultCode.ERR_PLAYER_DUPLICATE_NAME)
                ) {
                // Recorded before any cache update, so handlers running below can already read the
                // new LastResultBase.
                LastResultBase = resultBase;
                UpdateInternal(cmd, resultObjects);
                // Must run before UpdateByRO. For example, a deck update response carrying
                // RocCardList first sets m_UpdateDeck to true here, so UpdateByRO then skips that
                // card list.
                UpdateByNetCommand(cmd, resultObjects);
                UpdateByRO(resultObjects);
            } else {
                // Rejected results leave the flags and caches unchanged, so the flags from the
                // last accepted command stay in force.
                LastResultBase = resultBase;
            }
        }

        /// <summary>
        /// Only sets flags, plus the login file write after player creation. Commands not listed
        /// here leave every flag as it was.
        /// </summary>
        public void UpdateByNetCommand(NetCommand cmd, List<KeyValuePair<ServerClassCode, IMsgPack>> resultObjects)
        {
            switch(cmd)
            {
            // Marks the next RocPresentInfo as coming from a login bonus.
            case NetCommand.REQ_API_LOGINBONUS_GAIN:
                m_LoginBonusPresent = true;
                break;

            case NetCommand.REQ_API_PLAYER_CREATE:
                // プレイヤー作成の後にログイン情報ファイルに書き出し
                ZALDENEXApp.SharedInstance.LocalData.WriteToLoginFile();
                break;

            // A plain card list fetch lets later RocCardList objects update card data again.
            case NetCommand.REQ_API_CARD_GET_LIST:
                m_UpdateDeck = false;
                break;
            case NetCommand.REQ_API_DECK_UPDATE:
                m_UpdateDeck = true;
                break;

            // The quest list fetch asks QuestMng to refresh progress but not the list.
            case NetCommand.REQ_API_QUEST_GET_LIST:
                m_UpdateQuestList = false;
                m_UpdateQuestProgress = true;
                break;
            case NetCommand.REQ_API_QUEST_READ:
                m_UpdateQuestList = true;
                m_UpdateQuestProgress = false;
                break;
            // Start and give-up share this case and request both a list and a progress refresh.
            case NetCommand.REQ_API_QUEST_START:
            case NetCommand.REQ_API_QUEST_GIVEUP:
                m_UpdateQuestList = true;
                m_UpdateQuestProgress = true;
                break;

            // Neither m_Mission nor m_MissionCampaign is touched here, so RocBattle routing still
            // follows an earlier command.
            case NetCommand.REQ_API_MISSION_GET_LASTINFO:
                m_MissionCallType = 0;
                m_MissionContinue = true;
                m_MissionStep = false;
                break;
            case NetCommand.REQ_API_MISSION_STEP:
                m_Mission = true;
                m_MissionCallType = 1;
                m_MissionContinue = false;
                m_MissionStep = true;
                break;
            // Process and enter share the same flag values and differ only in call type, which the
            // inner check chooses.
            case NetCommand.REQ_API_MISSION_PROCESS:
            case NetCommand.REQ_API_MISSION_ENTER:
                m_Mission = true;
                if (cmd == NetCommand.REQ_API_MISSION_PROCESS) {
                    m_MissionCallType = 2;
                } else {
                    m_MissionCallType = 3;
                }
                m_MissionContinue = false;
                m_MissionStep = false;
                break;

            // Sends later RocBattle objects to the colosseum until a mission step, process or
            // enter command arrives.
            case NetCommand.REQ_API_COLOSSEUM_BATTLE:
                m_Mission = false;
                break;

            case NetCommand.REQ_API_CAMPAIGN_GET_ACTIVITY_LOG:
                m_CampaignActivityLog = true;
                break;
			
			case NetCommand.REQ_API_CAMPAIGN_GET_ACTIVITY_LIST:
				m_CampaignActivityLog = false;
                break;

            // Uses the same values as mission last info but also marks the campaign. m_Mission is
            // not set, so battle routing is unaffected.
            case NetCommand.REQ_API_CAMPAIGN_START_QUEST:
                m_MissionCampaign = true;
                m_MissionCallType = 0;
                m_MissionContinue = true;
                m_MissionStep = false;
                break;
            // Campaign counterparts of the mission commands, each with a matching call type. They
            // never set m_Mission.
            case NetCommand.REQ_API_CAMPAIGN_MISSION_STEP:
                m_MissionCampaign = true;
                m_MissionCallType = 1;
                m_MissionContinue = false;
                m_MissionStep = true;
                break;
            case NetCommand.REQ_API_CAMPAIGN_MISSION_PROCESS:
                m_MissionCampaign = true;
                m_MissionCallType = 2;
                m_MissionContinue = false;
                m_MissionStep = false;
                break;
            case NetCommand.REQ_API_CAMPAIGN_MISSION_ENTER:
                m_MissionCampaign = true;
                m_MissionCallType = 3;
                m_MissionContinue = false;
                m_MissionStep = false;
                break;
            
            case NetCommand.REQ_API_FRIEND_GET_LIST:
                m_FriendRequest = false;
                break;
            case NetCommand.REQ_API_FRIEND_GET_REQUEST_LIST:
                m_FriendRequest = true;
                break;
            // Tells the next RocEquipList to remove equips. The flag is cleared there.
            case NetCommand.REQ_API_EQUIP_DISPOSE:
                m_RemoveEquips = true;
                break;
            }
        }

        /// <summary>
        /// Walks the objects in list order and applies each one by its class code, reading the
        /// flags set by UpdateByNetCommand. Values are cast with "as", so each manager receives the
        /// object typed for its case. An empty list does nothing.
        /// </summary>
        public void UpdateByRO(List<KeyValuePair<ServerClassCode, IMsgPack>> resultObjects)
        {
            foreach(KeyValuePair<ServerClassCode, IMsgPack> ro in resultObjects)
            {
                bool isProcessed = false;
                switch(ro.Key)
                {
                /** サーバのアプリ情報 **/
                case ServerClassCode.RocLogin:{
                    // Order here: server time first, then local login data is updated and written
                    // to the login file, then player info.
                    LocalData localData = ZALDENEXApp.SharedInstance.LocalData;
                    RocLogin o = ro.Value as RocLogin;

                    ZALDENEXNetManager.SharedInstance.UpdateServerTime(o.ServerTime);
                    localData.Login.UpdateFrom(o);
                    // ローカルのログイン情報を書き出し
                    localData.WriteToLoginFile();

                    GameMng.Inst.PlayerInfo.UpdateFrom(o);

                    isProcessed = true;
                    break;
                }
                // Both maintenance kinds go to AppMng through separate overloads.
                case ServerClassCode.RocMaintenance:
                    AppMng.Inst.UpdateFrom(ro.Value as RocMaintenance);
                    isProcessed = true;
                    break;
                case ServerClassCode.RocMaintenanceEmergency:
                    AppMng.Inst.UpdateFrom(ro.Value as RocMaintenanceEmergency);
                    isProcessed = true;
                    break;
                    
                /** プレイヤーの情報 **/
                case ServerClassCode.RocPlayerSync:{
                    RocPlayerSync o = ro.Value as RocPlayerSync;

                    GameMng.Inst.PlayerInfo.UpdateFrom(o);

                    isProcessed = true;
                    break;
                }
                // Asynchronous player data feeds both player info and the recent-activity manager.
                case ServerClassCode.RocPlayerAsync:
                    GameMng.Inst.PlayerInfo.UpdateFrom(ro.Value as RocPlayerAsync);
                    GameMng.Inst.RecentMng.UpdateFrom(ro.Value as RocPlayerAsync);
                    isProcessed = true;
                    break;
                case ServerClassCode.RocPlayerStatus:
                    GameMng.Inst.PlayerInfo.UpdateFrom(ro.Value as RocPlayerStatus);
                    isProcessed = true;
                    break;
                // While FloorMng is collecting a cache, HP is stored there instead of being
                // applied to player info.
                case ServerClassCode.RocPlayerHp:{
                        if(!GameMng.Inst.MissionInfo.FloorMng.isCollectCache){
                            GameMng.Inst.PlayerInfo.UpdateFrom(ro.Value as RocPlayerHp);
                        }else{
                            GameMng.Inst.MissionInfo.FloorMng.ContainCache(ro.Value as RocPlayerHp);
                        }
                    isProcessed = true;
                    break;
                }
                case ServerClassCode.RocPlayerTutorial:
                    GameMng.Inst.PlayerInfo.UpdateFrom(ro.Value as RocPlayerTutorial);
                    isProcessed = true;
                    break;

                // Item lists update the player's value data, not a separate item store.
                case ServerClassCode.RocItemList:
                    GameMng.Inst.PlayerInfo.Value.UpdateFrom(ro.Value as RocItemList);
                    isProcessed = true;
                    break;
                case ServerClassCode.RocItem:
                    // RocItemにUpdateFromは存在しない
                    break;

                case ServerClassCode.RocPresentList:
                    GameMng.Inst.PlayerInfo.UpdateFrom(ro.Value as RocPresentList);
                    GameMng.Inst.PlayerInfo.Present.UpdateFrom(ro.Value as RocPresentList);
                    isProcessed = true;
                    break;
                case ServerClassCode.RocPresent:
                    // RocPresentにUpdateFromは存在しない
                    break;
                // Passes the login bonus flag and then clears it, so only the first RocPresentInfo
                // after a bonus gain sees true.
                case ServerClassCode.RocPresentInfo:
                    GameMng.Inst.PlayerInfo.Present.UpdateFrom(m_LoginBonusPresent, ro.Value as RocPresentInfo);
                    m_LoginBonusPresent = false;
                    isProcessed = true;
                    break;
                case ServerClassCode.RocPresentEntry:
                    // RocPresentEntryにUpdateFromは存在しない
                    break;
                case ServerClassCode.RocPresentSend:
                    GameMng.Inst.PlayerInfo.Present.UpdateFrom(ro.Value as RocPresentSend);
                    isProcessed = true;
                    break;
                case ServerClassCode.RocPresentGain:
                    GameMng.Inst.PlayerInfo.UpdateFrom(ro.Value as RocPresentGain);
                    isProcessed = true;
                    break;

                case ServerClassCode.RocValueInfo:
                    GameMng.Inst.PlayerInfo.Value.UpdateFrom(ro.Value as RocValueInfo);
                    isProcessed = true;
                    break;
                
                
                /** カードの情報 **/
                case ServerClassCode.RocCard:
                    GameMng.Inst.PlayerInfo.Card.UpdateFrom(ro.Value as RocCard);
                    isProcessed = true;
                    break;
                // Stays skipped from a deck update until the next card list fetch command resets
                // the flag.
                case ServerClassCode.RocCardList:
                    if (m_UpdateDeck) {
                        // DECK設定を利用する場合は、デッキ情報が必要なのでデッキ情報のみ更新する
                    } else {
                        GameMng.Inst.PlayerInfo.Card.UpdateFrom(ro.Value as RocCardList);
                    }
                    isProcessed = true;
                    break;
                // Fusion results update player info and also feed local achievements.
                case ServerClassCode.RocCardFusion:
                    GameMng.Inst.PlayerInfo.UpdateFrom(ro.Value as RocCardFusion);
                    ZALDENEXApp.SharedInstance.LocalData.Achievement.UpdateFrom_(ro.Value as RocCardFusion);
                    isProcessed = true;
                    break;
                case ServerClassCode.RocCardSell:
                    GameMng.Inst.PlayerInfo.UpdateFrom(ro.Value as RocCardSell);
                    isProcessed = true;
                    break;
                // Ability reset touches both card data and value data.
                case ServerClassCode.RocCardAbilityReset:
                    GameMng.Inst.PlayerInfo.Card.UpdateFrom(ro.Value as RocCardAbilityReset);
                    GameMng.Inst.PlayerInfo.Value.UpdateFrom(ro.Value as RocCardAbilityReset);
                    isProcessed = true;
                    break;
                    
                /** デッキの情報 **/
                case ServerClassCode.RocDeckList:
                    GameMng.Inst.PlayerInfo.Deck.UpdateFrom(ro.Value as RocDeckList);
                    isProcessed = true;
                    break;
                case ServerClassCode.RocDeck:
                    GameMng.Inst.PlayerInfo.Deck.UpdateFrom(ro.Value as RocDeck);
                    isProcessed = true;
                    break;
                case ServerClassCode.RocDeckName:
                    GameMng.Inst.PlayerInfo.Deck.UpdateFrom(ro.Value as RocDeckName);
                    isProcessed = true;
                    break;
                    
                /** 狩場の情報 **/
                case ServerClassCode.RocHuntList:
                    GameMng.Inst.HuntInfo.UpdateFrom(ro.Value as RocHuntList);
                    GameMng.Inst.PlayerInfo.Value.UpdateFrom(ro.Value as RocHuntList);
                    isProcessed = true;
                    break;
                case ServerClassCode.RocHunt:{
                    GameMng.Inst.HuntInfo.UpdateFrom(ro.Value as RocHunt);
                    isProcessed = true;
                    break;
                }
                case ServerClassCode.RocHuntCard:
                    // RocHuntCardにUpdateFromは存在しない
                    break;
                // Hunt start updates hunt info and value data and is reported to achievements.
                case ServerClassCode.RocHuntStart:
                    GameMng.Inst.HuntInfo.UpdateFrom(ro.Value as RocHuntStart);
                    GameMng.Inst.PlayerInfo.Value.UpdateFrom(ro.Value as RocHuntStart);
                    ZALDENEXApp.SharedInstance.LocalData.Achievement.UpdateFrom_(ro.Value as RocHuntStart);
                    isProcessed = true;
                    break;
                // When no hunt info exists, the end result is not applied and no achievement is
                // reported. The change event below still fires.
                case ServerClassCode.RocHuntEnd:{
                    if(GameMng.Inst.HuntInfo == null){
                        isProcessed = true;
                        break;
                    }
                    GameMng.Inst.HuntInfo.UpdateFrom(ro.Value as RocHuntEnd);
                    ZALDENEXApp.SharedInstance.LocalData.Achievement.UpdateFrom_(ro.Value as RocHuntEnd);
                    isProcessed = true;
                    break;
                }	
                // Skipped under the same condition as RocHuntEnd.
                case ServerClassCode.RocMoviePlay:{
                    if(GameMng.Inst.HuntInfo == null){
                        isProcessed = true;
                        break;
                    }
                    GameMng.Inst.HuntInfo.UpdateFrom(ro.Value as RocMoviePlay);
                    isProcessed = true;
                    break;
                }

                /** クエストの情報 **/
                case ServerClassCode.RocQuestList:
                    // Receives the list and progress flags most recently set by a quest command.
                    GameMng.Inst.QuestMng.UpdateFrom(m_UpdateQuestList, m_UpdateQuestProgress, ro.Value as RocQuestList);
                    isProcessed = true;
                    break;
                case ServerClassCode.RocQuest:
                    GameMng.Inst.QuestMng.UpdateFrom(ro.Value as RocQuest);
                    isProcessed = true;
                    break;
                // Bonus gains update both quests and cards.
                case ServerClassCode.RocQuestGainBonus:
                    GameMng.Inst.QuestMng.UpdateFrom(ro.Value as RocQuestGainBonus);
                    GameMng.Inst.PlayerInfo.Card.UpdateFrom(ro.Value as RocQuestGainBonus);
                    isProcessed = true;
                    break;

                /** 図鑑の情報 **/
                case ServerClassCode.RocCollectionCardlist:
                    GameMng.Inst.PlayerInfo.Collection.UpdateFrom(ro.Value as RocCollectionCardlist);
                    isProcessed = true;
                    break;
                case ServerClassCode.RocCollectionCard:
                    // RocCollectionCardにUpdateFromは存在しない
                    break;

                /** ミッションの情報 **/
                case ServerClassCode.RocMission:
                    // Receives the campaign, call type and continue flags, then clears the
                    // campaign flag.
                    GameMng.Inst.MissionInfo.FloorMng.UpdateFrom(m_MissionCampaign, m_MissionCallType, m_MissionContinue, ro.Value as RocMission);
                    m_MissionCampaign = false;
                    isProcessed = true;
                    break;
                case ServerClassCode.RocMissionHexinfo:
                    // Also consumes the campaign flag, so it sees true only if no RocMission came
                    // before it after the campaign command.
                    GameMng.Inst.MissionInfo.FloorMng.UpdateFrom(m_MissionCampaign, ro.Value as RocMissionHexinfo);
                    m_MissionCampaign = false;
                    isProcessed = true;
                    break;
                case ServerClassCode.RocMissionStep:
                    // FloorMng runs first, so the isRoCache check below sees its state after this
                    // step has been applied.
                    GameMng.Inst.MissionInfo.FloorMng.UpdateFrom(m_MissionCampaign, m_MissionStep, ro.Value as RocMissionStep);
                    if(!GameMng.Inst.MissionInfo.FloorMng.isRoCache){
                        //ミッションで受け取る値の管理者が現状ここしかないため暫定的にここに
                        GameMng.Inst.PlayerInfo.UpdateFrom(m_MissionCampaign, ro.Value as RocMissionStep);
                    }
                    m_MissionCampaign = false;
                    isProcessed = true;
                    break;

                case ServerClassCode.RocRecent:
                    // RocRecentにUpdateFromは存在しない
                    break;
                case ServerClassCode.RocRecentList:
                    GameMng.Inst.RecentMng.UpdateFrom(ro.Value as RocRecentList);
                    isProcessed = true;
                    break;
                case ServerClassCode.RocBattle:
                    // Routing depends only on m_Mission. Mission battles also feed achievements;
                    // colosseum battles do not.
                    if (m_Mission) {
                        GameMng.Inst.MissionInfo.FloorMng.UpdateFrom(ro.Value as RocBattle);
                        ZALDENEXApp.SharedInstance.LocalData.Achievement.UpdateFrom_(ro.Value as RocBattle);
                    } else {
                        GameMng.Inst.ColosseumMng.UpdateFrom(ro.Value as RocBattle);
                    }
                    isProcessed = true;
                    break;
                case ServerClassCode.RocBattleLog:
                    // RocBattleLogにUpdateFromは存在しない
                    break;

                /** コロシアムの情報 **/
                case ServerClassCode.RocColosseum:
                    // Every RocColosseum received reports a colosseum win to achievements,
                    // whatever it contains.
                    GameMng.Inst.ColosseumMng.UpdateFrom(ro.Value as RocColosseum);
                    ZALDENEXApp.SharedInstance.LocalData.Achievement.Report_Colosseum_Win();
                    isProcessed = true;
                    break;
                case ServerClassCode.RocColosseumLeague:
                    GameMng.Inst.ColosseumMng.UpdateFrom(ro.Value as RocColosseumLeague);
                    isProcessed = true;
                    break;
                case ServerClassCode.RocColosseumRivalList:
                    GameMng.Inst.ColosseumMng.UpdateFrom(ro.Value as RocColosseumRivalList);
                    isProcessed = true;
                    break;
                case ServerClassCode.RocColosseumSession:
                    GameMng.Inst.ColosseumMng.UpdateFrom(ro.Value as RocColosseumSession);
                    isProcessed = true;
                    break;
                // Colosseum battle results update the colosseum manager and achievements.
                case ServerClassCode.RocColosseumBattle:
                    GameMng.Inst.ColosseumMng.UpdateFrom(ro.Value as RocColosseumBattle);
                    ZALDENEXApp.SharedInstance.LocalData.Achievement.UpdateFrom_(ro.Value as RocColosseumBattle);
                    isProcessed = true;
                    break;

                /** トレードの情報 **/
                case ServerClassCode.RocTradeList:
                    GameMng.Inst.PlayerInfo.UpdateFrom(ro.Value as RocTradeList);
                    GameMng.Inst.TradeMng.UpdateFrom(ro.Value as RocTradeList);
                    isProcessed = true;
                    break;
                case ServerClassCode.RocTradeInfo:
                    GameMng.Inst.TradeMng.UpdateFrom(ro.Value as RocTradeInfo);
                    isProcessed = true;
                    break;
                case ServerClassCode.RocTradeResult:
                    GameMng.Inst.TradeMng.UpdateFrom(ro.Value as RocTradeResult);
                    isProcessed = true;
                    break;

                /** フレンドの情報 **/
                case ServerClassCode.RocFriendList:
                    // Player info receives the friend request flag, and FriendMng receives the
                    // list alone.
                    GameMng.Inst.PlayerInfo.UpdateFrom(ro.Value as RocFriendList, m_FriendRequest);
                    GameMng.Inst.FriendMng.UpdateFrom(ro.Value as RocFriendList);
                    isProcessed = true;
                    break;
                case ServerClassCode.RocFriendResult:
                    GameMng.Inst.FriendMng.UpdateFrom(ro.Value as RocFriendResult);
                    isProcessed = true;
                    break;
                // Cheer results update value data and the friend manager.
                case ServerClassCode.RocFriendCheerResult:
                    GameMng.Inst.PlayerInfo.Value.UpdateFrom(ro.Value as RocFriendCheerResult);
                    GameMng.Inst.FriendMng.UpdateFrom(ro.Value as RocFriendCheerResult);
                    isProcessed = true;
                    break;
                // Consuming friend points updates both value data and presents.
                case ServerClassCode.RocFriendConsumePointResult:
                    GameMng.Inst.PlayerInfo.Value.UpdateFrom(ro.Value as RocFriendConsumePointResult);
                    GameMng.Inst.PlayerInfo.Present.UpdateFrom(ro.Value as RocFriendConsumePointResult);
                    isProcessed = true;
                    break;

                case ServerClassCode.RocOtherPlayerList:
                    GameMng.Inst.OtherPlayerMng.UpdateFrom(ro.Value as RocOtherPlayerList);
                    isProcessed = true;
                    break;

                /** メッセージの情報 **/
                case ServerClassCode.RocMessageList:
                    // Message lists update both player info and the message manager.
                    GameMng.Inst.PlayerInfo.UpdateFrom(ro.Value as RocMessageList);
                    GameMng.Inst.MessageMng.UpdateFrom(ro.Value as RocMessageList);
                    isProcessed = true;
                    break;
                case ServerClassCode.RocMessageResult:
                    GameMng.Inst.MessageMng.UpdateFrom(ro.Value as RocMessageResult);
                    isProcessed = true;
                    break;
                case ServerClassCode.RocMessageSendResult:
                    GameMng.Inst.MessageMng.UpdateFrom(ro.Value as RocMessageSendResult);
                    isProcessed = true;
                    break;

                /** キャンペーン情報 **/
                case ServerClassCode.RocCampaign:
                    GameMng.Inst.PlayerInfo.Campaign.UpdateFrom(ro.Value as RocCampaign);
                    isProcessed = true;
                    break;
                case ServerClassCode.RocCampaignQuestList:
                    GameMng.Inst.PlayerInfo.Campaign.UpdateFrom(ro.Value as RocCampaignQuestList);
                    isProcessed = true;
                    break;
                case ServerClassCode.RocCampaignQuest:
                    // Campaign quests update campaign data and the mission floor manager.
                    GameMng.Inst.PlayerInfo.Campaign.UpdateFrom(ro.Value as RocCampaignQuest);
                    GameMng.Inst.MissionInfo.FloorMng.UpdateFrom(ro.Value as RocCampaignQuest);
                    isProcessed = true;
                    break;
                case ServerClassCode.RocCampaignActivityList:
                    // Tells campaign data whether this list answers a log fetch or a list fetch.
                    GameMng.Inst.PlayerInfo.Campaign.UpdateFrom(m_CampaignActivityLog, ro.Value as RocCampaignActivityList);
                    isProcessed = true;
                    break;
				case ServerClassCode.RocCampaignTeam:
					GameMng.Inst.PlayerInfo.Campaign.UpdateFrom(ro.Value as RocCampaignTeam);
                    isProcessed = true;
                    break;
				// Team members are not applied, but may still send a change event below.
				case ServerClassCode.RocCampaignTeamMember:
                    break;
                
                /** アイコンの情報 **/
                case ServerClassCode.RocIconList:
                    GameMng.Inst.PlayerInfo.Icon.UpdateFrom(ro.Value as RocIconList);
                    isProcessed = true;
                    break;
                case ServerClassCode.RocIcon:
                    GameMng.Inst.PlayerInfo.Icon.UpdateFrom(ro.Value as RocIcon);
                    isProcessed = true;
                    break;
                
                /** プレイヤー名の情報 **/
                case ServerClassCode.RocPlayernameRecommend:
                    GameMng.Inst.PlayerInfo.UpdateFrom(ro.Value as RocPlayernameRecommend);
                    isProcessed = true;
                    break;
                
                /** ショップの情報 **/
                case ServerClassCode.RocCoinShopList:
                    GameMng.Inst.PlayerInfo.Shop.UpdateFrom(ro.Value as RocCoinShopList);
                    isProcessed = true;
                    break;
                case ServerClassCode.RocCoinShop:
                    GameMng.Inst.PlayerInfo.Shop.UpdateFrom(ro.Value as RocCoinShop);
                    isProcessed = true;
                    break;

                case ServerClassCode.RocMedalShopList:
                    GameMng.Inst.MedalMng.UpdateFrom(ro.Value as RocMedalShopList);
                    isProcessed = true;
                    break;
                case ServerClassCode.RocMedalShop:
                    GameMng.Inst.MedalMng.UpdateFrom(ro.Value as RocMedalShop);
                    isProcessed = true;
                    break;

                case ServerClassCode.RocColosseumRankingList:
                    GameMng.Inst.ColosseumMng.UpdateFrom(ro.Value as RocColosseumRankingList);
                    isProcessed = true;
                    break;
                
                /** コイン預かりの情報 **/
                case ServerClassCode.RocCoinDepositList:
                    GameMng.Inst.PlayerInfo.CoinDeposit.UpdateFrom(ro.Value as RocCoinDepositList);
                    isProcessed = true;
                    break;
                
                /** マモノ交配の情報 **/
                case ServerClassCode.RocEquip:
                    GameMng.Inst.PlayerInfo.Equip.UpdateFrom(ro.Value as RocEquip);
                    isProcessed = true;
                    break;
                case ServerClassCode.RocEquipList:
                    // Passes the remove flag and then resets it, so only the first equip list
                    // after a dispose sees true.
                    GameMng.Inst.PlayerInfo.Equip.UpdateFrom(ro.Value as RocEquipList, m_RemoveEquips);
                    m_RemoveEquips = false;
                    isProcessed = true;
                    break;
                case ServerClassCode.RocEquipLevelup:
                    GameMng.Inst.PlayerInfo.Equip.UpdateFrom(ro.Value as RocEquipLevelup);
                    isProcessed = true;
                    break;

                /** カード交配の情報 **/
                case ServerClassCode.RocCardScrap:
                    GameMng.Inst.PlayerInfo.UpdateFrom(ro.Value as RocCardScrap);
                    isProcessed = true;
                    break;

                case ServerClassCode.RocCardEquip:
                    GameMng.Inst.PlayerInfo.UpdateFrom(ro.Value as RocCardEquip);
                    isProcessed = true;
                    break;

                case ServerClassCode.RocCoinBonusEvent:
                    GameMng.Inst.PlayerInfo.CoinBonusEvent.UpdateFrom(ro.Value as RocCoinBonusEvent);
                    isProcessed = true;
                    break;

                case ServerClassCode.RocHuntRetryGet:
                    GameMng.Inst.PlayerInfo.UpdateFrom(ro.Value as RocHuntRetryGet);
                    isProcessed = true;
                    break;
                
                /** マルチプレイの情報 **/
                case ServerClassCode.RocPlayerAmmunition:
                    // All multiplay objects go to MultiPlayInfo through type-specific overloads.
                    GameMng.Inst.MultiPlayInfo.UpdateFrom(ro.Value as RocPlayerAmmunition);
                    isProcessed = true;
                    break;
                case ServerClassCode.RocMultiplayPlayerSync:
                    GameMng.Inst.MultiPlayInfo.UpdateFrom(ro.Value as RocMultiplayPlayerSync);
                    isProcessed = true;
                    break;
                case ServerClassCode.RocMultiplayMainmenu:
                    GameMng.Inst.MultiPlayInfo.UpdateFrom(ro.Value as RocMultiplayMainmenu);
                    isProcessed = true;
                    break;
                case ServerClassCode.RocMultiplayStart:
                    GameMng.Inst.MultiPlayInfo.UpdateFrom(ro.Value as RocMultiplayStart);
                    isProcessed = true;
                    break;
                case ServerClassCode.RocMultiplayResult:
                    GameMng.Inst.MultiPlayInfo.UpdateFrom(ro.Value as RocMultiplayResult);
                    isProcessed = true;
                    break;
                case ServerClassCode.RocMultiplayRoomList:
                    GameMng.Inst.MultiPlayInfo.UpdateFrom(ro.Value as RocMultiplayRoomList);
                    isProcessed = true;
                    break;
                case ServerClassCode.RocMultiplayRoom:
                    GameMng.Inst.MultiPlayInfo.UpdateFrom(ro.Value as RocMultiplayRoom);
                    isProcessed = true;
                    break;
                case ServerClassCode.RocMultiplayRoomPhotonList:
                    GameMng.Inst.MultiPlayInfo.UpdateFrom(ro.Value as RocMultiplayRoomPhotonList);
                    isProcessed = true;
                    break;
                case ServerClassCode.RocMultiplayRoomPhoton:
                    GameMng.Inst.MultiPlayInfo.UpdateFrom(ro.Value as RocMultiplayRoomPhoton);
                    isProcessed = true;
                    break;
                case ServerClassCode.RocMultiplayTokenGenerate:
                    GameMng.Inst.MultiPlayInfo.UpdateFrom(ro.Value as RocMultiplayTokenGenerate);
                    isProcessed = true;
                    break;

                // Unlisted codes change no cache, but the change event check below still runs for
                // them.
                default:
                    break;
                }
                
                // 通知を伴うオブジェクトが確認できていれば、イベント送信
                ISendChangeEvent changeObj = ro.Value as ISendChangeEvent;
                if (changeObj != null) {
                    changeObj.SendChangeEvent();
                }
            }
        }
    }
}
