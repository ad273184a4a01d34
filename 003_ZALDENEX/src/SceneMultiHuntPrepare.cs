/*
 * Drives the multiplayer hunt preparation screen through three stages: choosing an operation,
 * browsing rooms, and waiting in a matching room. Once a start RPC succeeds, it hands off to the
 * hunt scene. Open instantiates the prefab and calls Init, which builds the model around a new
 * Photon connection controller and enters operation selection. Each transition uses FadeOutControl
 * to fade out the panel for the current m_mode, then shows the next panel and sets m_mode; Update
 * uses m_mode to choose which panel's per-frame update runs. A shared tap-lock flag blocks user
 * actions while network calls or dialogs are pending, and Photon callbacks registered on the model
 * route disconnects, member changes and RPCs back here.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Scene controller for the preparation screen; the UI panels receive this instance in their Init
/// calls and call back into its public methods.
/// </summary>
public class SceneMultiHuntPrepare : MultiCtrlBase
{
	[SerializeField]
	private UIMHCommon m_UIMHCommon;
    [SerializeField]
    private UIMHSelectOperation m_UIMHSelectOperation;
    [SerializeField]
    private UIMHRoomSelect m_UIMHRoomSelect;
    [SerializeField]
    private UIMHMatchingRoom m_UIMHMatchingRoom;
    [SerializeField]
    private UIMHOperationInfomationWindow m_UIMHOperationInfomationWindow;
	[SerializeField]
	private PhotonLagSimulationGui m_PhotonLagSimulation;
	
	/// <summary>
	/// Created by Init. Update dereferences it every frame, so the component must be created
	/// through Open, which calls Init synchronously, before its first Update.
	/// </summary>
	public SceneMultiHuntPreareModel _Model;

	/// <summary>
	/// While true, handlers such as changeModeMatchingRoom, goPay, recoverVitality, returnBtn,
	/// SelectOperation, SelectRoom, SearchRoom and ChangeRoomCondition return without acting.
	/// Panels can read it through isTapLocked.
	/// </summary>
	private bool m_tapLocked;
	public bool isTapLocked { get { return m_tapLocked; } }

    /// <summary>
    /// True until the first operation-selection setup runs. While it is true, FadeOutControl runs
    /// its continuation at once, without fading, and goSelectOperationSubStep skips the fade-in.
    /// This matters because m_mode starts at eSelectOperation before that panel has been
    /// initialised.
    /// </summary>
    private bool m_modeAllFirst = true;
    /// <summary>
    /// Set by goSelectOperation(true) and consumed once by DisConnectRoomPopup after the MainMenu
    /// API call succeeds.
    /// </summary>
    private bool m_disconnectPopupPhoton;
    /// <summary>
    /// Set from outside through SetDisconnectPopupPhotonHost and consumed once by
    /// DisConnectRoomPopupHost.
    /// </summary>
    private bool m_disconnectPopupPhotonHost;
    /// <summary>
    /// Read and cleared when RPCRoomDissolution arrives. If it is set on the host, the forced leave
    /// shows the disconnect popup.
    /// </summary>
    private bool m_disconnectOperationClose;
    private enum multiHuntPrepareMode
    {
        eSelectOperation,
        eRoomSelect,
        eMatchingRoom,
        eMax
    }

    /// <summary>
    /// Defaults to eSelectOperation. Each transition assigns it only inside its completion
    /// callbacks, so during a fade it still names the previous panel. For the matching room, it is
    /// assigned only after the fade-in finishes.
    /// </summary>
    private multiHuntPrepareMode m_mode;
    
    /// <summary>
    /// Added by AddAndroidBackKey on each entry to operation selection, and destroyed when entering
    /// the matching room, so the hardware back key does nothing there.
    /// </summary>
    private AndroidHardButton m_AndroidKey;


    /// <summary>
    /// Expects the loaded prefab's root object to carry this component. Init runs before the
    /// instance is returned, so _Model exists before any Update.
    /// </summary>
    public static SceneMultiHuntPrepare Open ()
    {
        GameObject __base = (GameObject)GameObject.Instantiate(MCSceneAssets.Load("MultiHunt/Prepare/SceneMultiHuntPrepare"));
        SceneMultiHuntPrepare __TopAdventure = __base.GetComponent<SceneMultiHuntPrepare>();

        __TopAdventure.Init();
        return __TopAdventure;
    }

    private void Init()
    {
		// Removes the lag-simulation GUI object before anything else is set up.
		InitLagSimulation ();
        SoundMng.Inst.BGM.Play(SoundDefine.BGM.City);
        // The lock is set before any panel is shown, so handlers ignore taps during setup. Nothing
        // in Init itself clears it.
        changeTapLockFlag( true );

        m_disconnectPopupPhoton = false;

        base.Init(this.GetType());

		// The model wraps this new Photon controller. Network, API and Rpc access elsewhere in
		// this class all goes through _Model.
		PhotonConnectCtrl __PPCtrl = PhotonConnectCtrl.CreateInstance(false);

		_Model = new SceneMultiHuntPreareModel(__PPCtrl);

		m_UIMHCommon.Init (this);

        // Makes the following goSelectOperationSubStep run without a fade-out or a fade-in.
        m_modeAllFirst = true;

        goSelectOperationSubStep();

        // The guide opens only while the tutorial flag is unset. The flag is set and written right
        // after Open returns, not when the guide closes, because the close callback passed here is
        // empty.
        if ( !ZALDENEXApp.SharedInstance.LocalData.Tutorial.GetFlag( ZALDENEX.ETutorial.eMultiPlayGuide ) )
        {
            MultiHuntGuide.Open(() => {} );
            ZALDENEXApp.SharedInstance.LocalData.Tutorial.SetFlag( ZALDENEX.ETutorial.eMultiPlayGuide );
            ZALDENEXApp.SharedInstance.LocalData.WriteToTutorialData();
        }
    }
    
    private void AddAndroidBackKey()
    {
        m_AndroidKey = gameObject.AddComponent<AndroidHardButton>();
        // A back press calls returnBtn only when no object named "Dialog_SystemOk(Clone)" exists,
        // so back does nothing while a system OK dialog is open.
        m_AndroidKey.DidBack += () => { if(GameObject.Find("Dialog_SystemOk(Clone)")==null){ returnBtn(); } };
        m_AndroidKey.Back_LinkObject = GameObject.Find("Button_Back");
    }

    /// <summary>
    /// With false, the scene is torn down immediately and the Photon connection is left as it is,
    /// as goMultiHunt does. With true, destruction waits for the disconnect callback, while the API
    /// object is disposed right away, before that callback runs.
    /// </summary>
    private void _Dispose(bool isPhotonDisconnect)
    {
        if (!isPhotonDisconnect)
        {
            Dispose();
            GameObject.Destroy ( base.gameObject );
        }
        else
        {
            _Model.PhotonServerDisconnect(()=> {
			    Dispose();
			    GameObject.Destroy ( base.gameObject );
			});
            _Model.Network.API.Dispose();
        }
    }

    /// <summary>
    /// Hides only the three stage panels; the operation info window and common UI stay visible.
    /// </summary>
    private void allUIDispOff()
    {
        m_UIMHSelectOperation.gameObject.SetActive(false);
        m_UIMHRoomSelect.gameObject.SetActive(false);
        m_UIMHMatchingRoom.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Refreshes the operation list via the MainMenu API before returning to selection. If the call
    /// fails, its empty failure callback means no transition happens, and a pending
    /// m_disconnectPopupPhoton stays set.
    /// </summary>
    public void goSelectOperation(bool disconnectPopup = false)
    {
        if ( disconnectPopup ){ m_disconnectPopupPhoton = true; }
        _Model.Network.API.ApiCall(MultiPlayPrepareApi.EApiCallName.MainMenu, null,
            () => {
                // Each of the two popups shows only if its flag was set, so after a forced leave
                // both can appear in turn before the transition starts.
                DisConnectRoomPopup();
                DisConnectRoomPopupHost();
                goSelectOperationSubStep();
            },
            () => { });
    }

    private void goSelectOperationSubStep()
    {
        AddAndroidBackKey();

        MHEnemyBase menemybase = FindObjectOfType<MHEnemyBase>();
        // Destroy on a component removes that component only, not its GameObject.
        if (menemybase != null) { GameObject.Destroy(menemybase); }

        // Inside the fade-out continuation, the model reloads operations and picks a default
        // before the panel is built. The info window slides right first, and only in its
        // completion callback are the contents, the mode and the selection panel set up.
        FadeOutControl(
            () => {
                _Model.SetOperationInfo();
                _Model.setDefaultOperation();
                allUIDispOff();
                m_UIMHOperationInfomationWindow.changePositionToRight(() => {
                    m_UIMHOperationInfomationWindow.updateOperationInfomation(_Model.SelectedOperationInfo);
                    m_UIMHOperationInfomationWindow.changePasswordDisp(false);
                    m_UIMHCommon.changeGuideButtonDisp(true);
                    m_UIMHCommon.SetButtonDisp(true);
                    m_mode = multiHuntPrepareMode.eSelectOperation;
                    m_UIMHSelectOperation.Init(this, _Model);
                    // The first entry consumes m_modeAllFirst instead of fading in; every later
                    // entry fades the selection panel in.
                    if (m_modeAllFirst) { m_modeAllFirst = false; }
                    else { m_UIMHSelectOperation.AllFadeIn(() => { }); }
                });
            }
        );

    }

    /// <summary>
    /// Does nothing if CheckLimited reports the operation's time limit as expired; CheckLimited
    /// shows its own dialog in that case.
    /// </summary>
    private void goRoomSelect()
    {
        if ( !CheckLimited() ) { return; }
        SceneMultiHuntPreareModel.MultiHuntRoomSelectSearchState __nextState = new SceneMultiHuntPreareModel.MultiHuntRoomSelectSearchState();
        __nextState.OperationID = GameMng.Inst.MultiPlayInfo.RoomInfo.OperationID;
        // These defaults (trend 0, friend limit 1, password check 1) must match the literal
        // arguments sent to RoomSearchSelect below, because the model's state and the server
        // request are built separately.
        __nextState.TrendIndex = 0;
        __nextState.FriendLimitIndex = 1;
        __nextState.PasswordCheck = 1;
        _Model.setSearchState(__nextState);

        // Clears the model's TabSetReaderSearch, so the room list starts in normal-search form
        // rather than search by host.
        _Model.TabSetReaderSearch = false;

        FadeOutControl(
            () => 
            {
                // The API call starts only after the current panel has faded out. Because no
                // failure callback is passed, a failed call leaves m_mode and the panels
                // unchanged.
                _Model.Network.API.ApiCall(MultiPlayPrepareApi.EApiCallName.RoomSearchSelect, new object[] {
					GameMng.Inst.MultiPlayInfo.RoomInfo.OperationID,
					0,
					1,
					1},
                    () => {
                        allUIDispOff();
                        m_UIMHOperationInfomationWindow.changePositionToLeft(() => {
                            m_UIMHOperationInfomationWindow.updateOperationInfomation(GameMng.Inst.MultiPlayInfo.RoomInfo.Operation);
                            m_UIMHOperationInfomationWindow.changePasswordDisp(false);
                            m_UIMHCommon.changeGuideButtonDisp(true);
                            m_UIMHCommon.SetButtonDisp(true);
                            m_mode = multiHuntPrepareMode.eRoomSelect;
                            m_UIMHRoomSelect.Init(this, _Model);
                            m_UIMHRoomSelect.AllFadeIn(() => { });
                        });
                    },
                    null);
            }
        );
    }

    private void goMatchingRoom()
    {
        // Removing the back-key component here means hardware back is ignored in the matching
        // room; leaving goes through returnBtn or the panel's own buttons.
        Destroy(m_AndroidKey);
        m_AndroidKey = null;

        FadeOutControl(
            () =>
            {
                allUIDispOff();
                m_UIMHOperationInfomationWindow.changePositionToRight(() => {
                    m_UIMHCommon.changeGuideButtonDisp(false);
                    m_UIMHCommon.SetButtonDisp(false);
                    m_UIMHMatchingRoom.Init(this, _Model);
                    // The RPC controller, quality data and host keep-alive timer are set up only
                    // after the panel has faded in. m_mode is assigned last, so RoomDissolution
                    // and RoomLeaving treat the room as not yet entered until then.
                    m_UIMHMatchingRoom.AllFadeIn(() => 
                    { 
                        _Model.CreateRPCCtrl();
                        _Model.Rpc.QualityMng.SetOperationData( GameMng.Inst.MultiPlayInfo.RoomInfo.OperationID, GameMng.Inst.MultiPlayInfo.RoomInfo.RoomLeaderPlayerID, GameMng.Inst.MultiPlayInfo.RoomInfo.Operation.OpenTime );
                        if (_Model.Network.IsHost) { m_UIMHMatchingRoom.SetKeepAliveTimer(); }
                        m_mode = multiHuntPrepareMode.eMatchingRoom;
                    });
                });
            }
        );
    }

    /// <summary>
    /// Public entry used by the panels; unlike most handlers, it does not check the tap lock.
    /// </summary>
    public void changeModeRoomSelect()
    {
        goRoomSelect();
    }

    /// <summary>
    /// Joins the room stored in the shared room info (RoomInfo.RoomIndex) as a guest, with the
    /// leader-disconnect callback registered. The server error dialog is suppressed during the join
    /// so this method can show its own message.
    /// </summary>
    public void changeModeMatchingRoom(string pass)
    {
        if (isTapLocked) { return; }
        changeTapLockFlag( true );

        _Model.Network.SetCallBack(PhotonDisconnectedCallBack, PhotonLeaderDisConnectedCallBack, PhotonPlayerChangedCallBack, PhotonRpcRecvCallBack);
        ZALDENEXNetManager.SharedInstance.IsForceNoDispServerErrorDialog = true;

        _Model.Network.JoinRoomGuest((isSuccess) =>
        {
            if (isSuccess)
            {
                ZALDENEXNetManager.SharedInstance.IsForceNoDispServerErrorDialog = false;
                goMatchingRoom();
                changeTapLockFlag(false);
            }
            else
            {
                // Callbacks are cleared before any dialog opens, so a failed join cannot deliver
                // Photon events to this scene.
                _Model.Network.Reset();
                _Model.Network.ResetCallBack();

                bool research = false;

                ZALDENEXNetManager.SharedInstance.IsForceNoDispServerErrorDialog = false;
                Dialog_SystemOk dialog = null;

                // For JoinNothingFailed, the API error code picks the message, and nearly every
                // case sets research so the room list is searched again after OK. The exception is
                // an invalid password on a room marked as password-protected, which re-runs the
                // join instead.
                if (_Model.Network.ErrorCode == MultiPlayPrepareNetwork.EPhotonErrorCode.JoinNothingFailed)
                {
                    if (_Model.Network.ApiErrorCode == ZALDENEX.Net.ServerResultCode.ERR_MULTIPLAY_ROOM_CLOSED)
                    {
                        dialog = Dialog_SystemOk.Open(Localization.instance["CONNECTION_ERROR_80ad"], true, true, true);
                        research = true;
                    }
                    else if (_Model.Network.ApiErrorCode == ZALDENEX.Net.ServerResultCode.ERR_MULTIPLAY_ROOM_STARTED)
                    {
                        dialog = Dialog_SystemOk.Open(Localization.instance["CONNECTION_ERROR_80ac"], true, true, true);
                        research = true;
                    }
                    else if (_Model.Network.ApiErrorCode == ZALDENEX.Net.ServerResultCode.ERR_MULTIPLAY_OPERATION_CLOSED)
                    {
                        dialog = Dialog_SystemOk.Open(Localization.instance["CONNECTION_ERROR_80ae"], true, true, true);
                        research = true;
                    }
                    else if (_Model.Network.ApiErrorCode == ZALDENEX.Net.ServerResultCode.ERR_MULTIPLAY_ROOM_PARTY_PLAYER_MAX)
                    {
                        dialog = Dialog_SystemOk.Open(Localization.instance["CONNECTION_ERROR_80ab"], true, true, true);
                        research = true;
                    }
                    else if (_Model.Network.ApiErrorCode == ZALDENEX.Net.ServerResultCode.ERR_MULTIPLAY_INVALID_PASSWORD)
                    {
                        // An invalid-password result for a room not marked as password-protected
                        // is handled like a stale listing, with a refreshed search. When the room
                        // is marked, no search runs, and DidOk calls onButtonJoin instead.
                        if ( !GameMng.Inst.MultiPlayInfo.RoomInfo.IsRoomPassword )
                        {
                            dialog = Dialog_SystemOk.Open(Localization.Localize("MULTIPLAY_POPUP_114"), true, true, true);
                            research = true;
                        }
                        else
                        {
                            dialog = Dialog_SystemOk.Open(Localization.instance["CONNECTION_ERROR_80b1"], true, true, true);
                        }
                    }
                    else if (_Model.Network.ApiErrorCode == ZALDENEX.Net.ServerResultCode.ERR_MULTIPLAY_LEADER_NOT_FRIEND)
                    {
                        dialog = Dialog_SystemOk.Open(Localization.instance["CONNECTION_ERROR_80b2"], true, true, true);
                        research = true;
                    }
                    else if (_Model.Network.ApiErrorCode == ZALDENEX.Net.ServerResultCode.ERR_MULTIPLAY_PHOTON_CLOSED)
                    {
                        dialog = Dialog_SystemOk.Open(Localization.instance["CONNECTION_ERROR_80aa"], true, true, true);
                        research = true;
                    }
                    else
                    {
                        dialog = Dialog_SystemOk.Open(Localization.instance["CONNECTION_ERROR_80ad"], true, true, true);
                        research = true;
                    }
                }
                else if (_Model.Network.ApiErrorCode == ZALDENEX.Net.ServerResultCode.NONE)
                {
                    // With no API error code, the Photon error enum name is inserted into a
                    // generic message.
                    dialog = Dialog_SystemOk.Open(Localization.Localize("MULTIPLAY_POPUP_501", _Model.Network.ErrorCode.ToString()), true, true, true);
                }
                else
                {
                    // Builds a localisation key from the numeric result code as four lowercase hex
                    // digits. For example, if ToDecimal returns 10, the key is
                    // "CONNECTION_ERROR_000a".
                    dialog = Dialog_SystemOk.Open(Localization.instance["CONNECTION_ERROR_" + ZALDENEX.Net.ServerResultCodeHelper.ToDecimal(_Model.Network.ApiErrorCode).ToString("x4")], true, true, true);
                }

                // If Open returned null, the lock is released and a search runs straight away,
                // with no dialog.
                if (dialog != null)
                {
                    dialog.DidOk += () =>
                    {
                        // The lock is released before onButtonJoin or onButtonSearch runs, so
                        // those panel handlers see the scene unlocked.
                        dialog.Dispose();
                        changeTapLockFlag(false);
                        if (_Model.Network.ApiErrorCode == ZALDENEX.Net.ServerResultCode.ERR_MULTIPLAY_INVALID_PASSWORD && GameMng.Inst.MultiPlayInfo.RoomInfo.IsRoomPassword)
                        {
                            m_UIMHRoomSelect.onButtonJoin();
                        }
                        if (research)
                        {
                            m_UIMHRoomSelect.onButtonSearch();
                        }
                    };
                }
                else
                {
                    changeTapLockFlag( false );
                    m_UIMHRoomSelect.onButtonSearch();
                }
            }
        }, GameMng.Inst.MultiPlayInfo.RoomInfo.RoomIndex);
    }
    
    public void goMultiHunt()
    {
        // Only the host runs a keep-alive timer, and it is stopped before leaving the scene.
        if (_Model.Network.IsHost) { m_UIMHMatchingRoom.DelKeepAliveTimer(); }
        
        // Pausing the Photon message queue holds incoming network messages during the scene
        // change; it is resumed in the callback, before this scene is disposed without
        // disconnecting.
        PhotonNetwork.isMessageQueueRunning = false;
        SetSceneWithFadeOut(EMultiScene.eHunt, () => 
        {
            PhotonNetwork.isMessageQueueRunning = true;
            _Dispose(false);
        });
    }

    /// <summary>
    /// Uses m_mode to choose which panel to fade out and passes DidFadeEnd on as that panel's
    /// completion callback. For example, in eRoomSelect the room-select panel fades out and then
    /// the continuation runs. On the first entry, the continuation runs synchronously instead.
    /// </summary>
    private void FadeOutControl(Action DidFadeEnd)
    {
        if ( m_modeAllFirst )
        {
            if ( DidFadeEnd != null ){ DidFadeEnd(); }
            return;
        }
        
        switch (m_mode)
        {
            case SceneMultiHuntPrepare.multiHuntPrepareMode.eSelectOperation:
                m_UIMHSelectOperation.AllFadeOut(DidFadeEnd);
                break;
            case SceneMultiHuntPrepare.multiHuntPrepareMode.eRoomSelect:
                m_UIMHRoomSelect.AllFadeOut(DidFadeEnd);
                break;
            case SceneMultiHuntPrepare.multiHuntPrepareMode.eMatchingRoom:
                m_UIMHMatchingRoom.AllFadeOut(DidFadeEnd);
                break;
        }
    }

    
	/// <summary>
	/// Public so the UI panels can lock and unlock taps themselves.
	/// </summary>
	public void changeTapLockFlag(bool flag)
	{
		m_tapLocked = flag;
	}
    
    private void Update()
    {
		// The API timer is ticked every frame, whatever the mode, before the active panel's
		// update.
		_Model.Network.API.TimerUpdate();

        switch (m_mode)
        {
            case SceneMultiHuntPrepare.multiHuntPrepareMode.eSelectOperation:
                m_UIMHSelectOperation.SelectOperationUpdate();
                break;
            case SceneMultiHuntPrepare.multiHuntPrepareMode.eRoomSelect:
                m_UIMHRoomSelect.RoomSelectUpdate();
                break;
            case SceneMultiHuntPrepare.multiHuntPrepareMode.eMatchingRoom:
                m_UIMHMatchingRoom.MatchingRoomUpdate();
                break;
        }
    }

    public void goPay()
    {
        // Ignored while locked or while the screen fade is not open, so a tap during a transition
        // does nothing.
        if (isTapLocked) { return; }
		if ( !AppMng.Inst.GraphicsMng.Fade.IsOpen ) { return; }
        changeTapLockFlag(true);
        // goPayDidErrorEnd releases the lock whatever the success value.
        ScenePay.GoToScenePay(goPayDidErrorEnd);
    }

    private void goPayDidErrorEnd( bool success )
    {
        changeTapLockFlag(false);
    }

    public void recoverVitality()
    {
        if ( isTapLocked ) { return; }
		// Same guard as goPay: the shop opens only when the scene is unlocked and the fade is
		// open.
		if ( !AppMng.Inst.GraphicsMng.Fade.IsOpen ) { return; }
        changeTapLockFlag( true );
        UIMHVitalityRecoverShop recoverShop = UIMHVitalityRecoverShop.Open();
        if( recoverShop != null )
        {
            // If the shop fails to open, DidClose is never set, so the lock is released below.
            recoverShop.DidClose = () => { changeTapLockFlag( false ); };
        }
        else { changeTapLockFlag( false ); }
    }

    /// <summary>
    /// Back handling depends on the stage. In operation selection it leaves for home, in room
    /// select it returns to operation selection, and in the matching room the host dissolves the
    /// room while a guest leaves it.
    /// </summary>
    public void returnBtn ()
    {
        if ( isTapLocked ){ return; }
        changeTapLockFlag( true );

        switch (m_mode)
        {
            case SceneMultiHuntPrepare.multiHuntPrepareMode.eSelectOperation:
                AppMng.Inst.SetNextSceneEx (Define.EScene.eHome, (success)=>
                {
                    // Only after the home scene change succeeds are the shared multiplay data
                    // rebuilt and this scene disposed with a Photon disconnect. If it fails, the
                    // lock is released and the screen stays.
                    if( success )
                    {
                        GameMng.Inst.MultiPlayInfo.Reset();
                        GameMng.Inst.MultiPlayInfo.ReCreate();
                        
                        // Unity's overloaded null check; it is false if this component was
                        // destroyed before the scene-change callback ran.
                        if ( this != null )
                        {
                            AtlasLoader atlas = this.GetComponent<AtlasLoader>();
                            if ( atlas != null ) { atlas._isClearOnDestroy = true; }
                            _Dispose ( true );
                        }
                    }
                    else{ changeTapLockFlag( false ); }
                }, 0.3f, 0.1f, 0.3f);
                break;
            case SceneMultiHuntPrepare.multiHuntPrepareMode.eRoomSelect:
                goSelectOperation();
                break;
            case SceneMultiHuntPrepare.multiHuntPrepareMode.eMatchingRoom:
                // The lock is released first, then the matching-room panel's own dissolve or leave
                // handler is called.
                changeTapLockFlag(false);
                if ( _Model.Network.IsHost ){ m_UIMHMatchingRoom.onDissolutionButton(); }
                else{ m_UIMHMatchingRoom.onLeavingButton(); }
                break;
        }

    }

    /// <summary>
    /// Only updates the model's selection and the info window; no network call is made.
    /// </summary>
    public void SelectOperation(MultiPlayOperationInfo info)
    {
        if (isTapLocked) { return; }
        _Model.selectOperation(info);
        m_UIMHOperationInfomationWindow.updateOperationInfomation(info);
    }

    /// <summary>
    /// Writes the host's room settings into the shared room info before the time-limit check, so
    /// they remain set even when CheckLimited returns false.
    /// </summary>
    public void CreateRoom(int Target, int Trend, string Password)
    {
        GameMng.Inst.MultiPlayInfo.RoomInfo.SetRoomHost(_Model.SelectedOperationInfo.TemplateID, Target, Trend, Password.ToString());
        GameMng.Inst.MultiPlayInfo.RoomInfo.ChangeRecruitmentRoomCondition(Target, Trend, Password);

        if (!CheckLimited()) { return; }

        changeTapLockFlag(true);
        
        // No leader-disconnect callback is registered here, unlike the guest join paths.
        _Model.Network.SetCallBack(PhotonDisconnectedCallBack, null, PhotonPlayerChangedCallBack, PhotonRpcRecvCallBack);
        _Model.Network.CreateRoomHost((isSuccess) =>
        {
            if (isSuccess)
            {
                PlayerInfo __info = GameMng.Inst.PlayerInfo;
                // On success, the local player is put in member slot 0 from PlayerInfo before the
                // matching room opens.
                GameMng.Inst.MultiPlayInfo.RoomInfo.SetMultiPlayer(new MultiPlayMemberInfo(__info.Name, __info.PlayerIcon, __info.PlayerID, true, __info.IsDeathRank), 0);
                goMatchingRoom();
                changeTapLockFlag(false);
            }
            else
            {
                _Model.Network.Reset();
                _Model.Network.ResetCallBack();

                string __text = string.Empty;
                if (_Model.Network.ApiErrorCode == ZALDENEX.Net.ServerResultCode.ERR_MULTIPLAY_OPERATION_CLOSED)
                {
                    __text = Localization.instance["CONNECTION_ERROR_80ae"];
                }
                else if (_Model.Network.ApiErrorCode == ZALDENEX.Net.ServerResultCode.NONE)
                {
                    __text = Localization.Localize("MULTIPLAY_POPUP_501", _Model.Network.ErrorCode.ToString());
                }
                else
                {
                    __text = Localization.instance["CONNECTION_ERROR_" + ZALDENEX.Net.ServerResultCodeHelper.ToDecimal(_Model.Network.ApiErrorCode).ToString("x4")];
                }

                // After OK, the Photon connection is closed first, and only in its callback does
                // the scene return to selection and unlock.
                Dialog_SystemOk __dialog = Dialog_SystemOk.Open(__text, true, true, true);
                __dialog.DidOk += () =>
                {
                    __dialog.Dispose();
                    _Model.Network.DisconnectPhoton( () => {
                        goSelectOperation();
                        changeTapLockFlag(false);
                    } );
                };
            }
        });
    }

    /// <summary>
    /// Does not check the tap lock before starting. It sets the lock and asks the server for a
    /// random room for the current operation.
    /// </summary>
    public void joinRandomRoom()
    {
        if ( !CheckLimited() ) { return; }
        changeTapLockFlag( true );

        _Model.Network.API.ApiCall(MultiPlayPrepareApi.EApiCallName.RoomSearchRandom, new object[] { GameMng.Inst.MultiPlayInfo.RoomInfo.OperationID },

        // 成功
        () => {
                // An empty RoomList means no room was found; the popup's OK only unlocks, and no
                // join is attempted.
                if ( GameMng.Inst.MultiPlayInfo.RoomInfo.RoomList.Length == 0 )
                {
                    Dialog_SystemOk dialog = Dialog_SystemOk.Open(Localization.Localize("MULTIPLAY_POPUP_100"), true, true, true);
                    dialog.DidOk += () =>
                    {
                        dialog.Dispose();
                        changeTapLockFlag(false);
                    };
                }
                else
                {
                    _Model.Network.SetCallBack(PhotonDisconnectedCallBack, PhotonLeaderDisConnectedCallBack, PhotonPlayerChangedCallBack, PhotonRpcRecvCallBack);
                    ZALDENEXNetManager.SharedInstance.IsForceNoDispServerErrorDialog = true;

                    // Joins with index -1 rather than RoomInfo.RoomIndex.
                    _Model.Network.JoinRoomGuest((isSuccess) =>
                    {
                        if (isSuccess)
                        {
                            ZALDENEXNetManager.SharedInstance.IsForceNoDispServerErrorDialog = false;
                            goMatchingRoom();
                            changeTapLockFlag(false);
                        }
                        else
                        {
                            ZALDENEXNetManager.SharedInstance.IsForceNoDispServerErrorDialog = false;

                            _Model.Network.Reset();
                            _Model.Network.ResetCallBack();

                            Dialog_SystemOk dialog;

                            // Unlike changeModeMatchingRoom, no search is re-run after failure;
                            // each branch only shows a dialog whose OK unlocks.
                            if (_Model.Network.ErrorCode == MultiPlayPrepareNetwork.EPhotonErrorCode.JoinNothingFailed)
                            {
                                dialog = Dialog_SystemOk.Open(Localization.Localize("MULTIPLAY_POPUP_100"), true, true, true);
                            }
                            else if (_Model.Network.ApiErrorCode == ZALDENEX.Net.ServerResultCode.NONE)
                            {
                                dialog = Dialog_SystemOk.Open(Localization.Localize("MULTIPLAY_POPUP_501", _Model.Network.ErrorCode.ToString()), true, true, true);
                            }
                            else
                            {
                                // Only in this branch is Photon disconnected before the coded
                                // error message is shown.
                                _Model.Network.DisconnectPhoton( () => { } );
                                dialog = Dialog_SystemOk.Open(Localization.instance["CONNECTION_ERROR_" + ZALDENEX.Net.ServerResultCodeHelper.ToDecimal(_Model.Network.ApiErrorCode).ToString("x4")], true, true, true);
                            }

                            dialog.DidOk += () =>
                            {
                                dialog.Dispose();
                                changeTapLockFlag(false);
                            };
                        }
                    }, -1);
                }
            },

        // 失敗
            null);
    }

    public bool CheckLimited()
    {
        // A null TimeLimit counts as unlimited and passes; a non-null limit fails only when
        // isValid is false.
        if ( ( GameMng.Inst.MultiPlayInfo.RoomInfo.Operation.TimeLimit != null) ? (!GameMng.Inst.MultiPlayInfo.RoomInfo.Operation.TimeLimit.isValid) : false )
        {
            Dialog_SystemOk dialog = Dialog_SystemOk.Open(Localization.instance["CONNECTION_ERROR_80ae"], true, true, true);
            dialog.DidOk += () =>
            {
                dialog.Dispose();
                // After the dialog closes, the operation list is reloaded and the lock is released
                // only when MainMenu succeeds.
                changeTapLockFlag( true );
                _Model.Network.API.ApiCall(MultiPlayPrepareApi.EApiCallName.MainMenu, null,
                    () => 
                    {
                        _Model.SetOperationInfo();
                        _Model.setDefaultOperation();
                        m_UIMHSelectOperation.CreateButton();
                        m_UIMHOperationInfomationWindow.updateOperationInfomation(GameMng.Inst.MultiPlayInfo.RoomInfo.Operation);
                        changeTapLockFlag( false );
                    },
                    () => { });
            };
            // Returns false at once, while the dialog is still open, so callers abort before the
            // refresh runs.
            return false;
        }
        return true;
    }

    /// <summary>
    /// Same MainMenu refresh as CheckLimited's OK path; didFinish runs only on success and may be
    /// null.
    /// </summary>
    public void resetOperationInfomation(Action didFinish)
    {
        _Model.Network.API.ApiCall(MultiPlayPrepareApi.EApiCallName.MainMenu, null,
        () =>
        {
            _Model.SetOperationInfo();
            _Model.setDefaultOperation();
            m_UIMHSelectOperation.CreateButton();
            m_UIMHOperationInfomationWindow.updateOperationInfomation(GameMng.Inst.MultiPlayInfo.RoomInfo.Operation);

            if (didFinish != null) { didFinish(); }
        },
        () => { });
    }

    private void DisConnectRoomPopup()
    {
        if (!m_disconnectPopupPhoton) { return; }
        m_disconnectPopupPhoton = false;

        changeTapLockFlag(true);

        Dialog_SystemOk dialog;
        // If the operation's time limit has expired, a different message is shown from the one for
        // a plain disconnect.
        if ( ( GameMng.Inst.MultiPlayInfo.RoomInfo.Operation.TimeLimit != null) ? (!GameMng.Inst.MultiPlayInfo.RoomInfo.Operation.TimeLimit.isValid) : false )
        {
            dialog = Dialog_SystemOk.Open(Localization.Localize("MULTIPLAY_POPUP_306"), true, true, true);
        }
        else
        {
            dialog = Dialog_SystemOk.Open(Localization.Localize("MULTIPLAY_POPUP_304"), true, true, true);
        }

        dialog.DidOk += () =>
        {
            dialog.Dispose();
            changeTapLockFlag(false);
        };
    }

    private void DisConnectRoomPopupHost()
    {
        if ( !m_disconnectPopupPhotonHost ) { return; }
        m_disconnectPopupPhotonHost = false;

        changeTapLockFlag( true );

        // Shows the host-side disconnect message; the flag was cleared above, so it appears only
        // once per set.
        Dialog_SystemOk dialog = Dialog_SystemOk.Open(Localization.Localize("MULTIPLAY_POPUP_305"), true, true, true);

        dialog.DidOk += () =>
        {
            dialog.Dispose();
            changeTapLockFlag( false );
        };
    }

    public void SelectRoom(MultiPlaySearchRoomInfo info)
    {
        if (isTapLocked) { return; }
        // Stores the chosen room in the shared room info; later join calls read RoomIndex and
        // IsRoomPassword from it.
        GameMng.Inst.MultiPlayInfo.RoomInfo.SetRoomIn(info);
        m_UIMHOperationInfomationWindow.updateOperationInfomation(GameMng.Inst.MultiPlayInfo.RoomInfo.Operation);
    }

    public void SearchRoom(SceneMultiHuntPreareModel.MultiHuntRoomSelectSearchState SearchState)
    {
        if (isTapLocked) { return; }
        _Model.setSearchState(SearchState);
        // The state's TabSetReaderSearch picks a condition search or a search by host name and
        // friend index. Both callbacks ignore success, refresh the info window if the operation ID
        // is known, and rebuild the room-select panel.
        if (!SearchState.TabSetReaderSearch)
        {
            ZALDENEXNetManager.SharedInstance.NetAPI.MultiPlay.RequestMultiplayRoomSearch(SearchState.OperationID, SearchState.TrendIndex, SearchState.FriendLimitIndex, SearchState.PasswordCheck, (success) =>
            {
                MultiPlayOperationInfo __info = _Model.GetOperationInfoByID(SearchState.OperationID);
                if(__info != null) { m_UIMHOperationInfomationWindow.updateOperationInfomation(__info); }
                m_UIMHRoomSelect.Init(this,_Model);
            });

        }
        else
        {
            ZALDENEXNetManager.SharedInstance.NetAPI.MultiPlay.RequestMultiplayRoomSearchByHost(SearchState.OperationID, SearchState.PlayerName, SearchState.FriendIndex, (success) =>
            {
                MultiPlayOperationInfo __info = _Model.GetOperationInfoByID(SearchState.OperationID);
                if(__info != null) { m_UIMHOperationInfomationWindow.updateOperationInfomation(__info); }
                m_UIMHRoomSelect.Init(this, _Model);
            });
        }
    }

    public void ChangeRoomCondition(int Target, int Trend,string Password)
    {
        if (isTapLocked) { return; }

        changeTapLockFlag( true );

        _Model.Network.API.ApiCall(MultiPlayPrepareApi.EApiCallName.ChangeRoomCondition, new object[] { Target, Trend, Password },

            () => {
                    // Local room info changes only after the server accepts the new conditions.
                    GameMng.Inst.MultiPlayInfo.RoomInfo.ChangeRecruitmentRoomCondition(Target, Trend, Password);
                    changeTapLockFlag( false );
                    return;
                },
            () =>
            {
                string text = string.Empty;

                if (_Model.Network.API.ErrorCode == ZALDENEX.Net.ServerResultCode.ERR_MULTIPLAY_OPERATION_CLOSED)
                {
                    text = Localization.Localize("MULTIPLAY_POPUP_308");
                }
                else if (_Model.Network.API.ErrorCode == ZALDENEX.Net.ServerResultCode.ERR_MULTIPLAY_PHOTON_CLOSED)
                {
                    // A closed Photon room ends the session: timers, quality measurement and
                    // callbacks are torn down before disconnecting, then members are cleared and
                    // the scene returns to selection. This branch returns without a dialog.
                    if (_Model.Network.IsHost) { m_UIMHMatchingRoom.DelKeepAliveTimer(); }
                    _Model.Rpc.QualityMng.Dispose();
                    _Model.Network.ResetCallBack();
                    _Model.Network.DisconnectPhoton( () =>
                    {
                        _Model.deleteAllMemberInfo();
                        goSelectOperation();
                        changeTapLockFlag( false );
                    } );
                    return;
                }
                // Any other error code shows this fixed literal text.
                if ( text == string.Empty ) { text = "エラーが発生しました。"; }

                Dialog_SystemOk dialog = Dialog_SystemOk.Open(text, true, true, true);
                dialog.DidOk += () =>
                {
                    dialog.Dispose();
                    changeTapLockFlag(false);
                };
            });
    }

    public void changeOperationInfomationWindowPasswordDisp(bool disp,string password = "")
    {
        m_UIMHOperationInfomationWindow.changePasswordDisp(disp, password);
    }

    public void RoomDissolution(Action didEnd)
    {
        // Outside the matching room there is nothing to dissolve; didEnd still runs so callers can
        // continue.
        if ( m_mode != multiHuntPrepareMode.eMatchingRoom ) { didEnd(); return; }

        _Model.Rpc.QualityMng.Dispose();

        m_UIMHMatchingRoom.isDisconnected = true;

        if ( _Model.Network.IsHost ) { m_UIMHMatchingRoom.DelKeepAliveTimer(); }

        // didEnd runs straight after the dissolution RPC is sent, without waiting for any reply.
        _Model.Network.RPCRoomDissolutionRpc();

        didEnd();
    }
    
    public void RoomLeaving(Action didEnd)
    {
        if ( m_mode != multiHuntPrepareMode.eMatchingRoom ) { didEnd(); return; }

        _Model.Rpc.QualityMng.Dispose();
        // Callbacks are cleared before disconnecting because PhotonDisconnectedCallBack calls
        // RoomLeavingCompulsion, which would enter this method again.
        _Model.Network.ResetCallBack();

        m_UIMHMatchingRoom.isDisconnected = true;
        // The member list is cleared only once the disconnect completes, just before didEnd.
        _Model.Network.DisconnectPhoton( () => { GameMng.Inst.MultiPlayInfo.RoomInfo.DelAllMultiPlayer(); didEnd(); } );
    }
    
    /// <summary>
    /// Used for every forced exit from the room. The lock is held until goSelectOperation has been
    /// started, and disconnectpopup decides whether a disconnect message appears after the MainMenu
    /// refresh.
    /// </summary>
    public void RoomLeavingCompulsion(bool disconnectpopup)
    {
        if (_Model.Network.IsHost) { m_UIMHMatchingRoom.DelKeepAliveTimer(); }

        changeTapLockFlag(true);
        RoomLeaving( () => { goSelectOperation(disconnectpopup); changeTapLockFlag(false); } );
    }

    public void SetDisconnectPopupPhotonHost( bool flag )
    {
        m_disconnectPopupPhotonHost = flag;
    }

    public void SetDisconnectOperationClose( bool flag )
    {
        m_disconnectOperationClose = flag;
    }
    
    #region コールバック
    /// <summary>
    /// Marks the panel disconnected and closes its dialogs before forcing the leave; the
    /// leader-disconnect callback below does the same.
    /// </summary>
    public void PhotonDisconnectedCallBack()
    {
        m_UIMHMatchingRoom.isDisconnected = true;
        m_UIMHMatchingRoom.DialogAllClose();

        RoomLeavingCompulsion(true);
    }

    public void PhotonLeaderDisConnectedCallBack()
    {
        m_UIMHMatchingRoom.isDisconnected = true;
        m_UIMHMatchingRoom.DialogAllClose();

        RoomLeavingCompulsion(true);
    }

    public void PhotonPlayerChangedCallBack()
    {
        // Rebuilds the matching-room member display whenever the room's players change.
        m_UIMHMatchingRoom.SetMember();
    }

    public void PhotonRpcRecvCallBack( object[] data )
    {
        // data[0] holds the RPC name; names not listed here are ignored.
        switch ( (string)data[0] )
        {
            case "RPCSymbolChat":
                // RPCSymbolChat carries the sender's player ID as int and the symbol as byte. The
                // player's own echoed message is ignored.
                int __gamePlayerID = (int)data[1];
                int __symbolID = (int)((byte)data[2]);

                if ( GameMng.Inst.PlayerInfo.PlayerID == __gamePlayerID ) { return; }

                // The sender's slot is the array index whose dictionary has a matching
                // GamePlayerID; empty slots are skipped. For example, with [null, id 5, id 9] and
                // sender 9, chat(2, symbol) is called.
                Dictionary<string, object>[] __indexAndDict = _Model.Network.IndexAndDictionary;
                for(int i = 0;i < __indexAndDict.Length;i ++)
                {
                    if (__indexAndDict[i] == null) { continue; }
                    if ((int)__indexAndDict[i]["GamePlayerID"] == __gamePlayerID)
                    {
                        m_UIMHMatchingRoom.chat( i, __symbolID );
                        break;
                    }
                }
                break;
            case "RPCStartOperation":
                m_UIMHMatchingRoom.DialogAllClose();
                m_UIMHOperationInfomationWindow.DialogAllClose();
                m_UIMHCommon.DialogAllClose();
                
                // Quality measurement starts before the start request so it covers the whole
                // hand-off.
                _Model.Rpc.QualityMng.MeasurementStart("RPCStartOperation", false);

                changeTapLockFlag( true );
                _Model.Network.MultiPlayStart( ( isSuccess ) => 
                {
                    if ( isSuccess )
                    { 
                        // Callbacks are cleared on success so room events stop reaching this scene
                        // before it moves to the hunt.
                        _Model.Network.ResetCallBack();
                        goMultiHunt();
                    }
                    else
                    {
                        RoomLeavingCompulsion( true );
                    }
                    changeTapLockFlag( false );
                } );
                break;
            case "RPCRoomDissolution":
                m_UIMHMatchingRoom.DialogAllClose();
                m_UIMHOperationInfomationWindow.DialogAllClose();
                m_UIMHCommon.DialogAllClose();

                // The host leaves without a popup unless m_disconnectOperationClose was set; a
                // guest, or a host with that flag set, leaves with the popup. The flag is cleared
                // in both branches.
                if (_Model.Network.IsHost && !m_disconnectOperationClose)
                {
                    m_disconnectOperationClose = false;
                    RoomLeavingCompulsion(false);
                }
                else
                {
                    m_disconnectOperationClose = false;
                    RoomLeavingCompulsion(true);
                }
				break;
        }
    }

	private void InitLagSimulation()
	{
		// Destroys the serialized lag-simulation GUI object, so it is never shown on this screen.
		GameObject.Destroy ( m_PhotonLagSimulation.gameObject );
	}
#endregion
}
