/*
 * Holds the player's access-screen state: which tab to open on, the NG word list, the present send
 * count, the trade request count and an HP bonus. Static helpers resync player, card and item data
 * from the server. The sync chain runs player, then cards, then items, and each step starts only
 * from the previous step's callback. Card and item failures loop through ConnectRetryCheck until a
 * retry succeeds or is declined. Instance members expect Init before use, AccessStart before NG
 * word checks, and the UpdateFrom calls to refresh counts from server responses.
 */
using ZALDENEX.Net;

public class AccessMng
{
    /// <summary>
    /// Levels below 20 are locked: level 19 returns true and level 20 returns false.
    /// </summary>
    public static bool IsAccessLockLevel(int level)
    {
        return level < 20;
    }
    /// <summary>
    /// The parameter is not read, and the result is always false.
    /// </summary>
    public static bool IsTradeLimit(bool isWindow = true)
    {
        return false;
    }

    /// <summary>
    /// Player sync runs first, then cards, then items. didLoad(false) comes from a failed
    /// player sync or a declined card or item retry.
    /// </summary>
    public static void RequestSynchroPlayerData(System.Action<bool> didLoad)
    {
        ZALDENEXNetManager.SharedInstance.NetAPI.Player.RequestPlayerGetSync(delegate (bool isPlayerSync){
            // A failed player sync ends the chain before the error-dialog flag is set, so there is
            // nothing to restore here.
            if (!isPlayerSync)
	        {
                didLoad(false);
                return;
	        }
            RequestSynchroAfterPresent(delegate(bool success)
            {
                didLoad(success);
            });
        });
    }

    /// <summary>
    /// Server error dialogs are suppressed for the whole card and item chain. The flag is cleared
    /// after a successful item sync or a declined retry.
    /// </summary>
    public static void RequestSynchroAfterPresent(System.Action<bool> didLoad)
    {
        // This is set before the first card request, so that request's failure dialogs are also
        // hidden. It stays set through every retry.
        ZALDENEXNetManager.SharedInstance.IsForceNoDispServerErrorDialog = true;

        RequestCardSyncAfterPresent(didLoad);
    }
    private static void RequestCardSyncAfterPresent(System.Action<bool> didLoad)
    {
        ZALDENEXNetManager.SharedInstance.NetAPI.Card.RequestCardGetList(delegate (bool isCardSync)
        {
            if (isCardSync)
	        {
                RequestItemSyncAfterPresent(didLoad);
            }
            else
            {
                // A failed card sync retries through ConnectRetryCheck. If the retry is declined,
                // dialogs are restored and didLoad(false) is called.
                ZALDENEXApp.SharedInstance.ConnectRetryCheck(delegate(bool success2)
                {
                    if (success2)
                    {
                        // A retry calls this method again with the same didLoad, so retries repeat
                        // for as long as ConnectRetryCheck reports true.
                        RequestCardSyncAfterPresent(didLoad);
                    }
                    else
                    {
                        ZALDENEXNetManager.SharedInstance.IsForceNoDispServerErrorDialog = false;
                        didLoad(false);
                    }
                });
	        }
        });
    }
    private static void RequestItemSyncAfterPresent(System.Action<bool> didLoad)
    {
        ZALDENEXNetManager.SharedInstance.NetAPI.Item.RequestItemGetList(delegate (bool isItemSync){
            if (isItemSync)
	        {
                // The flag is cleared before didLoad, so whatever the callback starts runs with
                // server error dialogs shown again.
                ZALDENEXNetManager.SharedInstance.IsForceNoDispServerErrorDialog = false;

                didLoad(true);
	        }
            else
            {
                // A declined retry has the same effect here: the suppression flag is cleared
                // and didLoad(false) is called.
                ZALDENEXApp.SharedInstance.ConnectRetryCheck(delegate(bool success2)
                {
                    if (success2)
                    {
                        RequestItemSyncAfterPresent(didLoad);
                    }
                    else
                    {
                        ZALDENEXNetManager.SharedInstance.IsForceNoDispServerErrorDialog = false;
                        didLoad(false);
                    }
                });
	        }
        });
    }

    /// <summary>
    /// Selects which screen the access view opens on. m_Boot starts at eProfile, the zero value,
    /// until one of the SetAcBoot methods changes it.
    /// </summary>
    private enum EStep
    {
        eProfile,   //プロフィール
        eMail,      //メール
        ePresent,   //プレゼント
    }

    private TradeMng m_TradeMng;

    public bool isBootProfile
    {
        get { return m_Boot == EStep.eProfile; }
    }
    public bool isBootMail
    {
        get { return m_Boot == EStep.eMail; }
    }
    public bool isBootPresent
    {
        get { return m_Boot == EStep.ePresent; }
    }

    /// <summary>
    /// Null until AccessStart attaches it, and null again after Reflesh. IsNGWord treats a null
    /// list as a match.
    /// </summary>
    private Tm_ngword_text_list[] m_NgList;

