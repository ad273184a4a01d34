/*
 * Wraps the campaign server requests. Each one builds a typed request from its NetCommand, fills
 * its fields and calls ConnectToServer with a callback that reports the outcome to the caller's
 * didLoad. The public methods read the campaign template id, and where needed the team index, from
 * GameMng.Inst.PlayerInfo.Campaign when they are called, then forward to private overloads that
 * take these values explicitly. That player state must therefore describe the intended campaign
 * before any call. The three mission-progress requests route their response through
 * ClearedCampaign, which may show a dialog and wait for it before the caller is told anything.
 */
using System;
using ZALDENEX.Net;

public class ZALDENEXNetAPICampaign
{
    public ZALDENEXNetAPICampaign()
    {
    }

    //// キャンペーン取得
    public void RequestCampaignGet(bool dialog, Action<bool> didLoad)
    {
        // When dialog is false, both suppression flags on the shared net manager are raised before
        // the request and lowered again in the callback. This hides the server-error and error
        // dialogs only around this request.
        if (dialog == false)
        {
            ZALDENEXNetManager.SharedInstance.IsForceNoDispServerErrorDialog = true;
            ZALDENEXNetManager.SharedInstance.IsNoDisplayErrorDialog = true;
        }

        ReqApiCampaignGet req = NetCommand.REQ_API_CAMPAIGN_GET.ToRequest() as ReqApiCampaignGet;
        req.ConnectToServer((res) =>
        {
            // The flags are lowered before CheckError runs, so the didLoad handlers below already
            // run with dialogs allowed again.
            if (dialog == false)
            {
                ZALDENEXNetManager.SharedInstance.IsForceNoDispServerErrorDialog = false;
                ZALDENEXNetManager.SharedInstance.IsNoDisplayErrorDialog = false;
            }
            ZALDENEXNetAPI.CheckError(res,
                () =>
                {
                    didLoad.Invoke(false);
                },
                () =>
                {
                    // In the continue case the local campaign data is cleared, yet the call still
                    // reports true. The caller therefore treats it as a finished load, not a
                    // failure.
                    GameMng.Inst.PlayerInfo.Campaign.Clear();
                    didLoad.Invoke(true);
                },
                () =>
                {
                    didLoad.Invoke(true);
                });
        });
    }

    //// キャンペーン新規登録
    public void RequestCampaignRegister(Action<bool> didLoad)
    {
        // Like every public wrapper below, this reads TemplateID at the moment of the call, not
        // when the response arrives.
        RequestCampaignRegister(GameMng.Inst.PlayerInfo.Campaign.TemplateID, didLoad);
    }

    //// キャンペーン参加
    public void RequestCampaignJoin(Action<bool> didLoad)
    {
        RequestCampaignJoin(GameMng.Inst.PlayerInfo.Campaign.TemplateID, didLoad);
    }
    
    //// キャンペーンの読み始め
    public void RequestCampaignSetStartRead(Action<bool> didLoad)
    {
        RequestCampaignSetStartRead(GameMng.Inst.PlayerInfo.Campaign.TemplateID, didLoad);
    }

    //// キャンペーンの読み終え
    public void RequestCampaignSetCloseRead(Action<bool> didLoad)
    {
        RequestCampaignSetCloseRead(GameMng.Inst.PlayerInfo.Campaign.TemplateID, didLoad);
    }

    //// 活動記録取得(最新)
    public void RequestCampaignGetActivityLogFirst(Action<bool> didLoad)
    {
        // Asks for one entry starting at offset 0 of the current team's activity log, using the
        // team index stored in player info.
        RequestCampaignGetActivityLog(GameMng.Inst.PlayerInfo.Campaign.TemplateID, GameMng.Inst.PlayerInfo.Campaign.TeamIndex, 0, 1, didLoad);
    }

    //// 活動記録取得
    public void RequestCampaignGetActivityLog(int ofs, int cnt, Action<bool> didLoad)
    {
        // ofs and cnt are passed to the server unchanged. The template id and team index come from
        // player info, as in the other wrappers.
        RequestCampaignGetActivityLog(GameMng.Inst.PlayerInfo.Campaign.TemplateID, GameMng.Inst.PlayerInfo.Campaign.TeamIndex, ofs, cnt, didLoad);
    }
    
