/*
 * Runs the matching-room screen of multi-hunt preparation. Init reads the room's player slots from
 * GameMng, builds one member list entry per slot, finds the local player and switches host-only
 * buttons and backgrounds by its leader flag. The scene calls MatchingRoomUpdate each frame: it
 * passes the fade panel's alpha to the entries, gives the local chat state to an open chat window,
 * sends a keep-alive once SetKeepAliveTimer has run, and on guests watches for the Photon RPC
 * controller object to vanish. Chat, dissolve, leave, start and condition buttons open dialogs
 * whose references are kept so DialogAllClose can dispose them. Most flows hold the scene's tap
 * lock while their asynchronous work runs.
 */
using System;
using UnityEngine;


public class UIMHMatchingRoom : MonoBehaviour
{
	// ===========================================================================
	// Field

	//UGridにaddcomponentするスクリプトLimitedUIGridを登録しておかないとNGUI同士で競合が起きる！また、縦に並べる場合は子要素をUScrollViewにすると
	//UScrollをスクロールさせると、管理不能になる！
    [SerializeField]
    private UIGrid m_UIGridMatchingRoom;
    
    [SerializeField]
    private UIDraggablePanel m_UIDraggablePanelMatchingRoom;

    [SerializeField]
	private GameObject m_ObjButtonStartOperation;

    [SerializeField]
	private GameObject m_ObjButtonChangeCondition;

    [SerializeField]
	private GameObject m_ObjBGForHost;

    [SerializeField]
	private GameObject m_ObjBGForGuest;

	[SerializeField]
	TweenAlpha m_FadeAlpha;

	[SerializeField]
	UIPanel	m_FadePanel;

	[SerializeField]
	UIAnchor m_Anchor;

    /// <summary>
    /// Raw player slots from the room info; Init and SetMember index it in step with
    /// m_ListMemberArray.
    /// </summary>
    private MultiPlayMemberInfo[] m_MemberInfoArray;
    /// <summary>
    /// One list entry per player slot, the same length as m_MemberInfoArray, rebuilt on every Init.
    /// </summary>
    private MultiHuntListMember[] m_ListMemberArray;
    private MultiPlayMemberInfo m_MyselfInfo;
    /// <summary>
    /// Index of the local player in both arrays, used to pick the entry that shows this client's
    /// chat bubbles.
    /// </summary>
    private int m_myselfIndex;
    private SceneMultiHuntPrepare m_ScenePrepare;
    private SceneMultiHuntPreareModel m_model;
    private bool m_initEnd = false;
    /// <summary>
    /// Keep-alive timer; while it is null no keep-alive calls are made.
    /// </summary>
    private Timer m_Timer = null;
    private MultiHuntChatWindow m_ChatWindow;
    private Dialog_SystemYesNo m_dialogYesNo = null;
    private Dialog_SystemOk m_dialogOK = null;
    /// <summary>
    /// While this recruitment dialog is open, the chat, dissolve, leave, start and condition
    /// buttons all return early.
    /// </summary>
    private MultiHuntDialogRecruitment m_dialogRecruitment = null;
    /// <summary>
    /// Callback for the current fade; only one is held, so a new fade call replaces a pending one.
    /// </summary>
    private System.Action m_OnDidFadeEnd;

	// ===========================================================================
	// Functions

    public bool isDisconnected{ get; set; }

