/*
 * Title scene that owns one controller per screen and runs at most one of them each frame, chosen
 * by Step, while the controllers keep their own progress in the shared SubStep integer. SetStep
 * switches screens and resets SubStep to 0, so each controller starts at its first state.
 * Assigning Step alone keeps SubStep, which lets a controller resume after a failed scene change.
 * Start creates the controllers, idles in eInit until the app reports startup finished, binds the
 * UI and enters eTitle. CheckAndGoNextScene is the shared exit: it requests hunt retry data and
 * the login campaign reward, then routes to the campaign screen, a tutorial mission, a resumed
 * mission or home.
 */
using UnityEngine;
using ZALDENEX;
using System;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(TUITitle_DebugMenu))]
/// <summary>
/// Titleシーン
/// </summary>
public class SceneTitle : SceneBase
{
    // ステップ
    public enum EStep
    {
        eInit = 0,
        eTitle,
        eStartmodeSelect,
        eNewRegister,
        eChangeDevice,
        eLoginBonus,
        eLoginCampaignBonus,
        eFadeWait,
        eEnd,
    }

    //--------------------------------------------------------------------------------
    private EStep m_Step = EStep.eTitle;

    /// <summary>
    /// Shared by all controllers; each casts it to its own private enum, so its meaning depends on
    /// Step.
    /// </summary>
    private int m_SubStep = 0;

    public TUITitle m_titleView = null;

    public TUINewRegister m_newRegisterView = null;

    public UIInfobar m_infoHUDView = null;

    public RegistPlayerSController m_registPlayerSController = null;

    // 任意のオブジェクト　TUIの親
    public GameObject ScreenRoot = null;

    private StartmodeSelectController m_startmodeSelectController = null;
    private ChangeDeviceSController m_changeDeviceSController = null;
    private LoginBonusSController m_loginBonusSController = null;
    private LoginCampaignController m_loginCampaignController = null;
    private TitleSController m_titleSController = null;

    private TUITitle_DebugMenu m_uiDebugMenuView = null;
    private TUITitle_DebugSelectServer m_uiDebugSelectServer = null;

    /// <summary>
    /// Callback from the latest CheckAndGoNextScene call, handed to every GoNextScene call that
    /// follows it, including after retries.
    /// </summary>
    private System.Action<bool> m_DidNextScene = null;
    /// <summary>
    /// Set only when the campaign gain returns a present; LoginCampaignController reads it through
    /// campaignLoginPresent.
    /// </summary>
    private ZALDENEX.Net.RocPresentInfo m_campaignLoginPresent = null;

    //--------------------------------------------------------------------------------
    //--------------------------------------------------------------------------------

    /// <summary>
    /// ステップ
    /// </summary>
    public EStep Step
    {
        get
        {
            return this.m_Step;
        }
        set
        {
            this.m_Step = value;
        }
    }

    /// <summary>
    /// サブステップ  関数内でのステップ
    /// </summary>
    public int SubStep
    {
        get
        {
            return this.m_SubStep;
        }
        set
        {
            this.m_SubStep = value;
        }
    }
    
    public ZALDENEX.Net.RocPresentInfo campaignLoginPresent { get { return m_campaignLoginPresent; } }

    //--------------------------------------------------------------------------------
    //--------------------------------------------------------------------------------

    /// <summary>
    /// 初期化
    /// </summary>
    private void Awake()
    {
        // BootInit runs before InitScene, and both run in Awake ahead of Start.
        AppMng.BootInit();

        this.InitScene();
    }

    /// <summary>
    /// 開始
    /// </summary>
    private IEnumerator Start()
    {
        this.gameObject.AddComponent<AndroidHardButton>();

        // ステートをインスタンス化
        m_startmodeSelectController = new StartmodeSelectController(this);
        m_titleSController = new TitleSController(this);
        m_registPlayerSController = new RegistPlayerSController(this);
        m_changeDeviceSController = new ChangeDeviceSController(this);
        m_loginBonusSController = new LoginBonusSController(this);
        m_loginCampaignController = new LoginCampaignController(this);

        // 初期化前ステートに遷移
        this.SetStep(EStep.eInit);

        // AutoLogin待ち
        while( ZALDENEXApp.SharedInstance.IsStartEnd == false )
        {
            // Frames yield here while Step is eInit, which Update ignores, so no controller runs
            // before Init has bound the views.
            yield return null;
        }

        // 初期化
        this.Init();

        // SetStep resets SubStep to 0 so TitleSController begins at its first state.
        this.SetStep(EStep.eTitle);

        yield break;
    }