    //// 班メニュー情報取得
    public void RequestCampaignGetActivityList(Action<bool> didLoad)
    {
        RequestCampaignGetActivityList(GameMng.Inst.PlayerInfo.Campaign.TemplateID, didLoad);
    }

    //// クエスト一覧取得
    public void RequestCampaignGetQuestList(Action<bool> didLoad)
    {
        RequestCampaignGetQuestList(GameMng.Inst.PlayerInfo.Campaign.TemplateID, didLoad);
    }

    //// クエストのミッション情報取得
    public void RequestCampaignGetMissionInfo(int campaignQuestID, int campaignMissionID, Action<bool> didLoad)
    {
        // The quest and mission ids come from the caller, and only the template id is taken from
        // player info.
        RequestCampaignGetMissionInfo(GameMng.Inst.PlayerInfo.Campaign.TemplateID, campaignQuestID, campaignMissionID, didLoad);
    }

    //// クエストの読み終え
    public void RequestCampaignSetQuestRead(int campaignQuestID, Action<bool> didLoad)
    {
        RequestCampaignSetQuestRead(GameMng.Inst.PlayerInfo.Campaign.TemplateID, campaignQuestID, didLoad);
    }

    //// キャンペーンの完了確認
    public void RequestCampaignSetCompleteRead(Action<bool> didLoad)
    {
        RequestCampaignSetCompleteRead(GameMng.Inst.PlayerInfo.Campaign.TemplateID, didLoad);
    }

    //// クエスト中断
    public void RequestCampaignSuspendQuest(int campaignQuestID, Action<bool> didLoad)
    {
        RequestCampaignSuspendQuest(GameMng.Inst.PlayerInfo.Campaign.TemplateID, campaignQuestID, didLoad);
    }

    //// クエスト開始
    public void RequestCampaignStartQuest(int campaignQuestID, Action<bool> didLoad)
    {
        RequestCampaignStartQuest(GameMng.Inst.PlayerInfo.Campaign.TemplateID, campaignQuestID, didLoad);
    }

    //// クエスト報酬受け取り
    public void RequestCampaignGainQuestReward(int campaignQuestID, Action<bool> didLoad)
    {
        RequestCampaignGainQuestReward(GameMng.Inst.PlayerInfo.Campaign.TemplateID, campaignQuestID, didLoad);
    }

    //// キャンペーン進行(準備からフロアを歩くまで)
    public void RequestCampaignMissionStep(int campaignQuestID, int campaignMissionID, MissionFloorArea.EBranchDir dir, Action<bool, bool> didLoad)
    {
        // The branch direction enum is cast to its integer value and sent as the junction field.
        // The second flag given to didLoad reports a connection error, as decided by
        // ClearedCampaign.
        RequestCampaignMissionStep(GameMng.Inst.PlayerInfo.Campaign.TemplateID, campaignQuestID, campaignMissionID, (int)dir, didLoad);
    }

    //// キャンペーン進行(壁越しイベントの進行)
    public void RequestCampaignMissionProcess(int campaignQuestID, int campaignMissionID, bool isRight, bool success, bool use, Action<bool, bool> didLoad)
    {
        // Each bool is sent as 1 or 0. For example, isRight true, success false and use true
        // become direction 1, success 0 and use 1.
        RequestCampaignMissionProcess(GameMng.Inst.PlayerInfo.Campaign.TemplateID, campaignQuestID, campaignMissionID, isRight ? 1 : 0, success ? 1 : 0, use ? 1 : 0, didLoad);
    }

    //// キャンペーン進行(開幕ハプニングルーム)
    public void RequestCampaignMissionEnter(int campaignQuestID, int campaignMissionID, int roomIndex, Action<bool, bool> didLoad)
    {
        // The room index is sent unchanged. As with the other mission calls, didLoad gets a
        // success flag and a connection-error flag.
        RequestCampaignMissionEnter(GameMng.Inst.PlayerInfo.Campaign.TemplateID, campaignQuestID, campaignMissionID, roomIndex, didLoad);
    }

