/*
 * Runs the network side of the multiplayer hunt scene over Photon: it holds a connection
 * controller and an RPC controller, registers scene callbacks as RPC receivers and sends the
 * hunt's RPCs (wave start and end, enemy pops, hits, damage, knockdowns, chat, hunt end, forced
 * disconnect). The sync steps CompleteGetHuntInformation, WaveStartReady, WaveEnd and
 * CompleteHuntEnd send the local player ID to the master client; the master then waits for every
 * player through WaitSyncReceiveForMaster, while a guest continues at once. Play data gathers hit
 * counts, clear time and the player list during the hunt, and RequestMultiPlayResult posts it.
 * checkRPCCtrl looks up a missing RPC controller again before most sends, and Dispose tears both
 * controllers down.
 */
using UnityEngine;
using System.Collections.Generic;
using ZALDENEX.Net;

/// <summary>
/// マルチ狩猟：ハンティングシーン：モデル
/// </summary>
public class SceneMultiHuntModel
{
	/// <summary>
	/// Keys that GetAllPlayersCumtomProperties adds to each player's custom property dictionary:
	/// the player's sort index and whether the entry is the local player.
	/// </summary>
	public static readonly string KeyPlayerIndex = "PlayerIndex";
	public static readonly string KeyIsSelfID = "IsSelfID";

	/// <summary>
	/// Set by SetPlayResult; together with HuntInfo.IsAllFinishWave it drives IsGameEnd.
	/// </summary>
	private bool _IsForceGameEnd = false;
	private PhotonConnectCtrl _PhotonCtrl;
	private ZALDENEXPhotonRPCCtrl _RPCCtrl;
	/// <summary>
	/// Collects hits, clear time and player IDs during the hunt; RequestMultiPlayResult posts it
	/// and Dispose replaces it with a fresh instance.
	/// </summary>
	private MultiPlayInfo.MultiPlayData _PlayData = new MultiPlayInfo.MultiPlayData();
	/// <summary>
	/// Set by the wrapped hit, knockdown, pop-enemy and player-damage receivers and cleared only by
	/// ResetRecieveRPC, so the scene can poll whether any of these arrived since its last reset.
	/// </summary>
	private bool _IsRecieveRPC = false;
	/// <summary>
	/// Set only by checkRPCCtrl when no RPC controller can be found by any of its lookups.
	/// </summary>
	private bool _IsConnectFailed = false;

	public SceneMultiHuntModel()
	{
		_PhotonCtrl = PhotonConnectCtrl.GetInstance();
		_RPCCtrl = _PhotonCtrl.GetRPCCtrl();
		IsInitialized = false;
		IsStartResultEffect = false;
		_IsForceGameEnd = false;
		// Starting rest time; the master sends the current value with RPCWaveStart, and callers
		// may overwrite it between waves.
		RestHuntTime = 300000;
		// The leader ID stored here is what IsMasterClientByPlayerID and GetPlayerIDListOnHuntEnd
		// compare player IDs against.
		_PlayData.SetID(GameMng.Inst.MultiPlayInfo.RoomInfo.RoomLeaderPlayerID, GameMng.Inst.MultiPlayInfo.RoomInfo.OperationID);
	}

	/// <summary>
	/// 初期化済み
	/// </summary>
	/// <value><c>true</c> if this instance is initialized; otherwise, <c>false</c>.</value>
	public bool IsInitialized {
		get;
		private set;
	}

	/// <summary>
	/// リザルトエフェクト開始
	/// </summary>
	public bool IsStartResultEffect {
		get;
		private set;
	}

	/// <summary>
	/// シューター右
	/// </summary>
	/// <value><c>true</c> if this instance is shooter right; otherwise, <c>false</c>.</value>
	public bool IsShooterRight {
		get { 
			// Without an app instance there is no config to read, so the shooter defaults to the
			// right side.
			if (ZALDENEXApp.SharedInstance == null) {
				return true;
			}
			return ZALDENEXApp.SharedInstance.LocalData.Config.Position == GameDefine.EConfigPos.eRight;
		}
	}

