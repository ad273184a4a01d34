 /*
  * Keeps the state of the multiplayer preparation scene and wraps its Photon calls.
  * SetOperationInfo copies the operation list from GameMng.Inst.MultiPlayInfo. It must run before
  * the lookup, delete and default-selection methods, since they index m_OperationInfoArray.
  * selectOperation records the choice both here and in the shared room info. Each Photon method
  * sends its request through PhotonConnectCtrl and then assigns that controller's completion
  * delegates to call the given didEnd.
  */
 using System.Collections.Generic;
using UnityEngine;

public class SceneMultiHuntPreareModel
{
	private const int m_DummyRoomNum = 8;				// 対戦部屋のダミー数
	private const int m_DummyMemberNum = 4;				// 部屋メンバーのダミー数
	private MultiPlayOperationInfo[]				m_OperationInfoArray		= null;			// オペレーション情報の一覧
	private MultiPlayOperationInfo					m_selectedOperationInfo		= null;			// 選択されているオペレーション情報
	
	private MultiHuntRoomSelectSearchState m_SearchState = null;			// 検索条件
	private bool							m_TabSetReaderSearch;
	private PhotonConnectCtrl				_PhotonCtrl;
	private ZALDENEXPhotonRPCCtrl				_RPCCtrl;
	private MultiPlayPrepareNetwork			m_network;
	
	/// <summary>
	/// Conditions stored by setSearchState and returned by SearchState; a new instance starts with
	/// leader search on and all trends allowed.
	/// </summary>
	public class MultiHuntRoomSelectSearchState {
		public bool TabSetReaderSearch	= true;
		public int OperationID			= 0;
		public string PlayerName		= null;
		public int FriendIndex			= View_MultiHuntRoomSearchWindow.FRIEND_DONT_CARE;
		public int TrendIndex			= (int)View_MultiHuntRoomSearchWindow.TreandIndex.All;
		public int FriendLimitIndex		= (int)View_MultiHuntRoomSearchWindow.FriendLimitIndex.Exclusion;
		public int PasswordCheck		= -1;
	}
	
	// 募集一覧
	public bool IsConnectedPhoton{
		get{
			return _PhotonCtrl.IsConnected;
		}
	}
	public MultiPlayOperationInfo[] OperationInfoArray {
		get {
			return m_OperationInfoArray;
		}
	}
	public MultiPlayOperationInfo SelectedOperationInfo {
		get {
			return m_selectedOperationInfo;
		}
	}
	
	// 部屋の情報
	public MultiPlayMemberInfo[] MemberInfoArray {
		// Read from the shared GameMng room info on every access rather than stored in this model.
		get {
			return GameMng.Inst.MultiPlayInfo.RoomInfo.RoomPlayerInfo;
		}
	}
	
	public MultiHuntRoomSelectSearchState SearchState {
		get {
			return m_SearchState;
		}
	}
	
	public bool TabSetReaderSearch {
		get {
			return m_TabSetReaderSearch;
		}
		set {
			m_TabSetReaderSearch = value;
		}
	}

	public ZALDENEXPhotonRPCCtrl Rpc {
		get {
			return _RPCCtrl;
		}
	}
	
	public MultiPlayPrepareNetwork Network {
		get {
			return m_network;
		}
	}
	
	/// <summary>
	/// The same PhotonConnectCtrl is shared with the MultiPlayPrepareNetwork created here.
	/// </summary>
	public SceneMultiHuntPreareModel(PhotonConnectCtrl photonCtrl)
	{
		_PhotonCtrl	= photonCtrl;
		m_network	= new MultiPlayPrepareNetwork(photonCtrl);
	}
	
	/// <summary>
	/// The master client creates the RPC controller and other clients fetch the existing one; if
	/// none is returned, neither the Photon controller nor the network gets an RPC controller.
	/// </summary>
	public void CreateRPCCtrl() {
		if(_PhotonCtrl.IsMasterClient) {
			_RPCCtrl = ZALDENEXPhotonRPCCtrl.CreateInstance();
		} else {
			_RPCCtrl = ZALDENEXPhotonRPCCtrl.GetInstance();
		}
		
		if(_RPCCtrl == null)return;

		_PhotonCtrl.SetRPCCtrl(_RPCCtrl);
		m_network.SetRpc(_RPCCtrl);
    }
    
