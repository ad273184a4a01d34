/*
 * Maps each EApiCallName to a concrete multiplayer request and unpacks its positional arguments
 * from the object array. Handlers that take a NetResponse callback first register their no-retry
 * codes and report through ApiCallResponseAction, so those codes reach the caller's failure
 * callback without a prompt. Handlers with a bool callback report through ApiCallAction, so any
 * failure offers a retry. A caller sends a request with something like
 * ApiCall(EApiCallName.RoomOpen, new object[]{ index, name }, onOk, onFail), and the retry and
 * queue handling comes from the base class.
 */
using ZALDENEX.Net;
using System;
using System.Collections.Generic;

/// <summary>
/// マルチプレイPrepareシーンに於いて、通信に関わる公開クラスです
/// </summary>
public class MultiPlayPrepareApi : ApiRetryMng {

	/// <summary>
	/// None equals the value _lastApiname is reset to after success, and ApiCallCase has no case
	/// for it, so nothing is sent.
	/// </summary>
	public enum EApiCallName{
		None=0,
		GetSync,
		MainMenu,
		KeepAlive,
		RoomDissolution,
		CheckCreateRoom,
		RoomOpen,
		RoomJoinOrRemove,
		RoomClose,
		ChangeRoomCondition,
		RoomJoinCheck,
		RoomSearchRandom,
		RoomSearchSelect,
		PlayStart,
	};

	public MultiPlayPrepareApi (bool queuing = false) : base (queuing) {}

	protected override void ApiCallCase (object[] apiObject){
		// The handler is chosen by the name stored through SetApiName, and apiObject is read by
		// position; a wrong slot type throws InvalidCastException.
		switch((EApiCallName)this._lastApiname){
		case EApiCallName.GetSync:
			this.GetSyncApi (this.ApiCallAction);
			break;
		case EApiCallName.MainMenu:
			this.MainMenu(this.ApiCallResponseAction);
			break;
		case EApiCallName.KeepAlive:
			this.RoomKeepAliveApi(this.ApiCallResponseAction);
			break;
		case EApiCallName.CheckCreateRoom:
			this.CheckCreateRoomApi(this.ApiCallResponseAction);
			break;
		case EApiCallName.RoomClose:
			this.RoomCloseApi(this.ApiCallAction);
			break;
		case EApiCallName.RoomDissolution:
			this.RoomDissolutionApi(this.ApiCallAction);
			break;
		case EApiCallName.RoomJoinOrRemove:
			// Slot 0 must be a List<int> of member ids.
			this.RoomJoinOrRemoveApi((List<int>)apiObject[0],this.ApiCallResponseAction);
			break;

		case EApiCallName.RoomOpen:
			// Slot 0 is an int index and slot 1 is the room name.
			this.RoomOpenApi((int)apiObject[0], (string)apiObject[1], this.ApiCallResponseAction);
			break;
		case EApiCallName.ChangeRoomCondition:
			// Slots are target, trend and password, in that order.
			this.ChangeRoomCondition((int)apiObject[0], (int)apiObject[1], (string)apiObject[2],this.ApiCallResponseAction);
			break;

		case EApiCallName.RoomJoinCheck:
			this.RoomJoinCheck((int)apiObject[0], (int)apiObject[1], (string)apiObject[2],this.ApiCallResponseAction);
			break;

		case EApiCallName.RoomSearchRandom:
			this.RoomSearchRandom((int)apiObject[0], this.ApiCallAction);
			break;
		case EApiCallName.RoomSearchSelect:
			// Four ints: operationId, trend, friendOnly and needPassword.
			this.RoomSearchSelect((int)apiObject[0],(int)apiObject[1],(int)apiObject[2],(int)apiObject[3], this.ApiCallAction);
			break;

		case EApiCallName.PlayStart:
			// Slot 2 is an int[] of player ids.
			this.PlayStart((int)apiObject[0],(int)apiObject[1], (int[])apiObject[2],this.ApiCallResponseAction);
			break;
		}
	}


//--------------------------------------------------------------------------------
// MultiPlayAPICall
//--------------------------------------------------------------------------------

	/// <summary>獲得ステータス取得API<summary>
	private void GetSyncApi(System.Action<bool> DidApiResult){
		// Bool result, so any failure leads to the retry prompt.
		ZALDENEXNetManager.SharedInstance.NetAPI.MultiPlay.RequestMultiplayPlayerGetSync(DidApiResult);
	}