    public void Init( SceneMultiHuntPrepare scenePrepare, SceneMultiHuntPreareModel model )
    {
        m_ScenePrepare = scenePrepare;
        m_model = model;
        isDisconnected = false;
        int MemberQuantity = 0;
        //チャットの吹き出し生成する
        GameObject prefab      = MCSceneAssets.Load( "MultiHunt/Prepare/Parts/List_member" ) as GameObject;
        GameObject listPrefab = null;
        //メンバーリストの長さを決定するためにメンバーの数を数える
        m_MemberInfoArray = GameMng.Inst.MultiPlayInfo.RoomInfo.RoomPlayerInfo;
        // The scan stops at the first null slot or at the slot flagged as the local player,
        // whichever comes first. If no slot has the flag, m_myselfIndex keeps its previous value,
        // which is 0 on a fresh component.
        for (int i =0; i < m_MemberInfoArray.Length; i++) {
            
            if(m_MemberInfoArray[i] == null )
            {
                break;
            }
            else
            {
                MemberQuantity++;
            }

            if( m_MemberInfoArray[i].MyselfFlag == true )
            {
                m_myselfIndex = i;
                m_MyselfInfo = m_MemberInfoArray[i];
                break;
            }
        }

        //前のシーンから残留していたらいいListだった場合お掃除
        if (m_ListMemberArray != null) {
            // Entries left from an earlier Init are deactivated at once, because Unity's Destroy
            // only takes effect at the end of the frame.
            for (int i = 0; i < m_ListMemberArray.Length; ++i ) {
                m_ListMemberArray[i].gameObject.SetActive(false);
                Destroy(m_ListMemberArray[i].gameObject);
            }
        }
        
        //配列OKだったら対応するメンバーリストを作ってあげよう
        m_ListMemberArray = new MultiHuntListMember[m_MemberInfoArray.Length];
        // An entry is instantiated for every slot of the array, not only the counted ones, with
        // that slot's info passed as is and openChat as its tap handler.
        for(int i = 0 ; i < m_MemberInfoArray.Length;i++)
        {
            listPrefab = (GameObject)GameObject.Instantiate(prefab);
            m_ListMemberArray[i] = listPrefab.GetComponent<MultiHuntListMember>();
            m_ListMemberArray[i].Init(i,m_UIGridMatchingRoom.gameObject,m_MemberInfoArray[i],openChat);
        }

        // Host controls show only when the local player was found and is the leader; otherwise the
        // guest layout is used and the password display is turned off.
        if( m_MyselfInfo != null && m_MyselfInfo.LeaderFlag ) 
        {
            m_ObjButtonStartOperation.SetActive(true);
            m_ObjButtonChangeCondition.SetActive(true);
            m_ObjBGForHost.SetActive(true);
            m_ObjBGForGuest.SetActive(false);
            m_ScenePrepare.changeOperationInfomationWindowPasswordDisp( true, GameMng.Inst.MultiPlayInfo.RoomInfo.RoomPassword );
        }
        else
        {
            m_ObjButtonStartOperation.SetActive(false);
            m_ObjButtonChangeCondition.SetActive(false);
            m_ObjBGForHost.SetActive(false);
            m_ObjBGForGuest.SetActive(true);
            m_ScenePrepare.changeOperationInfomationWindowPasswordDisp( false, string.Empty );
        }

        this.gameObject.SetActive(true);
        m_UIDraggablePanelMatchingRoom.ResetPosition();
        
        // A maxPerLine equal to the entry count keeps every entry on one grid line.
        m_UIGridMatchingRoom.maxPerLine = m_ListMemberArray.Length;
        m_UIGridMatchingRoom.sorted = true;
        
        m_UIGridMatchingRoom.Reposition();
        // The tap lock is released before m_initEnd enables MatchingRoomUpdate.
        m_ScenePrepare.changeTapLockFlag(false);
        
        m_initEnd = true;
    }
    /// <summary>
    /// Pushes each slot's current info to its existing entry without rebuilding, then takes the
    /// local index from RoomInfo.PlayerIndex rather than the MyselfFlag scan; does nothing before
    /// Init has set the array.
    /// </summary>
    public void SetMember()
    {
       
        if (m_MemberInfoArray == null)
        {
            return;
        }
        for (int i = 0; i < m_MemberInfoArray.Length; i++)
        {
            m_ListMemberArray[i].setMember(m_MemberInfoArray[i]);
        }
        m_myselfIndex = GameMng.Inst.MultiPlayInfo.RoomInfo.PlayerIndex;
    }

    public void SetKeepAliveTimer()
    {
        // A fresh 60-second timer replaces any existing one; MatchingRoomUpdate resets it each
        // time it fires, so keep-alive calls repeat about every 60 seconds until
        // DelKeepAliveTimer.
        m_Timer = new Timer(false);
        m_Timer.Set(60.0f);
    }

    public void DelKeepAliveTimer()
    {
        if (m_Timer != null)
        {
            // Once this is null, MatchingRoomUpdate skips the keep-alive step.
            m_Timer.forceEnd();
            m_Timer = null;
        }
    }


    //==================================================================================================================
    //ダイアログを閉じる関数

    public void DialogAllClose()
    {
        // Each window or dialog still referenced is disposed, and the chat, yes/no and recruitment
        // references are cleared so the button guards see them as closed.
        if (m_ChatWindow != null)
        {
            m_ChatWindow.Dispose();
        }

        if (m_dialogYesNo != null)
        {
            m_dialogYesNo.Dispose();
        }

        if (m_dialogRecruitment != null)
        {
            m_dialogRecruitment.Dispose();
        }

        if (m_dialogOK != null)
        {
            m_dialogOK.Dispose();
        }

        m_ChatWindow = null;
        m_dialogYesNo = null;
        m_dialogRecruitment = null;
    }

