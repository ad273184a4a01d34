/*
 * Builds two scrolling button lists of limited quests inside an instantiated prefab and switches
 * between them: one for occurring quests and one for replayable quests. Open instantiates the
 * prefab. Init must then be called once: it looks up child objects by path, allocates the
 * per-display arrays and fills both lists. The other methods index those arrays, so they rely on
 * Init having run. Index 0 of every array is the quest display and index 1 the cleared display,
 * matching EDisp. m_Disp decides which panel is enabled and which tab buttons show, and the off
 * tab buttons are wired by name to BtnQuest and BtnCleared, which change it.
 */
using System;
using System.Collections;
using UnityEngine;

public class QUILimitList : QUIBase {

	// ディスプレイの種類
	public enum EDisp {
		eQuest = 0,
		eCleared,

		eMax,
	}

	/// <summary>
	/// Makes Init run only once; later calls return at once, so a different manager or display
	/// passed to them is ignored.
	/// </summary>
	private bool m_Init = false;

	/// <summary>
	/// Local position of the quest panel captured in Init; CreateList puts each panel back there
	/// before refilling it.
	/// </summary>
	private Vector3 m_ListBasePos = Vector3.zero;

	private QUIMng	m_Manager;

	// ドラッグできるパネル
	private UIDraggablePanel[] m_ListBase;
	private GameObject      [] m_ListBaseGrid;
	private UIGrid          [] m_ListBaseGridUI;
	// ボタン
	private ArrayList[] m_ListBtn;

	// 表示中のディスプレイ
	private EDisp m_Disp = EDisp.eQuest;

	private GameObject m_BtnQuestOff;
	private GameObject m_BtnQuestOn;
	private GameObject m_BtnClearedOff;
	private GameObject m_BtnClearedOn;

	private UIButtonScale m_BtnQuestOff_Scale;
	private UIButtonScale m_BtnQuestOn_Scale;
	private UIButtonScale m_BtnClearedOff_Scale;
	private UIButtonScale m_BtnClearedOn_Scale;

	[SerializeField]
	private UIPSP2TabSwitch[] QuestTabButtons;
	static public QUILimitList Open() {
		GameObject obj = GameObject.Instantiate(MCSceneAssets.Load("Quest/UIQuest_Limited")) as GameObject;

		QUILimitList ret = obj.GetComponent<QUILimitList>();
		
		return ret;
	}

	/// <summary>
	/// False before Init has allocated the lists or when every list is empty; true as soon as one
	/// display holds a button.
	/// </summary>
	public bool isValidList
	{
		get{
			if(m_ListBtn == null)	return	false;
			foreach(ArrayList _list in m_ListBtn)
			{
				if(_list.Count > 0) return true;
			}
			return false;
		}
	}

    //------------------------------------------------------------------------------
    //
    //  コンストラクタ・マネージャー設定
    //
    //------------------------------------------------------------------------------