	/// <summary>メインメニューロードAPI<summary>
	private void MainMenu(System.Action<NetResponse> DidApiResult){
		// リトライ不能エラー登録
		this._noRetryErrorCode.Add (ServerResultCode.ERR_MULTIPLAY_MAINTENANCE);

		// Registered before the request, so a maintenance response reaches the failure callback
		// directly when one was given.
		ZALDENEXNetManager.SharedInstance.NetAPI.MultiPlay.RequestMultiplayMainmenu(null, DidApiResult);
	}

	/// <summary>ルーム生存確認<summary>
	private void RoomKeepAliveApi(System.Action<NetResponse> DidApiResult){
		// リトライ不能エラー登録
		this._noRetryErrorCode.Add (ServerResultCode.ERR_MULTIPLAY_BADREQUEST);
		// With these two codes registered, a bad-request or closed-room keep-alive response skips
		// the prompt.
		this._noRetryErrorCode.Add (ServerResultCode.ERR_MULTIPLAY_PHOTON_CLOSED);

		ZALDENEXNetManager.SharedInstance.NetAPI.MultiPlay.RequestMultiplayRoomKeepalive(null, DidApiResult);
	}

	/// <summary>ルーム解散API<summary>
	private void RoomDissolutionApi(System.Action<bool> DidApiResult){
		ZALDENEXNetManager.SharedInstance.NetAPI.MultiPlay.RequestMultiplayRoomClose(DidApiResult);
	}

	/// <summary>ルーム開設可/不可の確認<summary>
	private void CheckCreateRoomApi(System.Action<NetResponse> DidCheckResult){
		// リトライ不能エラー登録
		this._noRetryErrorCode.Add (ServerResultCode.ERR_MULTIPLAY_MAINTENANCE);
		this._noRetryErrorCode.Add (ServerResultCode.ERR_MULTIPLAY_OPERATION_CLOSED);

		// Parameters come from shared GameMng state rather than apiObject, so RoomInfo must be set
		// before this request is sent or retried.
		MultiPlayRoomInfo roomInfo = GameMng.Inst.MultiPlayInfo.RoomInfo;

		ZALDENEXNetManager.SharedInstance.NetAPI.MultiPlay.RequestMultiplayRoomOpenCheck(
			roomInfo.OperationID,
			roomInfo.RoomTrendID,
			roomInfo.RoomTargetID,
			roomInfo.RoomPassword,
			null,
			DidCheckResult
		);
	}

	/// <summary>ルーム開設API<summary>
	private void RoomOpenApi(int photonIndex, string roomName, System.Action<NetResponse> DidOpenResult){
		// リトライ不能エラー登録
		this._noRetryErrorCode.Add (ServerResultCode.ERR_MULTIPLAY_BADREQUEST);
		this._noRetryErrorCode.Add (ServerResultCode.ERR_MULTIPLAY_PHOTON_CLOSED);

		MultiPlayRoomInfo roomInfo = GameMng.Inst.MultiPlayInfo.RoomInfo;

		ZALDENEXNetManager.SharedInstance.NetAPI.MultiPlay.RequestMultiplayRoomOpen(
			photonIndex,
			roomName,
			null,
			DidOpenResult
		);
	}

	/// <summary>ルーム参加/除名API<summary>
	private void RoomJoinOrRemoveApi(List<int> member, System.Action<NetResponse> DidCheckResult){
		// リトライ不能エラー登録
		_noRetryErrorCode.Add (ServerResultCode.ERR_MULTIPLAY_BADREQUEST);
		_noRetryErrorCode.Add (ServerResultCode.ERR_MULTIPLAY_PHOTON_CLOSED);

		// ToArray runs on each send, so a retry sends the list's contents as they are at that
		// moment.
		ZALDENEXNetManager.SharedInstance.NetAPI.MultiPlay.RequestMultiplayRoomJoinOrRemove(
			member.ToArray(),
			null,
			DidCheckResult
		);
	}
		
	/// <summary>ルーム解散API<summary>
	private void RoomCloseApi(System.Action<bool> DidCheckResult){
		// Sends the same close request as RoomDissolutionApi.
		ZALDENEXNetManager.SharedInstance.NetAPI.MultiPlay.RequestMultiplayRoomClose(DidCheckResult);
	}

