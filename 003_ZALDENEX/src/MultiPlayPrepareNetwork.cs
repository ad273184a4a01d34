/*
 * Drives a Photon multiplayer room from the server API check through connection to room
 * membership, for a host who creates the room or a guest who joins one. On the host path
 * CreateRoomHost runs the CheckCreateRoom API, stores server data, then goes through Connect,
 * OnJoinedLobby, CreateRoom and the RoomOpen API. On the guest path JoinRoomGuest loops
 * JoinApiCall over the room list, then goes through Connect, OnJoinedLobby and JoinRoom. Each
 * request's result reaches the caller once through _DidActionResult. The host keeps seat order in
 * _hostOnlyUserOrder and publishes it as room properties keyed by player ID, and both sides
 * rebuild GameMng's player list from it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MultiPlayPrepareNetwork
{
	/// <summary>バージョン</summary>
	private const string DMPP_VERSION = "2.0.0";
	/// <summary>部屋の最大人数</summary>
	public const int DMPP_MULTIMAX = 4;
	/// <summary>プレイヤーのゲーム固有ID</summary>
	public const string DMPP_PLAYERID = "GamePlayerID";
	/// <summary>プレイヤーの名前</summary>
	public const string DMPP_PLAYERNAME = "PlayerName";
	/// <summary>プレイヤーのアイコンID</summary>
	public const string DMPP_PLAYERICONID = "PlayerIconID";
	/// <summary>プレイヤーの死亡ランクフラグ</summary>
	public const string DMPP_PLAYERDEATHRANK = "PlayerDeathRank";
	//------------------------------------------------
	/// <summary>エラーコード</summary>
	public enum EPhotonErrorCode
	{
		/// <summary>エラーなし</summary>
	 	None,
		/// <summary>玩具狩り部屋情報がない</summary>
		PhotonRoomNothing,
		/// <summary>魔物討伐部屋作成チェック時にエラー</summary>
		CheckCreateRoomError,
		/// <summary>すでにPhotonに接続している</summary>
		AlreadyConnected,
		/// <summary>Photonに接続異常が発生</summary>
		ConnectFailed,
		/// <summary>Photonの部屋作成に失敗</summary>
		RoomCreateFailed,
		/// <summary>玩具情報の取得不備</summary>
		MasterPhotonInfoFailed,
		/// <summary>Photon関連接続でエラー</summary>
		PhotonServerFailed,
		/// <summary>玩具狩り用の部屋作成のAPI失敗</summary>
		RoomOpenApiFailed,
		/// <summary>部屋参加失敗</summary>
		RoomJoinFailed,
		/// <summary>玩具狩りの部屋参加者の武器取得不備</summary>
		PlayerInfoFailed,
		/// <summary>玩具狩りの部屋に誰もいない</summary>
		RoomUserNothing,
		/// <summary>参加できる部屋が何もない</summary>
		JoinNothingFailed,
		/// <summary>玩具狩りを開始できなかった</summary>
		StartFailed,
	}
	//------------------------------------------------
	private PhotonConnectCtrl _PhotonCtrl;
	/// <summary>
	/// Set only by SetRpc, and all three RPC senders use it, so SetRpc must run before any of them.
	/// </summary>
	private ZALDENEXPhotonRPCCtrl _RPCCtrl;
	private bool _isHost;
	/// <summary>
	/// Set for the host when the start call begins; after that OnPhotonPlayerConnected kicks
	/// newcomers and leaves no longer call RoomJoinOrRemove.
	/// </summary>
	private bool _goHunt;
	private string _roomName;
	private string _serverAddr;
	private int _port;
	private bool _isValidCustomAuth;
	/// <summary>
	/// True from the guest's lobby join until the first room property update, which then reports
	/// the join as a success.
	/// </summary>
	private bool _clientJoinWait;
	private bool _roomCreateOk;
	/// <summary>
	/// True once the caller has been told of success (host after RoomOpen, guest after the first
	/// property update); it gates DidPlayerChanged, DidDisconnected and DidLeaderDisconnected.
	/// </summary>
	private bool _connectSuccessActionOk;
	/// <summary>
	/// Set by RPCRoomDissolutionRpc; player and room property events are ignored while it is true.
	/// </summary>
	private bool _roomCloseWaiting;
	private MultiPlayPrepareApi _api;
	/// <summary>
	/// Host seating of DMPP_MULTIMAX player IDs indexed by seat, where 0 marks an empty seat and
	/// the host sits at 0.
	/// </summary>
	private int[] _hostOnlyUserOrder;
	/// <summary>
	/// Maps player ID as a string to seat index; the host builds it, guests receive it through room
	/// property changes.
	/// </summary>
	private Dictionary<string,object> _roomProperty;
	/// <summary>
	/// Index of the room list entry tried by the guest, raised on each failed attempt.
	/// </summary>
	private int _joinRoomAccessCount;
	private Action<bool> _DidActionResult;
	private Action _DidActionEnd;
	/// <summary>
	/// -1 means the guest scans the whole room list; any other value allows one attempt at that
	/// index only.
	/// </summary>
	private int _inRoomIndex = -1;
	//------------------------------------------------
	/// <summary>Photonに接続する。Hostの場合はコールバックを使わず、Joinの場合はコールバックを使って接続する</summary>
	public MultiPlayPrepareNetwork(PhotonConnectCtrl ctrl)
	{
		ErrorCode = EPhotonErrorCode.None;
		_PhotonCtrl = ctrl;
		_api = new MultiPlayPrepareApi(true);
		// An open connection is dropped without the end callback so the instance starts
		// disconnected.
		if (_PhotonCtrl.IsConnected == true) {
			_DisconnectPhoton(false); // デバッグ動作用
		}
		// Reset also allocates _hostOnlyUserOrder, which OnJoinedLobby writes to on the host path.
		Reset();
		ResetCallBack();
	}
	//------------------------------------------------
	/// <summary>エラーコード</summary>
	public EPhotonErrorCode ErrorCode { get; private set; }
	/// <summary>APIエラーコード</summary>
	public ZALDENEX.Net.ServerResultCode ApiErrorCode { get; private set; }
	/// <summary>Photonに存在するルーム名</summary>
	public string RoomName { get; private set; }
	/// <summary>部屋人数ずつ並んだDictionaryの配列。参加していない場合、nullが入る</summary>
	public Dictionary<string,object>[] IndexAndDictionary { get { return GetIndexAndDictionary(); } }
	/// <summary>部屋に入っている順番</summary>
	public int RoomIndex { get { return GetRoomIndex(); } }
	/// <summary>API</summary>
	public MultiPlayPrepareApi API { get { return _api; } }
	/// <summary>部屋作成ホストかいなか</summary>
	public bool IsHost { get { return _isHost; } }
	/// <summary>プレイヤー切断時</summary>
	public Action DidDisconnected { private get; set; }
	/// <summary>ホスト切断時</summary>
	public Action DidLeaderDisconnected { private get; set; }
	/// <summary>プレイヤー情報に変化があったとき</summary>
	public Action DidPlayerChanged { private get; set; }
	//------------------------------------------------
	/// <summary>RPC受け取った</summary>
	public Action<object[]> DidRpcRecv { private get; set; }
	//------------------------------------------------
	// CallBack
	//------------------------------------------------
	/// <summary>ホストで部屋を作るコール</summary>
	public void CreateRoomHost(Action<bool> DidCreateResult)
	{
		ErrorCode = EPhotonErrorCode.None;
		_DidActionResult = DidCreateResult;
		// 部屋作成の準備
		_api.ApiCall(MultiPlayPrepareApi.EApiCallName.CheckCreateRoom, null, () => {
			// api成功
			MultiPlayRoomPhotonInfo.PhotonInfo photonInfo = GameMng.Inst.MultiPlayInfo.RoomInfo.PhotonInfo.MasterPhotonInfo;
			if(photonInfo == null) {
				ErrorCode = EPhotonErrorCode.PhotonRoomNothing;
				DidFalseAction();
				return;
			}
			_serverAddr = photonInfo.PhotonUrl;
			_port = photonInfo.PhotonPort;
			_isValidCustomAuth = photonInfo.IsValidCustomAuth;
			// 接続されているか
			if(_PhotonCtrl.IsConnected == true) {
				ErrorCode = EPhotonErrorCode.AlreadyConnected;
				DidFalseAction();
				return;
			}
			// _isHost must be set before Connect, because Connect and OnJoinedLobby branch on it.
			_isHost = true;
			SetCustomProperty();	// Photonの接続前にプレイヤー情報をセットする
			Connect();
		}, () => {
			// api失敗
			ApiErrorCode = _api.ErrorCode;
			ErrorCode = EPhotonErrorCode.CheckCreateRoomError;
			DidFalseAction();
		});
	}
	//------------------------------------------------
	/// <summary>クライアントで部屋に入る</summary>
	/// <param name="inRoomIndex">部屋に入る番号</param>
	public void JoinRoomGuest (Action<bool> didJoinResult, int inRoomIndex = -1)
	{
		ErrorCode = EPhotonErrorCode.None;
		_DidActionResult = didJoinResult;
		// Counter, fixed index and room name are reset so a new search starts at the first room.
		_joinRoomAccessCount = 0;
		_inRoomIndex = inRoomIndex;
		_roomName = string.Empty;
		if(_PhotonCtrl.IsConnected == true) {
			ErrorCode = EPhotonErrorCode.AlreadyConnected;
			DidFalseAction();
			return;
		}
		_isHost = false;
		JoinLoop();
	}
	//------------------------------------------------
	/// <summary>Photonの接続を切る。didEnd→処理が終わった時点のCallBack</summary>
	public void DisconnectPhoton(Action didEnd)
	{
		ErrorCode = EPhotonErrorCode.None;
		_DidActionEnd = didEnd;
		_DisconnectPhoton();
	}
	//------------------------------------------------
	/// <summary>ハントの開始</summary>
	public void MultiPlayStart(Action<bool> didResult)
	{
		// コールバック登録
		_DidActionResult = didResult;
		ErrorCode = EPhotonErrorCode.None;
		ApiErrorCode = ZALDENEX.Net.ServerResultCode.SUCCESS;
		// Only the host marks the hunt as started, so from here only the host kicks players who
		// join.
		if(_isHost == true) {
			_goHunt = true;
		}
		// 開始API
		_api.ApiCall(MultiPlayPrepareApi.EApiCallName.PlayStart,
		  new object[] {GameMng.Inst.MultiPlayInfo.RoomInfo.RoomLeaderPlayerID,
						GameMng.Inst.MultiPlayInfo.RoomInfo.OperationID,
						GameMng.Inst.MultiPlayInfo.RoomInfo.GetRoomPlayerArrId},
		() => {
			// api成功
			if(_isHost == true) {
				// Only the host broadcasts the start to the others; a guest just reports success.
				SendStartOperationRpc();
			}
			DidTrueAction();
		},
		() => {
			// api失敗
			ErrorCode = EPhotonErrorCode.StartFailed;
			ApiErrorCode = _api.ErrorCode;
			DidFalseAction();
		});
	}
	//------------------------------------------------
	/// <summary>チャットの送信</summary>
	public void SendChatRpc(int msgIndex)
	{
		// The message index is sent as a byte, so Convert.ToByte throws OverflowException for
		// values outside 0 to 255.
		_RPCCtrl.SendRPC("RPCSymbolChat", new object[] {GameMng.Inst.PlayerInfo.PlayerID, Convert.ToByte(msgIndex)}, PhotonTargets.Others);
	}
	//------------------------------------------------
	/// <summary>ハント開始のRPCを送信する</summary>
	public void SendStartOperationRpc()
	{
		string name = "RPCStartOperation";
		_RPCCtrl.SendRPC(name, (byte)0, PhotonTargets.Others);
		_RPCCtrl.QualityMng.MeasurementStart(name, true);
	}
	//------------------------------------------------
	/// <summary>部屋解散のRPCを送信する</summary>
	public void RPCRoomDissolutionRpc()
	{
		// The flag is set and the room callbacks cleared before the broadcast, so the dissolution
		// does not run join, leave or property handling; AllBuffered also delivers the RPC to this
		// client and to later joiners.
		_roomCloseWaiting = true;
		_PhotonCtrl.DidConnectFailed = null;
		_PhotonCtrl.DidPlayerJoinRoom = null;
		_PhotonCtrl.DidPlayerLeaveRoom = null;
		_PhotonCtrl.DidRoomCustomChange = null;
		_RPCCtrl.SendRPC("RPCRoomDissolution", (byte)0, PhotonTargets.AllBuffered);
	}
	//------------------------------------------------
	/// <summary>RPCエントリ</summary>
	public void SetRpc(ZALDENEXPhotonRPCCtrl rpc)
	{
		_RPCCtrl = rpc;
		// EntryRpcReceiver gets the value DidRpcRecv holds now, so SetCallBack must run before
		// SetRpc.
		_RPCCtrl.EntryRpcReceiver(DidRpcRecv);
	}
	public void SetCallBack(Action didDisconnected,Action didLeaderDisconnected, Action didPlayerChanged, Action<object[]> didRpcRecv )
	{
		DidDisconnected = didDisconnected;
		DidLeaderDisconnected = didLeaderDisconnected;
		DidPlayerChanged = didPlayerChanged;
		DidRpcRecv = didRpcRecv;
	}
	private void JoinLoop()
	{
		// With a fixed index any second pass fails at once. Otherwise rooms are tried in order:
		// with 3 rooms, failures at 0, 1 and 2 raise the count to 3 and end with
		// JoinNothingFailed.
		if(_inRoomIndex != -1) {
			if(_joinRoomAccessCount != 0) {
				ErrorCode = EPhotonErrorCode.JoinNothingFailed;
				DidFalseAction();
				return;
			}
			JoinApiCall(_inRoomIndex);
			return;
		}
		if(_joinRoomAccessCount >= GameMng.Inst.MultiPlayInfo.RoomInfo.RoomList.Length) {
			ErrorCode = EPhotonErrorCode.JoinNothingFailed;
			ApiErrorCode = _api.ErrorCode;
			DidFalseAction();
			return;
		}
		JoinApiCall(_joinRoomAccessCount);
	}
	private void JoinApiCall(int index)
	{
		string password = GameMng.Inst.MultiPlayInfo.RoomInfo.RoomPassword;
		// A password equal to "-----" is sent as an empty string.
		if(password.CompareTo("-----") == 0) {
			password = string.Empty;
		}
		_api.ApiCall(MultiPlayPrepareApi.EApiCallName.RoomJoinCheck, 
		    new object[] { GameMng.Inst.MultiPlayInfo.RoomInfo.RoomList[index].LeaderPlayerID,
						GameMng.Inst.MultiPlayInfo.RoomInfo.RoomList[index].OpenDateTime,
						password},
		() => {
			// api成功
			GameMng.Inst.MultiPlayInfo.RoomInfo.SetRoomInJoin(index);
			// Server data come from the RoomJoinCheck result, and player properties are set before
			// connecting.
			_serverAddr = GameMng.Inst.MultiPlayInfo.RoomInfo.RoomJoinCheck.PhotonUrl;
			_port = GameMng.Inst.MultiPlayInfo.RoomInfo.RoomJoinCheck.PhotonPort;
			_isValidCustomAuth = GameMng.Inst.MultiPlayInfo.RoomInfo.RoomJoinCheck.IsValidCustomAuth;
			_roomName = GameMng.Inst.MultiPlayInfo.RoomInfo.RoomJoinCheck.PhotonRoomID;
			SetCustomProperty();
			Connect();
		},
		() => {
			// api失敗
			ApiErrorCode = _api.ErrorCode;
			// A failed check moves on to the next room in the list.
			_joinRoomAccessCount++;
			JoinLoop();
		});
	}
	//------------------------------------------------
	/// <summary>コールバックをセットする[ホスト]</summary>
	private void SetPrivateCallBackHost()
	{
		// Only the host tracks joins and leaves, because only the host edits the seating.
		_PhotonCtrl.DidPlayerJoinRoom = OnPhotonPlayerConnected;
		_PhotonCtrl.DidPlayerLeaveRoom = OnPhotonPlayerDisconnected;
	}
	//------------------------------------------------
	/// <summary>コールバックをセットする[クライアント]</summary>
	private void SetPrivateCallBackGuest()
	{
		// Guests learn the seating only from room property changes.
		_PhotonCtrl.DidRoomCustomChange = OnPhotonCustomRoomPropertiesChanged;
	}
	//------------------------------------------------
	/// <summary>部屋を作成する</summary>
	private void CreateRoom ()
	{
		// Both callbacks are cleared on either outcome, so a later join in this session does not
		// rerun the creation handling.
		_PhotonCtrl.DidJoinRoom = () => {
			// 成功
			_roomCreateOk = true;
			_PhotonCtrl.DidConnectFailed = OnConnectionFail;
			SetPrivateCallBackHost();
			_PhotonCtrl.DidJoinRoom = _PhotonCtrl.DidCreateRoomFailed = null;
			RoomName = _PhotonCtrl.GetRoomName();
			// _hostOnlyUserOrder[0] already holds the host ID from OnJoinedLobby, so the first
			// publish seats the host at 0.
			SetRoomProperty();	// 作成時の API より前に設置しないとダメ
			if(GameMng.Inst.MultiPlayInfo.RoomInfo.PhotonInfo.MasterPhotonInfo != null) {
				_api.ApiCall(MultiPlayPrepareApi.EApiCallName.RoomOpen,
					new object[] {GameMng.Inst.MultiPlayInfo.RoomInfo.PhotonInfo.MasterPhotonInfo.PhotonIndex,
								RoomName},
				() => {
					// 成功
					_connectSuccessActionOk = true;
					DidTrueAction();
				},
				() =>{
					// 失敗
					ApiErrorCode = _api.ErrorCode;
					// _roomCreateOk is already true here, so this disconnect also calls the
					// RoomClose API.
					_DisconnectPhoton(false);
					ErrorCode = EPhotonErrorCode.RoomOpenApiFailed;
					DidFalseAction();
				});
			}
			else {
				_DisconnectPhoton(false);
				ErrorCode = EPhotonErrorCode.MasterPhotonInfoFailed;
				DidFalseAction();
			}
		};
		_PhotonCtrl.DidCreateRoomFailed = () => {
			ErrorCode = EPhotonErrorCode.RoomCreateFailed;
			_PhotonCtrl.DidJoinRoom = _PhotonCtrl.DidCreateRoomFailed = null;
			// _roomCreateOk is still false here, so the disconnect skips RoomClose.
			_DisconnectPhoton(false);
			DidFalseAction();
		};
		_PhotonCtrl.CreateRoom(string.Empty, DMPP_MULTIMAX);
	}
	//------------------------------------------------
	/// <summary>部屋作成で1発目のサーバ情報で接続</summary>
	private void Connect()
	{
		// 出来すぎてる場合は再取得
		if(_isHost == true && _PhotonCtrl.GetRoomCount() >= GameMng.Inst.MultiPlayInfo.RoomInfo.PhotonInfo.MasterPhotonInfo.RoomMax) {
			ChangeNextPhotonData();
			return;
		}
		_PhotonCtrl.DidJoinLobby = OnJoinedLobby;
		_PhotonCtrl.DidConnectToServerFailed = (int errorCode) => {
			// The int from the connection layer is mapped straight onto EPhotonErrorCode.
			ErrorCode = (EPhotonErrorCode)errorCode;
			if(_DidActionResult != null)
			{
				_DidActionResult.Invoke(false);
			}
		};
		if(_serverAddr == string.Empty) {
			// ここに引っかかるのはありえない
			_PhotonCtrl.DidConnectToServerFailed((int)EPhotonErrorCode.ConnectFailed);
		}
		if(_isValidCustomAuth == true) {
			// With custom auth the player ID is sent as user and the token key as pass.
			PhotonNetwork.AuthValues = new AuthenticationValues();
			PhotonNetwork.AuthValues.AuthType = CustomAuthenticationType.Custom;
			PhotonNetwork.AuthValues.AddAuthParameter("user", GameMng.Inst.PlayerInfo.PlayerID.ToString());
			PhotonNetwork.AuthValues.AddAuthParameter("pass", GameMng.Inst.MultiPlayInfo.CumstomTokenKey);
		}
		// A false return moves to the next server; ChangeNextPhotonData calls Connect again, so
		// the pair repeats until NextInfo returns null.
		if(_PhotonCtrl.ConnectToServer(_serverAddr, _port, string.Empty, DMPP_VERSION, true) == false) {
			ChangeNextPhotonData();
		}
	}
	//------------------------------------------------
	/// <summary>まだ接続数に余裕があるサーバ情報で接続</summary>
	private void ChangeNextPhotonData()
	{
		MultiPlayRoomPhotonInfo.PhotonInfo next = GameMng.Inst.MultiPlayInfo.RoomInfo.PhotonInfo.NextInfo();
		if(next != null) {
			_serverAddr = next.PhotonUrl;
			_port = next.PhotonPort;
			_isValidCustomAuth = next.IsValidCustomAuth;
			Connect();
			return;
		}
		// When no server is left, state is reset and failure reported before the public callbacks
		// are cleared.
		ErrorCode = EPhotonErrorCode.ConnectFailed;
		Reset();
		DidFalseAction();
		ResetCallBack();
	}
	//------------------------------------------------
	/// <summary>プレイヤー情報の保存</summary>
	private void SetCustomProperty()
	{
		// Key names and value types must match the unboxing casts in SetGameMngPlayerInfo and
		// GetIndexAndDictionary: int ID, string name, short icon index, bool death rank.
		Dictionary<string,object> custom = new Dictionary<string, object>();
		custom[DMPP_PLAYERID] = GameMng.Inst.PlayerInfo.PlayerID;
		custom[DMPP_PLAYERNAME] = GameMng.Inst.PlayerInfo.Name;
		custom[DMPP_PLAYERICONID]	= (short)AvatarInfo.GetInfoByID(GameMng.Inst.PlayerInfo.PlayerIcon).Index;
		custom[DMPP_PLAYERDEATHRANK] = GameMng.Inst.PlayerInfo.IsDeathRank;
		_PhotonCtrl.SetPlayerCustomProperties(custom);
	}
	//------------------------------------------------
	/// <summary>部屋に入っている順番を保存</summary>
	private void SetRoomProperty()
	{
		// Empty seats are skipped: order {1001, 0, 1003, 0} publishes {"1001": 0, "1003": 2}, and
		// this player's seat is then taken from RoomIndex.
		Dictionary<string,object> dic = new Dictionary<string, object>();
		for(int i=0; i < _hostOnlyUserOrder.Length; i++) {
			if(_hostOnlyUserOrder[i] != 0) {
				dic.Add(_hostOnlyUserOrder[i].ToString(), i);
			}
		}
		_PhotonCtrl.SetRoomCustomProperties(dic);
		_roomProperty = dic;
		GameMng.Inst.MultiPlayInfo.RoomInfo.SetPlayerIndex(RoomIndex);
	}
	//------------------------------------------------
	private void SetGameMngPlayerInfo()
	{
		// The list is rebuilt in seat order; empty seats get null and seat 0 is flagged as leader.
		GameMng.Inst.MultiPlayInfo.RoomInfo.DelAllMultiPlayer();
		Dictionary<string, object>[] playerList = IndexAndDictionary;
		for(int i=0; i<playerList.Length; i++) {
			if(playerList[i] == null) {
				GameMng.Inst.MultiPlayInfo.RoomInfo.SetMultiPlayer(null, i);
			}
			else {
				// The icon is stored as a short index and turned back into a template ID here.
				int templateID = AvatarInfo.GetInfoByNo((short)playerList[i][DMPP_PLAYERICONID]).TemplateID;
				MultiPlayMemberInfo info = new MultiPlayMemberInfo((string)playerList[i][DMPP_PLAYERNAME], templateID, (int)playerList[i][DMPP_PLAYERID], (i == 0) ? true : false, (bool)playerList[i][DMPP_PLAYERDEATHRANK]);
				GameMng.Inst.MultiPlayInfo.RoomInfo.SetMultiPlayer(info, i);
			}
		}
		GameMng.Inst.MultiPlayInfo.RoomInfo.SetPlayerIndex(RoomIndex);
	}
	//------------------------------------------------
	/// <summary>CallBackを初期化</summary>
	public void ResetCallBack()
	{
		DidPlayerChanged = null;
		DidLeaderDisconnected = DidDisconnected = null;
		DidRpcRecv = null;
	}
	//------------------------------------------------
	/// <summary>全ての値をリセットする</summary>
	public void Reset ()
	{
		// _isHost, _roomProperty, _roomName, RoomName and _joinRoomAccessCount are left unchanged.
		_clientJoinWait = false;
		_connectSuccessActionOk = false;
		_roomCreateOk = false;
		_roomCloseWaiting = false;
		_inRoomIndex = -1;
		_goHunt = false;
		_serverAddr = null;
		_port = -1;
		_isValidCustomAuth = false;
		if(_PhotonCtrl != null) {
			_PhotonCtrl.DidConnectFailed = null;
			_PhotonCtrl.DidPlayerJoinRoom = null;
			_PhotonCtrl.DidPlayerLeaveRoom = null;
			_PhotonCtrl.DidRoomCustomChange = null;
		}
		_hostOnlyUserOrder = null;
		// A new array is all zero, so every seat starts empty.
		_hostOnlyUserOrder = new int[DMPP_MULTIMAX];
	}
	//------------------------------------------------
	private void _DisconnectPhoton(bool endCall = true)
	{
		// With endCall false the caller's end callback is skipped. When already disconnected it
		// fires at once; otherwise it is hooked to the disconnect success event.
		if(_PhotonCtrl.IsConnected == false && endCall == true) {
			Reset();
			_PhotonCtrl.DisconnectToServer();
			DidEndAction();
		}
		else {
			if(endCall == true) {
				_PhotonCtrl.DidDiscoonectSuccess = DidEndAction;
			}
			// A host whose room was created calls RoomClose first and disconnects whatever the API
			// result.
			if(_isHost == true && _roomCreateOk == true) {
				_api.ApiCall(MultiPlayPrepareApi.EApiCallName.RoomClose, null,
				() => {
					// 終了成功
					_PhotonCtrl.DisconnectToServer();
					Reset();
				},
				() => {
					// 終了失敗してもリーブさせる
					_PhotonCtrl.DisconnectToServer();
					Reset();
				});
			}
			else {
				_PhotonCtrl.DisconnectToServer();
				Reset();
			}
		}
	}
	//------------------------------------------------
	private List<int> GetMemberList()
	{
		// Collects player IDs in seat order for the RoomJoinOrRemove API.
		Dictionary<string,object>[] result = IndexAndDictionary;
		List<int> list = new List<int>();
		if(result.Length == 0) {
			// これは発生しない
			_DisconnectPhoton(false);
			return null;
		}
		foreach(Dictionary<string,object> dic in result) {
			if(dic != null && dic.ContainsKey(DMPP_PLAYERID) == true) {
				int playerId = (int)dic[DMPP_PLAYERID];
				list.Add(playerId);
			}
		}
		return list;
	}
	//------------------------------------------------
	private Dictionary<string, object>[] GetIndexAndDictionary()
	{
		// Places each player's custom properties at the seat the room properties give for that ID.
		// With {"1001": 0, "1003": 2} and players 1003 and 1001 the result is [1001, null, 1003,
		// null]; players without a seat entry are left out.
		Dictionary<string, object>[] info = new Dictionary<string, object>[DMPP_MULTIMAX];
		List<Dictionary<string, object>> allInfos = new List<Dictionary<string, object>>();
		PhotonPlayer[] users = _PhotonCtrl.GetJoinRoomUserList();
		if(users == null || users.Length == 0) {
			_DisconnectPhoton(true);	// 居なくなるのはありえない
			ErrorCode = EPhotonErrorCode.PlayerInfoFailed;
			return info;
		}
		foreach(PhotonPlayer user in users) {
			// Dictionaryを取得しておく
			allInfos.Add(_PhotonCtrl.GetPlayerCustomProperties(user));
		}
		
		foreach(KeyValuePair<string,object> pairKey in _roomProperty) {
			// どの配列の添え字に入れておくバラバラ順に入ったDictionaryの配列に値を入れる
			int playerInfoIndex = (int)pairKey.Value;
			foreach(Dictionary<string, object> playerInfo in allInfos) {
				// Dictionaryをプレイヤーの数だけまわす
				if((int)playerInfo[DMPP_PLAYERID] == System.Convert.ToInt32(pairKey.Key)) {
					// プレイヤー情報をとる
					info[playerInfoIndex] = playerInfo;
					break;
				}
			}
		}
		return info;
	}
	//------------------------------------------------
	private int GetRoomIndex()
	{
		// Finds this player's seat by matching the own ID against the room property keys.
		int myIndex = -1;
		if(_roomProperty != null && _roomProperty.Count != 0) {
			foreach(KeyValuePair<string,object> pairKey in _roomProperty) {
				if(System.Convert.ToInt32(pairKey.Key) == GameMng.Inst.PlayerInfo.PlayerID) {
					// 自分のIDとあったら
					return (int)pairKey.Value;
				}
			}
		}
		return myIndex;
	}
	//------------------------------------------------
	/// <summary>ロビーへの入室に成功したとき</summary>
	public void OnJoinedLobby ()
	{
		// The connect callbacks are cleared so they cannot fire again after the lobby is reached.
		_PhotonCtrl.DidConnectToServerFailed = null;
		_PhotonCtrl.DidJoinLobby = null;
		_PhotonCtrl.DidConnectFailed = null;
		if(_isHost) {
			// The room count is checked again now that lobby data is available.
			if(_PhotonCtrl.GetRoomCount() >= GameMng.Inst.MultiPlayInfo.RoomInfo.PhotonInfo.MasterPhotonInfo.RoomMax) {
				ChangeNextPhotonData();
			}
			else {
				_hostOnlyUserOrder[0] = GameMng.Inst.PlayerInfo.PlayerID;
				CreateRoom();
			}
		}
		else {

			// Guest success is not reported on DidJoinRoom but on the first room property update
			// from the host.
			_clientJoinWait = true;
			// 部屋参加です
			SetPrivateCallBackGuest();
			_PhotonCtrl.DidJoinRoom = () => {
				// 成功
				ErrorCode = EPhotonErrorCode.None;
				_PhotonCtrl.DidConnectFailed = OnConnectionFail;
				_PhotonCtrl.DidJoinRoomFailed = _PhotonCtrl.DidJoinRoom = null;
				RoomName = _PhotonCtrl.GetRoomName();
			};
			_PhotonCtrl.DidJoinRoomFailed = () => {
				// _inRoomIndex is saved because Reset inside _DisconnectPhoton sets it to -1;
				// restoring it keeps a fixed-index join to one attempt, so JoinLoop fails instead
				// of scanning.
				int inRoomIndex = _inRoomIndex;
				_DisconnectPhoton(true);
				_inRoomIndex = inRoomIndex;
				// 失敗時のAPIは呼べないのでサーバ側のAPIが成功するまでリトライ
				_PhotonCtrl.DidJoinRoomFailed = _PhotonCtrl.DidJoinRoom = null;
				_joinRoomAccessCount ++;
				JoinLoop();
			};
			_PhotonCtrl.JoinRoom(_roomName);
		}	
	}
	//------------------------------------------------
	public void DidTrueAction()
	{
		// The callback is cleared after use, so each request is answered only once.
		if(_DidActionResult != null) {
			_DidActionResult.Invoke(true);
		}
		_DidActionResult = null;
	}
	//------------------------------------------------
	public void DidFalseAction()
	{		
		if(_DidActionResult != null) {
			_DidActionResult.Invoke(false);
		}
		_DidActionResult = null;
	}
	//------------------------------------------------
	public void DidEndAction()
	{
		if(_DidActionEnd != null) {
			_DidActionEnd.Invoke();
		}
		_DidActionEnd = null;
	}
	//------------------------------------------------
	/// <summary>通信中の切断時</summary>
	public void OnConnectionFail (int cause)
	{
		ErrorCode = EPhotonErrorCode.ConnectFailed;
		// 切っても意味ないから切らない
		if(DidDisconnected != null) {
			// DidDisconnected is raised only after success has been reported.
			if(_connectSuccessActionOk == true) {
				// ゲーム画面なら
				DidDisconnected();
			}
		}
	}
	//------------------------------------------------
	// サーバイベント
	//------------------------------------------------
	/// <summary>プレイヤー接続時</summary>
	public void OnPhotonPlayerConnected (int photonId, Dictionary<string, object> dic)
	{
		// Only a connected host that is not dissolving the room handles joins.
		if(_isHost == true && _PhotonCtrl.IsConnected == true && _roomCloseWaiting == false)  {
			// ホストは自分
			if(_goHunt == true) {
				// ハントスタート時は蹴る用とする
				_PhotonCtrl.KickUser(photonId);
				return;
			}
			// A newcomer takes the first empty seat; when every seat is full the player is not
			// seated.
			for(int i=0; i<_hostOnlyUserOrder.Length; i++) {
				if(_hostOnlyUserOrder[i] == 0) {
					_hostOnlyUserOrder[i] = (int)dic[DMPP_PLAYERID];
					break;
				}
			}
			SetRoomProperty();
			SetGameMngPlayerInfo();
			// 誰か来たので部屋に人のidを送っておく
			List<int> playerList = GetMemberList();
			if(playerList != null) {
				// The member list is sent with no result callbacks.
				_api.ApiCall(MultiPlayPrepareApi.EApiCallName.RoomJoinOrRemove, new object[] {playerList},null, null);
			}
			if(DidPlayerChanged != null) {
				if(_connectSuccessActionOk == true) {
					// すでにルームが作成されていなければ呼ばない
					DidPlayerChanged();
				}
			}
		}
	}
	//------------------------------------------------
	/// <summary>プレイヤー切断時</summary>
	public void OnPhotonPlayerDisconnected (int photonId, Dictionary<string, object> dic)
	{
		if(_isHost == true && _PhotonCtrl.IsConnected == true && _roomCloseWaiting == false) {
			// ホストは自分
			bool next = false;
			for(int i=0; i<_hostOnlyUserOrder.Length; i++) {
				// Seats are matched by the leaving player's custom ID.
				if(_hostOnlyUserOrder[i] == (int)dic[DMPP_PLAYERID]) {
					_hostOnlyUserOrder[i] = 0;
					next = true;
					break;
				}
			}
			if(next == false) {
				// ホスト切る時とか
				return;
			}
			SetRoomProperty();
			SetGameMngPlayerInfo();
			// 誰か抜けたので部屋に人のidを送っておく
			List<int> playerList = GetMemberList();
			// After the hunt has started the API is not called; DidDisconnected serves as its
			// failure callback.
			if(playerList != null && _goHunt == false) {
				_api.ApiCall(MultiPlayPrepareApi.EApiCallName.RoomJoinOrRemove, new object[] {playerList},null, DidDisconnected);
			}
			if(DidPlayerChanged != null) {
				if(_connectSuccessActionOk == true) {
					// すでにルームが作成されていなければ呼ばない
					DidPlayerChanged();
				}
			}
		}
		else {
			// クライアント
			//コネクションの状態を見て切断しているなら切る。（玩具狩りロビーに入ったが、選ばなかったとき）
			//リーダーが切っているか。
			if(DidLeaderDisconnected != null && _connectSuccessActionOk == true && _PhotonCtrl.IsConnected == true && _roomCloseWaiting == false) {
				bool endFlag = false;
				// Only seat 0 is flagged as leader in SetGameMngPlayerInfo, so no flagged member
				// means the leader's seat is empty.
				foreach(MultiPlayMemberInfo info in GameMng.Inst.MultiPlayInfo.RoomInfo.RoomPlayerInfo) {
					if(info.LeaderFlag == true) {
						endFlag = true;
						break;
					}
				}
				if(endFlag == false) {
					// リーダーが存在しないので終了
					DidLeaderDisconnected();
				}
			}
		}
	}
	//------------------------------------------------
	/// <summary>Dictionary更新時</summary>
	public void OnPhotonCustomRoomPropertiesChanged (Dictionary<string, object> dic)
	{
		if(_PhotonCtrl.IsConnected == false || _roomCloseWaiting == true) {
			// 切断待ち状態の場合は無視する
			return;
		}
		_roomProperty = dic;
		SetGameMngPlayerInfo();
		// The first property update after a guest's lobby join completes the join and reports
		// success.
		if(_clientJoinWait == true) {
			// クライアントの接続時
			_clientJoinWait = false;
			DidTrueAction();
			_connectSuccessActionOk = true;
		}
		else if(DidPlayerChanged != null) {
			if(_connectSuccessActionOk == true) {
				// すでにルームが作成されていなければ呼ばない
				DidPlayerChanged();
			}
		}
	}
}