	public void Init(QUIMng manager, EDisp disp, bool dispReset=false)
	{
		if(m_Init)	return;

		m_Manager = manager;
		m_Disp = disp;

		// These paths are fixed, so moving or renaming the objects in the prefab breaks the lookup
		// here.
		m_BtnQuestOff     = this.transform.FindChild("Anchor/Panel/UILimitList/SELDs_List_Limited/Image Button_L_quest_off").gameObject;
		m_BtnQuestOn      = this.transform.FindChild("Anchor/Panel/UILimitList/SELDs_List_Limited/Image Button_L_quest_on").gameObject;
		m_BtnClearedOff   = this.transform.FindChild("Anchor/Panel/UILimitList/SELDs_List_Limited/Image Button_L_cleared_off").gameObject;
		m_BtnClearedOn    = this.transform.FindChild("Anchor/Panel/UILimitList/SELDs_List_Limited/Image Button_L_cleared_on").gameObject;

		// Only the off buttons get handlers, so only a tab that is not currently shown reacts to a
		// tap.
		UtilBtn.AttachBtnMes( m_BtnQuestOff, this.gameObject, "BtnQuest" );
		UtilBtn.AttachBtnMes( m_BtnClearedOff, this.gameObject, "BtnCleared" );

		m_BtnQuestOff_Scale   = m_BtnQuestOff.GetComponent<UIButtonScale>();
		m_BtnQuestOn_Scale    = m_BtnQuestOn.GetComponent<UIButtonScale>();
		m_BtnClearedOff_Scale = m_BtnClearedOff.GetComponent<UIButtonScale>();
		m_BtnClearedOn_Scale  = m_BtnClearedOn.GetComponent<UIButtonScale>();

		m_ListBase    = new UIDraggablePanel[2];
		m_ListBaseGrid = new GameObject[2];
		m_ListBaseGridUI = new UIGrid[2];
		m_ListBtn     = new ArrayList[2];

		m_ListBase[ 0 ] = this.transform.FindChild("Anchor/Panel/UILimitList/SELDs_List_Limited/Quest_List_Quest").gameObject.GetComponent<UIDraggablePanel>();
		m_ListBase[ 1 ] = this.transform.FindChild("Anchor/Panel/UILimitList/SELDs_List_Limited/Quest_List_Cleared").gameObject.GetComponent<UIDraggablePanel>();

		UIScrollBar _sub_scrollbar = this.transform.FindChild("Anchor/Panel/UILimitList/SELDs_List_Limited/Scroll Bar").gameObject.GetComponent<UIScrollBar>();

		for( int _disp=0; _disp<2; ++_disp )
		{
			m_ListBaseGrid[_disp] = m_ListBase[_disp].transform.FindChild("Quest_List_Grid").gameObject;

			m_ListBaseGridUI[_disp] = m_ListBaseGrid[_disp].GetComponent<UIGrid>();

			m_ListBtn[_disp] = new ArrayList();

			// Both panels share one scroll bar, and each panel needs a child named Quest_List_Grid
			// carrying a UIGrid.
			m_ListBase[ _disp ].verticalScrollBar = _sub_scrollbar;
		}

		m_ListBasePos = m_ListBase[ 0 ].transform.localPosition;
		
		// Filling the lists calls UpdateList, which uses m_Manager, so the manager must be stored
		// before this line.
		CreateLists( true );
		
		m_Init = true;
	}

	private void CreateList( int disp, ArrayList qstIDList )
	{
		// Each old button is detached and deactivated first, because Destroy only takes effect at
		// the end of the frame and the grid reposition below would otherwise still count it.
		foreach(GameObject btn in m_ListBtn[ disp ]) {
			btn.transform.parent = null;
			btn.SetActive( false );
			UnityEngine.GameObject.Destroy( btn );
		}
		m_ListBtn[ disp ].Clear();

		System.GC.Collect(2);

		m_ListBase[ disp ].transform.localPosition = m_ListBasePos;
		
		// All IDs go on one line, e.g. 5 IDs give maxPerLine 5; Add may skip IDs, so the real
		// number of buttons can be smaller.
		m_ListBaseGridUI[ disp ].maxPerLine = qstIDList.Count;

		foreach( int id in qstIDList ){
			this.Add( disp, id );
			// Every button is put in the hidden state as it is added; UpdateList later enables
			// only the display in m_Disp.
			SetDispListItem( disp, false );
		}

		m_ListBaseGridUI[ disp ].sorted = true;
		m_ListBaseGridUI[ disp ].Reposition();

        System.GC.Collect(1);
	}

	private void CreateLists( bool isInit )
	{
		CreateList( 0, QuestMng.Inst.QuestInfoMng.GetOccurQuestIDAry( false ) );
		CreateList( 1, QuestMng.Inst.QuestInfoMng.GetReplayQuestIDAry() );

		UpdateList( true, isInit );
	}

	//リストを更新
	private void UpdateList( bool remake, bool IsInit=false )
	{
		// Example: with m_Disp eCleared, panel 0 and its buttons are disabled and panel 1 enabled.
		for( int disp=0; disp<2; ++disp )
		{
			bool bDisp = ( disp == (int)m_Disp );

			SetDispListItem( disp, bDisp );
		}
		
		UpdateTab();

		if(remake == true) {
			Reposition();
		}
		// The manager's question mark is set to true and then to false, in that order.
		m_Manager.UIFrontSetQmark( true );
		m_Manager.UIFrontSetQmark( false );
	}
	
	// リスト表示
	private void SetDispListItem( int dispIdx, bool bDisp )
	{
		m_ListBase[ dispIdx ].enabled = bDisp;
		m_ListBase[ dispIdx ].GetComponent<UIPanel>().enabled = bDisp;		

		foreach( GameObject btn in m_ListBtn[ dispIdx ] ) {
			btn.GetComponent<QUIListBtn>().UpdateState(bDisp);
		}
	}
	