    public void MatchingRoomUpdate()
    {
        bool isChatWaitNow = false;
        // Nothing runs until Init has completed.
        if (m_initEnd == false)
        {
            return;
        }

        if (m_Anchor.uiCamera == null)
        {
            m_Anchor.uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
        }


        for( int i = 0; i < m_ListMemberArray.Length; i++)
        {
            // Entries get the fade panel's alpha every frame, so they follow the screen-wide fade.
            m_ListMemberArray[i].MultiHuntListMemberUpdate(m_FadePanel.alpha);
        }

        //自分のメンバーのChat状態を取得する
        if(m_ListMemberArray[m_myselfIndex].ChatWaitNow == true ) isChatWaitNow = true;
        
        // The chat window is told whether the local player's entry is still waiting on a chat.
        if(m_ChatWindow != null )
        {
            m_ChatWindow.ChatWindowUpdate(isChatWaitNow);
        }

        //受信タイマー
        if (m_Timer != null && m_Timer.Update())
        {
            // The timer is reset before the call, so the next keep-alive is timed from this one.
            m_Timer.Reset();
            // The callback in the fourth argument disconnects Photon and, once that finishes,
            // clears member info and returns to operation selection with the tap lock released.
            m_model.Network.API.ApiCall(MultiPlayPrepareApi.EApiCallName.KeepAlive, null, null, ()=>
                {
                    
                    
                    //PHOTONのコネクションが切れていたらどうしようもないのでアウト
                    m_model.Network.DisconnectPhoton(() =>
                    {
                        
                        m_model.deleteAllMemberInfo();
                        //SEはここで絶対に鳴らしてはいけない
                        m_ScenePrepare.goSelectOperation(false);
                        m_ScenePrepare.changeTapLockFlag(false);
                    });
                }
            );
        }

        // Only guests check for the host: when no object named "PhotonRPCController(Clone)"
        // exists, the host is treated as gone. The "(Clone)" suffix is the name Unity gives to
        // instantiated copies.
        if(!isDisconnected && !m_model.Network.IsHost)
        {
            if (GameObject.Find("PhotonRPCController(Clone)") == null)
            {
                isDisconnected = true;
                m_ScenePrepare.PhotonLeaderDisConnectedCallBack();
            }
        }
    }

    /// <summary>
    /// Fades the whole room from alpha 1 to 0; Reset before Play restarts the tween from its start
    /// even if it ran before, and OnEndFadeTween runs the stored callback.
    /// </summary>
    public void AllFadeOut( System.Action OnDidFade )
    {
        m_OnDidFadeEnd = OnDidFade;

        m_FadeAlpha.from = 1.0f;
        m_FadeAlpha.to = 0.0f;
        m_FadeAlpha.enabled = true;
        m_FadeAlpha.Reset();
        m_FadeAlpha.Play(true);
    }

    /// <summary>
    /// Same as AllFadeOut, but from alpha 0 to 1.
    /// </summary>
    public void AllFadeIn( System.Action OnDidFade )
    {
        m_OnDidFadeEnd = OnDidFade;

        m_FadeAlpha.from = 0.0f;
        m_FadeAlpha.to = 1.0f;
        m_FadeAlpha.enabled = true;
        m_FadeAlpha.Reset();
        m_FadeAlpha.Play(true);
    }

    ////////////ボタン系////////////
    private void openChat(int index)
    {
        // Chat cannot open while the recruitment dialog is up or the scene is tap-locked.
        if (m_dialogRecruitment != null)
        {
            return;
        }
        
        if (m_ScenePrepare.isTapLocked)
        {
            return;
        }

        // The lock taken here is released either by the window's close callback or by sendChat.
        m_ScenePrepare.changeTapLockFlag(true); 

        m_ChatWindow= MultiHuntChatWindow.Open(sendChat, 
                                                                        ()=>{
                                                                        m_ChatWindow = null;
                                                                        m_ScenePrepare.changeTapLockFlag(false);
                                                                        },
                                                                        "MULTIPLAY_POPUP_CHAT_LIST_0","00");

        m_ChatWindow.SetPositionForMatchingRoom();
    }



    //ここから下は朝6時までの超突貫工事コードやで
    private void sendChat(int index)
    {
        
        // The chosen message appears in the local player's bubble at once. The key is the prefix
        // plus the index padded to two digits, e.g. index 3 gives "MULTIPLAY_POPUP_CHAT_LIST_003".
        m_ListMemberArray[m_myselfIndex].chat(Localization.Localize("MULTIPLAY_POPUP_CHAT_LIST_0" + index.ToString("00")));

        // Sent as index + 100, so index 3 travels as 103.
        m_model.Network.SendChatRpc(index + 100 );


        // Only the reference is dropped here; this method does not call the window's close.
        m_ChatWindow = null;

        m_ScenePrepare.changeTapLockFlag(false);
    }

