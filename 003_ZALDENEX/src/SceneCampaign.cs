/*
 * Drives the campaign scene. On start it attaches CUIMng and picks the first screen from the
 * campaign state and the player's state. It also routes the Android back key to BtnReturn. Most
 * public methods send a campaign network request and, in its callback, tell CUIMng which view to
 * show. Many failures send the player to the home scene with the same 0.3/0.1/0.3 timings. Back
 * input is ignored until InitEnd runs half a second after Init.
 */
using UnityEngine;
using System;

public class SceneCampaign : SceneBase
{
    public GameObject QUEST_LIST_PANEL_TEAM;
    public GameObject TEAM_LIST_PANEL;
    public GameObject LOG_PANEL;

    private PlayerCampaignInfo m_Campaign;
    private CUIMng m_UIMng;
    /// <summary>
    /// This stays false until InitEnd runs, and BtnReturn ignores input until then.
    /// </summary>
    private bool m_bInit;

    void Start()
    {
        Init();
    }

    private void Init()
    {
        m_Campaign = GameMng.Inst.PlayerInfo.Campaign;
        m_UIMng = CUIMng.Attach();
        m_UIMng.Init();

        if( m_Campaign.IsExist ) {

            // A state that no case matches leaves no main view shown.
            switch( m_Campaign.State ) {
                case CampaignDefine.EState.eRegister:
                    InitRegister();
                    break;
                case CampaignDefine.EState.eOpen:
                    InitOpen();
                    break;
                case CampaignDefine.EState.eCollect:
                    InitCollect();
                    break;
                case CampaignDefine.EState.eClose:
                    InitClose();
                    break;
            }
        } else {
            // When no campaign exists, the closed top screen is shown.
            m_UIMng.SetTop( CUITop.EMode.eClose );
        }

        AndroidHardButton ahb = transform.gameObject.AddComponent<AndroidHardButton>();
        ahb.DidBack += delegate{ BtnReturn();};
        ahb.Back_LinkObject = GameObject.Find("Button_Back");

        // Invoke finds InitEnd by its name string, so renaming that method silently leaves back
        // input disabled.
        Invoke( "InitEnd", 0.5f );
    }

    private void InitEnd()
    {
        m_bInit = true;
    }

    private void InitRegister()
    {
        // During registration, a player who has not joined sees the join screen. Players who are
        // matching or already started see the not-yet screen.
        switch( m_Campaign.PlayerState ) {
            case CampaignDefine.EPlayerState.eNone:
                m_UIMng.SetTop( CUITop.EMode.eJoin );
                break;
            case CampaignDefine.EPlayerState.eMatching:
                m_UIMng.SetTop( CUITop.EMode.eNotYet );
                break;
            case CampaignDefine.EPlayerState.eStart:
                m_UIMng.SetTop( CUITop.EMode.eNotYet );
                break;
        }
    }

    private void InitOpen()
    {
        switch( m_Campaign.PlayerState ) {
            case CampaignDefine.EPlayerState.eNone:
                m_UIMng.SetTop( CUITop.EMode.eJoin );
                break;
            case CampaignDefine.EPlayerState.eMatching:
                m_UIMng.SetTop( CUITop.EMode.eMatching );
                break;
            case CampaignDefine.EPlayerState.eStart:
                // The quest list and activity log are fetched first. The list appears only once
                // the opening talk has been read; otherwise the join top is shown again.
                RequestQuestList( delegate{
                    if( m_Campaign.IsStartRead ) {
                        m_UIMng.SetNewQuestList( false );
                    } else {
                        m_UIMng.SetTop( CUITop.EMode.eJoin );
                    }
                } );
                break;
        }
    }

    private void InitCollect()
    {
        // If the closing talk was already read, the end top is shown. Otherwise the closing talk
        // plays first.
        if( m_Campaign.IsCloseRead ) {
            m_UIMng.SetTop( CUITop.EMode.eEnd );
            return;
        }
        StartCloseEventTalk();
    }