	/// <summary>
	/// マスタークライアント
	/// </summary>
	/// <value><c>true</c> if this instance is master client; otherwise, <c>false</c>.</value>
	public bool IsMasterClient {
		get {
			return GameMng.Inst.MultiPlayInfo.RoomInfo.IsRoomHost;
		}
	}

	public bool IsGameEnd {
		get {
			return (_IsForceGameEnd || GameMng.Inst.MultiPlayInfo.HuntInfo.IsAllFinishWave);
		}
	}

	public bool IsGameClear {
		get {
			return _PlayData.IsClear;
		}
	}

	public bool IsConnectionError {
		get {
			// With no RPC controller no error can be reported, so this reads false.
			if (_RPCCtrl != null) {
				return _RPCCtrl.IsConnectionError;
			}
			return false;
		}
	}

	/// <summary>
	/// RPC受信中フラグ
	/// </summary>
	/// <value><c>true</c> if this instance is recieve RPC; otherwise, <c>false</c>.</value>
	public bool IsRecieveRPC {
		get {
			return _IsRecieveRPC;
		}
	}

	public int SelfPlayerID {
		get {
			return GameMng.Inst.PlayerInfo.PlayerID;
		}
	}

	public bool IsConnectFailed {
		get {
			return _IsConnectFailed;
		}
	}

	public int RestHuntTime {
		get;
		set;
	}

	/// <summary>
	/// 解放処理
	/// </summary>
	public void Dispose()
	{
		// Play data is reset first, so any later result request would post empty data.
		_PlayData = new MultiPlayInfo.MultiPlayData();

		if(_RPCCtrl != null) {
			_RPCCtrl.Dispose();
		}

		// Only the master destroys the RPC controller's GameObject; a guest disposes the
		// controller but leaves its object in place.
		if(IsMasterClient && _RPCCtrl != null) {
			MonoBehaviour.Destroy(_RPCCtrl.gameObject);
		}
		_RPCCtrl = null;

		if (_PhotonCtrl != null) {
			_PhotonCtrl.DisconnectToServer();
			// Unity defers Destroy to the end of the frame, so Dispose on the next line still runs
			// on a live component.
			MonoBehaviour.Destroy(_PhotonCtrl.gameObject);
			_PhotonCtrl.Dispose();
		}
		_PhotonCtrl = null;
	}

	/// <summary>
	/// エントリ
	/// </summary>
	public void EntryCallBack(System.Action<int> didConnectFailed,
	                                System.Action<int, Dictionary<string, object>> didPlayerLeaveRoom,
	                                System.Action<object[]> didHitEnemyReceiver,
	                                System.Action<byte[]> didKnockDownReceiver,
	                                System.Action<object[]> didChatReceiver)
	{
		// The connection callbacks are set on the Photon controller even when the RPC receivers
		// below cannot be registered.
		_PhotonCtrl.DidConnectFailed = didConnectFailed;
		_PhotonCtrl.DidPlayerLeaveRoom = didPlayerLeaveRoom;

		if (this.checkRPCCtrl() == null) {
			return;
		}

		_RPCCtrl.EntryHitEnemyReceiver((obj) => {
			_IsRecieveRPC = true;
			didHitEnemyReceiver(obj);
		});
		_RPCCtrl.EntryKnockDownEnemyReceiver((obj) => {
			_IsRecieveRPC = true;
			// The first argument is converted to a byte array; an empty array is dropped, so the
			// callback only sees knockdowns with at least one enemy index.
			byte[] byteArray = (byte[])System.Convert.ChangeType(obj[0], typeof(byte[]));
			if (byteArray.Length > 0) {
				didKnockDownReceiver(byteArray);
			}
		});
		_RPCCtrl.EntryChatReceiver(didChatReceiver);
	}