    /// <summary>
    /// Shows a chat message received for the entry at listIndex.
    /// </summary>
    public void chat(int listIndex,int msgIndex)
    {
        
        // e.g. 103 % 100 = 3, which builds the same key as the sender; values below 100 pass
        // through unchanged.
        msgIndex %= 100;
        
        m_ListMemberArray[listIndex].chat(Localization.Localize("MULTIPLAY_POPUP_CHAT_LIST_0" + msgIndex.ToString("00")));

    }


    //--------------解散・退出関連---------------------------------------


    public void onDissolutionButton()
    {
        if( m_dialogRecruitment != null ) 
        { 
            return; 
        }   

        // No disposes the dialog. Yes locks taps, sets the Photon-host disconnect popup flag and
        // asks the scene to dissolve the room with an empty completion.
        m_dialogYesNo = Dialog_SystemYesNo.Open( Localization.Localize("MULTIPLAY_POPUP_300"), true, true, false );
        m_dialogYesNo.DidNo += () =>
        {
            m_dialogYesNo.Dispose();
            m_dialogYesNo = null;
        };

        m_dialogYesNo.DidYes += () =>
        {
            m_ScenePrepare.changeTapLockFlag(true);
            m_ScenePrepare.SetDisconnectPopupPhotonHost(true);
            m_ScenePrepare.RoomDissolution( ()=>{
            } );
        };


    }

    //非主が抜けるパターン
    public void onLeavingButton()
    {
        if (m_dialogRecruitment != null) { return; }

        m_dialogYesNo = Dialog_SystemYesNo.Open(Localization.Localize("MULTIPLAY_POPUP_303"), true, true, false);
        m_dialogYesNo.DidNo += () =>
        {
            m_dialogYesNo.Dispose();
            m_dialogYesNo = null;
        };

        m_dialogYesNo.DidYes += () =>
        {
            m_ScenePrepare.changeTapLockFlag(true);
            // When leaving completes, the yes/no dialog is disposed and an OK dialog appears; its
            // OK releases the lock and returns to operation selection.
            m_ScenePrepare.RoomLeaving(()=>{
                m_dialogYesNo.Dispose();
                m_dialogYesNo = null;
                Dialog_SystemOk dialog = Dialog_SystemOk.Open(Localization.Localize("MULTIPLAY_POPUP_MESSAGE_001"), true, true, true);
                dialog.DidOk += () =>
                {
                     m_ScenePrepare.changeTapLockFlag(false);
                     m_ScenePrepare.goSelectOperation(false);
                     dialog.Dispose();
                };
            } );
        };


    }