    private void InitClose()
    {
        if( m_Campaign.IsCloseRead ) {
            m_UIMng.SetTop( CUITop.EMode.eClose );
            return;
        }
        StartCloseEventTalk();
    }

    public static void GoToCampaign( Action didEnd )
    {
        // didEnd runs whether or not the refresh succeeded.
        ZALDENEXNetManager.SharedInstance.NetAPI.Campaign.RequestCampaignGet( false, delegate( bool success ) {
            if( didEnd != null ) {
                didEnd();
            }
        } );
    }

    public void EndJoin()
    {
        // The campaign is fetched again and the branch uses the refreshed State. If the fetch
        // fails, the player returns home.
        ZALDENEXNetManager.SharedInstance.NetAPI.Campaign.RequestCampaignGet( true, delegate( bool success ) {
            if( success ) {
                switch( m_Campaign.State ) {
                    case CampaignDefine.EState.eRegister:
                        ZALDENEXNetManager.SharedInstance.NetAPI.Campaign.RequestCampaignRegister( delegate( bool success2 ) {
                            if( success2 ) {
                                m_UIMng.SetTop( CUITop.EMode.eNotYet );
                            } else {
                                AppMng.Inst.SetNextScene( Define.EScene.eHome, 0.3f, 0.1f, 0.3f );
                            }
                        } );
                        break;
                    case CampaignDefine.EState.eOpen:
                        switch( m_Campaign.PlayerState ) {
                            case CampaignDefine.EPlayerState.eNone:
                                ZALDENEXNetManager.SharedInstance.NetAPI.Campaign.RequestCampaignJoin( delegate( bool success2 ) {
                                    if( success2 ) {
                                        // PlayerState is read again after the join call returns.
                                        // If it is still eNone, or the join failed, the screen
                                        // stays as it is.
                                        switch( m_Campaign.PlayerState ) {
                                            case CampaignDefine.EPlayerState.eNone:
                                                break;
                                            case CampaignDefine.EPlayerState.eMatching:
                                                m_UIMng.SetTop( CUITop.EMode.eMatching );
                                                break;
                                            case CampaignDefine.EPlayerState.eStart:
                                                StartCampaign();
                                                break;
                                        }
                                    }
                                } );
                                break;
                            case CampaignDefine.EPlayerState.eMatching:
                                m_UIMng.SetTop( CUITop.EMode.eMatching );
                                break;
                            case CampaignDefine.EPlayerState.eStart:
                                StartCampaign();
                                break;
                        }
                        break;
                    case CampaignDefine.EState.eCollect:
                        GraphicsMng.Inst.Fade.OutIn( delegate{
                            m_UIMng.SetTop( CUITop.EMode.eEnd );
                            }, 0.3f, 0.3f );
                        break;
                    case CampaignDefine.EState.eClose:
                        GraphicsMng.Inst.Fade.OutIn( delegate{
                            m_UIMng.SetTop( CUITop.EMode.eClose );
                            }, 0.3f, 0.3f );
                        break;
                }
            } else {
                AppMng.Inst.SetNextScene( Define.EScene.eHome, 0.3f, 0.1f, 0.3f );
            }
        } );
    }

    private void StartCampaign()
    {
        // If the opening talk was already read, the player goes straight to the quest list. Solo
        // players fade into the talk. Team players first see the team notice and fade into the
        // talk when it ends.
        if( m_Campaign.IsStartRead ) {
            SetQuestList();
        } else {
            if( m_Campaign.IsSingle ) {
                GraphicsMng.Inst.Fade.OutIn( StartOpenEventTalk, 0.3f, 0.3f );
            } else {
                m_UIMng.SetTop( CUITop.EMode.eTeamNotice, delegate{
                    GraphicsMng.Inst.Fade.OutIn( StartOpenEventTalk, 0.3f, 0.3f );
                } );
            }
        }
    }