    //// キャンペーンのチーム情報
    public void RequestCampaignGetTeam(int campaignQuestId, Action<bool> didLoad)
    {
        // Combines the caller's quest id with the template id and team index taken from player
        // info.
        RequestCampaignGetTeam(GameMng.Inst.PlayerInfo.Campaign.TemplateID, campaignQuestId, GameMng.Inst.PlayerInfo.Campaign.TeamIndex, didLoad);
    }



    private void RequestCampaignRegister(int campaignTemplateID, Action<bool> didLoad)
    {
        ReqApiCampaignRegister req = NetCommand.REQ_API_CAMPAIGN_REGISTER.ToRequest() as ReqApiCampaignRegister;
        req.campaign_template_id = campaignTemplateID;

        req.ConnectToServer((res) =>
        {
            // As in most private requests here, success is just !res.IsError. There is no
            // CheckError sorting and no change to the dialog flags.
            didLoad.Invoke(!res.IsError);
        });
    }

    private void RequestCampaignJoin(int campaignTemplateID, Action<bool> didLoad)
    {
        ReqApiCampaignJoin req = NetCommand.REQ_API_CAMPAIGN_JOIN.ToRequest() as ReqApiCampaignJoin;
        req.campaign_template_id = campaignTemplateID;

        req.ConnectToServer((res) =>
        {
            didLoad.Invoke(!res.IsError);
        });
    }

    private void RequestCampaignSetStartRead(int campaignTemplateID, Action<bool> didLoad)
    {
        ReqApiCampaignSetStartRead req = NetCommand.REQ_API_CAMPAIGN_SET_START_READ.ToRequest() as ReqApiCampaignSetStartRead;
        req.campaign_template_id = campaignTemplateID;

        req.ConnectToServer((res) =>
        {
            didLoad.Invoke(!res.IsError);
        });
    }

    private void RequestCampaignSetCloseRead(int campaignTemplateID, Action<bool> didLoad)
    {
        ReqApiCampaignSetCloseRead req = NetCommand.REQ_API_CAMPAIGN_SET_CLOSE_READ.ToRequest() as ReqApiCampaignSetCloseRead;
        req.campaign_template_id = campaignTemplateID;

        req.ConnectToServer((res) =>
        {
            didLoad.Invoke(!res.IsError);
        });
    }

    private void RequestCampaignGetActivityLog(int campaignTemplateID, int teamIndex, int offset, int count, Action<bool> didLoad)
    {
        ReqApiCampaignGetActivityLog req = NetCommand.REQ_API_CAMPAIGN_GET_ACTIVITY_LOG.ToRequest() as ReqApiCampaignGetActivityLog;
        req.campaign_template_id = campaignTemplateID;
        req.team_index = teamIndex;
        req.offset = offset;
        // offset and count reach the server exactly as given, and no range check is made here.
        req.count = count;

        req.ConnectToServer((res) =>
        {
            didLoad.Invoke(!res.IsError);
        });
    }

    private void RequestCampaignGetActivityList(int campaignTemplateID, Action<bool> didLoad)
    {
        ReqApiCampaignGetActivityList req = NetCommand.REQ_API_CAMPAIGN_GET_ACTIVITY_LIST.ToRequest() as ReqApiCampaignGetActivityList;
        req.campaign_template_id = campaignTemplateID;

        // Unlike in RequestCampaignGet, only the forced server-error flag is raised, and it is
        // raised whenever this runs. It is lowered in the callback before didLoad is invoked.
        ZALDENEXNetManager.SharedInstance.IsForceNoDispServerErrorDialog = true;
        req.ConnectToServer((res) =>
        {
            ZALDENEXNetManager.SharedInstance.IsForceNoDispServerErrorDialog = false;
            didLoad.Invoke(!res.IsError);
        });
    }

