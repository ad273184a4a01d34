/*
 * Shows the main quest list as three tabbed displays: occurring normal quests, occurring special
 * quests and a paged list of replayable quests. Init stores the manager, caches the tab buttons'
 * scale components, builds the per-display arrays from serialized fields and fills all three
 * lists, so it must run before Valid or any refresh. Buttons for displays 0 and 1 are instantiated
 * and destroyed on every rebuild. Display 2 buttons come from a UIListItemPool and are handed back
 * to it, and reusable prev and next buttons page through a QuestReplayList. m_Disp selects the
 * enabled panel and the tab look, and Invalid and Valid hide and show the list by moving it.
 */
using UnityEngine;

using System;
using System.Collections;


public class QUIList : MonoBehaviour {

	/// <summary>
	/// The values double as indexes into the per-display arrays, so their order must match the
	/// arrays filled in Init.
	/// </summary>
	private enum EDisp {
		eQuest = 0,
		eSpecial,
		eCleared,

		eMax,
	}

	private bool m_Init = false;
	
	/// <summary>
	/// Position of the quest panel taken in Init; each rebuild puts the rebuilt panel back there.
	/// </summary>
	private Vector3 m_ListBasePos = Vector3.zero;

	[SerializeField]
	private LocalizeObject _PanelPrefab;	// UIQuest_Panel.prefab

	[SerializeField]
	private QUIListMove _MovePrefab;

	[SerializeField]
	private GameObject Button_quest_off;

	[SerializeField]
	private GameObject Button_quest_on;

	[SerializeField]
	private GameObject Button_special_off;

	[SerializeField]
	private GameObject Button_special_on;

	[SerializeField]
	private GameObject Button_cleared_off;

	[SerializeField]
	private GameObject Button_cleared_on;

	[SerializeField]
	private GameObject BtnSpecialOffQmark2;

	[SerializeField]
	private GameObject BtnSpecialOnQmark2;

	

	[SerializeField]
	private GameObject Quest_List_Quest;

	[SerializeField]
	private GameObject Quest_List_Special;

	[SerializeField]
	private GameObject Quest_List_Cleared;

	[SerializeField]
	private GameObject Quest_Grid;

	[SerializeField]
	private GameObject Special_Grid;

	[SerializeField]
	private GameObject Cleared_Grid;

	[SerializeField]
	private UIPSP2TabSwitch QuestTabButton;


	private QUIMng	m_Manager;

	// ドラッグできるパネル
	private UIDraggablePanel[] m_ListBase;
	private GameObject      [] m_ListBaseGrid;
	private UIGrid          [] m_ListBaseGridUI;
	// ボタン
	private ArrayList[] m_ListBtn;

	/// <summary>
	/// Paging buttons for the replay display, created on first need and kept under its grid; they
	/// are not in m_ListBtn, so a rebuild never hands them to the pool.
	/// </summary>
	private QUIListMove m_movePrev;
	private QUIListMove m_moveNext;

	// 表示中のディスプレイ
	private EDisp m_Disp = EDisp.eQuest;

	/// <summary>
	/// Added in Init and used only for replay buttons.
	/// </summary>
	UIListItemPool m_listItemPool;

	

	/// <summary>
	/// The replay list last passed to CreateReplayList; OnNext and OnPrev change its Index and
	/// rebuild from it.
	/// </summary>
	QuestReplayList m_ReplayList;
	
	private UIButtonScale m_BtnQuestOff_Scale;
	private UIButtonScale m_BtnQuestOn_Scale;
	private UIButtonScale m_BtnSpecialOff_Scale;
	private UIButtonScale m_BtnSpecialOn_Scale;
	private UIButtonScale m_BtnClearedOff_Scale;
	private UIButtonScale m_BtnClearedOn_Scale;

	/// <summary>
	/// Local position the list had when Init ran; Invalid moves the list back there.
	/// </summary>
	private Vector3 m_InvalidPos = Vector3.zero;
	
	//------------------------------------------------------------------------------
	//
	//  コンストラクタ・マネージャー設定
	//
	//------------------------------------------------------------------------------

