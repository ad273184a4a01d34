/*
 * Builds and runs the popup that lists the other party members after a cleared hunt, with a
 * friend-request button for each member and a bonus text for players met for the first time. Open
 * loads the prefab variant sized for the result player count and fills it in Init, and Start plays
 * the opening animation. The buttons send requests through FriendMng and disable themselves.
 * btnClose hands control back to the scene's nextMode.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIMHRFriendReqAndFirstMember : UIMHRBase {
    [SerializeField] private UILabel m_LabelFirstContact;
    [SerializeField] private CharaIconLoadApply[] m_SpriteFace;
    [SerializeField] private GameObject[] m_ObjDeathLankBG;
    [SerializeField] private UILabel[] m_LabelPlayerName;
    [SerializeField] private UILabel[] m_LabelPlayerLevel;
    [SerializeField] private UIButton[] m_ButtonFriendRequest;
    [SerializeField] private UISprite[] m_SpriteFriendRequestButtonMessage;
    [SerializeField] private GameObject[] m_ObjContactFrame;
    [SerializeField] private UISprite[] m_SpriteIconFrame;
    [SerializeField] private Dialog_DispAction m_PopupDialogAction;
    
    /// <summary>
    /// Entries are added in the same order as the UI slots, so the button indexes 0 to 2 look up
    /// the player shown in that slot.
    /// </summary>
    private List<MultiPlayResultPlayer> m_arrPlayer;
    /// <summary>
    /// Counts successful requests, each added only after the player presses OK on the confirmation.
    /// </summary>
    private int _requestCount = 0;
    
    public static UIMHRFriendReqAndFirstMember Open( SceneMultiHuntResult parent )
    {
        // For example, a Player length of 3 loads "Dialog_FirstContact3".
        int dimension = GameMng.Inst.MultiPlayInfo.ResultInfo.Player.Length;
        GameObject obj = Instantiate(MCSceneAssets.Load("MultiHunt/Dialog/Dialog_FirstContact" + dimension.ToString()))
            as GameObject;
        UIMHRFriendReqAndFirstMember follow = obj.GetComponent<UIMHRFriendReqAndFirstMember>();
        
        //インスタンス作成
        follow.Init(parent);
        
        return follow;
    }
    
    public void Init( SceneMultiHuntResult parent )
    {
        MultiPlayResultInfo info = GameMng.Inst.MultiPlayInfo.ResultInfo;
        //Init
        base.Init(parent);
        
        // The colors are indexed by room slot i, not by UI slot.
        string[] s_Namespace = new string[]{"red","blue","green","yellow"};
        
        m_arrPlayer = new List<MultiPlayResultPlayer>();
        int dimension = 0;
        // Walks all four room slots and skips empty ones and the player's own slot; dimension
        // counts the UI slots filled so far.
        for( int i = 0; i < 4; i++ )//相手4人分ループ
        {
            MultiPlayResultPlayer player = null;
            //自分のデータは表示しない
            if(GameMng.Inst.MultiPlayInfo.RoomInfo.RoomPlayerInfo[i] == null || GameMng.Inst.MultiPlayInfo.RoomInfo.RoomPlayerInfo[i].MyselfFlag){
                continue;
            }
            
            //プレイヤー情報の参照リストから、目的のプレイヤー情報を取得
            for(int j=0;j < info.Player.Length;j++){
                // Picks the result entry that is not the player's own and has the same player id
                // as this room slot.
                if(info.Player[j].IsMyPlayer == false && info.Player[j].PlayerId == GameMng.Inst.MultiPlayInfo.RoomInfo.RoomPlayerInfo[i].PlayerId){
                    player = info.Player[j];
                    break;
                }
            }
            if(player == null)continue;//nullはありえない想定であるが
            
            // For example, with the player in room slot 0, a member in room slot 2 ends up in UI
            // slot 1 with the green frame.
            m_SpriteIconFrame[dimension].spriteName = "icon_sightcolor_" + s_Namespace[i];
            
            m_ObjDeathLankBG[dimension].SetActive(player.IsDeathLank);
            m_LabelPlayerName[dimension].SetLavelWithScaling( player.PlayerName );
            m_LabelPlayerLevel[dimension].text = player.PlayerLevel.ToString();
            
            m_SpriteFace[dimension].enabled = true;
            m_SpriteFace[dimension].MY_CHARA = false;
            m_SpriteFace[dimension].CHARA_NO = AvatarInfo.GetInfoByID( player.IconId ).No;
            
            m_arrPlayer.Add(player);
            
            //プレイヤー情報のフレリク状態取得
            if(info.IsMyFriendMax || player.FriendState == 1 || player.FriendState == 3)//1or3ならディセント
            {
                setRequestButtonDisable(dimension);
            }
            
            dimension++;
        }
        //3名以下のパーティなら残りの処理を破棄
        if(dimension < 3){
            for(int i = dimension;i < 3;i++){
                //ModalWindow系スクリプト以外は自動で消してくれないので手動で
                m_ButtonFriendRequest[i] = null;
                m_SpriteFriendRequestButtonMessage[i] = null;
                Destroy(m_ObjContactFrame[i]);
            }
        }
        //プレイヤー獲得
        if( info.OneTimematchuserCount == 0 )
        {
            m_LabelFirstContact.text = string.Empty;
        }
        else
        {
            m_LabelFirstContact.text = Localization.Localize( "MULTIPLAY_RESULT_POPUP_400", info.OneTimematchuserCount, info.OnetimeMatchBonus );
        }
        
        
        return;
    }
    
    /// <summary>
    /// Plays the opening animation after Init has filled the slots.
    /// </summary>
    private void Start()
    {
        //ポップアップアニメーション
        m_PopupDialogAction.Init();
        m_PopupDialogAction.Open();
        
    }
    
    //UI操作メソッド
    
    private void setRequestButtonDisable( int index )
    {
        // The null check skips slots removed in Init.
        if(m_ButtonFriendRequest[index] != null){
            m_ButtonFriendRequest[index].SetEnable(false);
            m_SpriteFriendRequestButtonMessage[index].color = new Color(0.234f,0.234f,0.234f);
        }
    }
    private void setAllRequestButtonDisable()
    {
        setRequestButtonDisable(0);
        setRequestButtonDisable(1);
        setRequestButtonDisable(2);
    }
    
    //---フレリク送信
    //送信ボタンから呼ばれる、フレリクを送る処理
    private void requestSendFriendRequest(int index)
    {
        //一人までしかリクエストを送れない
        if( m_arrPlayer[ index ].FriendLimit == 1 )//条件は誰でも一人までしか申請できなくなっている、この為呼び出し以前のディゼーブルチェックは不要
        {
            Dialog_SystemOk dialog = Dialog_SystemOk.Open("MULTIPLAY_RESULT_POPUP_402", true, false);
            dialog.transform.localPosition = new Vector3( 0, 0, -0.368f );
            dialog.DidOk += () =>
            {
                setRequestButtonDisable(index);//1人までしかリクエストできないのでディセーブル化
                dialog.Dispose();
            };
            return;
        }
        // On success the player confirms, then the count goes up and the button is disabled. Once
        // FriendRequestLastCount minus the count reaches 0 or less, every button is disabled; for
        // example, with a last count of 1, the first success disables all of them. A failed
        // request changes nothing here.
        ZALDENEXNetManager.SharedInstance.DispErrorMessagePosition = Vector3.zero;
        GameMng.Inst.FriendMng.RequestSendFriendRequest( m_arrPlayer[ index ].PlayerId, Localization.Localize("ACCESS_MESSAGE_TXT_01"), ( success ) =>
            {
                if( success )
                {
                    Dialog_SystemOk wndSend = Dialog_SystemOk.Open("SYSTEMPOP_ACCESS_FRIEND_15", true, false);
                    wndSend.transform.localPosition = new Vector3( 0, 0, -0.368f );
                    wndSend.DidOk += () =>
                    {
                        wndSend.Dispose();
                        _requestCount++;
                        if( GameMng.Inst.MultiPlayInfo.ResultInfo.FriendRequestLastCount - _requestCount <= 0)
                        {
                            setAllRequestButtonDisable();
                        }
                        setRequestButtonDisable(index);//1人までしかリクエストできないのでディセーブル化
                    };
                }
                else
                {

                }
            } );
        
    }
    
    //ボタン

    public void btnClose()//×閉じるボタン
	{
		//nextModeから強制遷移
        m_SceneResult.nextMode();
    }
    
    /// <summary>
    /// The three buttons map to UI slots 0, 1 and 2.
    /// </summary>
    public void btnFriendRequest1()
    {
        requestSendFriendRequest(0);
    }
    
    public void btnFriendRequest2()
    {
        requestSendFriendRequest(1);
    }
    
    public void btnFriendRequest3()
    {
        requestSendFriendRequest(2);
    }
    
    public void popupClose()
    {
        // The scene calls this in eFirstRewardView before showing the first-clear notice.
        m_PopupDialogAction.Close();
    }
}
