/*
 * Wraps the mission floor calls: fetching the last mission state, stepping to a branch, reporting
 * a floor result and entering a room. Step, process and enter each force a full garbage collection
 * before building the request. They then pass the response to ZALDENEXNetAPI.CheckError, whose
 * three delegates map to (false,false), (false,true) and (true,true). The second flag is false
 * only for the first delegate, so callers must read the first flag to separate the down case from
 * success.
 */
using UnityEngine;


using ZALDENEX.Net;



public class ZALDENEXNetAPIMission
{

    public ZALDENEXNetAPIMission()
    {
    }


    /// <summary>
    /// A plain success-flag wrapper; it does not use CheckError.
    /// </summary>
    public void RequestMissionGetLastInfo( int missionScenarioID, System.Action<bool> didLoad )
    {
        ReqApiMissionGetLastinfo req = NetCommand.REQ_API_MISSION_GET_LASTINFO.ToRequest() as ReqApiMissionGetLastinfo;

        req.mission_scenario_id                 = missionScenarioID;

        req.ConnectToServer( (res) =>
                             {
                                 didLoad( !res.IsError );
                             } );
    }

    /// <summary>
    /// ミッションフロアの分岐情報
    /// STEP2からは引数が前回と異なる場合は巻き戻る（STEP1に戻る）
    /// もう一度STEP2を引数を変えて呼ぶと、調査済みの分岐（巻き戻る前の）情報が取得できる
    /// </summary>
    public void RequestMissionStep( int missionScenarioID, MissionFloorArea.EBranchDir dir, System.Action<bool, bool> didLoad )
    {
        // GC.Collect(2) collects generations 0 through 2 and blocks the calling thread while it
        // runs.
        System.GC.Collect( 2 );
        ReqApiMissionStep req = NetCommand.REQ_API_MISSION_STEP.ToRequest() as ReqApiMissionStep;
        req.mission_scenario_id         = missionScenarioID;
        // The branch direction is sent as its int value in junction.
        req.junction                    = (int)dir;
        req.ConnectToServer((res) =>
                            {
                                ZALDENEXNetAPI.CheckError(res, () =>
                                                          {
                                                              //通常のエラー
                                                              didLoad( false, false);
                                                          }
                                                          ,() =>
                                                          {
                                                              //ダウン判定
                                                              didLoad( false, true );
                                                          }
                                                          , () =>
                                                          {
                                                              // Success sets both flags to true.
                                                              didLoad(true,true);
                                                          } );
                            } );
    }

    /// <summary>
    /// ミッションフロアの結果リクエスト
    /// </summary>
    public void RequestMissionProcess( int missionScenarioID, bool isRight, bool isSuccess, System.Action<bool, bool> didLoad )
    {
        System.GC.Collect( 2 );
        ReqApiMissionProcess req        = NetCommand.REQ_API_MISSION_PROCESS.ToRequest() as ReqApiMissionProcess;

        req.mission_scenario_id         = missionScenarioID;
        // Both booleans are sent as 1 for true and 0 for false.
        req.direction                   = isRight ? 1 : 0;
        req.success                     = isSuccess ? 1 : 0;

        req.ConnectToServer((res) =>
                            {
                                ZALDENEXNetAPI.CheckError(res, () =>
                                                          {
                                                              //通常のエラー
                                                              didLoad( false, false );
                                                          }
                                                          , () =>
                                                          {
                                                              //ダウン判定
                                                              didLoad( false, true );
                                                          }
                                                          , () =>
                                                          {
                                                              // success.
                                                              didLoad( true, true );
                                                          } );
                            } );
    }

    /// <summary>
    /// Uses the same GC step and the same CheckError flag mapping as the step and process calls,
    /// with room_index identifying the room.
    /// </summary>
    public void RequestMissionEnter( int missionScenarioID, int roomIdx, System.Action<bool, bool> didLoad )
    {
        System.GC.Collect( 2 );
        ReqApiMissionEnter req          = NetCommand.REQ_API_MISSION_ENTER.ToRequest() as ReqApiMissionEnter;

        req.mission_scenario_id = missionScenarioID;
        req.room_index          = roomIdx;

        req.ConnectToServer((res) =>
                            {
                                ZALDENEXNetAPI.CheckError(res, () =>
                                                          {
                                                              //通常のエラー
                                                              didLoad( false, false );
                                                          }
                                                          , () =>
                                                          {
                                                              //ダウン判定
                                                              didLoad( false, true );
                                                          }
                                                          , () =>
                                                          {
                                                              // success.
                                                              didLoad( true, true );
                                                          } );
                            } );
    }
}
