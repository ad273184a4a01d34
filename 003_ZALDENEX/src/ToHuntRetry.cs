/*
 * Starts a hunt retry from the server. On success it sets up the hunt state and loads three
 * atlases before switching to the hunt scene. On a retry time-over result it calls the caller's
 * didTimeOver, and on any other failure it reboots the app.
 */
using UnityEngine;
using System;
using ZALDENEX.Net;

public class ToHuntRetry : SceneHomeBase
{
    void Awake()
    {

    }

    public void RequestHuntStart(Action didTimeOver)
    {
        // Server error dialogs are suppressed for this request and re-enabled first thing in the
        // callback, so only this handler reacts to its errors.
        ZALDENEXNetManager.SharedInstance.IsForceNoDispServerErrorDialog = true;

        ZALDENEXNetManager.SharedInstance.NetAPI.Hunt.RequestHuntRetryStart(
            (success, res) =>
            {
                ZALDENEXNetManager.SharedInstance.IsForceNoDispServerErrorDialog = false;

                if (success)
                {
                    HRQuestCheck.Open();

                    // The course constant is chosen by whether HuntRetryCourse is zero.
                    if (GameMng.Inst.PlayerInfo.HuntRetryCourse == 0)
                    {
                        GameMng.Inst.HuntInfo.SetCourse(ServerDefine.ACCOUNT_STATUS_CONSTRAINT);
                    }
                    else
                    {
                        GameMng.Inst.HuntInfo.SetCourse(ServerDefine.ACCOUNT_STATUS_DENIED);
                    }

                    GameMng.Inst.HuntInfo.HuntStart(GameMng.Inst.PlayerInfo.HuntRetryTemplateID);
                    // Retry data is cleared only after HuntStart has read the template ID from it.
                    GameMng.Inst.PlayerInfo.HuntRetryClear();
                    // The next scene is set after the atlas chain finishes loading.
                    SaveAtlasLoader(PrefabRoot.UIHuntScoop, () =>
                    {
                        SaveAtlasLoader(PrefabRoot.UIHuntGimmickScoop, () =>
                        {
                            SaveAtlasLoader(PrefabRoot.UIHuntTutorialCap, () =>
                            {
                                AppMng.Inst.SetNextScene(Define.EScene.eHunt);
                            });
                        });
                    });
                }
                else if (res.ResultCode == ServerResultCode.ERR_HUNT_RETRY_TIME_OVER)
                {
                    didTimeOver();
                }
                else
                {
                    ZALDENEXApp.SharedInstance.Reboot();
                }
            });
    }
}