	/// <summary>
	/// エントリ：ゲスト
	/// </summary>
	public void EntryGuestCallBack(System.Action<object[]> didPopEnemy,
	                                     System.Action<object[]> didPlayerDamage,
	                                     System.Action<int> didResult,
	                                     System.Action<int, int[]> didForceDisconnect)
	{
		// A master sends pops, damage and hunt end itself, so only a guest registers these
		// receivers.
		if (IsMasterClient) {
			return;
		}

		if (this.checkRPCCtrl() == null) {
			return;
		}

		_RPCCtrl.EntryPopEnemyReceiver((obj) => {
			_IsRecieveRPC = true;
			didPopEnemy(obj);
		});
		_RPCCtrl.EntryPlayerDamageReceiver((obj) => {
			_IsRecieveRPC = true;
			didPlayerDamage(obj);
		});
		// Hunt end and forced disconnect go straight to the callbacks and do not set the received
		// flag.
		_RPCCtrl.EntryHuntEndReceiver(didResult);
		_RPCCtrl.EntryForceDisconnectReceiver(didForceDisconnect);
	}

	/// <summary>
	/// エントリ：ゲストタイムアウト
	/// </summary>
	public void EntryGuestTimeOutCallBack(System.Action<int> didTimeOut)
	{
		if (IsMasterClient) {
			return;
		}

		if (this.checkRPCCtrl() == null) {
			return;
		}

		_RPCCtrl.EntryTimeOut(didTimeOut);
	}
	
	/// <summary>
	/// 受信中フラグのリセット
	/// </summary>
	public void ResetRecieveRPC()
	{
		_IsRecieveRPC = false;
	}

	/// <summary>
	/// RPCコントローラーチェック
	/// </summary>
	private ZALDENEXPhotonRPCCtrl checkRPCCtrl()
	{
		// Three lookups in order: the cached field, the Photon controller, then the RPC
		// controller's static instance; the first non-null result is cached in the field.
		if (_RPCCtrl != null) {
			return _RPCCtrl;
		}
		_RPCCtrl = _PhotonCtrl.GetRPCCtrl();
		if (_RPCCtrl != null) {
			return _RPCCtrl;
		}

		_RPCCtrl = ZALDENEXPhotonRPCCtrl.GetInstance();
		if (_RPCCtrl != null) {
			return _RPCCtrl;
		}

		// Every lookup failed, so IsConnectFailed turns true for the scene to react to.
		_IsConnectFailed = true;
		return null;
	}

	/// <summary>
	/// 初期化済み
	/// </summary>
	public void SetInitialized()
	{
		IsInitialized = true;
	}

	/// <summary>
	/// リザルトエフェクト開始
	/// </summary>
	public void SetStartResultEffect()
	{
		IsStartResultEffect = true;
	}

	/// <summary>
	/// コネクションエラー
	/// </summary>
	public void SetConnectionError()
	{
		// Marks the error on the RPC controller, then leaves the room only while the connection is
		// still up.
		if (_RPCCtrl != null) {
			_RPCCtrl.SetConnectionError();
		}
		if (_PhotonCtrl != null && _PhotonCtrl.IsConnected) {
			_PhotonCtrl.LeaveRoom();
		}
	}

	/// <summary>
	/// プレイ結果
	/// </summary>
	public void SetPlayResult(int clearTime)
	{
		// Forcing the end makes IsGameEnd true whatever the wave state is.
		_IsForceGameEnd = true;
		// With WaveCounter at 3, the clear time is stored under wave index 2.
		_PlayData.SetClearTime(GameMng.Inst.MultiPlayInfo.HuntInfo.WaveCounter - 1, clearTime); // NOTE:WaveCounter0=1Wave
		// The player list is taken from Photon's current player list, with the leader first.
		_PlayData.SetPlayerList(GetPlayerIDListOnHuntEnd());
	}

