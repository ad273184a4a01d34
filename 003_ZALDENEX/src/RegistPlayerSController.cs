/*
 * Runs the new-player registration screen through SubStep. After eStart enables the view and loads
 * the NG word list, the name and code input states poll the view's pressed button each frame. A
 * start press validates the name and, if it passes, sends either an auto-login or a create-player
 * request while SubStep waits in eConnect. The request callbacks either return to name input or
 * show a completion dialog whose OK leads to eFadeOutEnd, which leaves for the home scene and
 * retries that step if the change fails. Returning from name input fades out to start-mode
 * selection.
 */
using UnityEngine;
using System;
using ZALDENEX;

/// <summary>
/// プレイヤー登録ステートの制御
/// </summary>
public class RegistPlayerSController
{
    // ビヘイビアへの参照
    private SceneTitle m_sceneTitle = null;

    /// <summary>
    /// Loaded once in eStart and read by IsValidRegist on every start press.
    /// </summary>
    private ZALDENEX.Net.Tm_ngword_text_list[] m_NGWordlist = null;
    /// <summary>
    /// Reset to FAILURE at each create request; ExecAfterPlayerCreate reads it, so only a value set
    /// through setServerResultCode between request and callback can mark a duplicate name.
    /// </summary>
    private ZALDENEX.Net.ServerResultCode m_resultCode = ZALDENEX.Net.ServerResultCode.FAILURE; //サーバーから送られてくる処理結果ステータス

    public RegistPlayerSController(SceneTitle sceneTitle)
    {
        m_sceneTitle = sceneTitle;
    }

    public void Update()
    {
        switch ((ENewRegister)m_sceneTitle.SubStep)
        {
            case ENewRegister.eStart:
                // 初期化
                m_sceneTitle.m_newRegisterView.Valid();
                GraphicsMng.Inst.Fade.In(0.3f);

                //NGワードの取得
                m_NGWordlist = ZALDENEXApp.SharedInstance.ParamManager.GetTmNgWordTextList();

                m_sceneTitle.SubStep = (int)ENewRegister.eNameInput;

                break;

            case ENewRegister.eNameInput:

                //コードが存在する場合は、コード入力画面へ
                m_sceneTitle.m_newRegisterView.checkDispPositionForNameInput();

                // Each branch calls ResetBtn first so one press is acted on in one frame only.
                switch (m_sceneTitle.m_newRegisterView.PressBtn)
                {
                    case TUINewRegister.EPressBtn.eStart:
                        {
                            m_sceneTitle.m_newRegisterView.ResetBtn();

                            var name = m_sceneTitle.m_newRegisterView.GetPlayerName();
                            if (!IsValidRegist(name, m_sceneTitle.m_newRegisterView.IsIncludeUndispCode()))
                            {
                                // This break only leaves the inner switch and skips the request;
                                // IsValidRegist has already opened an error dialog, and SubStep
                                // stays in name input.
                                break;
                            }

                            // RequestCreatePlayer moves SubStep to eConnect, so further presses
                            // are ignored until a callback changes it.
                            RequestCreatePlayer();
                        }
                        break;
                    case TUINewRegister.EPressBtn.eReturn:
                        {
                            m_sceneTitle.m_newRegisterView.ResetBtn();

                            GraphicsMng.Inst.Fade.Out(0.3f);
                            // eToStartmodeSelect waits for this fade to end before invalidating
                            // the view and switching steps.
                            m_sceneTitle.SubStep = (int)ENewRegister.eToStartmodeSelect;
                        }
                        break;
                }

                break;

            case ENewRegister.eCodeInput:

                // Code input stays set until a later branch moves the flow to name input or eConnect.
                m_sceneTitle.SubStep = (int)ENewRegister.eCodeInput;

                //コードが存在する場合は、コード入力画面へ
                m_sceneTitle.m_newRegisterView.checkDispPositionForCodeInput();

                switch (m_sceneTitle.m_newRegisterView.PressBtn)
                {
                    case TUINewRegister.EPressBtn.eStart:
                        {
                            m_sceneTitle.m_newRegisterView.ResetBtn();

                            var name = m_sceneTitle.m_newRegisterView.GetPlayerName();
                            if (!IsValidRegist(name, m_sceneTitle.m_newRegisterView.IsIncludeUndispCode()))
                            {
                                break;
                            }

                            RequestCreatePlayer();
                        }
                        break;
                    case TUINewRegister.EPressBtn.eReturn:
                        {
                            m_sceneTitle.m_newRegisterView.ResetBtn();

                            m_sceneTitle.m_newRegisterView.ChangeToNameInput();

                            m_sceneTitle.SubStep = (int)ENewRegister.eNameInput;
                        }
                        break;
                }

                break;

            // eConnect and eOK do nothing; the request callbacks and the completion dialog move
            // SubStep on.
            case ENewRegister.eConnect:
                break;

            case ENewRegister.eOK:
                break;

            case ENewRegister.eToChangeDevice:
                if (GraphicsMng.Inst.Fade.End == true)
                {
                    m_sceneTitle.m_newRegisterView.Invalid();
                    m_sceneTitle.SetStep(SceneTitle.EStep.eChangeDevice);
                }
                break;
            case ENewRegister.eToStartmodeSelect:
                if (GraphicsMng.Inst.Fade.End == true)
                {
                    m_sceneTitle.m_newRegisterView.Invalid();
                    m_sceneTitle.SetStep(SceneTitle.EStep.eStartmodeSelect);
                }
                break;
            case ENewRegister.eFadeOutEnd:

                // SetStep to eEnd stops this controller from being updated while the scene change
                // is pending.
                m_sceneTitle.SetStep(SceneTitle.EStep.eEnd);
                m_sceneTitle.GoNextScene( Define.EScene.eHome, ( bool success ) =>
                {
                    if ( success == false )
                    {
                        // Restores Step directly after SetStep reset SubStep, so the next frame
                        // runs eFadeOutEnd again and retries the change.
                        m_sceneTitle.Step = SceneTitle.EStep.eNewRegister;
                        m_sceneTitle.SubStep = (int)ENewRegister.eFadeOutEnd;
                    }
                } );
                break;
        }
    }