	/// <summary>部屋条件変更API<summary>
	private void ChangeRoomCondition (int target, int trend, string password, System.Action<NetResponse> DidChangeResult) {
		// リトライ不能エラー登録
		this._noRetryErrorCode.Add (ServerResultCode.ERR_MULTIPLAY_BADREQUEST);
		this._noRetryErrorCode.Add (ServerResultCode.ERR_MULTIPLAY_MAINTENANCE);
		this._noRetryErrorCode.Add (ServerResultCode.ERR_MULTIPLAY_OPERATION_CLOSED);
		this._noRetryErrorCode.Add (ServerResultCode.ERR_MULTIPLAY_PHOTON_CLOSED);

		// The request receives trend before target, the reverse of this method's parameter order.
		ZALDENEXNetManager.SharedInstance.NetAPI.MultiPlay.RequestMultiplayRoomUpdateInfo (trend, target, password, null, DidChangeResult);

	}

	/// <summary>部屋へ入場可/不可確認API<summary>
	private void RoomJoinCheck (int leaderId, int openDateTime, string password, System.Action<NetResponse> DidJoinResult) {
		// リトライ不能エラー登録
		this._noRetryErrorCode.Add (ServerResultCode.ERR_MULTIPLAY_ROOM_CLOSED);
		this._noRetryErrorCode.Add (ServerResultCode.ERR_MULTIPLAY_ROOM_STARTED);
		this._noRetryErrorCode.Add (ServerResultCode.ERR_MULTIPLAY_OPERATION_CLOSED);
		this._noRetryErrorCode.Add (ServerResultCode.ERR_MULTIPLAY_INVALID_PASSWORD);
		this._noRetryErrorCode.Add (ServerResultCode.ERR_MULTIPLAY_LEADER_NOT_FRIEND);
		this._noRetryErrorCode.Add (ServerResultCode.ERR_MULTIPLAY_ROOM_PARTY_PLAYER_MAX);
		// Every join refusal listed here goes straight to the caller's failure callback instead of
		// offering a retry.
		this._noRetryErrorCode.Add (ServerResultCode.ERR_MULTIPLAY_PHOTON_CLOSED);

		ZALDENEXNetManager.SharedInstance.NetAPI.MultiPlay.RequestMultiplayRoomJoinCheck(leaderId, openDateTime, password, null, DidJoinResult);

	}

	/// <summary>見つける、自動API<summary>
	private void RoomSearchRandom(int operationTemplateId, System.Action<bool> DidSearchResult) {
		ZALDENEXNetManager.SharedInstance.NetAPI.MultiPlay.RequestMultiplayRoomSearchRandom(operationTemplateId, DidSearchResult);
	}

	/// <summary>見つける、部屋を選択してAPI<summary>
	private void RoomSearchSelect(int operationId, int trend, int friendOnly, int needPassword, System.Action<bool> DidSearchResult) {
		ZALDENEXNetManager.SharedInstance.NetAPI.MultiPlay.RequestMultiplayRoomSearch(operationId, trend, friendOnly, needPassword, DidSearchResult);
	}

	/// <summary>ゲームスタートAPI</summary>
	private void PlayStart(int leaderId, int operationId, int[] arrPlayerId, System.Action<NetResponse> DidStartResult){
		// リトライ不能エラー登録
		this._noRetryErrorCode.Add (ServerResultCode.ERR_MULTIPLAY_MAINTENANCE);
		this._noRetryErrorCode.Add (ServerResultCode.ERR_MULTIPLAY_OPERATION_CLOSED);
		this._noRetryErrorCode.Add (ServerResultCode.ERR_MULTIPLAY_INVALID_AMMUNITION);
		this._noRetryErrorCode.Add (ServerResultCode.ERR_MULTIPLAY_OPERATION_NOT_STARTED);
		this._noRetryErrorCode.Add (ServerResultCode.ERR_MULTIPLAY_PHOTON_CLOSED);

		// Five codes are registered here, so those start refusals reach the failure callback
		// without a prompt.
		ZALDENEXNetManager.SharedInstance.NetAPI.MultiPlay.RequestMultiplayStart(leaderId, operationId, arrPlayerId, null, DidStartResult);
	}
}