	/// <summary>
	/// マスタークライアントかチェック(プレイヤーIDにて判定)
	/// </summary>
	public bool IsMasterClientByPlayerID(int playerID)
	{
		return (playerID == _PlayData.LeaderPlayerID);
	}

	public Dictionary<string, object>[] GetAllPlayersCumtomProperties()
	{
		PhotonPlayer[] photonPlayers = _PhotonCtrl.GetJoinRoomUserList();
		Dictionary<string, object>[] allPlayers = new Dictionary<string, object>[photonPlayers.Length];
		Dictionary<string, object> sortMasterList = _PhotonCtrl.GetRoomCustomProperties();
		// Sized to the player count; slots stay null for players whose ID has no entry in the
		// room's sort list.
		Dictionary<string, object>[] result = new Dictionary<string, object>[photonPlayers.Length];

		for (int i = 0; i < allPlayers.Length; i++) {
			allPlayers[i] = _PhotonCtrl.GetPlayerCustomProperties(photonPlayers[i]);
		}

		if (photonPlayers == null || photonPlayers.Length == 0 || sortMasterList == null) {
			return null;
		}

		// ソートマスターリストに自分がいたら対象者を自身とする
		int count = 0;
		// Each room property maps a player ID, stored as a string key, to that player's index;
		// matching players are tagged and appended in room-property order. Example: room {"12":0,
		// "34":1} with players 34 and 12 gives result[0] = player 12 with index 0 and result[1] =
		// player 34 with index 1.
		foreach (var sortMaster in sortMasterList) {
			int sortId = (int)sortMaster.Value;
			foreach (var player in allPlayers) {
				int playerId = (int)player["GamePlayerID"];
				
				if (playerId == System.Convert.ToInt32(sortMaster.Key) ) {
					player.Add(KeyPlayerIndex, sortId);
					player.Add(KeyIsSelfID, playerId == GameMng.Inst.PlayerInfo.PlayerID);
					
					result[count++] = player;
				}
			}
		}

		return result;
	}

	/// <summary>
	/// マルチプレイのリザルトAPI通信
	/// </summary>
	/// <param name="didEnd">API通信終了後のコールバック</param>
	public void RequestMultiPlayResult(System.Action didEnd)
	{
		// The error message is moved far off screen (y = -5000) and the loading indicator is
		// hidden; the reply callback turns the indicator back on.
		ZALDENEXNetManager.SharedInstance.DispErrorMessagePosition = new Vector3(0, -5000f, 0);
		ZALDENEXNetManager.SharedInstance.IsEnableLoadingDisp = false;
		ZALDENEXNetManager.SharedInstance.NetAPI.MultiPlay.RequestMultiPlayResult(_PlayData, (isSuccess, errorMessage) => {
			ZALDENEXNetManager.SharedInstance.IsEnableLoadingDisp = true;

			if (isSuccess) {
				// Only a successful post copies the play data into the global multiplayer info.
				GameMng.Inst.MultiPlayInfo.PlayData = _PlayData;

				if (didEnd != null) {
					didEnd();
				}
			} else {
				// On failure the retry prompt appears; choosing retry re-runs the whole request
				// with the same callback, otherwise didEnd is not called.
				ZALDENEXApp.SharedInstance.ConnectRetryCheck ((isRetry) => {
					if (isRetry) {
						RequestMultiPlayResult(didEnd);
					}
				}, new Vector3(0f, -5000f, 0));
			}
		});
	}

	/// <summary>
	/// マルチ狩りに進むAPI通信
	/// </summary>
	/// <param name="didEnd">API通信終了後のコールバック</param>
	public void RequestGoToMultiHunt(System.Action didEnd)
	{
		ZALDENEXNetManager.SharedInstance.DispErrorMessagePosition = new Vector3(0, -5000f, 0);
		ZALDENEXNetManager.SharedInstance.IsEnableLoadingDisp = false;

		// Quality records are sent before the go-to-hunt request, which starts only from
		// SendRecord's callback.
		SendRecord(() => {
			SceneMultiCommon.GoToMultiHunt((isSuccess, res) => {
				if (!isSuccess) {
					// Same retry rule as the result request: a retry repeats both the record send
					// and the request.
					ZALDENEXApp.SharedInstance.ConnectRetryCheck ((isSuccess2) => {
						if (isSuccess2) {
							RequestGoToMultiHunt(didEnd);
						}
					}, new Vector3(0f, -5000f, 0));
					return;
				}

				if (didEnd != null) {
					didEnd();
				}
			});
		});
	}

