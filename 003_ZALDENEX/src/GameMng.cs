using UnityEngine;
using System;
using ZALDENEX.Net;

/// <summary>
/// GameMng class.
/// </summary>
public class GameMng : MonoBehaviour
{
	PlayerInfo m_PlayerInfo;						//!< player info
	HuntInfo m_HuntInfo;							//!< hunt info
	MissionInfo m_MissionInfo;						//!< mission info
	QuestMng m_QuestMng;							//!< quest manager
	TutorialMng m_TutorialMng;						//!< tutorial manager
	ZombieMergeInfo m_ZombieMergeInfo;				//!< zombie merge info
	VirtualServerInfo m_VirtaulServerInfo;			//!< versus server info
	ActivityPlugins m_Plugin;						//!< activity plugin
	BattleResultMng m_BattleResultMng;				//!< result data manager
	ColosseumDataMng m_ColosseumDataMng;			//!< ColosseumDataMng
	AccessMng m_AccessMng;							//!< AccessMng
	FriendMng m_FriendMng;							//!< FriendMng
	OtherPlayerMng m_OtherPlayerMng;				//!< OtherPlayerMng
	RecentMng m_RecentMng;							//!< RecentMng
	MessageMng m_MessageMng;						//!< MessageMng
	AchievementMng m_AchievementMng;				//!< AchievementMng
	MedalExchangeMng m_MedalExchangeMng;			//!< MedalExchangeMng
	MultiPlayInfo m_MultiPlayInfo;					//!< MultiPlayInfo
	bool m_Pause;									//!< pause flag
	bool m_bColBattle = false;						//!< colosseum battle flag
	bool m_bRepBattle = false;						//!< replay battle flag
		
	/// <summary>
	/// Get instance.
	/// </summary>
	/// <value>The inst.</value>
	public static GameMng Inst {
		// Returns the instance held by AppMng, so it is only valid once AppMng has created and
		// initialised it.
		get { return AppMng.Inst.GameMng; } 
	}

	/// <summary>
	/// Gets or sets the scene.
	/// </summary>
	/// <value>The scene.</value>
	public SceneBase Scene {
		get;
		set;
	}

	/// <summary>
	/// Gets the player info.
	/// </summary>
	/// <value>The player info.</value>
	public PlayerInfo PlayerInfo {
		get { return m_PlayerInfo; }
	}
	
	/// <summary>
	/// Gets the hunt info.
	/// </summary>
	/// <value>The hunt info.</value>
	public HuntInfo HuntInfo {
		get { return m_HuntInfo; } 
	}

	/// <summary>
	/// Hunt mode (usual or extra grounds) the hunt select screen last showed; the screen opens on it
	/// again.
	/// </summary>
	public GameDefine.HuntMode LastHuntSelectMode {
		get;
		set;
	}

	/// <summary>
	/// Gets the mission info.
	/// </summary>
	/// <value>The mission info.</value>
	public MissionInfo MissionInfo {
		get { return m_MissionInfo; }
	}

	/// <summary>
	/// Gets the quest mng.
	/// </summary>
	/// <value>The quest mng.</value>
	public QuestMng QuestMng {
		get { return m_QuestMng; }
	}

	/// <summary>
	/// Gets the tutorial manager.
	/// </summary>
	/// <value>The tutorial manager.</value>
	public TutorialMng TutorialMng {
		get { return m_TutorialMng; }
	}

	/// <summary>
	/// Gets the zombie merge info.
	/// </summary>
	/// <value>The zombie merge info.</value>
	public ZombieMergeInfo ZombieMergeInfo {
		get { return m_ZombieMergeInfo; } 
	}

	/// <summary>
	/// Gets the vir
	/// taul server info.
	/// </summary>
	/// <value>The vir taul server info.</value>
	public VirtualServerInfo VirtaulServerInfo {
		get { return m_VirtaulServerInfo; } 
	}

	/// <summary>
	/// Gets the plugin.
	/// </summary>
	/// <value>The plugin.</value>
	public ActivityPlugins ActivityPlugins {
		get { return m_Plugin; } 
	}