    private void RequestCampaignGetQuestList(int campaignTemplateID, Action<bool> didLoad)
    {
        ReqApiCampaignGetQuestList req = NetCommand.REQ_API_CAMPAIGN_GET_QUEST_LIST.ToRequest() as ReqApiCampaignGetQuestList;
        req.campaign_template_id = campaignTemplateID;
        
        req.ConnectToServer((res) =>
        {
            // Unlike the plain !res.IsError pattern, CheckError lets the continue case report
            // true.
            ZALDENEXNetAPI.CheckError(res, 
                () =>
                {
                    // エラーは終了。
                    didLoad.Invoke(false);
                },
                () =>
                {
                    //無視はエラーで終了させない。ダイアログは出ないが、一度スタートダッシュメッセージまで戻る。
                    didLoad.Invoke(true);
                },
                () =>
                {
                    // 通信Ok
                    didLoad.Invoke(true);
                });
        });
    }

    private void RequestCampaignGetMissionInfo(int campaignTemplateID, int campaignQuestID, int campaignMissionID, Action<bool> didLoad)
    {
        ReqApiCampaignGetMissionInfo req = NetCommand.REQ_API_CAMPAIGN_GET_MISSION_INFO.ToRequest() as ReqApiCampaignGetMissionInfo;
        req.campaign_template_id = campaignTemplateID;
        req.campaign_quest_id = campaignQuestID;
        req.campaign_mission_id = campaignMissionID;

        req.ConnectToServer((res) =>
        {
            didLoad.Invoke(!res.IsError);
        });
    }

    private void RequestCampaignSetQuestRead(int campaignTemplateID, int campaignQuestID, Action<bool> didLoad)
    {
        ReqApiCampaignSetQuestRead req = NetCommand.REQ_API_CAMPAIGN_SET_QUEST_READ.ToRequest() as ReqApiCampaignSetQuestRead;
        req.campaign_template_id = campaignTemplateID;
        req.campaign_quest_id = campaignQuestID;

        req.ConnectToServer((res) =>
        {
            didLoad.Invoke(!res.IsError);
        });
    }

    private void RequestCampaignSetCompleteRead(int campaignTemplateID, Action<bool> didLoad)
    {
        ReqApiCampaignSetCompleteRead req = NetCommand.REQ_API_CAMPAIGN_SET_COMPLETE_READ.ToRequest() as ReqApiCampaignSetCompleteRead;
        req.campaign_template_id = campaignTemplateID;

        req.ConnectToServer((res) =>
        {
            didLoad.Invoke(!res.IsError);
        });
    }

    private void RequestCampaignStartQuest(int campaignTemplateID, int campaignQuestID, Action<bool> didLoad)
    {
        ReqApiCampaignStartQuest req = NetCommand.REQ_API_CAMPAIGN_START_QUEST.ToRequest() as ReqApiCampaignStartQuest;
        req.campaign_template_id = campaignTemplateID;
        req.campaign_quest_id = campaignQuestID;

        req.ConnectToServer((res) =>
        {
            didLoad.Invoke(!res.IsError);
        });
    }

    private void RequestCampaignSuspendQuest(int campaignTemplateID, int campaignQuestID, Action<bool> didLoad)
    {
        ReqApiCampaignSuspendQuest req = NetCommand.REQ_API_CAMPAIGN_SUSPEND_QUEST.ToRequest() as ReqApiCampaignSuspendQuest;
        req.campaign_template_id = campaignTemplateID;
        req.campaign_quest_id = campaignQuestID;

        req.ConnectToServer((res) =>
        {
            didLoad.Invoke(!res.IsError);
        });
    }

    private void RequestCampaignGainQuestReward(int campaignTemplateID, int campaignQuestID, Action<bool> didLoad)
    {
        ReqApiCampaignGainQuestReward req = NetCommand.REQ_API_CAMPAIGN_GAIN_QUEST_REWARD.ToRequest() as ReqApiCampaignGainQuestReward;
        req.campaign_template_id = campaignTemplateID;
        req.campaign_quest_id = campaignQuestID;

        req.ConnectToServer((res) =>
        {
            didLoad.Invoke(!res.IsError);
        });
    }