	public void RemoveSyncReceiver() {
		if (_RPCCtrl == null) {
			return;
		}

		_RPCCtrl.RemoveSyncReceiver();
	}

	/// <summary>
	/// 狩猟情報取得完了
	/// </summary>
	public void CompleteGetHuntInformation(System.Action didEnd)
	{
		// Without an RPC controller the callback still runs, so the scene keeps moving when the
		// connection is lost.
		if (this.checkRPCCtrl() == null) {
			if(didEnd != null) {
				didEnd();
			}
			return;
		}

		// Sync payload is the sender's player ID plus a zero byte, sent only to the master.
		object[] obj = new object[] {SelfPlayerID, (byte)0};
		_RPCCtrl.SendRPC("RPCCompleteGetHuntInformation", obj, PhotonTargets.MasterClient);
		if (IsMasterClient) {
			// The master waits until all listed players have reported; a guest starts a quality
			// measurement and continues immediately.
			_RPCCtrl.WaitSyncReceiveForMaster(didEnd, this.GetAllPlayersCumtomProperties());
		}
		else {
			_RPCCtrl.QualityMng.MeasurementStart("RPCCompleteGetHuntInformation", true);
			if(didEnd != null) {
				didEnd();
			}
		}
	}

	/// <summary>
	/// Waveスタート
	/// </summary>
	public void WaveStart(int waveType, System.Action<object[]> didEnd)
	{
		// The master builds the payload (wave type as a byte, rest time), broadcasts it buffered
		// to everyone and hands the same array to its own callback, so master and guests start
		// from identical data.
		if (IsMasterClient) {
			List<object> obj = new List<object>();
			obj.Add((byte) waveType);
			obj.Add(RestHuntTime);

			if (this.checkRPCCtrl() == null) {
				if(didEnd != null) {
					didEnd(obj.ToArray());
				}
				return;
			}

			_RPCCtrl.SendRPC("RPCWaveStart", obj.ToArray(), PhotonTargets.AllBuffered);

			//計測
			_RPCCtrl.QualityMng.MeasurementEnd("RPCWaveStart", true);

			if(didEnd != null) {
				didEnd(obj.ToArray());
			}
		}
		else {
			// A guest only registers a receiver here; its didEnd runs when the master's
			// RPCWaveStart arrives, and it never runs if no controller is found.
			if (this.checkRPCCtrl() == null) {
				return;
			}
			_RPCCtrl.EntryWaveStartReceiver((arrobj) => {
				//計測
				_RPCCtrl.QualityMng.MeasurementEnd("RPCWaveStart", false);

				didEnd(arrobj);
			});
		}
	}

	/// <summary>
	/// Waveスタート準備完了
	/// </summary>
	public void WaveStartReady(System.Action didEnd)
	{
		if (this.checkRPCCtrl() == null) {
			if(didEnd != null) {
				didEnd();
			}
			return;
		}

		object[] obj = new object[] {SelfPlayerID, (byte)0};
		_RPCCtrl.SendRPC("RPCWaveStartReady", obj, PhotonTargets.MasterClient);

		if (IsMasterClient) {
			_RPCCtrl.WaitSyncReceiveForMaster(didEnd, this.GetAllPlayersCumtomProperties());
		}
		else {
			//計測
			_RPCCtrl.QualityMng.MeasurementStart("RPCWaveStartReady", true);
			if(didEnd != null) {
				didEnd();
			}
		}
	}
	