    private void StartOpenEventTalk()
    {
        m_UIMng.SetTop( CUITop.EMode.eEventTalk );
        // This handler is subscribed before Open so that it catches the talk closing. It then
        // marks the talk read, refetches the campaign and shows the quest list. A failure at
        // either step goes home.
        EventStage.Inst.DidClose += delegate{
            ZALDENEXNetManager.SharedInstance.NetAPI.Campaign.RequestCampaignSetStartRead( delegate( bool success ) {
                if( success ) {
                    ZALDENEXNetManager.SharedInstance.NetAPI.Campaign.RequestCampaignGet( false, delegate( bool success2 ) {
                        if( success2 ) {
                            StartQuestList();
                        } else {
                            AppMng.Inst.SetNextScene( Define.EScene.eHome, 0.3f, 0.1f, 0.3f );
                        }
                    } );
                } else {
                    AppMng.Inst.SetNextScene( Define.EScene.eHome, 0.3f, 0.1f, 0.3f );
                }
            } );
        };
        EventStage.Inst.Open( m_Campaign.EventID1, EventStage.ECloseMode.eAuto, UILabel.Effect.None );
    }

    private void StartCloseEventTalk()
    {
        m_UIMng.SetTop( CUITop.EMode.eEventTalk );
        EventStage.Inst.DidClose += delegate{
            ZALDENEXNetManager.SharedInstance.NetAPI.Campaign.RequestCampaignSetCloseRead( delegate( bool success ) {
                if( success ) {
                    // After the closing talk is marked read, the congratulations top plays, then
                    // the campaign is refetched. Any campaign-quest mission flag is cleared and
                    // the player goes home, whether or not the refetch succeeded.
                    m_UIMng.SetTop( CUITop.EMode.eConguratulations, delegate{
                        ZALDENEXNetManager.SharedInstance.NetAPI.Campaign.RequestCampaignGet( false, delegate( bool success2 ) {
                            if( GameMng.Inst.MissionInfo.IsCampaignQuest ) {
                                GameMng.Inst.MissionInfo.ExecMission = false;
                            }
                            AppMng.Inst.SetNextScene( Define.EScene.eHome, 0.3f, 0.1f, 0.3f );
                        } );
                    } );
                } else {
                    // On failure the mission flag is still cleared so that the scene leaves in the
                    // same state.
                    if( GameMng.Inst.MissionInfo.IsCampaignQuest ) {
                        GameMng.Inst.MissionInfo.ExecMission = false;
                    }
                    AppMng.Inst.SetNextScene( Define.EScene.eHome, 0.3f, 0.1f, 0.3f );
                }
            } );
        };
        EventStage.Inst.Open( m_Campaign.EventID2, EventStage.ECloseMode.eAuto, UILabel.Effect.None );
    }

    private void StartQuestList()
    {
        // The list is requested before the fade so that it is ready when the new view appears.
        RequestQuestList( delegate {
            GraphicsMng.Inst.Fade.OutIn(
                delegate{ m_UIMng.SetNewQuestList( false );
                }, 0.3f, 0.3f );
        } );
    }

    private void SetClearEventEnd()
    {
        SoundMng.Inst.JINGLE.Play( SoundDefine.JINGLE.SND0005 );
        // When the complete popup ends, the event stage is closed and the new quest list is shown.
        CUIComplete.Open( delegate{
            m_UIMng.CloseEvent();
            m_UIMng.SetNewQuestList( false );
        } );
    }

    private void SetNextScene( Define.EScene scene )
    {
        AppMng.Inst.SetNextScene( scene, 0.3f, 0.1f, 0.3f );
    }

