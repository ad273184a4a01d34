/*
 * Wraps the hunt-related server calls. Each public method builds a request object from a
 * NetCommand, fills its fields from the arguments or from shared game state, sends it with
 * ConnectToServer, and reports the outcome to the caller's callback, usually as !res.IsError. The
 * hunt-end path does the most work: the short overload reads quest or campaign ids from the
 * running quest check, and the full overload turns the per-card results into parallel CSV fields,
 * counts carrier supply bombs and maps the result code to an EErrType. The class keeps no fields,
 * and each callback runs only when its response arrives.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

using ZALDENEX.Net;



public class ZALDENEXNetAPIHunt
{
    /// <summary>
    /// Coarse class of a hunt-end outcome, produced by GetErrorType; eNone covers success and every
    /// result code that is not mapped explicitly.
    /// </summary>
    public enum EErrType
    {
        eNone,

        //バージョン不一致
        eAppUpdate,

        //メモリキャッシュが消え時
        eMemCache,
    }


    public ZALDENEXNetAPIHunt()
    {
    }

    /// <summary>
    /// The callback gets only a success flag; the list data itself is not passed back through it.
    /// </summary>
    public void RequestHuntGetList( System.Action<bool> didLoad )
    {
        ReqApiHuntGetList req          = NetCommand.REQ_API_HUNT_GET_LIST.ToRequest() as ReqApiHuntGetList;
        req.ConnectToServer( (res) =>
                             {
                                 didLoad( !res.IsError );
                             } );
    }

    /// <summary>
    /// huntType is sent as its int value in use_type. The callback receives the raw ResultCode
    /// alongside the flag, even on success, so the caller can tell failure causes apart.
    /// </summary>
    public void RequestStart( int huntTemplateId, ServerDefine huntType, int itemIndex, System.Action<bool, ServerResultCode> didLoad )
    {
        ReqApiHuntStart req    = NetCommand.REQ_API_HUNT_START.ToRequest() as ReqApiHuntStart;
        req.hunt_id            = huntTemplateId;
        req.use_type           = (int)huntType;
        req.ticket_item_index  = itemIndex;
        req.ConnectToServer( (res) =>
                             {
                                 didLoad( !res.IsError, res.ResultCode );
                             } );
    }

    /// <summary>
    /// Resolves the quest ids, then delegates to the full overload. All three ids stay 0 when no
    /// HRQuestCheck is found or it is not executing. For a campaign quest, campaignID and
    /// campaignTmplID are filled and questTmplID stays 0; otherwise only questTmplID is set.
    /// </summary>
    public void RequestHuntEnd(int stageIdx, 
                               ArrayList huntCardInfoAry, 
                               SendHuntInfo info, 
                               int[] casinoSlotList,
                               int huntTime,
                               int[] lotList,
                               System.Action<bool, EErrType> didLoad)
    {
        int questTmplID = 0;
        int campaignID = 0;
        int campaignTmplID = 0;
        HRQuestCheck qCheck = HRQuestCheck.Find();
        if( qCheck != null && qCheck.isExec )
        {
            if( qCheck.QuestInfo.IsCampaign )
            {
                // The cast relies on IsCampaign being true only for CampaignQuestInfo instances.
                CampaignQuestInfo cInfo = (CampaignQuestInfo)qCheck.QuestInfo;
                campaignID                  = cInfo.CampaignID;
                campaignTmplID = cInfo.ID;
            }
            else
            {
                questTmplID = qCheck.QuestInfo.ID;
            }
        }

        // Mind the argument order: campaignID feeds campaignTemplateId and campaignTmplID feeds
        // campaignQuestTemplateId.
        RequestHuntEnd( stageIdx, huntCardInfoAry, info, casinoSlotList, questTmplID, campaignID, campaignTmplID, huntTime, lotList, didLoad );
    }

    public void RequestHuntEnd(int stageIdx, 
                               ArrayList huntCardInfoAry, 
                               SendHuntInfo info, 
                               int[] casinoSlotList,
                               int questTemplateId, 
                               int campaignTemplateId, 
                               int campaignQuestTemplateId,
                               int huntTime,
                               int[] lotList,
                               System.Action<bool, EErrType> didLoad)
    {
        ReqApiHuntEnd req = NetCommand.REQ_API_HUNT_END.ToRequest() as ReqApiHuntEnd;

        // Four parallel arrays share the index order of huntCardInfoAry, so entry i of every CSV
        // describes the same card. Every element must be a HuntCardGetInfo or the casts throw. An
        // empty list yields four empty arrays.
        int[] cardIdxAry = new int[huntCardInfoAry.Count];
        int[] typeAry    = new int[huntCardInfoAry.Count];
        int[] statusAry  = new int[huntCardInfoAry.Count];
        int[] timeAry    = new int[huntCardInfoAry.Count];
        for( int idx = 0; idx < cardIdxAry.Length; ++idx )
        {
            cardIdxAry[idx] = ((HuntCardGetInfo)huntCardInfoAry[idx]).HuntCardInfo.Index;
            typeAry[idx]    = (int)((HuntCardGetInfo)huntCardInfoAry[idx]).ResultType;
            statusAry[idx]  = ((HuntCardGetInfo)huntCardInfoAry[idx]).ResultStatus;
            timeAry[idx]    = ((HuntCardGetInfo)huntCardInfoAry[idx]).GetHuntTime;
        }


        // The bomb count is computed only for the carrier stage; every other stage sends 0. For
        // lotList entries whose supply types are 3, 1, 3 while HuntInfo.Stage is 3, the count is
        // 2. If Stage is not 3, the count stays 0 whatever the types.
        int cntCarrierBom = 0;
        switch( (HuntDefine.EStage)stageIdx )
        {
            case HuntDefine.EStage.eCarrier:

                for( int idx = 0; idx < lotList.Length; ++idx )
                {
                    var carrierSupApi = ZALDENEXApp.SharedInstance.ParamManager.GetTmCarrierSupplyList( lotList[idx] );
                    if( GameMng.Inst.HuntInfo.Stage == 3 && carrierSupApi.type == 3 )
                    {
                        ++cntCarrierBom;
                    }
                }

                break;
        }




        // hunt_id comes from the id stored on GameMng when the hunt started, not from any argument
        // of this method.
        req.hunt_id               = GameMng.Inst.HuntInfo.StartHuntTempleteID;
        req.card_index_list_csv   = ZALDENEXNetAPI.IdxAryToString( cardIdxAry );
        req.count_missshot        = info.MissShotCnt;
        req.count_damage          = info.DmgCnt;
        req.count_gimmick         = info.GimmickCnt;
        req.count_10sec           = info.BonusCnt;
        req.count_break           = info.BreakCnt;
        req.quest_template_id     = questTemplateId;
        req.campaign_template_id  = campaignTemplateId;
        req.campaign_quest_id     = campaignQuestTemplateId;

        // The casino counters and the drum stop list are sent next to the regular battle counters
        // in the same request.
        req.count_quickreload     = info.CasinoReloadCnt;
        req.count_addtime         = info.CasinoBonusCnt;
        req.drum_stop_list_csv    = ZALDENEXNetAPI.IdxAryToString( casinoSlotList );

        req.result_type_list_csv        = ZALDENEXNetAPI.IdxAryToString( typeAry );
        req.result_status_list_csv      = ZALDENEXNetAPI.IdxAryToString( statusAry );
        req.hunt_timer                  = huntTime;
        req.get_timer_list_csv          = ZALDENEXNetAPI.IdxAryToString(timeAry);

        req.count_bom                   = cntCarrierBom;

        req.supply_lot_index_list_csv   = ZALDENEXNetAPI.IdxAryToString(lotList);


        req.ConnectToServer((res) =>
                            {
                                // GetErrorType is called on every response, so on success errType
                                // is normally eNone.
                                EErrType errType = GetErrorType( (int)res.ResultCode );
                                didLoad(!res.IsError, errType);
                            });
    }

    public void RequestViewMovie( int huntTempleteID, System.Action<bool> didLoad )
    {
        ReqApiHuntMoviePlay req = NetCommand.REQ_API_HUNT_MOVIE_PLAY.ToRequest() as ReqApiHuntMoviePlay;
        req.hunt_id = huntTempleteID;

        req.ConnectToServer((res) =>
        {
            didLoad(!res.IsError);
        });
    }

    public void RequestCompletedFeverEffect( HuntStageInfo[] infoList, System.Action<bool> didEnd )
    {
        // With a null or empty list, no request is sent and didEnd is invoked synchronously with
        // true.
        if( infoList == null || infoList.Length == 0 )
        {
            didEnd.Invoke( true );
            return;
        }

        ReqApiHuntfeverEffect req = NetCommand.REQ_API_HUNTFEVER_EFFECT.ToRequest() as ReqApiHuntfeverEffect;
        // One HuntID is collected per stage info, in array order, for the CSV field.
        List<int> idAry = new List<int>();
        for( int i = 0; i < infoList.Length; ++i )
        {
            idAry.Add( infoList[i].HuntID );
        }
        req.hunt_template_id_list_csv = ZALDENEXNetAPI.IdxAryToString( idAry.ToArray() );

        req.ConnectToServer( (res) =>
                             {
                                 didEnd( !res.IsError );
                             } );
    }

    public void RequestHuntRetryGet(System.Action<bool> didLoad)
    {
        ReqApiHuntRetryGet req = NetCommand.REQ_API_HUNT_RETRY_GET.ToRequest() as ReqApiHuntRetryGet;

        // ネットワークエラーダイアログ出ない
        ZALDENEXNetManager.SharedInstance.IsForceNoDispServerErrorDialog = true;
        // The shared manager flag was set just before this call so that this exchange shows no
        // server error dialog.
        req.ConnectToServer((res) =>
        {
            // The flag is restored before didLoad runs, so the caller's own handling runs with
            // dialogs enabled again.
            ZALDENEXNetManager.SharedInstance.IsForceNoDispServerErrorDialog = false;
            didLoad(!res.IsError);
        });
    }

    /// <summary>
    /// The template id and token are read from PlayerInfo at call time. The whole NetResponse is
    /// handed back so the caller can read the result objects.
    /// </summary>
    public void RequestHuntRetryStart(System.Action<bool, NetResponse> didLoad)
    {
        ReqApiHuntRetryStart req = NetCommand.REQ_API_HUNT_RETRY_START.ToRequest() as ReqApiHuntRetryStart;

        req.hunt_id = GameMng.Inst.PlayerInfo.HuntRetryTemplateID;
        req.retry_token = GameMng.Inst.PlayerInfo.HuntRetryToken;
        req.ConnectToServer((res) =>
        {
            didLoad(!res.IsError, res);
        });
    }

    public void RequestHuntRetryCancel(System.Action<bool> didLoad)
    {
        ReqApiHuntRetryCancel req = NetCommand.REQ_API_HUNT_RETRY_CANCEL.ToRequest() as ReqApiHuntRetryCancel;
        // Cancel sends the same template id and token pair as retry start.
        req.hunt_id = GameMng.Inst.PlayerInfo.HuntRetryTemplateID;
        req.retry_token = GameMng.Inst.PlayerInfo.HuntRetryToken;

        req.ConnectToServer((res) =>
        {
            didLoad(!res.IsError);
        });
    }

    /// <summary>
    /// ERR_VER_OTHER maps to eAppUpdate and ERROR_MEM_GET_SESSION maps to eMemCache. Every other
    /// code, success included, falls through to eNone.
    /// </summary>
    private EErrType GetErrorType(int resultCode)
    {
        switch( (ServerResultCode)resultCode )
        {
            case ServerResultCode.ERR_VER_OTHER:
                return EErrType.eAppUpdate;

            case ServerResultCode.ERROR_MEM_GET_SESSION:
                return EErrType.eMemCache;
        }

        return EErrType.eNone;
    }

}