    /// <summary>
    /// コンポーネントの初期化
    /// </summary>
    private void Init()
    {
        // Canvas
        UIBase = GameObject.Find("UI_Title/Camera/Anchor/Panel");

		// InfoHUD
		m_infoHUDView = UIInfobar.Attach(this.INFO_BAR, UIBase);
		m_infoHUDView.Init(false);
		m_infoHUDView.SetDisp(false);

        // TUITitle
        m_titleView = GameObject.Find("UI_Title/Camera/Anchor/Panel/Screen02_Title").GetComponent<TUITitle>();
        m_titleView.Init();

        // TUINewRegister
        m_newRegisterView = GameObject.Find("UI_Title/Camera/Anchor/Panel/Screen03_User").GetComponent<TUINewRegister>();
        m_newRegisterView.Init(m_infoHUDView);

        // Localize
        UILocalize[] localize = GameObject.FindObjectsOfType(typeof(UILocalize)) as UILocalize[];
        // Re-applies localization to every UILocalize in the scene after the views are
        // initialised.
        foreach (var item in localize)
        {
            item.Localize();
        }
    }

    /// <summary>
    /// 毎フレームの更新
    /// </summary>
    private void Update()
    {
        // eInit, eFadeWait and eEnd run no controller; eEnd is where CheckAndGoNextScene parks the
        // scene during its requests.
        switch (this.m_Step)
        {
            case EStep.eInit:
                break;
            case EStep.eTitle:
                m_titleSController.Update();
                break;
            case EStep.eStartmodeSelect:
                m_startmodeSelectController.Update();
                break;
            case EStep.eNewRegister:
                m_registPlayerSController.Update();
                break;
            case EStep.eChangeDevice:
                m_changeDeviceSController.Update();
                break;
            case EStep.eLoginBonus:
                m_loginBonusSController.Update();
                break;
            case EStep.eLoginCampaignBonus:
                m_loginCampaignController.Update();
                break;
            case EStep.eFadeWait:
                break;
            case EStep.eEnd:
                break;
        }
    }

    /// <summary>
    /// ステップ設定
    /// </summary>
    public void SetStep(EStep step)
    {
        this.m_Step = step;
        // SubStep 0 maps to the first member of each controller's enum, which is eStart in every
        // controller shown.
        this.m_SubStep = 0;
    }

    /// <summary>ログインキャンペーンとミッション復帰を判定して移行先シーンへ移動する</summary>
    public void CheckAndGoNextScene(Action<bool> didGoToNextScene = null, Action didEndFadeOut = null)
    {
        // Stored so the asynchronous chain below, and any retry of it, passes the callback on to
        // GoNextScene.
        m_DidNextScene = didGoToNextScene;
        // Switching to eEnd stops the calling controller from being updated while the requests
        // run.
        SetStep(EStep.eEnd);

        // 挑戦権null時はリクエストを送る
        ZALDENEXNetManager.SharedInstance.NetAPI.Hunt.RequestHuntRetryGet((_success) =>
        {
            // キャンペーン報酬ゲット
            ZALDENEXNetManager.SharedInstance.NetAPI.Login.RequestLoginCampaignGain((success, presentInfo) =>
            {
                // The hunt retry result is not checked; only the campaign gain's success decides
                // the route below.
                if (success)
                {
                    TutorialMng.Inst.EditDone();

                    // Route order: an executing tutorial wins, then a campaign present, then the
                    // normal resume check.
                    if (TutorialMng.Inst.IsExec())
                    {
                        NextSceneToTutorial();
                    }
                    else if (presentInfo != null)
                    {
                        if (m_titleView != null)
                        {
                            m_titleView.Invalid();
                        }

                        // 演出必須監視Flag ON
                        m_campaignLoginPresent = presentInfo;
                        GraphicsMng.Inst.Fade.Out(0.3f);
                        // didEndFadeOut and the switch to eLoginCampaignBonus wait for this fade's
                        // DidEnd event, so the campaign screen starts at SubStep 0 after the
                        // fade-out ends.
                        GraphicsMng.Inst.Fade.DidEnd += () =>
                        {
                            if (didEndFadeOut != null)
                            {
                                didEndFadeOut();
                            }
                            SetStep(EStep.eLoginCampaignBonus);
                        };
                    }
                    else
                    {
                        NextSceneToNormal();
                    }
                }
                else
                {
                    // ConnectRetryCheck decides: a retry repeats the whole chain with the same
                    // callbacks, and a declined retry leaves Step at eEnd.
                    ZALDENEXApp.SharedInstance.ConnectRetryCheck(retry =>
                    {
                        if (retry)
                        {
                            CheckAndGoNextScene(m_DidNextScene, didEndFadeOut);
                        }
                    });
                }
            });
        });
    }