	/// <summary>
	/// Gets the battle mng.
	/// </summary>
	/// <value>The battle mng.</value>
	public BattleResultMng BattleMng {
		get { return m_BattleResultMng; }
	}

	/// <summary>
	/// Gets the data of the colosseum mng.
	/// </summary>
	/// <value>The colosseum mng.</value>
	public ColosseumDataMng ColosseumMng {
		get { return m_ColosseumDataMng; }
	}

    /// <summary>
    /// Gets the access mng.
    /// </summary>
    /// <value>The access mng.</value>
    public AccessMng AccessMng
    {
        get { return m_AccessMng; }
    }

    /// <summary>
    /// 交換情報を取得
    /// </summary>
    /// <value>交換情報</value>
    public TradeMng TradeMng
    {
        get { return m_AccessMng.TradeMng; }
    }

    /// <summary>
    /// Gets the friend mng.
    /// </summary>
    /// <value>The friend mng.</value>
    public FriendMng FriendMng
    {
        get { return m_FriendMng; }
    }

    /// <summary>
    /// メッセージ情報を取得
    /// </summary>
    /// <value>メッセージ情報</value>
    public MessageMng MessageMng
    {
        get { return m_MessageMng; }
    }

    public OtherPlayerMng OtherPlayerMng
    {
        get { return m_OtherPlayerMng; }
    }

    public RecentMng RecentMng
    {
        get { return m_RecentMng; }
    }

    public AchievementMng AchievementMng
    {
        get { return m_AchievementMng; }
    }

    public MedalExchangeMng MedalMng
    {
        get { return m_MedalExchangeMng; }
    }
    public MultiPlayInfo MultiPlayInfo
    {
        get { return m_MultiPlayInfo; }
    }

	/// <summary>
	/// Gets a value indicating whether this <see cref="GameMng"/> is pause.
	/// </summary>
	/// <value><c>true</c> if pause; otherwise, <c>false</c>.</value>
	public bool Pause {
		get { return m_Pause; }
	}

	/// <summary>
	/// Gets or sets a value indicating whether this instance is colosseum battle.
	/// </summary>
	/// <value><c>true</c> if this instance is colosseum battle; otherwise, <c>false</c>.</value>
	public bool isColosseumBattle {
		get { return m_bColBattle; }
		set { m_bColBattle = value; }
	}

	/// <summary>
	/// Gets or sets a value indicating whether this instance is replay battle.
	/// </summary>
	/// <value><c>true</c> if this instance is replay battle; otherwise, <c>false</c>.</value>
	public bool isReplayBattle {
		get { return m_bRepBattle; }
		set { m_bRepBattle = value; }
	}

	/// <summary>
	/// Gets or sets a value indicating whether this <see cref="GameMng"/> is current card battle win.
	/// </summary>
	/// <value><c>true</c> if is current card battle win; otherwise, <c>false</c>.</value>
	public bool CurrentCardBattleWin {
		get;
		set;
	}

	public bool isScrapScene {
		get;
		set;
	}

	public bool isEquipScrapScene {
		get;
		set;
	}

    public Vector3 LastHomeMapPosition
    {
        get;
        set;
    }