	public void Init(QUIMng manager)
	{
		// The three displays map to the serialized list objects and grids in the order quest,
		// special, cleared.
		if(m_Init)	return;
		
		m_Manager = manager;

		m_InvalidPos = this.transform.localPosition;

		m_BtnQuestOff_Scale   = Button_quest_off.GetComponent<UIButtonScale>();
		m_BtnQuestOn_Scale    = Button_quest_on.GetComponent<UIButtonScale>();
		m_BtnSpecialOff_Scale = Button_special_off.GetComponent<UIButtonScale>();
		m_BtnSpecialOn_Scale  = Button_special_on.GetComponent<UIButtonScale>();
		m_BtnClearedOff_Scale = Button_cleared_off.GetComponent<UIButtonScale>();
		m_BtnClearedOn_Scale  = Button_cleared_on.GetComponent<UIButtonScale>();

		m_ListBase    = new UIDraggablePanel[3];
		m_ListBaseGrid = new GameObject[3];
		m_ListBaseGridUI = new UIGrid[3];
		m_ListBtn     = new ArrayList[3];

		m_ListBase[ 0 ] = Quest_List_Quest.GetComponent<UIDraggablePanel>();
		m_ListBase[ 1 ] = Quest_List_Special.GetComponent<UIDraggablePanel>();
		m_ListBase[ 2 ] = Quest_List_Cleared.GetComponent<UIDraggablePanel>();

		m_ListBaseGrid[ 0 ] = Quest_Grid;
		m_ListBaseGrid[ 1 ] = Special_Grid;
		m_ListBaseGrid[ 2 ] = Cleared_Grid;

		for( int i=0; i<m_ListBase.Length; ++i ){
			m_ListBaseGridUI[ i ] = m_ListBaseGrid[ i ].GetComponent<UIGrid>();
			m_ListBtn[ i ] = new ArrayList();
		}

		m_ListBasePos  = m_ListBase[ 0 ].transform.localPosition;
		
		// The pool must exist before CreateLists, because the replay display builds its buttons
		// through it.
		this.m_listItemPool = this.gameObject.AddComponent<UIListItemPool>();	

		CreateLists( true );

		this.m_Init = true;
	}
	/// <summary>
	/// Hides the list by moving it back to its Init position rather than deactivating it.
	/// </summary>
	public void Invalid()
	{
		this.transform.localPosition = m_InvalidPos;
	}
	public void Valid( bool remake, bool dispReset=false )
	{
		if( dispReset ){
			this.m_Disp = EDisp.eQuest;
		}

        this.transform.localPosition = new Vector3( 0f, 0f, 0f );
        
        // With remake false the buttons are kept and only the panels and tabs are refreshed.
        if(remake == true) {
			CreateLists( false );
			this.Reposition();
		}
		
		UpdateList( remake );
		// Runs after UpdateList so that, while the tutorial is unfinished, its tab state replaces
		// the one UpdateTab just set.
		SetTutorial();
	}

	// ボタン群作成
	private void CreateLists( bool isInit )
	{
		CreateList( 0, QuestMng.Inst.QuestInfoMng.GetOccurQuestIDAry( false ) );
		CreateList( 1, QuestMng.Inst.QuestInfoMng.GetOccurQuestIDAry( true ) );
		// The replay display is paged, so it takes the whole QuestReplayList instead of an ID
		// list.
		CreateReplayList( 2, QuestMng.Inst.QuestInfoMng.GetReplayList() );

		UpdateList( true, isInit );
	}

