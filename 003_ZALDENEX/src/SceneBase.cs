/*
 * Common setup for scenes. On Awake it clears the card texture loader, resets the button-pressed
 * flag, registers itself as the current scene and finds the UI camera and root panel.
 * CheckNextScene decides whether to resume a mission quest or hand control to the caller.
 * SaveAtlasLoader loads an atlas through an attached AtlasLoader while the loading view is locked,
 * and calls back in every case.
 */
using System;
using UnityEngine;

public class SceneBase : MonoBehaviour
{
    public GameObject UIBase { get; protected set; }
    public Camera UICam { get; protected set; }

    public GameObject POPUP_WND;

    public GameObject INFO_BAR;
    public GameObject EVENT_STAGE;

    public GameObject EVENT_SHAKE_OBJECT;

    protected void InitScene()
    {
        GameMng.Inst.Scene = this;
        SearchUIBase();
        AppMng.Inst.GraphicsMng.Fade.SetDepth();

        if (ZALDENEXApp.IsReady)
        {
            // While the UI asset pack reports isLoad, the component starts disabled so Unity skips
            // its Update; this is checked only once the app is ready.
            enabled = !ZALDENEXApp.SharedInstance.ItemIconAssets.UIAssets.isLoad;
        }
    }

    protected void CheckNextScene(Action didNext)
    {
        AppMng.Inst.CheckSceneInvalidOnce = true;

        if (AppMng.Inst.PreScene == Define.EScene.eMission)
        {
            QuestInfo info = null;

            if (GameMng.Inst.MissionInfo.IsCampaignQuest)
            {
                info = GameMng.Inst.PlayerInfo.Campaign.GetExecQuestByType(QuestDefine.EType.eMission);
            }
            else
            {
                info = QuestInfoMng.Inst.GetQuestFromMissionScene();
            }
            if (info != null)
            {
                // A quest found by lookup is resumed only if it is the same run the mission
                // executed, matching both ID and start date.
                if (info.ID != GameMng.Inst.MissionInfo.ExecedQuestID || info.StartDate != GameMng.Inst.MissionInfo.ExecedQuestStartDate)
                {
                    info = null;
                }
            }

            if(info != null)
            {
                // If the start fails, nothing further is called here, so neither a scene change
                // nor didNext happens.
                GameMng.Inst.MissionInfo.StartQuestFromHome(
                        info,
                        (success) =>
                        {
                            if (success)
                            {
                                AppMng.Inst.SetNextScene(Define.EScene.eMission);
                            }
                        }
                    );
            }
            else
            {
                didNext();
            }
        }
        else
        {
            didNext();
        }
    }

    protected virtual void Awake()
    {
        AppMng.Inst.GraphicsMng.ClearCardTexLoader();

        InputMng.IsButtonPressed = false;
        InitScene();
    }

    private void SearchUIBase()
    {
        UIRoot[] objs = (UIRoot[])FindObjectsOfType(typeof(UIRoot));
        // Takes the first UIRoot whose UICamera is not on the Fade layer and has a UIPanel below
        // it. UICam can be set from a root without a panel and then replaced by a later one.
        foreach (UIRoot obj in objs)
        {
            UICamera chd = obj.GetComponentInChildren<UICamera>();
            if (chd == null)
            {
                continue;
            }
            if (chd.gameObject.layer == LayerMask.NameToLayer("Fade"))
            {
                // フェードは飛ばす
                continue;
            }

            UICam = chd.GetComponent<Camera>();

            UIPanel pnl = chd.GetComponentInChildren<UIPanel>();
            if (pnl == null)
            {
                continue;
            }

            UIBase = pnl.gameObject;

            break;
        }
    }

    protected void SaveAtlasLoader(string fileName, Action didLoad)
    {
        // Unity's overloaded equality makes this true once the component is destroyed; the
        // callback still runs so callers waiting on it continue.
        if (this == null)
        {
            if (didLoad != null)
            {
                didLoad();
            }
            return;
        }

        AtlasLoader aloader = GetComponent<AtlasLoader>();
        if (aloader != null && !string.IsNullOrEmpty(fileName))
        {
            View_NowLoading.SharedInstance.IsVisibleLock = true;

            aloader._isClearOnDestroy = false;
            // The success flag is ignored: didLoad runs after any load, before the loading view is
            // unlocked.
            aloader.Load(fileName, (success) =>
                {
                    if (didLoad != null)
                    {
                        didLoad();
                    }
                    View_NowLoading.SharedInstance.IsVisibleLock = false;
                }
            );
        }
        else if (didLoad != null)
        {
            didLoad();
        }
    }
}
