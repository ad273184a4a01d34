/*
 * Holds and connects the mission screen's UI pieces: windows, 3D buttons, room background, info
 * bar, footer, right shortcut, event UI and floor progress. SetWindowObj should run before Init,
 * because Init enables the UIPanel of each of those three objects and skips any that are still
 * null. Init finds the other pieces by scene path or type. It must run before the footer, info bar
 * and shortcut methods, which use those references without null checks. SetHeader creates the
 * floor progress display that the label and quest text methods update.
 */
using UnityEngine;


public class MissionUIManager
{
	public bool isInit{ get; private set; }

	MUIWndMng   m_WndMng = new MUIWndMng();
	public MUIWndMng WndMng{
		get{ return m_WndMng; }
		set{}
	}

	public MUI3DBtnMng  Btn3DMng{ get; private set; }
	public MUIRoomBGMng RoomBGMng{ get; private set; }

	EventStage m_EventStage = null;
	public EventStage    EventStage    { private set{ m_EventStage = value; } get{ return m_EventStage;} }

	public MEventUIMng EventUIMng
	{
		get
		{
			return m_EventUIMng;
		}
		private set
		{
			m_EventUIMng = value;
		}
	}
	MEventUIMng m_EventUIMng = null;

	GameObject  m_SysWin = null;
	GameObject  m_SysWinItem = null;
	GameObject  m_PopupWin = null;
 
	MUIFloorProgress       m_Progress;

	UIFooter m_Footer;
	public bool isFooter{ get; private set; }
	bool		m_FooterLock = false;

	UIInfobar m_InfoBar;
	UIShortCutR m_ShortCutR;

	float	WALK_CANCEL_AFTER_FOOTER = 2.0f;

	//--------------------------------------------------------------------------------
	public MissionUIManager()
	{
		// The footer starts out enabled, so a first SetEnableFooter(true) does nothing.
		isFooter = true;
		isInit   = false;
	}

	//--------------------------------------------------------------------------------
	public void Init( bool isTutorial )
	{
		m_WndMng.Init();
		SetEnable( m_SysWin, true );
		SetEnable( m_SysWinItem, true );
		SetEnable( m_PopupWin,   true );

		// GameObject.Find returns null for a missing path, so a scene without MBG01/Mdl_Btn or
		// UI_Event2D throws here.
		Btn3DMng = GameObject.Find("MBG01/Mdl_Btn").gameObject.AddComponent<MUI3DBtnMng>();
		Btn3DMng.Init();
		
		m_InfoBar = UIInfobar.Attach( GameMng.Inst.ThisScene<SceneMission>().INFO_BAR, GameObject.Find( "UI_MissionVer2/Camera/Panel") );
		m_InfoBar.Init( false );

		// This is assigned with =, so it replaces any earlier fade-end handler. Outside the
		// tutorial, the info bar is refreshed when the fade ends.
		GraphicsMng.Inst.Fade.DidEnd = delegate(){
			if( isTutorial == false )
			{
				m_InfoBar.SetRecent();
			}
		};
		
		m_ShortCutR = GameObject.FindObjectOfType( typeof(UIShortCutR) ) as UIShortCutR;
		m_Footer = GameObject.FindObjectOfType( typeof(UIFooter) ) as UIFooter;
		RoomBGMng= GameObject.FindObjectOfType( typeof(MUIRoomBGMng) ) as MUIRoomBGMng;
		EventUIMng = GameObject.Find("UI_Event2D").gameObject.GetComponent<MEventUIMng>();
		EventUIMng.Init();
		isInit = true;
	}

	//--------------------------------------------------------------------------------
	public void SetWindowObj( GameObject sysWin, GameObject itemWin, GameObject popupWin )
	{
		m_SysWin       = sysWin;
		m_SysWinItem   = itemWin;
		m_PopupWin     = popupWin;
	}

	public void SetHeader()
	{
		UIHeader.Open();

		m_Progress = MUIFloorProgress.Open( GameObject.Find("UI_MissionVer2/Camera").GetComponent<Camera>(), 0 );
	}

	//--------------------------------------------------------------------------------
	public void SetFloorLabel( int floorNum, MissionFloorArea floor )
	{
		if( m_Progress == null )
		{
			return;
		}

		m_Progress.UpdateLabels( floorNum, floor );
	}

	//--------------------------------------------------------------------------------
	public void UpdateQuestText()
	{
		if( m_Progress == null )
		{
			return;
		}

		m_Progress.UpdateQuestText( null );
	}
	//--------------------------------------------------------------------------------
	public void DisableUpdateQuestText()
	{
		// m_Progress must already have been created by SetHeader before this is called.
		m_Progress.isUpdate = false;
	}



	//--------------------------------------------------------------------------------
	public void SetEnableFooter( bool bEnable, int m_KeyLayerID = -1 )
	{
		// Returns early when nothing would change or while the lock is set, so the lock blocks
		// both enabling and disabling. Otherwise the footer, right shortcut and header buttons
		// switch together.
		if( isFooter == bEnable ){ return; }
		if( m_FooterLock ){ return; }	// ロック中は抜ける.
		isFooter = bEnable;
		m_Footer.SetEnableCtrl( isFooter );
		m_ShortCutR.isValid = isFooter;
		UIHeader.TrySetButtonCtrl( isFooter );
	}

	/// <summary>
	/// While locked, SetEnableFooter calls are dropped and never replayed, so callers must set the
	/// state again after unlocking.
	/// </summary>
	public void SetEnableFooterLock( bool m_Lock )
	{
		m_FooterLock = m_Lock;
	}
	

	//--------------------------------------------------------------------------------
	public void UpdateFooterAfterLevelUp()
	{
		m_Footer.UpdateTicket();
	}

	//--------------------------------------------------------------------------------
	public void SetEventStage( SceneMission scene )
	{
		GameObject panel = GameObject.Find( "UI_MissionVer2/Camera/Panel").gameObject;
	 	m_EventStage = EventStage.Create( scene.EVENT_STAGE, panel );
	}

	//--------------------------------------------------------------------------------
	public void OpenPresentBox( System.Action didLoad)
	{
		// The callback runs at once; nothing is loaded here.
		if( didLoad != null ){ didLoad(); }
	}

	//--------------------------------------------------------------------------------
	public void ClosePresentBox()
	{
		m_InfoBar.BtnDisable();
	}

	//--------------------------------------------------------------------------------
	public void EnabledExit( bool enable )
	{
		m_ShortCutR.SetButtonEnable( enable );
	}

	//--------------------------------------------------------------------------------
	public bool checkFooterViaPushedTime()
	{
		// Returns true once more than WALK_CANCEL_AFTER_FOOTER (2.0) has passed since the footer
		// was last pushed, compared with Time.time. For example, a push at 10.0 gives true at 12.5
		// (12.0 < 12.5) and false at 11.9.
		if ( (m_Footer.getPushedTime() + WALK_CANCEL_AFTER_FOOTER) < Time.time ) {
			return true;
		}
		return false;
	}
	
	//--------------------------------------------------------------------------------
	void SetEnable( GameObject obj, bool bEnable )
	{
		if( obj == null ){ return; }
		// Null objects are skipped, but a non-null object without a UIPanel throws.
		obj.GetComponent<UIPanel>().enabled = bEnable;
	}
	
	//--------------------------------------------------------------------------------
	void SetLabelText( GameObject obj, string label )
	{
		if( obj == null ){ return; }
		obj.GetComponent<UILabel>().text = label;		
	}
}