    private void RequestCampaignMissionStep(int campaignTemplateID, int campaignQuestID, int campaignMissionID, int junction, Action<bool, bool> didLoad)
    {
        ReqApiCampaignMissionStep req = NetCommand.REQ_API_CAMPAIGN_MISSION_STEP.ToRequest() as ReqApiCampaignMissionStep;
        req.campaign_template_id = campaignTemplateID;
        req.campaign_quest_id = campaignQuestID;
        req.campaign_mission_id = campaignMissionID;
        req.junction = junction;

        req.ConnectToServer((res) =>
        {
            // ClearedCampaign decides when didLoad runs. The success flag still comes from
            // res.IsError, while the second flag is whatever ClearedCampaign passes back.
            ClearedCampaign(res, campaignQuestID, (isConnectErr) =>
            {
                didLoad.Invoke(!res.IsError, isConnectErr);
            });
        });
    }

    private void RequestCampaignMissionProcess(int campaignTemplateID, int campaignQuestID, int campaignMissionID, int direction, int success, int use, Action<bool, bool> didLoad)
    {
        ReqApiCampaignMissionProcess req = NetCommand.REQ_API_CAMPAIGN_MISSION_PROCESS.ToRequest() as ReqApiCampaignMissionProcess;
        req.campaign_template_id = campaignTemplateID;
        req.campaign_quest_id = campaignQuestID;
        req.campaign_mission_id = campaignMissionID;
        req.direction = direction;
        req.success = success;
        req.use = use;

        req.ConnectToServer((res) =>
        {
            // Shares the cleared-campaign handling with the step and enter requests, so all three
            // notify their caller the same way.
            ClearedCampaign(res, campaignQuestID, (isConnectErr) =>
            {
                didLoad.Invoke(!res.IsError, isConnectErr);
            });
        });
    }

    private void RequestCampaignMissionEnter(int campaignTemplateID, int campaignQuestID, int campaignMissionID, int roomIndex, Action<bool, bool> didLoad)
    {
        ReqApiCampaignMissionEnter req = NetCommand.REQ_API_CAMPAIGN_MISSION_ENTER.ToRequest() as ReqApiCampaignMissionEnter;
        req.campaign_template_id = campaignTemplateID;
        req.campaign_quest_id = campaignQuestID;
        req.campaign_mission_id = campaignMissionID;
        req.room_index = roomIndex;

        req.ConnectToServer((res) =>
        {
            ClearedCampaign(res, campaignQuestID, (isConnectErr) =>
            {
                didLoad.Invoke(!res.IsError, isConnectErr);
            });
        });
    }

    private void ClearedCampaign(NetResponse res, int questId, Action<bool> didClose)
    {
        // For any result code other than ERR_CAMPAIGN_CLEARED, this reports res.IsConnectError at
        // once. For that code, it opens a system OK dialog keyed CAMPAIGN_QUEST_CLEAR_00, filled
        // with the quest's localized title. The caller is told nothing until the player presses
        // OK, and then false is passed as the connection-error flag.
        if (res.ResultCode != ServerResultCode.ERR_CAMPAIGN_CLEARED)
        {
            didClose.Invoke(res.IsConnectError);
            return;
        }

        Dialog_SystemOk wnd = Dialog_SystemOk.Open("CAMPAIGN_QUEST_CLEAR_00", true, true, true);
        wnd.Format(LocalizeName.CampaignQuestTitle(questId));
        wnd.DidOk += () =>
        {
            // The dialog is disposed inside its own OK handler before the caller is notified.
            wnd.Dispose();
            didClose.Invoke(false);
        };
    }

    private void RequestCampaignGetTeam(int campaignTemplateID, int campaignQuestID, int teamIndex, Action<bool> didLoad)
    {
        ReqApiCampaignGetTeam req = NetCommand.REQ_API_CAMPAIGN_GET_TEAM.ToRequest() as ReqApiCampaignGetTeam;
        req.campaign_template_id = campaignTemplateID;
        req.campaign_quest_id = campaignQuestID;
        // The team index comes from player info through the public wrapper, together with the
        // caller's quest id.
        req.team_index = teamIndex;

        req.ConnectToServer((res) =>
        {
            didLoad.Invoke(!res.IsError);
        });
    }
}
