/*
 * Wraps Photon Unity Networking for the game: the public methods send connect, lobby and room
 * requests to PhotonNetwork, and Photon later answers by calling the On* methods below by name.
 * Each of those methods updates the shared PhotonConnectCtrlModel first, then calls the matching
 * Did* delegate if one is set, then logs through the view. Init must run before any member that
 * touches _Model or _View. Init also becomes the instance that GetInstance returns, and Dispose
 * clears the delegates and that static instance.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Photon;
using ExitGames.Client.Photon;

public class PhotonConnectCtrl : Photon.MonoBehaviour
{
	/// <summary>
	/// Assigned on the prefab rather than in code; Init hands it the model so the view can read the
	/// same state.
	/// </summary>
	[SerializeField]
	private PhotonConnectCtrlView _View;
	private PhotonConnectCtrlModel _Model;

	/// <summary>
	/// Listeners assign these directly. Each one is called only when it is non-null and only from
	/// its matching Photon callback, and Dispose sets them all back to null.
	/// </summary>
	public System.Action DidConnectSuccess = null;
	public System.Action DidDiscoonectSuccess = null;
	public System.Action<int> DidConnectToServerFailed = null;
	public System.Action<int> DidConnectFailed = null;
	public System.Action DidJoinLobby = null;
	public System.Action DidLeaveLobby = null;
	public System.Action DidCreateRoom = null;
	public System.Action DidJoinRoom = null;
	public System.Action DidLeaveRoom = null;
	public System.Action<int, Dictionary<string, object>> DidPlayerJoinRoom = null;
	public System.Action<int, Dictionary<string, object>> DidPlayerLeaveRoom = null;
	public System.Action<Dictionary<string, object>> DidRoomCustomChange = null;
	public System.Action DidCreateRoomFailed = null;
	public System.Action DidJoinRoomFailed = null;

	/// <summary>
	/// Starts as Exception and is overwritten only by the two failure callbacks, so a later
	/// successful connect leaves the old cause in place.
	/// </summary>
	DisconnectCause _LastDisconnectCause = DisconnectCause.Exception;

	static PhotonConnectCtrl _Instance = null;
	/// <summary>
	/// Uses the cached instance first and searches the scene only when none is cached. The result
	/// is null if no PhotonConnectCtrl exists in the scene.
	/// </summary>
	public static PhotonConnectCtrl GetInstance()
	{
		if( _Instance == null ){
			_Instance = FindObjectOfType<PhotonConnectCtrl>();
		}
		return _Instance;
	}

	public DisconnectCause GetDisconnectCause()
	{
		return _LastDisconnectCause;
	}

	/// <summary>
	/// Both flags come from the model, which the callbacks keep current. _Model stays null until
	/// Init runs, so reading these before then throws.
	/// </summary>
	public bool IsConnected
	{
		get { return _Model.IsCoonected; }
	}

	public bool IsMasterClient
	{
		get { return _Model.IsMasterClient; }
	}

	/// <summary>
	/// Loads the controller prefab, instantiates it, and initialises its component in one step, so
	/// the caller gets an instance that is ready to use.
	/// </summary>
	public static PhotonConnectCtrl CreateInstance( bool isDontDesoryOnLoad )
	{
		GameObject obj = Instantiate( MCSceneAssets.Load( "MultiHunt/Photon/PhotonController" ) ) as GameObject;
		PhotonConnectCtrl script = obj.GetComponent<PhotonConnectCtrl>();
		script.Init(isDontDesoryOnLoad);
		return script;
	}

	/// <summary>
	/// The model must exist before _View.Init receives it. Assigning _Instance here replaces any
	/// instance that GetInstance found earlier.
	/// </summary>
	public void Init(bool isDontDesoryOnLoad) {

		if (isDontDesoryOnLoad) {
			DontDestroyOnLoad( gameObject );
		}

		_Model = new PhotonConnectCtrlModel();
		_View.Init(_Model);

		_Instance = this;
	}

	/// <summary>
	/// Clearing the delegates first means that no listener hears any callback Photon delivers
	/// afterwards. Clearing _Instance makes the next GetInstance search the scene again.
	/// </summary>
	public void Dispose() {

		this.DidConnectSuccess = null;
		this.DidDiscoonectSuccess = null;
		this.DidConnectToServerFailed = null;
		this.DidConnectFailed = null;
		this.DidJoinLobby = null;
		this.DidLeaveLobby = null;
		this.DidCreateRoom = null;
		this.DidJoinRoom = null;
		this.DidLeaveRoom = null;
		this.DidPlayerJoinRoom = null;
		this.DidPlayerLeaveRoom = null;
		this.DidRoomCustomChange = null;
		this.DidCreateRoomFailed = null;
		this.DidJoinRoomFailed = null;

		_Model.Dispose();
		_View.Dispose();
		_Instance = null;
		
	}

	/// <summary>
	/// autoJoinLobby is set before connecting so that Photon applies it when the connection
	/// completes. The bool is whatever ConnectToMaster returns, and the outcome arrives later
	/// through OnConnectedToPhoton or OnFailedToConnectToPhoton.
	/// </summary>
	public bool ConnectToServer( string masterServerAddress, int port, string appID, string gameVersion, bool isAutoJoinLobby )
	{
		PhotonNetwork.autoJoinLobby = isAutoJoinLobby;
		return PhotonNetwork.ConnectToMaster( masterServerAddress, port ,appID, gameVersion );
	}
	
	public void ConnectToCloudServer( string gameVersion, bool isAutoJoinLobby )
	{
		PhotonNetwork.autoJoinLobby = isAutoJoinLobby;
		PhotonNetwork.ConnectUsingSettings( gameVersion );
	}
	
	public void DisconnectToServer(  )
	{
		PhotonNetwork.Disconnect();
	}

	public PhotonPlayer[] GetJoinRoomUserList()
	{
		return PhotonNetwork.playerList;
	}

	public string GetRoomName()
	{
		return _Model.JoinRoomName;
	}

	public int GetRoomPlayerCount()
	{
		return _Model.JoinRoomPlayerCount;
	}

	/// <summary>
	/// The model's ConvertCustomProperties is used both ways: it turns the caller's dictionary into
	/// the form PhotonNetwork takes, and turns Photon's property tables back into dictionaries.
	/// </summary>
	public void SetPlayerCustomProperties(Dictionary<string, object> addProperties)
	{
		PhotonNetwork.SetPlayerCustomProperties( _Model.ConvertCustomProperties( addProperties ) );
	}

	public Dictionary<string, object> GetPlayerCustomProperties(PhotonPlayer player)
	{
		return _Model.ConvertCustomProperties( player.customProperties );
	}

	public void SetRoomCustomProperties(Dictionary<string, object> addProperties)
	{
		// Must be called while in a room. PhotonNetwork.room is null otherwise, and the call
		// throws.
		PhotonNetwork.room.SetCustomProperties( _Model.ConvertCustomProperties( addProperties ), null, false  );
	}

	public Dictionary<string, object> GetRoomCustomProperties()
	{
		return _Model.ConvertCustomProperties( PhotonNetwork.room.customProperties );
	}

	public ZALDENEXPhotonRPCCtrl GetRPCCtrl()
	{
		return _Model.RPCCtrl;
	}

	public void SetRPCCtrl(ZALDENEXPhotonRPCCtrl _RPCCtrl)
	{
		_Model.SetRPCCtrl(_RPCCtrl);
	}

	/// <summary>
	/// The request is refused with a warning when this client is already in a room or has already
	/// created one. maxPlayers is cast to byte, so 300 becomes 44. Success or failure comes back
	/// through OnCreatedRoom or OnPhotonCreateRoomFailed.
	/// </summary>
	public void CreateRoom(string roomName, int maxPlayers)
	{

		if( _Model.IsJoinRoom )
		{
			_View.LogWarning( PhotonResultCode.ToLogString( PhotonResultCode.ResultCode.ALREADY_JOIN_ROOM, _Model.JoinRoomName ) );
			return;
		}

		if( _Model.IsCreatedRoom )
		{
			_View.LogWarning( PhotonResultCode.ToLogString( PhotonResultCode.ResultCode.ALREADY_CREATE_ROOM ) );
			return;
		}

		_Model.SetMaxPlayers( ( byte )maxPlayers );
		RoomOptions option = new RoomOptions() {};
		option.maxPlayers = ( byte )maxPlayers;
		PhotonNetwork.CreateRoom( roomName, option, null );
	}

	/// <summary>
	/// Only the joined state is checked here; the room's own answer arrives in OnJoinedRoom or
	/// OnPhotonJoinRoomFailed.
	/// </summary>
	public void JoinRoom( string roomName )
	{
		if( _Model.IsJoinRoom )
		{
			_View.LogWarning( PhotonResultCode.ToLogString( PhotonResultCode.ResultCode.ALREADY_JOIN_ROOM, _Model.JoinRoomName ) );
			return;
		}

		PhotonNetwork.JoinRoom( roomName );
	}

	public void LeaveRoom()
	{
		if( !_Model.IsJoinRoom )
		{
			_View.LogWarning( PhotonResultCode.ToLogString( PhotonResultCode.ResultCode.NOT_YET_JOIN_ROOM ) );
			return;
		}

		PhotonNetwork.LeaveRoom();
	}

	public void LeaveLobby()
	{
		PhotonNetwork.LeaveLobby();
	}
	
	/// <summary>
	/// Only the master client that created the room may kick; anyone else gets a warning. The
	/// method scans the live player list and closes the first player whose ID matches, and does
	/// nothing if no ID matches.
	/// </summary>
	public void KickUser( int PhotonId )
	{
		if( !_Model.IsCreatedRoom || !_Model.IsMasterClient )
		{
			_View.LogWarning( PhotonResultCode.ToLogString( PhotonResultCode.ResultCode.FAILURE_CREATED_ROOM ) );
			return;
		}

		PhotonPlayer[] players = GetJoinRoomUserList();
		foreach( PhotonPlayer player in players )
		{
			if( PhotonId == player.ID )
			{
				PhotonNetwork.CloseConnection( player );
				break;
			}
		}
	}

	public int GetRoomCount()
	{
		return PhotonNetwork.countOfRooms;
	}

	#region Photon Event

	/// <summary>
	/// The model is updated before the delegate runs, so listeners already see IsConnected as true.
	/// </summary>
	void OnConnectedToPhoton()
	{
		_Model.SetOfflineMode( false );
		_Model.SetConnectionState( true );
		if( DidConnectSuccess != null ){
			DidConnectSuccess();
		}
		_View.Log( PhotonResultCode.ToLogString( PhotonResultCode.ResultCode.CONNECT_SUCCESS ) );
	}

	/// <summary>
	/// Offline mode takes the connection-error flag that OnConnectionFail set. For example, a
	/// dropped connection sets the error to true, and this method then marks offline mode and
	/// resets the error. A plain disconnect therefore leaves offline mode false.
	/// </summary>
	void OnDisconnectedFromPhoton()
	{
		_Model.SetOfflineMode( _Model.IsConnectionError );
		_Model.SetConnectionError( false );
		_Model.SetConnectionState( false );
		if( DidDiscoonectSuccess != null ){
			DidDiscoonectSuccess();
		}
		_View.Log( PhotonResultCode.ToLogString( PhotonResultCode.ResultCode.DISCONNECT_SUCCESS ) );
	}

	/// <summary>
	/// Listeners receive the cause as an int. The model's connection state is left as it was.
	/// </summary>
	void OnFailedToConnectToPhoton( DisconnectCause cause )
	{
		_LastDisconnectCause = cause;
		if( DidConnectToServerFailed != null ){
			DidConnectToServerFailed( ( int )cause );
		}
		_View.LogWarning( PhotonResultCode.ToLogString( PhotonResultCode.ResultCode.CONNECT_TO_SERVER_FAILURE, cause.ToString() ) );
	}

	/// <summary>
	/// Besides recording the cause, this sets the error flag that the next OnDisconnectedFromPhoton
	/// turns into offline mode.
	/// </summary>
	void OnConnectionFail( DisconnectCause cause )
	{
		_LastDisconnectCause = cause;
		_Model.SetConnectionError( true );
		if( DidConnectFailed != null ){
			DidConnectFailed( ( int )cause );
		}
		_View.LogWarning( PhotonResultCode.ToLogString( PhotonResultCode.ResultCode.CONNECT_FAILURE, cause.ToString() ) );
	}

	void OnJoinedLobby()
	{
		_Model.SetLobbyState( true );
		if( DidJoinLobby != null ){
			DidJoinLobby();
		}
		_View.Log( PhotonResultCode.ToLogString( PhotonResultCode.ResultCode.JOINED_LOBBY ) );
	}

	/// <summary>
	/// The lobby flag is always cleared, but listeners are not told while the model reports a room
	/// this client created.
	/// </summary>
	void OnLeftLobby()
	{
		_Model.SetLobbyState( false );
		if( !_Model.IsCreatedRoom && DidLeaveLobby != null ){
			DidLeaveLobby();
		}
		_View.Log( PhotonResultCode.ToLogString( PhotonResultCode.ResultCode.LEFT_LOBBY ) );
	}

	/// <summary>
	/// Registers the master client's ID here, so OnJoinedRoom skips registration for the master and
	/// the creator is not added twice.
	/// </summary>
	void OnCreatedRoom()
	{
		_Model.SetCreatedRoomState( true );
		_Model.SetCreatedRoomName( PhotonNetwork.room.name );
		_Model.SetMasterClient( PhotonNetwork.isMasterClient );
		_Model.RegisterPlayerInfo( PhotonNetwork.masterClient.ID );
		if( DidCreateRoom != null ){
			DidCreateRoom();
		}
		_View.Log( PhotonResultCode.ToLogString( PhotonResultCode.ResultCode.CREATED_ROOM, PhotonNetwork.masterClient.ID.ToString() ) );
	}

	void OnJoinedRoom()
	{
		_Model.SetRoomState( true );
		if( !_Model.IsMasterClient ) {
			_Model.RegisterPlayerInfo( PhotonNetwork.player.ID );
		}
		if( DidJoinRoom != null ){
			DidJoinRoom();
		}
		_View.Log( PhotonResultCode.ToLogString( PhotonResultCode.ResultCode.LOCALUSER_JOINED_ROOM, PhotonNetwork.player.ID.ToString() ) );
	}

	/// <summary>
	/// Leaving resets the master and created flags, so CreateRoom passes its guard again
	/// afterwards.
	/// </summary>
	void OnLeftRoom()
	{
		_Model.SetRoomState( false );
		_Model.RemovePlayerInfo( PhotonNetwork.player.ID );
		if( _Model.IsMasterClient ){
			_Model.SetMasterClient( false );
			_Model.SetCreatedRoomState( false );
		}
		if( DidLeaveRoom != null ){
			DidLeaveRoom();
		}
		_View.Log( PhotonResultCode.ToLogString( PhotonResultCode.ResultCode.LOCALUSER_LEFT_ROOM, PhotonNetwork.player.ID.ToString() ) );
	}

	void OnPhotonPlayerConnected( PhotonPlayer player )
	{
		_Model.RegisterPlayerInfo( player.ID );
		if( DidPlayerJoinRoom != null ){
			DidPlayerJoinRoom( player.ID, GetPlayerCustomProperties( player ) );
		}
		_View.Log( PhotonResultCode.ToLogString( PhotonResultCode.ResultCode.PLAYER_JOINED_ROOM, player.ID.ToString() ) );
	}

	/// <summary>
	/// The properties are read from the departing player object, so listeners still get that
	/// player's last values.
	/// </summary>
	void OnPhotonPlayerDisconnected( PhotonPlayer player )
	{
		_Model.RemovePlayerInfo( player.ID );
		if( DidPlayerLeaveRoom != null ){
			DidPlayerLeaveRoom( player.ID, GetPlayerCustomProperties( player ) );
		}
		_View.Log( PhotonResultCode.ToLogString( PhotonResultCode.ResultCode.PLAYER_LEFT_ROOM, player.ID.ToString() ) );
	}

	/// <summary>
	/// Listeners get the room's full current property set, not just the keys that changed.
	/// </summary>
	void OnPhotonCustomRoomPropertiesChanged()
	{
		if( DidRoomCustomChange != null ){
			DidRoomCustomChange( _Model.ConvertCustomProperties( PhotonNetwork.room.customProperties ) );
		}
		_View.Log( PhotonResultCode.ToLogString( PhotonResultCode.ResultCode.ROOM_PROPERTIES_CHANGE ) );
	}

	void OnPhotonCreateRoomFailed()
	{
		if( DidCreateRoomFailed != null ){
			DidCreateRoomFailed();
		}
		_View.LogWarning( PhotonResultCode.ToLogString( PhotonResultCode.ResultCode.FAILURE_CREATED_ROOM ) );
	}

	void OnPhotonJoinRoomFailed()
	{
		if( DidJoinRoomFailed != null ){
			DidJoinRoomFailed();
		}
		_View.LogWarning( PhotonResultCode.ToLogString( PhotonResultCode.ResultCode.FAILURE_JOINED_ROOM ) );
	}

	/// <summary>
	/// Reports through the same delegate as a server connect failure, but with the fixed code 32755
	/// instead of a DisconnectCause. No cause is recorded and nothing is logged.
	/// </summary>
	void OnCustomAuthenticationFailed()
	{
		if (DidConnectToServerFailed != null) {
			DidConnectToServerFailed(32755);
		}
	}

	#endregion
}