    private void RequestQuestList( Action didEnd )
    {
        // This is a two-step load, quest list then activity log. didEnd runs only if both succeed;
        // either failure goes home. didEnd is called without a null check, so callers must pass
        // one.
        ZALDENEXNetManager.SharedInstance.NetAPI.Campaign.RequestCampaignGetQuestList( delegate(bool success ) {
            if( success ) {
                GameMng.Inst.PlayerInfo.Campaign.Activity.RequestLog( delegate ( bool success2 ) {
                    if( success2 ) {
                        didEnd();
                    }else {
                       AppMng.Inst.SetNextScene( Define.EScene.eHome, 0.3f, 0.1f, 0.3f );
                    }
                } );
            } else {
                AppMng.Inst.SetNextScene( Define.EScene.eHome, 0.3f, 0.1f, 0.3f );
            }
        } );
    }

    public void SetQuestList()
    {
        RequestQuestList( delegate{
            m_UIMng.SetNewQuestList( false );
        } );
    }

    public void SetQuestClose()
    {
        // Unlike RequestQuestList, this fetches only the quest list, not the activity log, before
        // showing finished quests.
        ZALDENEXNetManager.SharedInstance.NetAPI.Campaign.RequestCampaignGetQuestList( delegate ( bool success ) {
            if( success ) {
                m_UIMng.SetFinishQuestList();
            } else {
                AppMng.Inst.SetNextScene( Define.EScene.eHome, 0.3f, 0.1f, 0.3f );
            }
        } );
    }

    public void ReturnQuestList()
    {
        // The list data is refreshed before the detail view closes, so the restored list is
        // current.
        RequestQuestList( delegate{
            m_UIMng.ReturnQuestList();
        } );
    }

    public void SetQuestInfo( CampaignQuestInfo questInfo )
    {
        // A new quest is marked read on the server before its detail opens. If that fails, the
        // player returns home instead.
        if( questInfo.QuestState == QuestDefine.EState.eNew ) {
            ZALDENEXNetManager.SharedInstance.NetAPI.Campaign.RequestCampaignSetQuestRead( questInfo.ID, delegate( bool success ) {
                if( success ) {
                    m_UIMng.SetQuestInfo( questInfo );
                } else {
                    AppMng.Inst.SetNextScene( Define.EScene.eHome, 0.3f, 0.1f, 0.3f );
                }
            } );
        } else {
            m_UIMng.SetQuestInfo( questInfo );
        }
    }

    public void SetCampaignInfo()
    {
         m_UIMng.SetCampaignInfo();
    }

    public void SetTeamInfo()
    {
        // This picks the first quest that is not closed. For example, with [closed, open, open],
        // index 1 is requested. If every quest is closed, the last one is used. An empty list does
        // nothing.
        CampaignQuestInfo[] info = GameMng.Inst.PlayerInfo.Campaign.GetQuestList();

        for( int i = 0; i < info.Length; i++ ) {
            if( info[ i ].IsClose() ) continue;

            ZALDENEXNetManager.SharedInstance.NetAPI.Campaign.RequestCampaignGetTeam( info[ i ].ID, delegate( bool success ) {
                if( success ) {
                    // The callback captures the loop variable i. It keeps the right value only
                    // because the method returns right after sending the request, so the loop
                    // never advances it.
                    m_UIMng.SetTeamInfo( info[ i ] );
                }
            } );
            return;
        }

        if( info.Length == 0 ) return;

        ZALDENEXNetManager.SharedInstance.NetAPI.Campaign.RequestCampaignGetTeam( info[ info.Length - 1 ].ID, delegate( bool success ) {
            if( success ) {
                m_UIMng.SetTeamInfo( info[ info.Length - 1 ] );
            }
        } );
    }