    // パスワード用文字削除
    public static int textToValueForPassword(string text) {
        int tmpValue = -1;
        
        if(text != null) {
            int len = text.Length;
            if(len > 0) {
                for(int i = 0; i < len; i++) {
                	string tmpText = text.Substring(i, 1);
                    if ((tmpText.CompareTo("0") == 0) || (tmpText.CompareTo("1") == 0)
		                || (tmpText.CompareTo("2") == 0) || (tmpText.CompareTo("3") == 0)
		                || (tmpText.CompareTo("4") == 0) || (tmpText.CompareTo("5") == 0)
		                || (tmpText.CompareTo("6") == 0) || (tmpText.CompareTo("7") == 0)
		                || (tmpText.CompareTo("8") == 0) || (tmpText.CompareTo("9") == 0)) {
                        // The first digit turns the -1 marker into 0, so a string of zeros returns
                        // 0 rather than -1.
                        if(tmpValue == -1) tmpValue = 0;
                        tmpValue *= 10;
              			tmpValue += int.Parse(tmpText);
                    }
                }
            }
        }
        
        return tmpValue;
    }
    
    // パスワードに使用する文字
    public static string CheckPasswordLetter(string text) {
    	string returnText = string.Empty;
        if(text != null) {
            int len = text.Length;
            if(len > 0) {
                for(int i = 0; i < len; i++) {
                	string tmpText = text.Substring(i, 1);
                    if ((tmpText.CompareTo("0") == 0) || (tmpText.CompareTo("1") == 0)
		                || (tmpText.CompareTo("2") == 0) || (tmpText.CompareTo("3") == 0)
		                || (tmpText.CompareTo("4") == 0) || (tmpText.CompareTo("5") == 0)
		                || (tmpText.CompareTo("6") == 0) || (tmpText.CompareTo("7") == 0)
		                || (tmpText.CompareTo("8") == 0) || (tmpText.CompareTo("9") == 0)) {
                        returnText += tmpText;
                    }
                }
            }
        }
        if(returnText.CompareTo(text) == 0) return null;
        
        return returnText;
    }
    
	// オペレーション情報の取得
	public void SetOperationInfo()
	{
    	List<MultiPlayOperationInfo> listOperationInfo = new List<MultiPlayOperationInfo>();
    	// 並び変え
    	for(int eventFlg = 2; eventFlg >= 0; eventFlg--) {
	    	for(int i = 0;i < GameMng.Inst.MultiPlayInfo.OperationInfo.Count;i++) {
	    		if(GameMng.Inst.MultiPlayInfo.OperationInfo[i].EventFlg == eventFlg) {
	    			listOperationInfo.Add(GameMng.Inst.MultiPlayInfo.OperationInfo[i]);
	    		}
	    	}
    	}
    	
    	m_OperationInfoArray = listOperationInfo.ToArray();
	}

	/// <summary>
	/// Removes the entry at index; an index outside the array produces an unchanged copy.
	/// </summary>
	public void DelOperationInfo(int index)
	{
    	List<MultiPlayOperationInfo> listOperationInfo = new List<MultiPlayOperationInfo>();
    	for(int i=0; i<m_OperationInfoArray.Length; i++) {
            if(i != index) {
	    		listOperationInfo.Add(m_OperationInfoArray[i]);
    		}
    	}
    	m_OperationInfoArray = listOperationInfo.ToArray();
	}
	
	// ダミー部屋データの初期化
	public void DummyInitRoomInfo()
	{
	}
	
	/// <summary>
	/// Returns the first operation with a matching TemplateID, or null when none matches.
	/// </summary>
	public MultiPlayOperationInfo GetOperationInfoByID(int ID)
	{
		//オペレーション一覧から引数で指定されたIDと同じオペレーション情報を返す
		for(int i = 0; i < m_OperationInfoArray.Length; i++) {
			if(m_OperationInfoArray[i].TemplateID == ID) {
				return m_OperationInfoArray[i];
			}
		}
		return null;
	}
	