    public TradeMng TradeMng
    {
        get { return m_TradeMng; }
    }

    private EStep m_Boot;

    #region プレゼント
    //情報
    //-----------------------------------------
    //送信数
    public int PresentSendNum { get; private set; }
    //-----------------------------------------
    #endregion
    #region 交換所
    //情報
    //-----------------------------------------
    private int m_TradeRequestNum;
    //-----------------------------------------
    #endregion

    #region ステータス情報
    private int m_AddHp;
    #endregion

    #region プレゼント情報
    public int TradeRequestNum
    {
        get { return m_TradeRequestNum; }
    }
    #endregion

    #region プレゼント
    //情報
    //-----------------------------------------

    public bool isPresentSendLimit
    {
        // The limit is five sends: 4 gives false, and 5 or more gives true.
        get { return PresentSendNum >= 5; }
    }
    //-----------------------------------------
    #endregion

    #region 交換所
    //情報
    //-----------------------------------------

    public int TradeNum
    {
        // Reads from the TradeMng that Init creates, so this needs Init first and fails after
        // Dispose.
        get { return m_TradeMng.TradeNum; }
    }
    #endregion

    #region ステータス情報
	public int ExtHp
    {
		get { return m_AddHp; }
    }
    #endregion


    /// <summary>
    /// Creates the TradeMng that TradeNum, TradeMng and Reflesh rely on, and resets the send count.
    /// m_Boot and the NG list keep their values.
    /// </summary>
    public void Init()
    {
        m_TradeMng = new TradeMng();
        m_TradeMng.Init();

        #region プレゼント情報
        //送信数
        PresentSendNum = 0;
        //-----------------------------------------
        #endregion
    }
    /// <summary>
    /// Both fields are null afterwards, so a second call does nothing.
    /// </summary>
    public void Dispose()
    {
        if (m_NgList != null)
        {
            for (int i = 0; i < m_NgList.Length; i++)
            {
                m_NgList[i] = null;
            }
            m_NgList = null;
        }

        if (m_TradeMng != null)
        {
            m_TradeMng.Dispose();
            m_TradeMng = null;
        }
    }

    #region メールへのアクセス制限
    public bool IsAccessLock()
    {
        // Checks the current player's level from GameMng against the same threshold as
        // IsAccessLockLevel.
        return IsAccessLockLevel(GameMng.Inst.PlayerInfo.Level);
    }
    #endregion

    #region プロフィール起動
    public void SetAcBootDefault()
    {
        m_Boot = EStep.eProfile;
    }
    #endregion

    #region メール起動
    public void SetAcBootMail()
    {
        m_Boot = EStep.eMail;
    }
    #endregion

    #region プレゼント起動
    public void SetAcBootPresent()
    {
        m_Boot = EStep.ePresent;
    }
    #endregion


    //開始処理
    public void AccessStart()
    {
        AttachNGWord();
    }

    public void Reflesh()
    {
        // Dropping the list makes IsNGWord report every text as an NG word until AccessStart runs
        // again.
        DetachNGWord();
        this.TradeMng.Reflesh();
    }

	public bool IsNGWord(string text)
	{
		// Without a list, every text is rejected rather than passed.
		if (m_NgList == null) return true;

		return ZALDENEXParams.isNGWord (text, m_NgList);
	}

    #region プレイヤー情報
    //プレイヤー情報から
    public void UpdateFrom(RocPlayerAsync roc)
    {
        #region プレゼント
        //送信数
        PresentSendNum = roc.PresentOnedayCount;
        #endregion
        #region 交換所
        //申請数
        m_TradeRequestNum = roc.TradeAnswerCount + roc.TradeRequestCount;
        #endregion
    }
    #endregion

    #region プレゼント受取情報
    //プレゼント受取情報から
    public void UpdateFrom(RocPresentGain roc)
    {
        #region ステータス情報
        // A null HpList counts as empty, which gives a bonus of 0.
        int len = roc.HpList != null ? roc.HpList.Length : 0;
        // The bonus is the last entry's MaxHp minus the current HPMax. With a last MaxHp of 120
        // and an HPMax of 100, ExtHp becomes 20.
        if ( len > 0 )
            m_AddHp = roc.HpList[roc.HpList.Length-1].MaxHp - GameMng.Inst.PlayerInfo.HPMax;
        else
            m_AddHp = 0;
        #endregion
    }
    #endregion

    public void SuccessPresentSend()
    {
        // Counts the send locally so isPresentSendLimit updates at once. The next UpdateFrom with
        // player data replaces this count with the server's PresentOnedayCount.
        ++PresentSendNum;
    }

    //-----------------------------------------------------------
    //ローカル処理
    //-----------------------------------------------------------
    void AttachNGWord()
    {
        m_NgList = ZALDENEXApp.SharedInstance.ParamManager.GetTmNgWordTextList();
    }
    void DetachNGWord()
    {
        m_NgList = null;
    }
}