    public void RecieveQuest( CampaignQuestInfo questInfo )
    {
        ZALDENEXNetManager.SharedInstance.NetAPI.Campaign.RequestCampaignStartQuest( questInfo.ID, delegate( bool success ) {
            if( success ) {

                // For mission-type quests, the local mission data is reset and written out before
                // the quest starts.
                if( questInfo.Type == QuestDefine.EType.eMission ) {
                    MissionData Mission = ZALDENEXApp.SharedInstance.LocalData.GameData.Get<MissionData>();
                    Mission.InitMission(true);
                    ZALDENEXApp.SharedInstance.LocalData.GameData.Set<MissionData>(Mission);
                    ZALDENEXApp.SharedInstance.LocalData.WriteToGameData();
                }

                QuestMng.Inst.StartQuest( questInfo );
                // The sequence is order direction, then the start event (skipped for event ID 0),
                // then a jingle and the quest start popup. When the popup ends, the start count
                // goes up and the new list is shown.
                m_UIMng.StartQuestOrderDirection( delegate{
                    m_UIMng.StartEvent( questInfo.StartEventID, delegate{
                        SoundMng.Inst.JINGLE.Play( SoundDefine.JINGLE.SND0004 );
                        UIQuestStart qs = UIQuestStart.Open( questInfo );
                        qs.DidEnd = delegate{
                            questInfo.IncrementStartCount();
                            m_UIMng.CloseEvent();
                            m_UIMng.SetNewQuestList( false );
                        };
                    } );
                } );
            }
        } );
    }

    public void SuspendQuest( CampaignQuestInfo questInfo )
    {
        // On success, a suspend direction plays and then an OK dialog. Confirming it undoes the
        // start count added in RecieveQuest, cancels the quest and shows the new list.
        ZALDENEXNetManager.SharedInstance.NetAPI.Campaign.RequestCampaignSuspendQuest( questInfo.ID, delegate( bool success ) {
            if( success ) {
                m_UIMng.StartQuestSuspendDirection( delegate{
                    Dialog_SystemOk dialog = Dialog_SystemOk.Open( "CAMPAIGN_QUEST_STOPED", true, true, true );
                    dialog.DidOk += delegate{
                        questInfo.DecrementStartCount();
                        dialog.Dispose();
                        QuestInfoMng.Inst.CancelQuest();
                        m_UIMng.SetNewQuestList( false );
                    };
                } );
            }
        } );
    }

    public void RecieveReward( CampaignQuestInfo questInfo )
    {
        // The sequence is reward direction, then the end event (skipped for event ID 0), then
        // SetClearEventEnd's jingle and popup.
        ZALDENEXNetManager.SharedInstance.NetAPI.Campaign.RequestCampaignGainQuestReward( questInfo.ID, delegate( bool success ) {
            if( success ) {
                m_UIMng.StartQuestRewardDirection( delegate{
                    m_UIMng.StartEvent( questInfo.EndEventID, delegate{
                        SetClearEventEnd();
                    } );
                } );
            }
        } );
    }

    public void SetTeamPlayerInfo( CampaignTeamMemberInfo info )
    {
        // The character view opens only if the friend status request succeeds.
        GameMng.Inst.FriendMng.RequestFriendStatus( info, delegate(bool success) {

            if( success ) {
                m_UIMng.SetTeamPlayerInfo();
            }
        } );
    }

    public void BtnReturn()
    {
        // Back closes the innermost view first. A detail view returns to the list. The character
        // view closes its request panel if one is open, otherwise reopens team info. Team info
        // closes itself. With none of these, the scene leaves for home through CheckNextScene.
        if( !m_bInit || m_UIMng == null ) return;

        if( m_UIMng.IsQuestDetail() ) {
            ReturnQuestList();
		} else if( m_UIMng.GetUIAzitoChar() != null ) {
			UIAzitoChar azito = m_UIMng.GetUIAzitoChar();
			if( azito.GetCUIRequest() != null ) {
				azito.GetCUIRequest().CUIRequestClose();
			}else {
				SetTeamInfo();
			}
        } else if( m_UIMng.GetCUITeamInfo() != null ) {
            m_UIMng.GetCUITeamInfo().BtnClose();
        } else {
            CheckNextScene( delegate{SetNextScene( Define.EScene.eHome );} );
        }
    }
}