	/// <summary>
	/// Wave終了
	/// </summary>
	public void WaveEnd(byte[] enemy, System.Action didEnd)
	{
		if (this.checkRPCCtrl() == null) {
			if(didEnd != null) {
				didEnd();
			}
			return;
		}

		// The master broadcasts the wave's final knockdown list before reporting the wave end like
		// every other player.
		if (IsMasterClient) {
			object[] obj = new object[] {enemy, (byte)0};
			_RPCCtrl.SendRPC("RPCKnockDownEnemy", obj, PhotonTargets.AllBuffered);
		}

		object[] obj2 = new object[] {SelfPlayerID, (byte)0};
		_RPCCtrl.SendRPC("RPCWaveEnd", obj2, PhotonTargets.MasterClient);

		// 計測
		_RPCCtrl.QualityMng.MeasurementStart("RPCWaveEnd", true);

		if (IsMasterClient) {
			_RPCCtrl.WaitSyncReceiveForMaster(didEnd, this.GetAllPlayersCumtomProperties());
		}
		else {
			if(didEnd != null) {
				didEnd();
			}
		}
	}
	
	/// <summary>
	/// 狩猟終了
	/// </summary>
	public void HuntEnd(int restTime)
	{
		// Without a controller nothing is sent and no callback exists to run.
		if (this.checkRPCCtrl() == null) {
			return;
		}

		List<object> obj = new List<object>();
		obj.Add(restTime);
		// Broadcast buffered to all players, the sender included, carrying the remaining time.
		_RPCCtrl.SendRPC("RPCHuntEnd", obj.ToArray(), PhotonTargets.AllBuffered);
	}

	/// <summary>
	/// 狩猟終了同期
	/// </summary>
	public void CompleteHuntEnd(System.Action didEnd)
	{
		if (this.checkRPCCtrl() == null) {
			if(didEnd != null) {
				didEnd();
			}
			return;
		}

		object[] obj = new object[] {SelfPlayerID, (byte)0};
		_RPCCtrl.SendRPC("RPCCompleteHuntEnd", obj, PhotonTargets.MasterClient);
		if (IsMasterClient) {
			// On the master, the measurement category switches to hunt end only after every player
			// has confirmed.
			_RPCCtrl.WaitSyncReceiveForMaster(() => {
				// NOTE:マスターのみ計測の区分変更を行う
				_RPCCtrl.QualityMng.MeasurementTypeChange(MultiPlayQualityControl.EMeasurementPtn.HuntEnd);

				// 計測
				_RPCCtrl.QualityMng.MeasurementEnd("RPCCompleteHuntEnd", false);

				if(didEnd != null) {
					didEnd();
				}
			}, GetAllPlayersCumtomProperties());
		}
		else {
			// A guest does not wait for the others and continues right away.
			if(didEnd != null) {
				if(didEnd != null) {
					didEnd();
				}
			}
		}
	}

	/// <summary>
	/// 狩猟終了時、QualityControlの再設定を行う
	/// </summary>
	public void CompleteHuntEndForQualityMng()
	{
		// NOTE:マスターのみ計測の区分変更を行う
		_RPCCtrl.QualityMng.MeasurementTypeChange(MultiPlayQualityControl.EMeasurementPtn.HuntEnd);

		// 計測
		_RPCCtrl.QualityMng.MeasurementEnd("RPCCompleteHuntEnd", true);
	}

	/// <summary>
	/// 狩猟強制切断通知
	/// </summary>
	/// <param name="errorCause">強制切断の原因</param>
	/// <param name="targetID">強制切断の対象者ID</param>
	public void SendHuntForceDisconnect(int errorCause, int[] targetID)
	{
		// Without a controller the notice is dropped.
		if (this.checkRPCCtrl() == null) {
			return;
		}

		// Every other player receives the cause and the target IDs.
		object[] obj = new object[] {errorCause, targetID};
		_RPCCtrl.SendRPC("RPCForceDisconnect", obj, PhotonTargets.Others);
	}