    /// <summary>
    /// チュートリアル実行シーンに移動する
    /// </summary>
    private void NextSceneToTutorial()
    {
        QuestInfo tutorialQuestInfo = QuestInfoMng.Inst.GetExecQuestByType(QuestDefine.EType.eMission);
        if (tutorialQuestInfo != null)
        {
            // ミッション情報を設定し、ミッション挑戦シーンへ
            GameMng.Inst.MissionInfo.StartQuestFromTitle(tutorialQuestInfo, (success) =>
            {
                // A failed mission start falls back to home.
                GoNextScene(success ? Define.EScene.eMissionIntro : Define.EScene.eHome,
                    m_DidNextScene);
            });
        }
        else
        {
            // ミッションがなければhomeにチュートリアル演出をさせに行く
            GoNextScene(Define.EScene.eHome, m_DidNextScene);
        }
    }

    /// <summary>
    /// 復帰判定
    /// </summary>
    private void NextSceneToNormal()
    {
        // Example: with ExecMission true and saved ID 305, the normal mission is resumed if its ID
        // is 305, otherwise the campaign mission if its ID is 305, otherwise CheckTimeOutQuest
        // runs; with ExecMission false the scene goes home.
        bool bExecMission = ZALDENEXApp.SharedInstance.LocalData.Quest.ExecMission;
        int execMissionQuestID = ZALDENEXApp.SharedInstance.LocalData.Quest.ExecMissionQuestID;
        QuestInfo execQuestInfo = QuestInfoMng.Inst.GetExecQuestByType(QuestDefine.EType.eMission);
        CampaignQuestInfo execCampaignQuest = GameMng.Inst.PlayerInfo.Campaign.GetExecQuestByType(QuestDefine.EType.eMission);

        // ミッション挑戦中
        if (bExecMission)
        {
            // セーブデータから復帰確認
            if (execQuestInfo != null && execQuestInfo.ID == execMissionQuestID)
            {
                // 通常ミッションへ復帰
                GoMission(execQuestInfo);
            }
            // キャンペーンミッションへ復帰
            else if (execCampaignQuest != null && execCampaignQuest.ID == execMissionQuestID)
            {
                GoMission(execCampaignQuest);
            }
            else
            {
                // プレイヤーミッション制限時間オーバーならローカルに強制復帰
                CheckTimeOutQuest();
            }
        }
        else
        {
            GoNextScene(Define.EScene.eHome, m_DidNextScene);
        }
    }

    /// <summary>
    /// プレイヤーミッション制限時間オーバー確認
    /// </summary>
    private void CheckTimeOutQuest()
    {
        // プレイヤーミッション制限時間オーバー
        QuestInfo questInfo = QuestInfoMng.Inst.GetQuestFromMissionScene();
        if (questInfo != null)
        {
            GoMission(questInfo);
        }
        else
        {
            // home
            GoNextScene(Define.EScene.eHome, m_DidNextScene);
        }
    }

    /// <summary>
    /// RetryからRocGetしたQuestInfoの取得のためこんなメソッドにしている（MissionRetryという別の方法で現在の受注クエストの情報を取得できる）
    /// </summary>
    private void GoMission(QuestInfo questInfo)
    {
        // All mission resume paths share this method, so a failed start of any resumed quest lands
        // on home.
        GameMng.Inst.MissionInfo.StartQuestFromTitle(questInfo, (success) =>
        {
            GoNextScene(success ? Define.EScene.eMissionIntro : Define.EScene.eHome,
                m_DidNextScene);
        });
    }

    public void GoNextScene(Define.EScene nextScene, Action<bool> didEnd)
    {
        // Character assets load first; the scene change is requested only from the load's
        // callback, with didEnd passed on to SetNextSceneEx.
        ZALDENEXApp.SharedInstance.CharaAssets.LoadNoClearCache( () =>
        {
            AppMng.Inst.SetNextSceneEx(nextScene, didEnd, 0.3f, 0.1f, 0.3f);
        } );
    }
}