	// リプレイ登場リスト作成
	void CreateReplayList( int disp, QuestReplayList replayList )
	{
		System.GC.Collect(1);

		this.m_ReplayList = replayList;

		// 項目数が変わる可能性がある影響
		this.m_ListBaseGridUI[disp].maxPerLine = 0;

		// The paging buttons are hidden first and shown again below only when there is a page in
		// that direction.
		if( this.m_movePrev != null ){
			this.m_movePrev.gameObject.SetActive( false );
		}

		if( this.m_moveNext != null ){
			this.m_moveNext.gameObject.SetActive( false );
		}

		// Pooled buttons go back to the pool instead of being destroyed, and the list is cleared
		// so they are not disposed twice.
		foreach( GameObject btn in m_ListBtn[disp] ) {
			this.m_listItemPool.Dispose( btn.GetComponent<IListItemPool>() );
		}
		m_ListBtn[ disp ].Clear();

		m_ListBase[ disp ].transform.localPosition = m_ListBasePos;

		// 前へ
		if( replayList.isPrev )
		{
			// The prev button is created once, parented to the replay grid and hooked to OnPrev;
			// later rebuilds reuse it.
			if( m_movePrev == null ){
				m_movePrev = UnityEngine.GameObject.Instantiate( this._MovePrefab ) as QUIListMove;
				ParentChild.MakeParentChild(this.m_ListBaseGrid[disp], m_movePrev.gameObject);
				m_movePrev.DidClick = this.OnPrev;
			}

			m_movePrev.gameObject.SetActive( true ); 
			m_movePrev.Init( QUIListMove.EType.Prev, 25 );
		}
		// リスト
		foreach( QuestInfo questInfo in replayList.ToArray( replayList.Index ) ) {
			// Only the quests on the page at replayList.Index are added, between the prev and next
			// buttons.
			this.AddForReplay( questInfo );
		}  

		// 後へ
		if( replayList.isNext )
		{
			if( m_moveNext == null ){
				m_moveNext = UnityEngine.GameObject.Instantiate( this._MovePrefab ) as QUIListMove;
				ParentChild.MakeParentChild(this.m_ListBaseGrid[disp], m_moveNext.gameObject);
				m_moveNext.DidClick = this.OnNext;
			}

			m_moveNext.gameObject.SetActive( true ); 
			m_moveNext.Init( QUIListMove.EType.Next, 25 );
		}



		this.m_ListBaseGridUI[disp].sorted = true;
		this.m_ListBaseGridUI[disp].Reposition();

		// Called here as well because OnNext and OnPrev rebuild this display without going through
		// CreateLists.
		UpdateList( true );
	}

	void OnNext()
	{
		// Returns without any change when the list reports no next page.
		if( !this.m_ReplayList.isNext ){
			return ;
		}

		// Moves one page forward, e.g. Index 0 becomes 1, then rebuilds display 2 from the same
		// list.
		++this.m_ReplayList.Index;

		CreateReplayList( 2, this.m_ReplayList );
	}

	void OnPrev()
	{
		if( !this.m_ReplayList.isPrev ){
			return ;
		}

		--this.m_ReplayList.Index;

		CreateReplayList( 2, this.m_ReplayList );
	}

	// リスト作成
	private void CreateList( int disp, ArrayList qstIDList ) 
	{
		// Old buttons are detached and deactivated before Destroy, which waits until the end of
		// the frame, so the grid reposition below no longer counts them.
		foreach(GameObject btn in m_ListBtn[ disp ]) {
			btn.transform.parent = null;
			btn.SetActive( false );
			UnityEngine.GameObject.Destroy( btn );
		}
		m_ListBtn[ disp ].Clear();

		System.GC.Collect(2);
		
		m_ListBase[ disp ].transform.localPosition = m_ListBasePos;

		// All buttons go on one line; this count can exceed the number of buttons, because Add
		// skips limited quests.
		m_ListBaseGridUI[ disp ].maxPerLine = qstIDList.Count;
		
		foreach( int id in qstIDList ){
			this.Add( disp, id );
		}

		m_ListBaseGridUI[ disp ].sorted = true;
		m_ListBaseGridUI[ disp ].Reposition();		
	}
	
	//リストを更新
	private void UpdateList( bool remake, bool isInit=false )
	{
		// Example: with m_Disp eSpecial only panel 1 is enabled and its buttons get
		// UpdateState(true), while panels 0 and 2 and their buttons are disabled.
		System.GC.Collect(1);
		
		for( int disp=0; disp<3; ++disp )
        {
            bool bDisp = ( disp == (int)m_Disp );

            m_ListBase[ disp ].enabled = bDisp;
            m_ListBase[ disp ].GetComponent<UIPanel>().enabled = bDisp;
            
            foreach( GameObject btn in m_ListBtn[ disp ] ) {
                btn.GetComponent<QUIListBtn>().UpdateState(bDisp);
            }
        }
		UpdateTab();
		
		if(remake == true) {
			Reposition();
		}
		m_Manager.UIFrontSetQmark( false );
	}
	