	/// <summary>
	/// チャット
	/// </summary>
	public void Chat(int ChatIndex, System.Action<object[]> didEnd)
	{
		// The cast keeps the low eight bits, so index 300 would be sent as 44.
		byte bIndex = (byte)ChatIndex;
		object[] obj = new object[] {SelfPlayerID, bIndex};
		// Without a controller the callback gets the payload directly; otherwise the message
		// returns through the chat receiver registered in EntryCallBack, because AllBuffered
		// includes the sender.
		if (_RPCCtrl == null) {
			if(didEnd != null) {
				didEnd(obj);
			}
			return;
		}
		_RPCCtrl.SendRPC("RPCSymbolChat", obj, PhotonTargets.AllBuffered);
	}
	
	/// <summary>
	/// プレイヤーダメージ
	/// </summary>
	public void PlayerDamage(byte enemyIndex, short damage, System.Action didEnd)
	{
		// Only the master broadcasts damage; a guest just runs the callback.
		if (IsMasterClient) {
			object[] obj = new object[] {enemyIndex, damage};
			if (_RPCCtrl == null) {
				if(didEnd != null) {
					didEnd();
				}
				return;
			}
			_RPCCtrl.SendRPC("RPCPlayerDamage", obj, PhotonTargets.AllBuffered);
		}

		if (didEnd != null) {
			didEnd();
		}
	}
	
	/// <summary>
	/// 敵出現
	/// </summary>
	public void PopEnemy(byte[] enemyIndexList, byte[] enemyPopIndexList, System.Action didEnd)
	{
		if (IsMasterClient) {
			object[] obj = new object[] {enemyIndexList, enemyPopIndexList};
			if (_RPCCtrl == null) {
				if(didEnd != null) {
					didEnd();
				}
				return;
			}
			_RPCCtrl.SendRPC("RPCPopEnemy", obj, PhotonTargets.AllBuffered);
		}

		if (didEnd != null) {
			didEnd();
		}
	}

	/// <summary>
	/// 敵Hit
	/// </summary>
	public void EnemyHit(MHEnemyModel.HitInfo[] info, System.Action<object[]> didEnd)
	{
		// Hit counts are recorded before the empty check: a null array is skipped by SetHitCount,
		// but an empty one still records zero hits.
		this.SetHitCount(info);

		if (info == null || info.Length <= 0) {
			return;
		}
		// Two parallel byte arrays: the enemy index and the region index of each hit, at the same
		// position.
		object[] obj = new object[] {GetHitEnemyIndex(info), GetHitRegionIndex(info)};
		if (_RPCCtrl == null) {
			if(didEnd != null) {
				didEnd(obj);
			}
			return;
		}

		_RPCCtrl.SendRPC("RPCEnemyHit", obj, PhotonTargets.AllBuffered);
	}

	/// <summary>
	/// 敵演出開始通知
	/// </summary>
	public void KnockDownEnemy(byte[] enemyIndexList, System.Action didEnd)
	{
		if (_RPCCtrl == null) {
			if(didEnd != null) {
				didEnd();
			}
			return;
		}
		if(!IsMasterClient) {
			return;
		}

		object[] obj = new object[] {enemyIndexList, (byte)0};
		_RPCCtrl.SendRPC("RPCKnockDownEnemy", obj, PhotonTargets.AllBuffered);
	}

	/// <summary>
	/// FrameInfo:切断要因の記録
	/// </summary>
	public void SetDisconnectRecord()
	{
		// Records the disconnect cause only when both controllers and the quality manager exist.
		if (_RPCCtrl != null && _PhotonCtrl != null && _RPCCtrl.QualityMng != null) {
			_RPCCtrl.QualityMng.DisconnectRecord(_PhotonCtrl.GetDisconnectCause());
		}
	}