	// キューに入っているボタンの並び替え
	private void Reposition() {
		for( int disp=0; disp<(int)EDisp.eMax; ++disp )
		{
			UIGrid tmpGrid = m_ListBase[ disp ].GetComponentInChildren<UIGrid>();
			
			if( tmpGrid != null ){
				tmpGrid.repositionNow = true;
			}
			
			m_ListBase[ disp ].ResetPosition();
			
			// After the reset the panel is placed at (0, 0, -5), replacing the base position
			// CreateList set.
			m_ListBase[ disp ].transform.localPosition = new Vector3( 0f, 0f, -5f );
		}
	}
	
	// 追加
	private void Add( int disp, int qstId ) 
	{
		// 項目作成
		QuestInfo questInfo = QuestInfoMng.Inst.GetQuestInfo( qstId );
		// Only limited quests get a button here.
		if( !questInfo.isLimitedQuest ){
			return ;
		}

		// A quest whose order term has ended and that is not active is removed from QuestInfoMng
		// and gets no button.
		if( questInfo.GetOrderTerm().isEnd && !questInfo.isActive ){
			// この分岐に入ったクエストは全てロジックバグの可能性が高い
			QuestInfoMng.Inst.RemoveQuest( questInfo );
			return ;
		}

		GameObject obj = UnityEngine.GameObject.Instantiate( m_Manager.QUEST_LIST_BTN ) as GameObject;
		ParentChild.MakeParentChild(this.m_ListBaseGrid[disp], obj);
		
		QUIListBtn btn = obj.GetComponent<QUIListBtn>();
		// クエスト連携
		btn.Init( m_Manager, questInfo );		

		// リストに追加
		m_ListBtn[ disp ].Add( obj );
	}

	private void UpdateTab()
	{
		switch( this.m_Disp )
		{
		case EDisp.eQuest:		// クエスト
			this.SetQuestBtn( true );
			this.SetClearedBtn( false );

			// Scale animations stop on the two buttons being hidden, here the off quest tab and
			// the on cleared tab.
			this.m_BtnQuestOff_Scale.Stop();
			this.m_BtnClearedOn_Scale.Stop(); 
			break;

		case EDisp.eCleared:		// クリア済み
			this.SetQuestBtn( false );
			this.SetClearedBtn( true );

			this.m_BtnQuestOn_Scale.Stop();
			this.m_BtnClearedOff_Scale.Stop();
			break;
		}
	}

	private void SetQuestBtn( bool disp )
	{
		this.m_BtnQuestOn.SetActive( disp );
		this.m_BtnQuestOff.SetActive( !disp );
	}

	private void SetClearedBtn( bool disp )
	{
		this.m_BtnClearedOn.SetActive( disp );
		this.m_BtnClearedOff.SetActive( !disp );
	}

	//invalid時にタブ状態をリセットしているため
	//有効化時にリストをリセット
	public void Valid( bool remake )
	{
		// m_Disp is reset before CreateLists so that its UpdateList shows the quest tab; without
		// remake the buttons are kept and only panels and tabs are refreshed after activation.
		if( remake ){
			this.m_Disp = EDisp.eQuest;
			
			CreateLists( false );
			Reposition();
		}
		
		base.gameObject.SetActive( true );
		
		UpdateList( remake );
	}

	public int GetDispMode()
	{
		return (int)m_Disp;
	}

	//リストスケール回りが保留中のときにスケールがバグるため
	//Quest_Panelのオフ化で不可視になる際にスケールをリセットする.
	public void ResetTweenScale()
	{
		// Each active TweenScale found below this object gets its transform's scale set back to
		// one; the tweens themselves are not stopped.
		TweenScale[] _tween_list = this.GetComponentsInChildren<TweenScale>();
		foreach( TweenScale _tween in _tween_list )
		{
			_tween.transform.localScale = Vector3.one;
		}
	}

	private void BtnQuest()
	{
		this.m_Disp = EDisp.eQuest;
		this.UpdateList( true );
	}

	private void BtnCleared()
	{
		this.m_Disp = EDisp.eCleared;
		this.UpdateList( true );
	}
}