	// キューに入っているボタンの並び替え
	private void Reposition() {
		// Each panel's drag position is reset, its grid is told to reposition, and the panel is
		// placed at (0, 0, -5).
		for( int disp=0; disp<(int)EDisp.eMax; ++disp )
		{
			m_ListBase[ disp ].GetComponent<UIDraggablePanel>().ResetPosition();
			
			UIGrid tmpGrid = m_ListBase[ disp ].GetComponentInChildren<UIGrid>();
			
			if( tmpGrid != null ){
				tmpGrid.repositionNow = true;
			}
			
			m_ListBase[ disp ].transform.localPosition = new Vector3( 0f, 0f, -5f );
		}
    }
	
	// 追加
	private void Add( int disp, int qstId ) 
	{
		// Looks the ID up in QuestInfoMng and forwards to the QuestInfo overload.
		Add( disp, QuestInfoMng.Inst.GetQuestInfo( qstId ) );
	}

	private void Add( int disp, QuestInfo info )
	{
		// 項目作成
		if( info.isLimitedQuest ){
			// Limited quests are skipped here; QUILimitList is the list that takes only those.
			return ;
		}

		GameObject obj = UnityEngine.GameObject.Instantiate( this._PanelPrefab.Object ) as GameObject;
		ParentChild.MakeParentChild(this.m_ListBaseGrid[disp], obj);
		
		QUIListBtn btn = obj.GetComponent<QUIListBtn>();
		// クエスト連携
		btn.Init( m_Manager, info );		

		// リストに追加
		m_ListBtn[ disp ].Add( obj );
	}

	private void AddForReplay( QuestInfo info )
	{
		// 項目作成
		if( info.isLimitedQuest ){
			return ;
		}

		const int Disp = 2;//replay

		// The item comes from the pool for the panel prefab under the replay grid, and the cast
		// expects it to be a QUIListBtn.
		QUIListBtn btn = this.m_listItemPool.Create( this._PanelPrefab.Object, this.m_ListBaseGrid[Disp] ) as QUIListBtn;
		// クエスト連携
		btn.Init( m_Manager, info );		

		// リストに追加
		m_ListBtn[ Disp ].Add( btn.gameObject );
	}
	
	/// <summary>
	/// Each tab setter stores the new display and refreshes with remake, which also repositions
	/// every panel.
	/// </summary>
	private void SetQuest()
	{
		this.m_Disp = EDisp.eQuest;
		UpdateList( true );
	}
	
	private void SetSpecial()
	{
		this.m_Disp = EDisp.eSpecial;
		UpdateList( true );
	}
	
	private void SetCleared()
	{
		this.m_Disp = EDisp.eCleared;
		UpdateList( true );
	}


	private void UpdateTab()
	{
		switch( this.m_Disp )
		{
		case EDisp.eQuest:		// クエスト
			this.SetQuestBtn( true );
			this.SetSpecialBtn( false );
			this.SetClearedBtn( false );

			// Scale animations stop on the three buttons being hidden, here the off quest tab and
			// the on special and cleared tabs.
			this.m_BtnQuestOff_Scale.Stop();
			this.m_BtnSpecialOn_Scale.Stop();
			this.m_BtnClearedOn_Scale.Stop(); 
			break;

		case EDisp.eSpecial:		// 特別
			this.SetQuestBtn( false ); 
			this.SetSpecialBtn( true );
			this.SetClearedBtn( false );

			this.m_BtnQuestOn_Scale.Stop();
			this.m_BtnSpecialOff_Scale.Stop();
			this.m_BtnClearedOn_Scale.Stop();
			break;

		case EDisp.eCleared:		// クリア済み
			this.SetQuestBtn( false );
			this.SetSpecialBtn( false );
			this.SetClearedBtn( true );

			this.m_BtnQuestOn_Scale.Stop();
			this.m_BtnSpecialOn_Scale.Stop(); 
			this.m_BtnClearedOff_Scale.Stop();
			break;
		}
	}
	