    /////////募集系/////////
    private void onStartButton()
    {
        if (m_dialogRecruitment != null) { return; }

        string syokiMes = string.Empty;

        //終了済みの雛形ではないか
        if (GameMng.Inst.MultiPlayInfo.RoomInfo.Operation.TimeLimit != null && GameMng.Inst.MultiPlayInfo.RoomInfo.Operation.TimeLimit.isValid == false)
        {
            // When the operation has a time limit that is no longer valid, no start is tried; OK
            // dissolves the room with the operation-closed flag set.
            Dialog_SystemOk dialog = Dialog_SystemOk.Open(Localization.Localize("MULTIPLAY_POPUP_307"), true, true, true);
            dialog.DidOk += () =>
            {
                dialog.Dispose();
                m_ScenePrepare.changeTapLockFlag(true);
                m_ScenePrepare.SetDisconnectOperationClose(true);
                m_ScenePrepare.RoomDissolution(() =>
                {
                                               
                });
            };
            
            return;
        }
        
        // A player count of exactly 4 selects MULTIPLAY_POPUP_301 as the confirmation text; any
        // other count uses MULTIPLAY_POPUP_302.
        if (GameMng.Inst.MultiPlayInfo.RoomInfo.GetRoomPlayerCount == 4) 
        {
            syokiMes = Localization.Localize("MULTIPLAY_POPUP_301"); 
        }
        else
        {
            syokiMes = Localization.Localize("MULTIPLAY_POPUP_302");
        }


        m_dialogYesNo = Dialog_SystemYesNo.Open(syokiMes, true, true, false);
        m_dialogYesNo.DidNo += () =>
        {
            m_dialogYesNo.Dispose();
            m_dialogYesNo = null;
        };

        m_dialogYesNo.DidYes += () =>
        {
            m_ScenePrepare.changeTapLockFlag(true);
            m_dialogYesNo.Dispose();
            m_dialogYesNo = null;
            // Set before MultiPlayStart and cleared first thing in its callback, on success and
            // failure alike.
            ZALDENEXNetManager.SharedInstance.IsForceNoDispServerErrorDialog = true;
            m_model.Network.MultiPlayStart(( bool isSuccess ) =>
                {
                    ZALDENEXNetManager.SharedInstance.IsForceNoDispServerErrorDialog = false;
                    //通信成功だったら次のシーンゃ
                    if(isSuccess == true)
                    {
                        // On success the network callbacks are reset before moving to the
                        // multi-hunt scene.
                        m_model.Network.ResetCallBack();
                        m_ScenePrepare.goMultiHunt();
                        m_ScenePrepare.changeTapLockFlag(false);
                    }
                    else
                    {
                        m_ScenePrepare.changeTapLockFlag(false);
                        // An operation-closed error takes the same dissolve path as the expired
                        // time limit; any other error shows its localized message and forces a
                        // leave.
                        if (m_model.Network.ApiErrorCode == ZALDENEX.Net.ServerResultCode.ERR_MULTIPLAY_OPERATION_CLOSED)
                        {
                            Dialog_SystemOk dialog = Dialog_SystemOk.Open(Localization.Localize("MULTIPLAY_POPUP_307"), true, true, true);
                            dialog.DidOk += () =>
                            {
                                dialog.Dispose();
                                m_ScenePrepare.changeTapLockFlag(true);
                                m_ScenePrepare.SetDisconnectOperationClose(true);
                                m_ScenePrepare.RoomDissolution(() =>
                                {
                                                               
                                });
                            };
                        }
                        else
                        {
                            // The key appends the code's decimal value as four lowercase hex
                            // digits, e.g. 26 becomes "CONNECTION_ERROR_001a".
                            Dialog_SystemOk dialog = Dialog_SystemOk.Open(Localization.instance["CONNECTION_ERROR_"+ ZALDENEX.Net.ServerResultCodeHelper.ToDecimal(m_model.Network.ApiErrorCode).ToString("x4")], true, true, true);
                            dialog.DidOk += () =>
                            {
                                dialog.Dispose();
                                m_ScenePrepare.RoomLeavingCompulsion(true);
                                
                            };
                        }
                    }
                });
        };


    }

    /// <summary>
    /// Blocked when the operation's time limit has expired. Otherwise the dialog's close callback
    /// clears m_dialogRecruitment, which lets the other buttons work again.
    /// </summary>
    private void onChangeConditionButton()
    {
        if (m_dialogRecruitment != null) { return; }
        
        if (GameMng.Inst.MultiPlayInfo.RoomInfo.Operation.TimeLimit != null && GameMng.Inst.MultiPlayInfo.RoomInfo.Operation.TimeLimit.isValid == false)
        {
            Dialog_SystemOk dialog = Dialog_SystemOk.Open(Localization.Localize("MULTIPLAY_POPUP_308"), true, true, true);
            dialog.DidOk += () =>
            {
                dialog.Dispose();
            };
            
            return;
        }

        m_dialogRecruitment = MultiHuntDialogRecruitment.Open(m_ScenePrepare,ChangeRoomCondition,
                                                              ()=>{
                                                                  m_dialogRecruitment = null;
                                                              },false);
    }

	/// <summary>
	/// Hosts get the dissolve confirmation and guests the leave confirmation.
	/// </summary>
	public void onClose()
	{
        if(m_model.Network.IsHost == true)
        {
            onDissolutionButton();
        }
        else
        {
            onLeavingButton();
        }
	}

	/// <summary>
	/// Forwards the new conditions to the scene; only the leader also updates the displayed
	/// password.
	/// </summary>
	void ChangeRoomCondition(int Target, int Trend, string Password )
	{
		m_ScenePrepare.ChangeRoomCondition( Target, Trend, Password );

		if( m_MyselfInfo.LeaderFlag ) {
			m_ScenePrepare.changeOperationInfomationWindowPasswordDisp( true, Password );
		}
	}

	void OnDestroy()
	{
		m_OnDidFadeEnd = null;
		m_Timer = null;
	}

	/// <summary>
	/// Runs the pending fade callback once and clears it, so a repeated tween end does nothing.
	/// </summary>
	void OnEndFadeTween()
	{
		if( m_OnDidFadeEnd != null ) {
			m_OnDidFadeEnd(); m_OnDidFadeEnd = null;
		}
	}
}
