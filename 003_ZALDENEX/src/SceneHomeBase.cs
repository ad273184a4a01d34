/*
 * Home-screen base scene: GoToHome runs the entry network sequence, and the footer buttons route
 * to other scenes. The entry sequence fetches the recent list and campaign activity, then the
 * player, then loads each sign board banner one after another before reporting through the single
 * static ms_DidConnect callback. Each footer handler checks the tutorial gate and that the fade is
 * open, runs a preparation step, loads one or two atlases in order through SaveAtlasLoader, and
 * finally calls SetNextScene, which is empty in this class.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ZALDENEX.Net;

public class SceneHomeBase : SceneBase
{
    private UIFooter m_footer;

    /// <summary>
    /// Holds the one pending GoToHome callback. A second call before completion overwrites it, and
    /// DidConnect clears it after calling so it fires at most once.
    /// </summary>
    private static Action<bool> ms_DidConnect = null;

    public static void GoToHome(Action<bool> didEnd)
    {
        InitConnect(
            (success) =>
            {
                didEnd(success);
            }
        );
    }

    private static void InitConnect(Action<bool> didConnect)
    {
        ms_DidConnect = didConnect;
        InitConnect2();
    }

    protected virtual void SetNextScene(Define.EScene scene)
    {

    }

    protected virtual void OpenPresentBox()
    {

    }

    protected void InitFooter()
    {
        m_footer = UIFooter.Open();
        m_footer.DidHunt = BtnHunt;
        m_footer.DidColosseum = BtnColosseum;
        m_footer.DidBar = BtnQuest;
        m_footer.DidDeadman = BtnZombie;
        m_footer.DidMulti = BtnMulti;
        m_footer.DidAccess = BtnAccess;
    }

    private static void InitConnect2()
    {
        View_NowLoading.SharedInstance.IsVisibleLock = true;     // ネットワーク終わるまで閉じない

        // ホームボタンクリアの冒険ビルボードを表示する為に
        // このシーンでの最初のネットワークリクエストを作る
        InfoConnect(initSuccess =>
        {
            // A failed recent-list or campaign request ends the sequence with false before the
            // player request is made.
            if (!initSuccess)
            {
                DidConnect(false);
                return;
            }

            ZALDENEXNetManager.SharedInstance.NetAPI.Player.RequestPlayerGetAsync(
                (insuccess) =>
                {
                    if (insuccess)
                    {
                        int num = GameMng.Inst.PlayerInfo.SignBoardList.Length;

                        // With no sign boards, or while the tutorial is unfinished, the player
                        // result goes straight to DidConnect and no banners load.
                        if (num == 0 || !TutorialMng.Inst.IsEnd)
                        {
                            DidConnect(insuccess);
                        }
                        else
                        {
                            // Previously saved banner files are cleared before the new set is
                            // loaded.
                            ZALDENEXApp.SharedInstance.BannerAsset.ClearLocalFile();

                            List<LoadEventBillbord.Loader> loaderArry = new List<LoadEventBillbord.Loader>();
                            for (int loop = 0; loop < num; loop++)
                            {
                                LoadEventBillbord.Loader tmpLoader = LoadEventBillbord.Loader.Create(GameMng.Inst.PlayerInfo.SignBoardList[loop], loop);
                                loaderArry.Add(tmpLoader);
                            }

                            int roop;
                            // Chains the loaders: each one's callback starts the next, found by
                            // its Index, which Create received as the list position. The success
                            // flag is ignored, so a failed banner does not stop the chain. With
                            // three boards, loaders 0 and 1 start 1 and 2, the loop ends with roop
                            // at 2, and loader 2 reports to DidConnect; with one board the loop is
                            // skipped and loader 0 reports directly.
                            for (roop = 0; roop < (loaderArry.Count - 1); roop++)
                            {
                                LoadEventBillbord.Loader loader = loaderArry[roop];
                                loader.setDelegate((loadsuccess) =>
                                        {
                                            loaderArry[loader.Index + 1].load();
                                        }
                                    );
                            }
                            loaderArry[roop].setDelegate(DidConnect);
                            // Only the first load is started here; the rest follow through the
                            // delegates.
                            loaderArry[0].load();
                        }
                    }
                    else
                    {
                        DidConnect(insuccess);
                    }

                }, true
            );
        });
    }

    private static void InfoConnect(Action<bool> didEnd)
    {
        // Runs the two requests in sequence; didEnd gets false on the first failure, or the
        // campaign result otherwise.
        GameMng.Inst.RecentMng.RequestGetList((success) =>
        {
            if (!success)
            {
                if (didEnd != null)
                {
                    didEnd(false);
                }
                return;
            }

            GameMng.Inst.PlayerInfo.Campaign.RequestActivity((success2) =>
            {
                if (didEnd != null)
                {
                    didEnd(success2);
                }
            });
        });
    }

    private static void DidConnect(bool success)
    {
        // Forces the loading view off, overriding the lock set at the start of the sequence.
        View_NowLoading.SharedInstance.ForceVisibleOff();

        // ネットワーク終了時のコールバック発行
        if (ms_DidConnect != null)
        {
            ms_DidConnect(success);
            ms_DidConnect = null;
        }
    }

    private void BtnHunt()
    {
        if (!HomeTutorialMng.checkFooterButtonActiveAtTutorial(TutorialDefine.EBtn.eHunt))
        {
            return;
        }
        // Taps are ignored unless the fade reports open; the same gate appears in every footer
        // handler.
        if (!GraphicsMng.Inst.Fade.IsOpen)
        {
            return;
        }

        // Atlases load one after another, left then right, and the scene is set only after both
        // callbacks run.
        SceneHuntSelect.GoHuntSelect(() =>
        {
            SaveAtlasLoader(PrefabRoot.UIHuntSelectL, () =>
            {
                SaveAtlasLoader(PrefabRoot.UIHuntSelectR, () =>
                {
                    SetNextScene(Define.EScene.eHuntSelect);
                });
            });
        });
    }

    private void BtnColosseum()
    {
        if (!HomeTutorialMng.checkFooterButtonActiveAtTutorial(TutorialDefine.EBtn.eColosseum))
        {
            return;
        }
        if (!GraphicsMng.Inst.Fade.IsOpen)
        {
            return;
        }

        SceneColosseum.GoToColosseum(() =>
        {
            SaveAtlasLoader(PrefabRoot.UIAreanaBG, () =>
            {
                SetNextScene(Define.EScene.eColosseum);
            });
        });
    }

    private void BtnQuest()
    {
        if (!HomeTutorialMng.checkFooterButtonActiveAtTutorial(TutorialDefine.EBtn.eQuest))
        {
            return;
        }
        if (!GraphicsMng.Inst.Fade.IsOpen)
        {
            return;
        }

        // If the quest list request fails, no atlas loads or scene change follow.
        ZALDENEXNetManager.SharedInstance.NetAPI.Quest.RequestQuestGetList((success) =>
            {
                if (success)
                {
                    SaveAtlasLoader(PrefabRoot.UIQuestBG, () =>
                        {
                            SaveAtlasLoader(PrefabRoot.UIQuestFront, () =>
                                {
                                    SetNextScene(Define.EScene.eQuest);
                                });
                        });
                }
            }, false
        );
    }

    private void BtnZombie()
    {
        if (!HomeTutorialMng.checkFooterButtonActiveAtTutorial(TutorialDefine.EBtn.eCard))
        {
            return;
        }
        if (!GraphicsMng.Inst.Fade.IsOpen)
        {
            return;
        }

        // Fetches the coin shop list first; the scene changes only when it succeeds, after both
        // menu atlases load.
        ZALDENEXNetManager.SharedInstance.NetAPI.Coin.RequestCoinGetCoinShopList((success) =>
            {
                if (success)
                {
                    SaveAtlasLoader(PrefabRoot.UIZombieMenuBG, () =>
                            {
                                SaveAtlasLoader(PrefabRoot.UIZombieSelectMenu, () =>
                                        {
                                            SetNextScene(Define.EScene.eZombieSelect);
                                        });
                            });
                }
            }
        );
    }

    private void BtnMulti()
    {
        if (!HomeTutorialMng.checkFooterButtonActiveAtTutorial(TutorialDefine.EBtn.eMultiHunt))
        {
            return;
        }
        if (!GraphicsMng.Inst.Fade.IsOpen)
        {
            return;
        }

        SceneMultiCommon.GoToMultiHunt((isSuccess, res) =>
        {
            if (isSuccess)
            {
                SaveAtlasLoader(PrefabRoot.UITeamBG, () =>
               {
                   SetNextScene(Define.EScene.eMultiPlay);
               });
            }
            else
            {
                // If the failure came with a response that is not a connection error, the multi
                // button is turned off, found by the footer clone's object name rather than
                // through m_footer.
                if (res != null && !res.IsConnectError)
                {
                    GameObject.Find("UIFooter(Clone)").GetComponent<UIFooter>().SetButton(UIFooterView.EButton.eMulti, false);
                }
            }
        });
    }

    private void BtnAccess()
    {
        if (!HomeTutorialMng.checkFooterButtonActiveAtTutorial(TutorialDefine.EBtn.eAccess))
        {
            return;
        }
        if (!GraphicsMng.Inst.Fade.IsOpen)
        {
            return;
        }
        
        // Resets the access boot mode before the request. onToPresent and onToMail set their own
        // mode after this call returns, so this default does not overwrite it.
        GameMng.Inst.AccessMng.SetAcBootDefault();
        // プレイヤーのステータスを取得しマイルーム・メニューシーンに遷移する.
        ZALDENEXNetManager.SharedInstance.NetAPI.Player.RequestPlayerGetMyStatus((success) =>
        {
            if (!success)
            {
                return;
            }
            SaveAtlasLoader(PrefabRoot.UIZombieMenuBG, () =>
                    {
                        SetNextScene(Define.EScene.eAzito);
                    });
        });
        
    }

    /// <summary>
    /// Uses the Access tutorial gate, the same one BtnAccess checks again.
    /// </summary>
    protected void onToPresent()
    {
        if (!HomeTutorialMng.checkFooterButtonActiveAtTutorial(TutorialDefine.EBtn.eAccess))
        {
            return;
        }
        if (!GraphicsMng.Inst.Fade.IsOpen)
        {
            return;
        }

        // 二度連打防止
        m_footer.setPushedTime();

        BtnAccess();
        GameMng.Inst.AccessMng.SetAcBootPresent(); 
    }

    protected void onToMail()
    {
        if (!HomeTutorialMng.checkFooterButtonActiveAtTutorial(TutorialDefine.EBtn.eAccess))
        {
            return;
        }
        if (!GraphicsMng.Inst.Fade.IsOpen)
        {
            return;
        }

        // 二度連打防止
        m_footer.setPushedTime();

        BtnAccess();
        GameMng.Inst.AccessMng.SetAcBootMail();
    }

    /// <summary>
    /// Goes to the campaign scene once the team background atlas is loaded, gated on the Team
    /// tutorial button.
    /// </summary>
    protected void onToTeam()
    {
        if (!HomeTutorialMng.checkFooterButtonActiveAtTutorial(TutorialDefine.EBtn.eTeam))
        {
            return;
        }
        if (!GraphicsMng.Inst.Fade.IsOpen)
        {
            return;
        }

        SceneCampaign.GoToCampaign(() =>
            {
                SaveAtlasLoader(PrefabRoot.UITeamBG, () =>
                        {
                            SetNextScene(Define.EScene.eCampaign);
                        });
            }
        );
    }
}