	private void SetTutorial()
	{
		// Once the tutorial is over this does nothing, and the tabs keep the state UpdateTab gave
		// them.
		if( TutorialMng.Inst.IsEnd )	return;
		
		this.SetQuestBtn( false );
		this.SetSpecialBtn( false );
		this.SetClearedBtn( false );
		
		this.m_BtnQuestOn_Scale.Stop();
		this.m_BtnSpecialOn_Scale.Stop();
		this.m_BtnClearedOff_Scale.Stop();
		
		// Each of the six tab buttons has its UIButton disabled, so no tab can be switched during
		// the tutorial.
		Button_quest_off.GetComponent<UIButton>().isEnabled = false;
		Button_quest_on.GetComponent<UIButton>().isEnabled = false;
		Button_special_off.GetComponent<UIButton>().isEnabled = false;
		Button_special_on.GetComponent<UIButton>().isEnabled = false;
		Button_cleared_off.GetComponent<UIButton>().isEnabled = false;
		Button_cleared_on.GetComponent<UIButton>().isEnabled = false;
	}
	
	private void SetQuestBtn( bool disp )
	{
		Button_quest_on.SetActive( disp );
		Button_quest_off.SetActive( !disp );
	}
	
	private void SetSpecialBtn( bool disp )
	{
		Button_special_on.SetActive( disp );
		Button_special_off.SetActive( !disp );
		
		// The special tab's question marks are recomputed every time this tab is set.
		SetQmark();
	}
	
	private void SetQmark()
	{
		BtnSpecialOnQmark2 .SetActive( false );
		BtnSpecialOffQmark2.SetActive( false );
		
		ArrayList allQuest = QuestInfoMng.Inst.GetAllQuestAry();

		for( int i=0; i<allQuest.Count; ++i ){
			QuestInfo _qst = (QuestInfo)allQuest[ i ];

			// Both question marks are shown once a special quest is found in the occur state; the
			// loop stops at the first match, and with none both stay hidden.
			if( _qst.QuestState == QuestDefine.EState.eOccur &&
				_qst.IsSpecial ) {
				BtnSpecialOnQmark2 .SetActive( true );
				BtnSpecialOffQmark2.SetActive( true );
				break;
			}
		}
	}
	
	private void SetClearedBtn( bool disp )
	{
		Button_cleared_on.SetActive( disp );
		Button_cleared_off.SetActive( !disp );
	}

	// 文字列取得
	private string GetName( int iDisp, QuestInfo questInfo )
	{
		// For the quest and special displays the key is a two-digit state rank followed by a
		// five-digit ID; a state not listed keeps rank 0.
		int stateSort = 0;

		EDisp disp = (EDisp)iDisp;

		string retStr = string.Empty;
		
		switch( disp )
		{
		case EDisp.eQuest:
		case EDisp.eSpecial:
			switch( questInfo.QuestState )
			{
			case QuestDefine.EState.eClear:	
				stateSort = 0;
				break;

			case QuestDefine.EState.eExec:
				stateSort = 1;
				break;
			
			case QuestDefine.EState.eFailed:
				stateSort = 2;
				break;
			case QuestDefine.EState.eTimerOver:
				stateSort = 3;
				break;
			case QuestDefine.EState.eOccur:
			case QuestDefine.EState.eCheck:
				stateSort = 4;
				break;
			case QuestDefine.EState.eComplete:
				stateSort = 5;
				break;
			}
			
			// Example: an executing quest with ID 42 gives 01 plus 00042, that is 0100042, so keys
			// order by state first and then by ID.
			retStr = stateSort.ToString( "00" ) + questInfo.ID.ToString( "00000" );

			break;
			
		case EDisp.eCleared:
			// 新しいのが上に来るようにする.
			retStr = ( ulong.MaxValue - questInfo.StartDate ).ToString( "0000000000000000" );
			break;
		}

		return retStr; 
	}

	//------------------------------------------------------------------------------
	//
	//  ボタンコールバック
	//
	//------------------------------------------------------------------------------

	// クエストリストを開く
	private void BtnQuest() {
		SetQuest();
	}

	// スペシャルクエスト一覧を開く
	private void BtnSpecial() {
		SetSpecial();
	}

	// クリア済み一覧を開く
	private void BtnCleared() {
		SetCleared();
	}

	/// <summary>
	/// Only empties the lists; the button objects are not destroyed here.
	/// </summary>
	void OnDestroy()
	{
		for( int disp=0; disp<(int)EDisp.eMax; ++disp )
		{
			m_ListBtn[ disp ].Clear();
		}
	}
}
