/*
 * Keeps the client-side state of hunts and answers questions about the hunt now being played.
 * UpdateFrom(RocHuntList) builds the stage list, adds stages whose time window contains the server
 * time to a list of open events, and refreshes the banners. HuntStart records the chosen template
 * id and works out its gimmick kind. UpdateFrom(RocHuntStart) then stores the start response and
 * rewinds the card and casino cursors that GetHuntCardInfo advances. UpdateFrom(RocHuntEnd) stores
 * the result and pushes equipment and cards into the player's data, while other getters read
 * master tables through ParamManager for model names, gimmicks and enemy parameters.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SmartBeat;
using ZALDENEX.Net;

/// <summary>
/// HuntInfo情報管理
/// </summary>
public class HuntInfo
{
    public bool IsNotGetCard{ get; set; }
    /// <summary>
    /// Init resets this to 0; no other code in this class writes it.
    /// </summary>
    public int NewCardNum { get; set; }

    /// <summary>
    /// Worked out again on every read from StartHuntTempleteID, so it always follows the latest
    /// HuntStart.
    /// </summary>
    public int Stage
    {
        get { return HuntStageInfo.HuntTemplateId2Stage( StartHuntTempleteID ); }
    }

    /// <summary>
    /// ステージギミック.
    /// </summary>
    public int StageGimmick { get; private set; }

    /// <summary>
    /// 開始したハントテンプレートIDを取得する.
    /// </summary>
    public int StartHuntTempleteID { get; private set; }

    /// <summary>
    /// 開始したハント
    /// </summary>
    public HuntStageInfo StartHuntInfo
    {
        get
        {
            // The stage list is searched before the event list, so a hunt found in both returns
            // the stage entry and not its cloned event copy.
            for ( int i = 0 ; i < m_HuntStageInfo.Length ; i++ )
            {
                if ( m_HuntStageInfo[i].HuntID == StartHuntTempleteID )
                {
                    return m_HuntStageInfo[i];
                }
            }
            for ( int i = 0; i < m_ActiveHuntEventList.Count; i++ )
            {
                if ( m_ActiveHuntEventList[i].HuntID == StartHuntTempleteID )
                {
                    return m_ActiveHuntEventList[i];
                }
            }
            return null;
        }
    }

    /// <summary>
    /// ULTRAキャラ発見失敗カウント取得
    /// </summary>
    public int UrHuntMissedCount { get; private set; }

    /// <summary>
    /// Init sets this to true; SetCourse and the hunt end response (Course equal to 0) change it.
    /// </summary>
    public bool IsNormalHunt { get; private set; }

    /// <summary>An event hunt ended while the player was logged in (the hunt select screen told of it).</summary>
    public bool IsLoginEndEventHunt { get; set; }

    /// <summary>
    /// Replaced as a whole on each hunt list update; null before the first list arrives and after
    /// Dispose.
    /// </summary>
    private HuntStageInfo[]	m_HuntStageInfo	;

    /// <summary>
    /// Cache from card template id to enemy model name. It is cleared on each hunt start response
    /// because the name can depend on the hunt template.
    /// </summary>
    private Dictionary<int, string> m_EnemyNameList = new Dictionary<int, string>();

    private List<RocHuntBanner> m_HuntBannerList = new List<RocHuntBanner>();

    private RocHuntStart m_RocHuntStart;

	private RocHuntEnd m_RocHuntEnd;

    /// <summary>
    /// Holds the very list passed to HoldGainHuntCardInfoList; Init replaces it with a new empty
    /// list.
    /// </summary>
    private ArrayList m_GaminHuntCardInfoList;

    /// <summary>
    /// Cursor to the next card in the start response's CardList; m_HuntCasinoIdx is the cursor to
    /// the next casino drum. Both go back to 0 on each start response.
    /// </summary>
    private int m_HuntCardListIdx   ;
    private int m_HuntCasinoIdx     ;

    /// <summary>
    /// Clones of stages that were open when a hunt list arrived. Entries are only added in
    /// UpdateFrom(RocHuntList) and only removed by deleteActiveHuntEventFromList, so an entry stays
    /// after its window closes.
    /// </summary>
    private List< HuntStageInfo > m_ActiveHuntEventList = new List< HuntStageInfo >();

    public HuntStageInfo[] ActiveHuntEventList{
        get {
            // Each read returns a new array, so changing the array does not change the list; the
            // elements are still the same objects.
            return m_ActiveHuntEventList.ToArray();
        }
    }
    /// <summary>An event hunt is open now (its start and end bracket the server time).</summary>
    public bool IsValidEventHunt{
        get { return GetActiveEventHuntStageInfo() != null; }
    }

    /// <summary>The first event hunt open now, or null.</summary>
    public HuntStageInfo GetActiveEventHuntStageInfo()
    {
        if( m_ActiveHuntEventList == null ) return null;
        ulong now = ZALDENEXNetManager.SharedInstance.ServerTime;
        // Both bounds are inclusive, and Find returns the first match in list order.
        return m_ActiveHuntEventList.Find( info => info.DatetimeStart <= now && info.DatetimeEnd >= now );
    }

    /// <summary>The hunt at index idx of the stage list (GetHuntStageNum), or null.</summary>
    public HuntStageInfo GetHuntStageInfo( int idx )
    {
        // Any index outside 0 to Length-1, or a missing stage list, gives null rather than
        // throwing.
        if( m_HuntStageInfo == null || idx < 0 || idx >= m_HuntStageInfo.Length ) return null;
        return m_HuntStageInfo[idx];
    }

    /// <summary>
    /// Counts every open event, while GetActiveEventHuntStageInfo returns only the first one; a
    /// null list counts as 0.
    /// </summary>
    public int HuntEventCount{
        get{
            int count = 0;

            if( m_ActiveHuntEventList == null ){
                return 0;
            }

            for( int i = 0; i < m_ActiveHuntEventList.Count; ++i ){
                if( m_ActiveHuntEventList[i].DatetimeStart <= ZALDENEXNetManager.SharedInstance.ServerTime 
                    && m_ActiveHuntEventList[i].DatetimeEnd >= ZALDENEXNetManager.SharedInstance.ServerTime ){

                    count += 1;
                }
            }

            return count;
        } 
    }

	public string MovieURL	{		get; private set;		}

    /// <summary>
    /// バナー取得
    /// </summary>
    public List<RocHuntBanner> Banner
    {
        // Returns the live list. UpdateBanners clears and refills this same instance, so a caller
        // holding it sees later banners.
        get { return m_HuntBannerList; }
    }

    public bool IsURinFirstThree
    {
        get
        {
            // True only for a count of 1 to 3: 3 gives true, 4 gives false, and 0 gives false. It
            // is false before any start response.
            if (m_RocHuntStart != null && m_RocHuntStart.HuntfeverTargetCardCount <= 3 && m_RocHuntStart.HuntfeverTargetCardCount != 0)
            {
                return true;
            }
            return false;
        }
    }

	/// <summary>
	/// HuntEndのHunt師ゲージ(使用前)
	/// </summary>
	/// <value>The hunt end hunt FE before.</value>
	public int HuntEndHuntfeverGaugeBefore
	{
		get
		{
			// All three hunt-end gauge getters return -1 until a hunt end response has been
			// stored.
			if (m_RocHuntEnd != null)
			{
				return m_RocHuntEnd.HuntfeverGaugeBefore;
			}
			return -1;
		}
	}

	/// <summary>
	/// HuntEndのHunt師ゲージ(使用後)
	/// </summary>
	/// <value>The hunt end hunt FE after.</value>
	public int HuntEndHuntfeverGaugeAfter
	{
		get
		{
			if (m_RocHuntEnd != null)
			{
				return m_RocHuntEnd.HuntfeverGaugeAfter;
			}
			return -1;
		}
	}

	/// <summary>
	/// HuntEndのHunt師ステータス
	/// </summary>
	/// <value>The hunt end hunt FE status.</value>
	public int HuntEndHuntfeverStatus
	{
		get
		{
			if (m_RocHuntEnd != null)
			{
				return m_RocHuntEnd.HuntfeverStatus;
			}
			return -1;
		}
	}

    public HuntInfo()
    {
    }

    /// <summary>
    /// Resets only per-hunt flags and the gained card list; the stage list, responses and event
    /// list are kept.
    /// </summary>
    public void Init()
    {
        m_GaminHuntCardInfoList = new ArrayList();
		this.IsNotGetCard = false;

        NewCardNum = 0;
        this.IsNormalHunt = true;
    }

    /// <summary>
    /// Records which hunt is played without sending any request (RequestHuntStart does that). It
    /// must run before UpdateFrom(RocHuntStart), which finds the stage by this id.
    /// </summary>
    public void HuntStart( int huntTemplateId )
    {
        // Leaves a SmartBeat breadcrumb so that a later crash report shows the requested template
        // id.
        SmartBeatBehaviour.leaveBreadclumb( "hunt request => " + huntTemplateId );

        this.StartHuntTempleteID = huntTemplateId;

        // GetStageGimmick reads StartHuntTempleteID, so this must come after the assignment above.
        StageGimmick	=	GetStageGimmick() ;
	}

    public void HuntStart_Tutorial()
    {
        // When no tutorial hunt row exists, nothing changes and the previous template id stays.
        Tm_hunt_list tmHuntList = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntList_tutorial();
        if ( tmHuntList == null )
        {
            return;
        }

        HuntStart( tmHuntList.hunt_template_id );
    }

    /// <summary>
    /// ハント情報の破棄
    /// </summary>
    public void Dispose()
    {
        // Each stage is disposed and its slot cleared before the array itself is dropped.
        if( this.m_HuntStageInfo != null )
        {
            for( int i = 0; i < m_HuntStageInfo.Length; i++ )
            {
                this.m_HuntStageInfo[i].Dispose();
                    this.m_HuntStageInfo[i] = null;
            }

            this.m_HuntStageInfo = null;
        }

        this.m_RocHuntStart = null;
        this.m_RocHuntEnd = null;

        if( this.m_GaminHuntCardInfoList != null )
        {
            this.m_GaminHuntCardInfoList.Clear();
            this.m_GaminHuntCardInfoList = null;
        }

        if (m_EnemyNameList != null)
        {
            this.m_EnemyNameList.Clear();
            this.m_EnemyNameList = null;
        }
    }

    /// <summary>
    /// コース設定
    /// </summary>
    /// <param name="courseType">コース</param>
    public void SetCourse(ServerDefine courseType)
    {
        // The five listed values mark the hunt as not normal; any other value marks it normal.
        switch (courseType)
        {
            case ServerDefine.ACCOUNT_STATUS_DENIED:
            case ServerDefine.ACCOUNT_STATUS_TRANSFER:
            case ServerDefine.DLG_MAINTENANCE:
            case ServerDefine.ITEM_TYPE_GEM_ABI:
            case ServerDefine.ITEM_TYPE_EVENTHUNT_TICKET:
                this.IsNormalHunt = false;
                break;
            default:
                this.IsNormalHunt = true;
                break;
        }
    }

    /// <summary>
    /// ハントステージ数取得
    /// </summary>
    /// <returns>ステージ数</returns>
    public int GetHuntStageNum()
    {
		if( this.m_HuntStageInfo != null )
		{
        	return this.m_HuntStageInfo.Length;
		}

		return 0;
    }

    /// <summary>
    /// ハント情報取得
    /// </summary>
    /// <param name="huntTemplateId">ハントテンプレートID</param>
    /// <returns>ハント情報</returns>
    public HuntStageInfo FindHuntStageInfo( int huntTemplateId )
    {
        // Only the stage list is searched, not the cloned event entries; the first stage with the
        // id wins.
        if( this.m_HuntStageInfo == null ) return null;

        foreach( var one in this.m_HuntStageInfo ) 
        {
            if( one.HuntID == huntTemplateId ) return one;
        }

        return null;
    }

    /// <summary>
    /// 有効なフィールドの情報を取得
    /// </summary>
    public List<HuntStageInfo> GetValidFieldInfo()
    {
        // Each call builds a new list in stage order, and it is empty when no stage list is loaded
        // yet.
        if ( m_HuntStageInfo == null )
        {
            return new List<HuntStageInfo>();
        }

        List<HuntStageInfo> list = new List<HuntStageInfo>();
        foreach (var one in m_HuntStageInfo) 
        {
            if (one.isValid)
            {
                list.Add( one );
            }
        }

        return list;
    }


    /// <summary>
    /// ハント画面のフィールドモデル名の取得
    /// </summary>
    /// <returns>フィールドモデル名</returns>
    public string GetHuntMapModelName()
    {
        int huntTemplateId = this.StartHuntTempleteID;

        // The asset id is padded to three digits: 7 becomes "Hunt007", 42 becomes "Hunt042", and
        // 1234 stays "Hunt1234".
        Tm_hunt_list tmHuntList = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntList( huntTemplateId );

        // NOTE. 名称ルールに合わせて数値を文字列に変換.
        return "Hunt" + tmHuntList.map_asset_id.ToString("000");
    }

    /// <summary>
    /// ハント情報のカード情報取得
    /// </summary>
    public string GetHuntEnemyModelName( int cardTempleteID )
    {
        // 登録されているならそこから返す
        if( m_EnemyNameList.ContainsKey(cardTempleteID) ){
            // The cache key is only the card id. The value also depends on the hunt, which holds
            // because the cache is cleared on each start response.
            return m_EnemyNameList[cardTempleteID];
        }

        string modelName = GetModelFileName( cardTempleteID, this.StartHuntTempleteID );

        // 敵モデル名集を更新
        m_EnemyNameList.Add( cardTempleteID, modelName ); 

        return modelName;
    }

    /// <summary>
    /// Builds "en" plus the two-digit silhouette number. Once the tutorial has ended, it may add a
    /// suffix: first the card's own silhouette_extend_id, else the per-hunt silhouette row's
    /// extend_silhouette. A negative value means no suffix. Example: silhouette 4 with extend id 2
    /// gives "en04_2", and with both values negative it gives "en04".
    /// </summary>
    public static string GetModelFileName( int cardTempID, int huntTempID )
    {
        Tm_card_list tmCardList = ZALDENEXApp.SharedInstance.ParamManager.GetTmCardList( cardTempID, true );
        string ret = "en" + tmCardList.silhouette.ToString("00");

        if( !TutorialMng.Inst.IsEnd ){
            return ret;
        }

        // テキストで設定したサブカードパラメータ
        if( tmCardList.silhouette_extend_id >= 0 ){
            return ret + "_" + tmCardList.silhouette_extend_id;
        }

        // ハントシルエット個別判定
        Tm_hunt_silhouette_param_list tmHuntSilhouetteParam = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntSilhouetteParamList( huntTempID, tmCardList.silhouette );
        if( tmHuntSilhouetteParam != null && tmHuntSilhouetteParam.extend_silhouette >= 0 ){
            return ret + "_" + tmHuntSilhouetteParam.extend_silhouette;
        }

        return ret;
    }

    /// <summary>
    /// ハント情報の敵モデルリスト取得
    /// </summary>
    /// <returns>敵モデル名リスト</returns>
    public string[] GetHuntEnemyModelList()
    {
        ArrayList list = new ArrayList();

        // Without a start response, as in the tutorial, the player's own cards stand in for the
        // hunt's cards.
        if( this.m_RocHuntStart == null ){
            for( int i = 0; i < GameMng.Inst.PlayerInfo.Card.Num; ++i ){
                string modelName = GetHuntEnemyModelName( GetTutorialHuntCardInfo(i).CardTemplateID );
                // Skips names already listed and keeps first-seen order: en01, en02, en01 gives
                // en01 and en02.
                if( 0 <= list.IndexOf( modelName ) ){
                    continue;
                }

                list.Add ( modelName ); 
            }
        }
        else{
            for( int i = 0; i < m_RocHuntStart.CardList.Length; ++i ){
                string modelName = GetHuntEnemyModelName( m_RocHuntStart.CardList[i].CardTemplateId );
                if( 0 <= list.IndexOf( modelName ) ){
                    continue;
                }

                list.Add ( modelName ); 
            }
        }        

        // Passing typeof(string) makes ArrayList.ToArray return a real string[] that can be cast.
        return (string[])list.ToArray( typeof( string ) );
    }

    /// <summary>
    /// ハントカード情報取得
    /// </summary>
    /// <returns>ハントカード情報</returns>
	public HuntCardInfo GetHuntCardInfo()
	{
	    // Both cursors are read before they advance, so the card uses the old card index and
	    // HuntCardInfo gets the casino index as it stood before this card.
	    int index		    =	this.m_HuntCardListIdx 	;
	    int indexOfCasino   =	this.m_HuntCasinoIdx	;

		// Once every card has been handed out, this returns null and leaves the cursor where it
		// is.
		if( this.m_HuntCardListIdx >= this.m_RocHuntStart.CardList.Length )
		{  //CardListサイズがIndexオーバー
			return null ;
		}

		this.m_HuntCardListIdx++;

        RocHuntCard card = this.m_RocHuntStart.CardList[ index ];

        RocCasinoDrum drum = null;	

		// A casino drum is consumed only for cards with Medaled equal to 1, so the casino index
		// runs behind the card index; once every drum has been handed out, a medaled card gets no
		// drum.
		if( card.Medaled == 1 && this.m_HuntCasinoIdx < this.m_RocHuntStart.CasinoDrumList.Length )
		{
			drum = this.m_RocHuntStart.CasinoDrumList[ this.m_HuntCasinoIdx++ ];
		}

        // Each card is paired with its master card row; drum stays null for cards that are not
        // medaled and once the drums run out.
        return new HuntCardInfo(
            ZALDENEXApp.SharedInstance.ParamManager.GetTmCardList( card.CardTemplateId, true ),
            card, 
			indexOfCasino, 
            drum );
    }

    /// <summary>
    /// 新規カードの有無
    /// </summary>
    public bool CheckNewCard( int CardTemplateID )
    {
        // Until the tutorial has ended or its first hunt step is done, every card counts as new.
        // After that, a card is new only if its id is missing from CompleteCardIdList.
        if( !TutorialMng.Inst.IsEnd && !TutorialMng.Inst.IsDone( TutorialDefine.ETutorialRivision.eHunt1Complete ) ){
            return true;
        }

        for ( int i = 0; i < this.m_RocHuntStart.CompleteCardIdList.Length; ++ i ) 
        {
            if ( CardTemplateID == m_RocHuntStart.CompleteCardIdList [i] ) return false;
        }
        return true;
    }

    /// <summary>
    /// Steps the card cursor back one so the next GetHuntCardInfo returns the same card again; the
    /// casino cursor does not move.
    /// </summary>
    public void DecrimentHuntCardListIdx(){
        m_HuntCardListIdx--;
    }

    public HuntCardInfo GetTutorialHuntCardInfo( int idx )
    {
        // idx indexes the player's owned cards, as GetHuntEnemyModelList does when no start
        // response is stored.
        CardInfo cardInfo = GameMng.Inst.PlayerInfo.Card.GetCardByIdx( idx );
       
        return new HuntCardInfo(
            ZALDENEXApp.SharedInstance.ParamManager.GetTmCardList( cardInfo.BaseCard.TemplateID, true ),
            cardInfo );
    }

    public void HoldGainHuntCardInfoList( ArrayList gainHuntCardInfoList )
    {
        // Stores the caller's list itself without copying it, so later changes by the caller show
        // through GetGainHuntCardInfoList.
        this.m_GaminHuntCardInfoList = gainHuntCardInfoList;
    }

    public ArrayList GetGainHuntCardInfoList()
    {
        return this.m_GaminHuntCardInfoList;
    }

	public void UpdateFrom( RocHuntList rocHuntList )
	{
		// A null response or a null HuntList leaves all state unchanged, UrHuntMissedCount
		// included.
		if( rocHuntList == null ){
			return ;
		}

        if( rocHuntList.HuntList == null ){
            return;
        }

        this.UrHuntMissedCount = rocHuntList.UrHuntMissedCount;

        // After the tutorial every stage is kept; during it, limited stages are left out of the
        // stage list.
        if( GameMng.Inst.TutorialMng.IsEnd )
        {
            // 全情報を設定
            m_HuntStageInfo = HuntStageInfo.Generate( rocHuntList.HuntList );
        }
        else
        {
            // ハント会場は限定ステージを除いて設定
            HuntStageInfo[]            allStageInfo= HuntStageInfo.Generate( rocHuntList.HuntList );
            List<HuntStageInfo>        stageInfo   = new List<HuntStageInfo>();

            foreach( HuntStageInfo info in allStageInfo )
            {
                if( !info.isLimited ){
                    stageInfo.Add( info );
                }
            }

            m_HuntStageInfo = stageInfo.ToArray();
        }

        foreach ( var huntInfo in m_HuntStageInfo ) 
        {
            // Any stage whose window contains the server time is registered, not only event
            // stages. An id already present is neither added again nor refreshed with the new
            // data.
            if ( huntInfo.DatetimeStart <= ZALDENEXNetManager.SharedInstance.ServerTime && huntInfo.DatetimeEnd >= ZALDENEXNetManager.SharedInstance.ServerTime ){
                //同じハントがなければ
                int j = 0;
                for ( ; j < m_ActiveHuntEventList.Count; j++ )
                {
                    if ( m_ActiveHuntEventList[ j ].HuntID == huntInfo.HuntID )
                    {
                        break;
                    }
                }

                if ( j == m_ActiveHuntEventList.Count )
                {
                    // A clone is stored so later updates to the stage entry do not change the
                    // event copy.
                    m_ActiveHuntEventList.Add( huntInfo.Clone() );
                }
            }
        }

        //bar情報の更新
        UpdateBanners( rocHuntList.HuntBannerList);
		UIHuntLogModel.UpdateFrom( rocHuntList.HuntHuntlogList );

	}

    /// <summary>
    /// ハントの更新
    /// </summary>
    /// <param name="rocHunt">ハントレスポンス</param>
    public void UpdateFrom( RocHunt rocHunt )
    {
        if ( rocHunt == null ) return;

        if ( this.m_HuntStageInfo == null ) return;

        // Only the first stage with the same id is updated; the cloned event entries are not
        // touched.
        foreach ( var one in this.m_HuntStageInfo ) 
        {
            if ( one.HuntID == rocHunt.HuntId ) 
            {
                one.UpdateFrom( rocHunt );
                break;
            }
        }
    }

    /// <summary>
    /// ハントスタートレスポンスの更新
    /// </summary>
    /// <param name="rocHuntStart">ハントスタートレスポンス</param>
    public void UpdateFrom( RocHuntStart rocHuntStart )
    {
        if ( rocHuntStart == null ) return;

		// A new start response rewinds both cursors and empties the model name cache, so cards and
		// names come from this hunt only.
		this.m_RocHuntStart = rocHuntStart;

		this.m_HuntCardListIdx	=	0 ;
		this.m_HuntCasinoIdx	=	0 ;

        this.m_EnemyNameList.Clear();

        int huntTemplateId = this.StartHuntTempleteID;

        // The stage is found through StartHuntTempleteID, so HuntStart must already have run for
        // this hunt.
        foreach( var one in this.m_HuntStageInfo )
        {
            if ( huntTemplateId == one.HuntID ) 
            {
                one.UpdateFrom( this.m_RocHuntStart );
                break;
            }
        }
    }

	/// <summary>
	/// Ends the hunt.
	/// </summary>
	/// <param name="rocHuntEnd">Roc hunt end.</param>
	public void UpdateFrom( RocHuntEnd rocHuntEnd )
	{
		if( rocHuntEnd == null ) return ;

		this.m_RocHuntEnd	=	rocHuntEnd 	;

		this.UrHuntMissedCount = m_RocHuntEnd.UrHuntMissedCount;
		// A Course of 0 marks a normal hunt; any other value marks it as not normal.
		this.IsNormalHunt = m_RocHuntEnd.Course == 0;
		if (this.m_RocHuntEnd.EquipList != null) {
						// Each returned equipment entry is applied to the player's equipment one
						// by one.
						for (int i = 0; i < this.m_RocHuntEnd.EquipList.Length; ++i) {
								GameMng.Inst.PlayerInfo.Equip.UpdateFrom (this.m_RocHuntEnd.EquipList [i]);
						}
				}

        // Cards are pushed to the player only when the response lists at least one card.
        if (this.m_RocHuntEnd.CardList != null && 0 < this.m_RocHuntEnd.CardList.Length){
            GameMng.Inst.PlayerInfo.Card.UpdateFrom( this.m_RocHuntEnd );
        }

        // 初回ハント時にエラーとなるためガード
        if( this.m_HuntStageInfo == null ){
            return;
        }

        int huntTemplateId = this.StartHuntTempleteID;

        // Unlike the other updates there is no break, so every stage with the id gets the end
        // data.
        foreach ( var one in this.m_HuntStageInfo ) 
        {
            if ( huntTemplateId == one.HuntID ) 
            {
                one.UpdateFrom( rocHuntEnd );
            }
        }
	}

	/// <summary>
	/// Updates from.
	/// </summary>
	/// <param name="rocMoviePlay">Roc movie play.</param>
	public void UpdateFrom(RocMoviePlay rocMoviePlay)
	{
		if( rocMoviePlay == null ) return ;

		this.MovieURL	=		rocMoviePlay.MovieUrl ;
	}

    /// <summary>
    /// banner情報を更新する
    /// </summary>
    private void UpdateBanners( RocHuntBanner[] banners )
    {
        // Clearing and refilling keeps the same list instance that Banner hands out.
        m_HuntBannerList.Clear();

        foreach ( var compBanner in banners )
        {
            m_HuntBannerList.Add( compBanner );
        }
    }

    /// <summary>
    /// カード増加数
    /// </summary>
    public int GetAddCardNum()
    {
        if ( this.m_RocHuntEnd != null )
        {
            // Gives the card count of the stored end response, and 0 before any hunt has ended.
            return m_RocHuntEnd.CardList.Length;
        }
        return 0;
    }

    /// <summary>
    /// チャリティ用のカード情報を返す
    /// </summary>
    public HuntCardInfo GetCharityHuntCardInfo(){
       
        // Only the first charity card is used; it gets casino index 0 and no drum.
        RocHuntCard card = this.m_RocHuntStart.CardCharity[0];
       
        return new HuntCardInfo(
            ZALDENEXApp.SharedInstance.ParamManager.GetTmCardList( card.CardTemplateId, true ),
            card, 
            0, 
            null );
    }

    /// <summary>
    /// Matches only the low 16 bits of each template id, so 0x00010005 matches idx 5. The first row
    /// in table order wins, and 0 comes back when no row matches.
    /// </summary>
    public int GetUnlockLevel(int idx)
    {
        Tm_hunt tmHuntData = ZALDENEXApp.SharedInstance.ParamManager.GetParam<Tm_hunt>();

        foreach (var huntData in tmHuntData.items)
        {
            //フィールドIDから取得( idxだけだとチュートリアル用のIDが混ざるかも )
            if ((huntData.hunt_template_id & 0x0000FFFF) == idx)
            {
                return huntData.unlock_level;
            }
        }

        return 0;
    }

	/// <summary>
	/// フィールド未解放なら表示を行わない設定
	/// </summary>
	/// <returns><c>true</c>, if invisible, <c>false</c> otherwise.</returns>
	/// <param name="idx">Index.</param>
	public bool IsInvisible( int idx )
	{
		Tm_hunt tmHuntData = ZALDENEXApp.SharedInstance.ParamManager.GetParam<Tm_hunt>();
		
		foreach( var huntData in tmHuntData.items )
		{
			//フィールドIDから取得( idxだけだとチュートリアル用のIDが混ざるかも )
			if (( huntData.hunt_template_id & 0x0000FFFF ) == idx)
			{
				// A row with invisible greater than 0 hides the field; a field with no row stays
				// visible.
				return huntData.invisible > 0;
			}
			
		}
		return false;
	}

	/// <summary>
	/// Hunt mode whose grounds hold field idx: the area part of its hunt template id, the bits
	/// 16 to 19 above the field id (0 usual, 1 extra). A field with no master row is usual.
	/// </summary>
	public GameDefine.HuntMode GetAreaIndex( int idx )
	{
		Tm_hunt tmHuntData = ZALDENEXApp.SharedInstance.ParamManager.GetParam<Tm_hunt>();

		foreach( var huntData in tmHuntData.items )
		{
			if(( huntData.hunt_template_id & 0x0000FFFF ) == idx )
			{
				// For 0x00010005, shifting by 16 gives 1 and masking with 0xF keeps 1.
				return (GameDefine.HuntMode)(( huntData.hunt_template_id >> 16 ) & 0xF );
			}
		}
		return GameDefine.HuntMode.Usual;
	}

	/// <summary>
	/// The open event hunt is of the second kind: besides the normal course it offers an upper
	/// course paid with a special ticket or with coins.
	/// </summary>
	public bool IsActiveEventVer2()
	{
		HuntStageInfo info = GetActiveEventHuntStageInfo();
		// True when the open event accepts either of the two listed course types; false when no
		// event is open.
		return info != null && ( info.IsValidCourseType( ServerDefine.ITEM_TYPE_GEM_ABI ) || info.IsValidCourseType( ServerDefine.ITEM_TYPE_EVENTHUNT_TICKET ) );
	}

    public bool GetEnemySwitch(HuntDefine.EEnemyType type)
    {
        // A master flag of 0 means the enemy type is enabled. eStrTop and eStrRoof share the
        // straight flag, any other type uses the walker flag, and a negative template id gives
        // false.
        bool enable = false;
        int huntTemplateId = this.StartHuntTempleteID;

        //フィールドIDがないときはfalse
        if (huntTemplateId < 0)
        {
            return enable;
        }

        Tm_hunt_list tmHunt = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntList( huntTemplateId );
        switch (type)
        {
            case HuntDefine.EEnemyType.eWalker:
                enable = tmHunt.walker == 0;
                break;

            case HuntDefine.EEnemyType.eHunter:
                enable = tmHunt.hunter == 0;
                break;

            case HuntDefine.EEnemyType.eAttacker:
                enable = tmHunt.attacker == 0;
                break;

            case HuntDefine.EEnemyType.eStrTop:
            case HuntDefine.EEnemyType.eStrRoof:
                enable = tmHunt.straight == 0;
                break;
            default:
                enable = tmHunt.walker == 0;
                break;
        }
        return enable;
    }

    public bool IsEventStageGimmick(int type)
    {
        // Gives false when the hunt row or its gimmick row is missing, and true only for a
        // positive gimmick id whose row type equals type.
        Tm_hunt_list huntList = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntList(this.StartHuntTempleteID);
        if (huntList == null)
        {
            return false;
        }

        Tm_hunt_gimmick_list gimmickList = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntGimmickList(huntList.hunt_gimmick_id);
        if (gimmickList == null)
        {
            return false;
        }

        // gimmickIDが0より大きく、typeがMLとして設定されているギミックのとき
        if (huntList.hunt_gimmick_id > 0 && type == gimmickList.type)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 各種ギミックパラメータ
    /// </summary>
    public int GetGimmickParam(int param)
    {
        // param 0 to 3 picks value0 to value3. Any other param, a missing gimmick row or a
        // negative template id gives -1.
        int huntTemplateId = this.StartHuntTempleteID;

        //フィールドIDがないときは-1
        if (huntTemplateId < 0)
        {
            return -1;
        }

        Tm_hunt_list list = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntList(huntTemplateId);

        Tm_hunt_gimmick_list huntGimmick = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntGimmickList(list.hunt_gimmick_id);
        int ret = -1;
        if (huntGimmick == null)
        {
            return ret;
        }

        switch (param)
        {
            case 0:
                ret = huntGimmick.value0;
                break;
            case 1:
                ret = huntGimmick.value1;
                break;
            case 2:
                ret = huntGimmick.value2;
                break;
            case 3:
                ret = huntGimmick.value3;
                break;
            default:
                break;
        }

        return ret;
    }

    /// <summary>
    /// ギミック発生数
    /// </summary>
    public int GetGimmickCount( int maxGimmickCount = 0 )
    {
        // Until the first hunt tutorial step is done, the caller's maximum (default 0) is
        // returned; after that, the count comes from the start response.
        if( !TutorialMng.Inst.IsDone( TutorialDefine.ETutorialRivision.eHunt1Complete ) ){
            return maxGimmickCount;
        }

        return m_RocHuntStart.GimmickCount;
    }

    /// <summary>
    /// Get敵のスペック
    /// </summary>
    public HEnemyBaseParam GetEnemyParam(int enemy)
    {
        // enemy indexes the silhouette parameter list and the pattern list at the same position; a
        // missing table gives null.
        int huntTemplateId = this.StartHuntTempleteID;

        // フィールドIDがないときはnull
        if (huntTemplateId < 0)
        {
            return null;
        }

        Tm_hunt_silhouette_param_list[] list2 = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntSilhouetteParamList(huntTemplateId);
        Tm_hunt_silhouette_pattern_list[] list3 = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntSilhouettePatternList(huntTemplateId);
        Tm_hunt_list list = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntList(huntTemplateId);
        if (list2 == null)
        {
            return null;
        }

        if (list3 == null)
        {
            return null;
        }

        if (list == null)
        {
            return null;
        }

        // Table values are stored in hundredths and divided by 100, so a WalkRange of 250 becomes
        // 2.5f; the literal arguments are the same for every enemy.
        HEnemyBaseParam param = new HEnemyBaseParam(
            0.0f,
            60,
            300,
            list3[enemy].DamageAtkRatio / 100.0f,
            list2[enemy].IdleTimeMin / 100.0f,
            list2[enemy].IdleTimeMax / 100.0f,
            list2[enemy].WalkRange / 100.0f,
            list3[enemy].WalkDirRatio / 100.0f,
            list2[enemy].WalkSpdMin / 100.0f,
            list2[enemy].WalkSpdMax / 100.0f,
            list2[enemy].WalkAnimSpd / 100.0f,
            list2[enemy].MoveRange / 100.0f,
            120.0f,
            list2[enemy].AnimBlendTime / 100.0f,
            list2[enemy].AtkRange / 100.0f,
            list3[enemy].AtkDirRatio / 100.0f,
            list2[enemy].AttackInterval / 100.0f,
            0.0f,
            2.0f,
            list2[enemy].AttackWalkSpd / 100.0f,
            list2[enemy].AtkAnimSpd / 100.0f,
            list2[enemy].RunAwayRange / 100.0f,
            list3[enemy].RunAwayDirRatio / 100.0f,
            list2[enemy].RunAwaySpd / 100.0f,
            list2[enemy].RunAwayAnimSpd / 100.0f,
            0.3f,
            1.0f,
            list2[enemy].ShadowScale / 100.0f,
            1,
            list2[enemy].Scale / 100.0f
        );

        return param;
    }
    
    public void deleteActiveHuntEventFromList( HuntStageInfo info ){
        // Only the first entry with the same HuntID is removed.
        for ( int i = 0; i < m_ActiveHuntEventList.Count; i++ )
        {
            if ( m_ActiveHuntEventList[ i ].HuntID == info.HuntID )
            {
                m_ActiveHuntEventList.RemoveAt( i );
                break;
            }
        }
    }

	/// <summary>
	/// ハントからリザルトまでのギミック情報関数.
	/// </summary>
	/// <returns>ギミックあり : 0->ステージギミック 1->他ギミック なし : -1</returns>
	private int GetStageGimmick()
	{
		// Checks run in this order: hunt gimmick (type 0 gives 0, type 1 gives 1, other types fall
		// through), casino drum rows (2), carrier supply rows (3), then the extension row, whose
		// type is returned as is. Without a loaded stage list the result is -1, whatever the
		// tables hold.
		if( m_HuntStageInfo == null ){
			return -1 ;
		}

        int huntTemplateId = this.StartHuntTempleteID;

        Tm_hunt_list info = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntList( huntTemplateId );

        if ( info.hunt_gimmick_id > 0 )
        {
            //ハント用ギミックの調査
            Tm_hunt_gimmick_list gimmick = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntGimmickList( info.hunt_gimmick_id );

            if ( gimmick != null )
            {
                //ステージギミック
                if ( gimmick.type == 0 )
                {
                    return 0;
                }
                //その他のギミックなら固定ギミックにて発生
                else if ( gimmick.type == 1 )
                {
                    return 1;
                }
            }
        }

        if ( info.casino_template_id > 0 )
        {
            //カジノチェック
            Tm_casino_drum param = ZALDENEXApp.SharedInstance.ParamManager.GetParam<Tm_casino_drum>();
            foreach ( var item in param.items )
            {
                if ( item.casino_template_id == info.casino_template_id )
                {
                    return 2;    //カジノ小役
                }
            }
        }

        if ( info.carrier_template_id > 0 )
        {
            //補給艦チェック
            Tm_carrier_supply param = ZALDENEXApp.SharedInstance.ParamManager.GetParam<Tm_carrier_supply>();
            foreach ( var item in param.items )
            {
                if ( item.carrier_template_id == info.carrier_template_id )
                {
                    return 3;    //補給艦
                }
            }
        }

        //拡張ギミックのチェック
        if (info.has_extension > 0)
        {
            Tm_hunt_extension_list extensionHuntList = ZALDENEXApp.SharedInstance.ParamManager.GetTmHuntExtensionList(huntTemplateId);
            if (extensionHuntList != null)
            {
                return extensionHuntList.type;
            }
        }

		return -1;														//なし
	}

	#region API

	/// <summary>
	/// Requests the hunt start.
	/// </summary>
    /// <param name="huntTemplateId">Hunt template identifier.</param>
    /// <param name="huntType">Hunt type.</param>
    /// <param name="itemIndex">A number of items to use.</param>
    /// <param name="didLoad">Did load.</param>
	public void RequestHuntStart( int huntTemplateId, ServerDefine huntType, int itemIndex, Action<bool, ServerResultCode> didLoad )
	{
        // The tutorial is first advanced to its second hunt step. If that fails, didLoad gets
        // FAILURE and no start request is sent; if it succeeds, the same callback is handed to the
        // start request.
        GameMng.Inst.TutorialMng.RequestPlayerIncrementTutorial(
            TutorialDefine.ETutorialRivision.eHunt2Complete               ,
            ( bool success ) => {
                if( !success ){
                    didLoad( false, ServerResultCode.FAILURE );
                    return;
                }

                ZALDENEXNetManager.SharedInstance.NetAPI.Hunt.RequestStart( huntTemplateId, huntType, itemIndex, didLoad );
            }
        );
    }

    #endregion

}

/// <summary>
/// Effect enums for hunt stages. In each one, eMax equals the number of members before it, so
/// EDrumEffect.eMax is 6.
/// </summary>
public class HuntStageDefine
{
    public enum EFlame
    {
        eEffect = 0,
        eThrower,
        eIcon,
        eGround,
        eMax
    }

    public enum EDrumEffect
    {
        eNone = 0,
        eReload,
        eBonus,
        eStun,
        eAllBreak,
        eThreeSeven,
        eMax
    }

    public enum EMetroExEffect
    {
        eGrenade = 0,
        eMax
    }

    public enum EBallParkEffect
    {
        eNone = 0,
        eExtend,
        eMachineGun,
        eFireWorks,
        eMax
    }

    public enum EReliefEffect
    {
        eNone = 0,
        eReload,
        e10Bonus,
        e20Bonus,
        eBomb,
        eMax
    }

    public enum EPrisonEffect
    {
        eDogNormal = 0,
        eDogSpecial,
        eMax
    }
};