    // NGワード、PUA文字コードの確認
    private bool IsValidRegist(string playerName, bool isUndispCode = false)
    {
        // Checks run in a fixed order and only the first failure is reported. A null, empty or
        // whitespace-only name such as "   " gives SYSTEM_03, an NG word gives SYSTEM_01, and a
        // private-use character or the view's undisplayable-code flag gives SYSTEM_02.
        if (string.IsNullOrEmpty(playerName)
            || string.IsNullOrEmpty(playerName.Trim()))
        {
            DispErrorDialog("SYSTEMPOP_TITLE_SYSTEM_03");
            return false;
        }

        //NGワードのチェック
        if (ZALDENEX.Net.ZALDENEXParams.isNGWord(playerName, m_NGWordlist))
        {
            DispErrorDialog("SYSTEMPOP_TITLE_SYSTEM_01");
            return false;
        }

        //strに外字が含まれているか
        if (TextProcessing.IsFindPUA(playerName) || isUndispCode)
        {
            DispErrorDialog("SYSTEMPOP_TITLE_SYSTEM_02");
            return false;
        }

        return true;
    }

    private void DispErrorDialog(string messageKey)
    {
        var dialog = Dialog_SystemOk.Open(messageKey, true, true, true);
        dialog.DidOk += () =>
        {
            dialog.Dispose();
            // Every error dialog's OK returns to name input, also when the press came from code
            // input.
            m_sceneTitle.SubStep = (int)ENewRegister.eNameInput;
        };
    }

    private void RequestCreatePlayer()
    {
        m_sceneTitle.SubStep = (int)ENewRegister.eConnect;

        string playerName = m_sceneTitle.m_newRegisterView.GetPlayerName();
        string inviteCode = m_sceneTitle.m_newRegisterView.GetInviteCode();

        setServerResultCode(ZALDENEX.Net.ServerResultCode.FAILURE);

        //デバイスハックで登録途中に失敗したときは、何もしない
        //新規登録画面の通信中で固まっちゃうため
        if (GameMng.Inst.PlayerInfo.IsExistRocPlayerSync())
        {
            //デバイスハック対応：auto ログインの取得と、本番ログインの取得が順番に動くように
            ZALDENEXApp.SharedInstance.StartAutoLogin(ExecAfterAutoLogin);
            return;
        }
        // When IsExistRocPlayerSync is false, the name and invite code are sent to create a
        // player, and the result arrives in ExecAfterPlayerCreate.
        ZALDENEXApp.SharedInstance.RequestCreatePlayer(playerName, inviteCode, ExecAfterPlayerCreate);
        return;
    }

    private void ExecAfterAutoLogin(bool success)
    {
        if (success)
        {
            //プレイヤー作成成功
            CreatePlayerSuccessed();
        }
        else
        {
            // A failed auto login returns to name input without a dialog.
            m_sceneTitle.SubStep = (int)ENewRegister.eNameInput;
        }
    }

    private void ExecAfterPlayerCreate(bool success)
    {
        if (success)
        {
            //プレイヤー作成成功
            CreatePlayerSuccessed();
        }
        else
        {
            //名前被り
            if (m_resultCode == ZALDENEX.Net.ServerResultCode.ERR_PLAYER_DUPLICATE_NAME)
            {
                //推奨名があるか
                if (GameMng.Inst.PlayerInfo.RecommendName != null)
                {
                    // Prefills the recommended name when one is given; the player must press start
                    // again to submit it.
                    m_sceneTitle.m_newRegisterView.SetPlayerName(GameMng.Inst.PlayerInfo.RecommendName);
                }
                m_sceneTitle.SubStep = (int)ENewRegister.eNameInput;
            }
            else
            {
                m_sceneTitle.SubStep = (int)ENewRegister.eNameInput;
            }
        }
    }

    private void CreatePlayerSuccessed()
    {
        //getPlayerInfoのレスポンスでプレイヤーデータをローカルに保存
        ZALDENEXApp.SharedInstance.LocalData.SavePlayerData();

        //プレイヤー作成完了ダイアログ
        var dialog = Dialog_SystemOk.Open("SYSTEMPOP_TITLE_TEAM_00", true, true, true);
        dialog.DidOk += () =>
        {
            dialog.Dispose();

            //チュートリアルを開始する
            TutorialMng.Inst.EditDone();

            //まずはhomeへ戻し、homeでチュートリアルを開始する
            m_sceneTitle.SubStep = (int)ENewRegister.eFadeOutEnd;
        };

        // Set after the dialog opens; Update idles in eOK until the OK handler above marks the
        // tutorial and moves to eFadeOutEnd.
        m_sceneTitle.SubStep = (int)ENewRegister.eOK;
    }

    public void setServerResultCode(ZALDENEX.Net.ServerResultCode resultcode)
    {
        m_resultCode = resultcode;
    }

    /// <summary>
    /// Cast to and from SubStep; eStart must stay first since SetStep resets SubStep to 0.
    /// </summary>
    private enum ENewRegister
    {
        eStart,
        eNameInput,
        eCodeInput,
        eConnect,
        eOK,
        eToChangeDevice,
        eToStartmodeSelect,
        eFadeOutEnd,
    }
}