	/// <summary>
	/// FrameInfo:計測情報のAPI通信(バックグラウンド)
	/// </summary>
	public void SendRecord(System.Action didEnd)
	{
		// With nothing to send, the callback runs at once.
		if (_RPCCtrl == null || _RPCCtrl.QualityMng == null) {
			didEnd();
			return;
		}

		_RPCCtrl.QualityMng.Send(() => {
			// Checked again inside the callback because Dispose can clear the controller while the
			// send is in flight.
			if (_RPCCtrl == null || _RPCCtrl.QualityMng == null) {
				didEnd();
				return;
			}
			Debug.Log("SendRecord()　_RPCCtrl:" + _RPCCtrl + "　_RPCCtrl.QualityMng : " + _RPCCtrl.QualityMng);

			// The quality manager is disposed once its records are sent, before the caller
			// continues.
			_RPCCtrl.QualityMng.Dispose();
			didEnd();
		});
	}

	/// <summary>
	/// QualityControl用の例外処理を記録する
	/// </summary>
	/// <param name="type">例外の種別</param>
	public void LogAbnormalFunction(MultiPlayQualityControl.EDisconnectType type)
	{
		_RPCCtrl.QualityMng.LogAbnormalFunction(type);
	}

	/// <summary>
	/// PhotronのRPCを受信し続けるため
	/// </summary>
	public void RpcCacheUpdate ()
	{
		// Called repeatedly by the scene so Photon RPCs keep being received.
		if (_RPCCtrl != null) {
			_RPCCtrl.CacheUpdate ();
		}
	}

	/// <summary>
	/// クリアタイム計測
	/// </summary>
	private void SetHitCount(MHEnemyModel.HitInfo[] info)
	{
		if (info == null) {
			return;
		}
		// Example: two hits with one on the head gives SetHitCount(2, 1, 1), the second value
		// being 3 minus the hit count.
		_PlayData.SetHitCount(info.Length, 3 - info.Length, this.GetHeadShotCount(info));
	}

	/// <summary>
	/// 狩猟中の敵を取得
	/// </summary>
	private byte[] GetHitEnemyIndex(MHEnemyModel.HitInfo[] info)
	{
		byte[] byteArray = new byte[info.Length];
		for(int i = 0; i < info.Length; i++) {
			byteArray[i] = info[i].EnemyIndex;
		}
		return byteArray;
	}

	/// <summary>
	/// 狩猟地域の当たり判定を取得
	/// </summary>
	private byte[] GetHitRegionIndex(MHEnemyModel.HitInfo[] info)
	{
		byte[] byteArray = new byte[info.Length];
		for(int i = 0; i < info.Length; i++) {
			byteArray[i] = info[i].RegionIndex;
		}
		return byteArray;
	}

	/// <summary>
	/// ヘッドショットの数を取得する
	/// </summary>
	/// <returns>ヘッドショット数</returns>
	public int GetHeadShotCount(MHEnemyModel.HitInfo[] info)
	{
		int count = 0;
		// Counts the hits whose IsHead flag is set.
		for(int i = 0; i < info.Length; i++) {
			if(!info[i].IsHead) continue;
			count++;
		}
		return count;
	}

	/// <summary>
	/// 狩猟終了時のプレイヤーID一覧を取得
	/// </summary>
	private int[] GetPlayerIDListOnHuntEnd()
	{
		// The leader goes to slot 0 and the other players fill slots from 1 in Photon list order;
		// players [7, 5 as leader, 9] give [5, 7, 9].
		int[] list = new int[PhotonNetwork.playerList.Length];
		int guestIndex = 1;
		for (int i=0; i < PhotonNetwork.playerList.Length; i++) {
			int playerID = (int)PhotonNetwork.playerList[i].customProperties["GamePlayerID"];
			if (playerID == _PlayData.LeaderPlayerID) {
				list[0] = playerID;
			}
			else {
				list[guestIndex++] = playerID;
			}
		}
		return list;
	}
}