	/// <summary>
	/// オペレーションの選択を行う
	/// </summary>
	public void selectOperation(MultiPlayOperationInfo info)
	{
		m_selectedOperationInfo = info;
		GameMng.Inst.MultiPlayInfo.RoomInfo.SetOperation(info);
	}
	
	/// <summary>
	/// Keeps the current selection if its TemplateID is still in the array; otherwise it selects
	/// the first entry, which needs a non-empty array.
	/// </summary>
	public void setDefaultOperation()
	{
		// 選択されているオペレ―ションが無ければ先頭を選ぶ
		if(m_selectedOperationInfo!=null){
			bool result=false;
			for(int i = 0;i<m_OperationInfoArray.Length;i++){
				if(m_OperationInfoArray[i].TemplateID==m_selectedOperationInfo.TemplateID){
					result=true;
				}
			}
			// 指定のがが見つからなければ新たに指定
			if(result==false){
				selectOperation(OperationInfoArray[0]);
			}
		}
		// 何も選ばれていないなら
		// 通常初回生成時に行われる
		else{
			selectOperation(OperationInfoArray[0]);
		}
	}
	
	public void setSearchState(MultiHuntRoomSelectSearchState state) {
		m_SearchState = state;
	}
	
	public void deleteAllMemberInfo()
	{
		GameMng.Inst.MultiPlayInfo.RoomInfo.DelAllMultiPlayer();
	}

	/// <summary>
	/// Assigning the delegates replaces any handlers set earlier, so only the latest caller's
	/// didEnd is notified: true on lobby join, false on connection failure.
	/// </summary>
	public void PhotonServerConnect(System.Action<bool> didEnd) {
		_PhotonCtrl.ConnectToCloudServer("2.0.0", true);
		// Photonロビー入室時
		_PhotonCtrl.DidJoinLobby=() => {
			if(didEnd != null) {
				didEnd(true); 
			}
		};
		_PhotonCtrl.DidConnectFailed=(int cause) => {
			if(didEnd != null) { 
				didEnd(false); 
			}
		};
	}
	
	public void PhotonServerDisconnect(System.Action didEnd) {
		if(IsConnectedPhoton == false) { 
			if(didEnd != null) { 
				didEnd(); 
			}
		}
		_PhotonCtrl.DisconnectToServer();
		// 切断成功
		_PhotonCtrl.DidDiscoonectSuccess=() => {
			if(didEnd != null) { 
				didEnd(); 
			}
		};
	}
	
	public void PhotonCreateRoom(System.Action<bool> didEnd) {
		_PhotonCtrl.CreateRoom(string.Empty, 4);
		// ルーム作成成功
		_PhotonCtrl.DidCreateRoom=() => {
			if(didEnd != null) { 
				didEnd(true); 
			}
		};
		_PhotonCtrl.DidCreateRoomFailed=() => {
			if(didEnd != null) { 
				didEnd(false); 
			}
		};
	}
	
	/// <summary>
	/// The join result reaches didEnd as true or false through the same replace-on-assign
	/// delegates.
	/// </summary>
	public void PhotonJoinRoom(string roomName, System.Action<bool> didEnd) {
		_PhotonCtrl.JoinRoom(roomName);
		_PhotonCtrl.DidJoinRoom=() => {
			if(didEnd != null) { 
				didEnd(true); 
			}
		};
		_PhotonCtrl.DidJoinRoomFailed=() => {
			if(didEnd != null) { 
				didEnd(false); 
			}
		};
	}
	
	public void PhotonLeaveRoom(System.Action didEnd) {
		_PhotonCtrl.LeaveRoom();
		// ルーム退室成功
		_PhotonCtrl.DidLeaveRoom=() => {
			if(didEnd != null) { 
				didEnd(); 
			}
		};
	}
	
	private void OnDestroy()
	{
	}
}
