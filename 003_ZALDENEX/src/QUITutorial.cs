/*
 * Drives the quest scene's tutorial overlay. Create instantiates the prefab only while the
 * tutorial is unfinished and returns null otherwise. Init caches the order and detail triangle
 * icons and gives the touch prompt a BlinkAnim. Display(true) hides the hints, reads the step from
 * TutorialMng, plays home BGM and opens the current tutorial event, which sets IsEnd when it
 * closes. DispTouchQuest and DispIconOrder hide all hints first, so only the requested one shows.
 */
using UnityEngine;



// チュートリアル管理クラス
public class QUITutorial : MonoBehaviour
{
	private bool							m_Init		= false;
	private bool							m_IsEnd		= false;
	private TutorialDefine.ETutorialEvent	m_TutorialStep	= TutorialDefine.ETutorialEvent.eStartMission;
	private GameObject						m_IconOrder;
	private GameObject						m_IconDetail;
	[SerializeField]
	private GameObject						m_TouchQuest;
	[SerializeField]
	private GameObject						TouchQuestVita;

	// ---------------------------------------
	public static QUITutorial Create()
	{
		if( TutorialMng.Inst.IsEnd ){ return null; }
		GameObject prefab = GameObject.Instantiate( MCSceneAssets.Load( "Quest/UI_Tutorial_Quest" ) ) as GameObject;
		QUITutorial obj = prefab.GetComponentInChildren< QUITutorial >();
		// Init is guarded by m_Init, so the later Start call does nothing.
		obj.Init();
		return obj;
	}
	
	public static void CreateFrontIcon(){
		if( TutorialMng.Inst.IsEnd ){ return; }
		
		// The parent is looked up by scene path on every call, and each call adds another icon.
		GameObject parent = GameObject.Find("UIFront/ButtonRoot_Anchor_R/ButtonRoot");
		GameObject icon	  = GameObject.Instantiate( MCSceneAssets.Load("Quest/Icon_Triangle_Quest") ) as GameObject;
		ParentChild.MakeParentChild( parent, icon );
	}

	public void Init()
	{
		if( m_Init == true ){ return; }
		
		m_IsEnd				= false;
		m_TutorialStep		= TutorialDefine.ETutorialEvent.eOpening1;
		
		m_IconOrder			= transform.FindChild( "Icon_Triangle_jutyu" ).gameObject;
		m_IconDetail		= transform.FindChild( "Icon_Triangle_Detail" ).gameObject;
		
		m_TouchQuest.AddComponent<BlinkAnim>();
				
		Invalid();
		m_Init				= true;
	}

	public void Invalid()
	{
		m_IconOrder.SetActive( false );
		m_IconDetail.SetActive( false );
		m_TouchQuest.SetActive( false );
	}

	public void Display( bool disp )
	{
		if( disp == true )
		{
			Invalid();
			m_TutorialStep	= (TutorialDefine.ETutorialEvent)TutorialMng.Inst.Mission.TutorialStep;
			m_IsEnd			= false;
			SoundMng.Inst.BGM.PlayHome();
			StartEvent( delegate(){ m_IsEnd = true; } );
		}
		else
		{
			m_IsEnd	= true;
		}
	}

	public void DispTouchQuest( bool disp )
	{
		Invalid();
		m_IconDetail.SetActive( disp );
		m_TouchQuest.SetActive( disp );
	}

	public void DispIconOrder( bool disp )
	{
		Invalid();
		m_IconOrder .SetActive( disp );
	}

	public bool IsEnd()
	{
		return m_IsEnd;
	}


	// ---------------------------------------
	private void Start()
	{
		Init();
	}
	
	private void Update()
	{
		
	}

	private void StartEvent( System.Action didEnd )
	{
		// The event ID is read before SetNextEvent advances the tutorial, so the event opened is
		// the current one.
		if( didEnd != null ){ EventStage.Inst.DidClose += didEnd; }
		EventStage.Inst.Open( GameMng.Inst.TutorialMng.GetTutorialEventId( 0 ), EventStage.ECloseMode.eAuto, UILabel.Effect.None );
		GameMng.Inst.TutorialMng.SetNextEvent();
	}

	private void Dump()
	{
		string s = string.Empty;
		s += "IsEnd        : " + m_IsEnd + "\n";
		s += "EventID      : " + GameMng.Inst.TutorialMng.GetTutorialEventId( 0 ).ToString("x8") + "\n";
		s += "TutorialStep : " + m_TutorialStep;
	}
}