	//-------------------------------------------
	/// <summary>
	/// Init this instance.
	/// </summary>
	public void Init()
	{
		// player info
		m_PlayerInfo = new PlayerInfo();
        m_PlayerInfo.Init();

		// hunt info
		m_HuntInfo = new HuntInfo();
		m_HuntInfo.Init();

		// mission
		m_MissionInfo = new MissionInfo();
		m_MissionInfo.Init();

		// quest manager.
		m_QuestMng = new QuestMng();
		// QuestMng is the only manager given this component's GameObject.
		m_QuestMng.Init(gameObject);

		// tutorial
		m_TutorialMng = new TutorialMng();
		m_TutorialMng.Init();

		// zombie merge 
		m_ZombieMergeInfo = new ZombieMergeInfo();
		m_ZombieMergeInfo.Init();

		// virtual versus
		m_VirtaulServerInfo = new VirtualServerInfo();
		m_VirtaulServerInfo.Init();
	
		// activity plugins
		m_Plugin = new ActivityPlugins();
		m_Plugin.Init();

        // battle result mng
        m_BattleResultMng = new BattleResultMng();
        m_BattleResultMng.Init();

		// colosseumDataPops;
		m_ColosseumDataMng = new ColosseumDataMng();
		m_ColosseumDataMng.Init();

		// AccessMng
		m_AccessMng = new AccessMng();
		m_AccessMng.Init();

        // FriendMng
        m_FriendMng = new FriendMng();
        m_FriendMng.Init();
		m_OtherPlayerMng = new OtherPlayerMng();
		m_OtherPlayerMng.Init();
		m_RecentMng = new RecentMng();
		m_RecentMng.Init();


        // Message
        m_MessageMng = new MessageMng();
        m_MessageMng.Init();

		m_AchievementMng = new AchievementMng();
		m_AchievementMng.Init();

		m_MedalExchangeMng = new MedalExchangeMng();
		m_MedalExchangeMng.Init();

		m_MultiPlayInfo = new MultiPlayInfo();
		m_MultiPlayInfo.Init();

		// pause.
		SetPause(false);

		// The default home-map position used until a scene stores a new one.
		LastHomeMapPosition = new Vector3( -539.3f, 0.0f, -146.9f );
	}
	//-------------------------------------------
	public void Dispose()
	{
        // Managers are released roughly in reverse order of creation; each is null-checked, so
        // Dispose is harmless before Init or when called twice.
        if ( m_MedalExchangeMng != null )
        {
			m_MedalExchangeMng.Dispose();
			m_MedalExchangeMng = null;
		}

        if ( m_AchievementMng != null )
        {
            m_AchievementMng.Dispose();
            m_AchievementMng = null;
        }

        if ( m_MessageMng != null )
        {
			m_MessageMng.Dispose();
			m_MessageMng = null;
		}

        if ( m_RecentMng != null )
		{
			m_RecentMng.Dispose();
			m_RecentMng = null;
		}

		if ( m_OtherPlayerMng != null )
		{
			m_OtherPlayerMng.Dispose();
			m_OtherPlayerMng = null;
		}

        if (m_FriendMng != null)
        {
            m_FriendMng.Dispose();
            m_FriendMng = null;
        }

		if ( m_AccessMng != null )
		{
			m_AccessMng.Dispose();
			m_AccessMng = null;
		}

		if ( m_ColosseumDataMng != null )
		{
			m_ColosseumDataMng.Dispose();
			m_ColosseumDataMng = null;
		}

		if ( m_BattleResultMng != null )
		{
			m_BattleResultMng.Dispose();
			m_BattleResultMng = null;
		}

		// activity plugins
		if ( m_Plugin != null )
		{
			m_Plugin.Dispose();
			m_Plugin = null;
		}

		// virtual versus
		if ( m_VirtaulServerInfo != null )
		{
			m_VirtaulServerInfo.Dispose();
			m_VirtaulServerInfo = null;
		}

		// zombie merge 
		if ( m_ZombieMergeInfo != null )
		{
			m_ZombieMergeInfo.Dispose();
			m_ZombieMergeInfo = null;
		}

		// tutorial
		if ( m_TutorialMng != null )
		{
			m_TutorialMng.Dispose();
			m_TutorialMng = null;
		}

		// quest manager.
		if ( m_QuestMng != null )
		{
			m_QuestMng.Dispose();
			m_QuestMng = null;
		}

		// mission
		if ( m_MissionInfo != null )
		{
			m_MissionInfo.Dispose();
			m_MissionInfo = null;
		}

		// hunt info
		if ( m_HuntInfo != null )
		{
			m_HuntInfo.Dispose();
			m_HuntInfo = null;
		}

		// player info
		if ( m_PlayerInfo != null )
		{
			m_PlayerInfo.Dispose();
			m_PlayerInfo = null;
		}

		// MultiPlayInfo is released last, even though it was created last in Init.
		if ( m_MultiPlayInfo != null )
		{
			m_MultiPlayInfo.Dispose();
			m_MultiPlayInfo = null;
		}
	}
	/// <summary>
	/// Sets the pause.
	/// </summary>
	/// <param name="pause">If set to <c>true</c> pause.</param>
	public void SetPause( bool pause )
	{
		// Pausing works by freezing Unity's global time scale, so everything that depends on
		// scaled time stops as well.
		if ( pause )
			Time.timeScale = 0.0f;
		else
			Time.timeScale = 1.0f;
		m_Pause = pause;
	}
	//-------------------------------------------
	/// <summary>
	/// Thiss the scene.
	/// </summary>
	/// <returns>The scene.</returns>
	public Type ThisScene<Type>()
	{
		// An unchecked cast of Scene: a Type that Scene is not throws InvalidCastException, while
		// a null Scene gives null for reference types.
		return (Type)( object )Scene;
	}
	//-------------------------------------------
	/// <summary>
	/// Gets the cnt value info.
	/// </summary>
	/// <param name="valueInfo">Value info.</param>
	/// <param name="now">Now.</param>
	/// <param name="max">Max.</param>
	/// <param name="errorMes">Error mes.</param>
	public void GetCntValueInfo( int itemTemplateId, ServerDefine valueInfo, ref int now, ref int max, ref string errorMes )
	{
		// Rows are indexed by the ServerDefine value, so the row order must match the enum order;
		// the Item row is a placeholder because items are handled separately below.
		int[][] cntValueInfo = new int[][]{ 
			new int[]{ 0, 0 },																				// EItem
			new int[]{ Inst.PlayerInfo.Card.Num, Inst.PlayerInfo.Card.MaxCard },							// EMemory
			new int[]{ Inst.PlayerInfo.Value.ColosseumTicket, 5 },											// EColosseumTicket
			new int[]{ Inst.PlayerInfo.Value.FreeHuntTicket, 5 },											// EFreeHuntTicket
			new int[]{ Inst.PlayerInfo.Value.HuntTicket, 5 },												// EHuntTicket
			new int[]{ Inst.PlayerInfo.Value.SpecialHuntTicket, 99 },										// ESpecialHuntTicket
			new int[]{ Inst.PlayerInfo.Value.GP, 999999 } };												// EGp
		
		// error mes
		string[] errorMesArray  = { 
			"アイテム所持数が所持可能数を超えてしまいます", 
			"カード枚数が所持可能枚数を超えてしまいます", 
			"コロシアムチケット所持可能枚数を超えてしまいます", 
			"フリ－ハントチケット所持可能枚数を超えてしまいます", 
			"ハントチケット所持可能枚数を超えてしまいます", 
			"スペシャルハントチケット所持可能枚数を超えてしまいます",
			"お金が所持可能数を超えてしまいます", };	
		
		if( valueInfo == ServerDefine.ETmPresentType_Item )
		{
			// For items, the cap comes from the item template table rather than the fixed table.
			Tm_item_list itemTemplate = ZALDENEXApp.SharedInstance.ParamManager.GetTmItemList( itemTemplateId );
			now = Inst.PlayerInfo.Value.Item.GetCnt( itemTemplateId );
			max = itemTemplate.count_max;
		}
		else
		{
			// A valueInfo outside the range of the table throws IndexOutOfRangeException.
			now = cntValueInfo[(int)valueInfo][0];
			max = cntValueInfo[(int)valueInfo][1];
		}
		errorMes = errorMesArray[(int)valueInfo];
	}
	//-------------------------------------------
	/// <summary>
	/// Gets the restriction.
	/// </summary>
	/// <returns>The restriction.</returns>
	/// <param name="id">Identifier.</param>
	public int GetRestriction( LevelDefine id )
	{
        Tm_player_restriction_list list = ZALDENEXApp.SharedInstance.ParamManager.GetTmPlayerRestruction(id);
        // int.MinValue stands for "no restriction row", so any level compares as meeting it.
        return list != null ? list.restriction_level : int.MinValue;
	}
	//-------------------------------------------
	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
		// The activity plugin is the only manager updated every frame.
		if ( m_Plugin != null )
			m_Plugin.Update();
	}
}
