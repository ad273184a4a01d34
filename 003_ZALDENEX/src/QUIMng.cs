/*
 * Coordinates the quest scene's panels. Init runs once: it wires the info bar, front, list,
 * detail, fame-level-up effect and tutorial helper, and leaves the panels hidden. SetFront,
 * SetList, SetDetail, SetLimitList and SetNone each choose which panel shows. DeleteActive
 * disposes the limited list after saving its display mode in m_LimitMode, so a later QUILimitList
 * reopens in that mode. StartEvent fades out, hides everything, fades back in and opens the event
 * stage in AfterFadeIn. The remaining members forward calls to the scene, front or tutorial
 * helper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class QUIMng : MonoBehaviour
{
	private bool						m_Init			= false;
	private SceneQuest					m_Scene			= null;
	private UIInfobar					m_InfoBar		= null;
	[SerializeField]
	private QUIFront					m_Front			= null;
	[SerializeField]
	private QUIList						m_List			= null;
	[SerializeField]
	private	QUIDetail					m_Detail		= null;
	private QUILimitList				m_LimitList		= null;
	private	QUITutorial					m_Tutorial		= null;
	[SerializeField]
	private BoxCollider					m_CoverColi		= null;
	[SerializeField]
	private QUIDirFameLvup				m_FameLvUp		= null;
	private Action						m_EventDidEnd	= null;
	private int							m_EventID		= 0;
	private int							m_FameLevel		= 0;
	private int							m_LimitMode		= 0;
	
	public	GameObject					QUEST_LIST_BTN	= null;



	// ---------------------------------------
	// 初期化
	public void Init( SceneQuest scene )
	{
		if( m_Init == true ){ return; }
	
		GameObject gameObject = this.gameObject;
	
		m_Scene = scene;
	
		// インフォーメーションバーの初期化
		m_InfoBar = UIInfobar.Attach( m_Scene.INFO_BAR, gameObject );
		m_InfoBar.Init(true);
		m_InfoBar.SetBntFunction( m_Scene.gameObject, "BtnReturn" );
		
		// The fixed localized message shows when there are no hunt events or the tutorial is
		// unfinished; otherwise the hunt-quest recent info is shown.
		if(GameMng.Inst.HuntInfo.HuntEventCount <= 0 || GameMng.Inst.TutorialMng.IsEnd == false){
			m_InfoBar.SetInformation(Localization.Localize("RECENT_FIX_MESSAGE_004"), true);
		}
		else{
			m_InfoBar.SetRecentForHuntQuest();
		}
	
		// Each panel is initialised and then hidden at once, so nothing shows until a Set* call.
		m_Front.Init();
		m_Front.Invalid();
	  
		m_List.Init(this);
		m_List.Invalid();
	
		m_Detail.Init(this);
		m_Detail.Invalid();
	
		m_CoverColi.enabled = false;
		
		m_FameLevel		= GameMng.Inst.PlayerInfo.FameLevel.Level;
		m_FameLvUp.Init();
		
		// Create returns null once the tutorial has ended.
		m_Tutorial	= QUITutorial.Create();
		m_LimitMode	= 0;

		m_Init = true;
	}

	public void PlayFirstViewAnim(){
		if( m_Init == false ){ return; }
		m_Front.InitTween();
	}

	public void SetInfoBar( bool isTutorial )
	{
		if( isTutorial )	{ m_InfoBar.BtnInvalid(); }
		else				{ m_InfoBar.BtnValid();	}
	}


	// ---------------------------------------
	// 任務リスト以外を非表示
	public void SetFront( Action DidEnd = null )
	{
		DeleteActive();
		m_InfoBar.BtnValid();
		m_Front.Valid( DidEnd );
		m_List.Invalid();
		m_Detail.Invalid();
		
		if( m_LimitList == null )
		{
			// A fresh limited list is built in the saved mode but kept inactive; SetLimitList can
			// then reuse it through Valid instead of opening a new one.
			m_LimitList = QUILimitList.Open();
			m_LimitList.Init( this, (QUILimitList.EDisp)m_LimitMode, true );
			m_LimitList.gameObject.SetActive( false );
		}
		
		// Forces a collection of all generations after the panel switch.
		System.GC.Collect(2);
	}

	// ---------------------------------------
	// 任務リスト入り
	public IEnumerator SetList( bool remake, string dialogKey = null, bool dispReset = false ){
		DeleteActive();
		m_InfoBar.BtnValid();
		m_Front.Invalid();
		m_List.Valid( remake, dispReset );
		m_Detail.Invalid();
		
		System.GC.Collect(2);
		
		if( dialogKey != null )
		{
			Dialog_SystemOk dialog = Dialog_SystemOk.Open( dialogKey, true, true, true );
			dialog.DidOk += delegate()	{ dialog.Dispose(); };
			yield break;
		}
	}


	// ---------------------------------------
	// 任務詳細入り
	public void SetDetail( QuestInfo questInfo )
	{
		// For a limited quest the limited list is kept rather than disposed. m_List is not hidden
		// by this method in either case.
		if( questInfo.isLimitedQuest == false ){ DeleteActive(); }
		m_InfoBar.BtnInvalid();
		m_Front.Invalid();
		m_Detail.Valid( questInfo );
	}

	public void SetLimitList( bool remake, string dialogKey = null, bool dispReset = false, Action didClose = null )
	{
		m_InfoBar.BtnValid();
		m_Front.Invalid();
		m_List.Invalid();
		m_Detail.Invalid();

		// With no list yet, a new one opens in the saved mode and is shown. Otherwise the existing
		// list is revalidated; remake first resets the saved mode to 0, which only affects the
		// next list created.
		if( m_LimitList == null )
		{
			m_LimitList = QUILimitList.Open();
			m_LimitList.Init( this, (QUILimitList.EDisp)m_LimitMode, dispReset );
			m_LimitList.gameObject.SetActive( true );
		}
		else
		{
			if( remake == true ){ m_LimitMode = 0; }
			m_LimitList.Valid( remake );
		}

		// Exactly one branch calls didClose: after the dialog's OK; at once after the
		// disposed-quest check when the list is valid; or at once followed by a collection
		// otherwise.
		if( dialogKey != null )
		{
			Dialog_SystemOk dialog = Dialog_SystemOk.Open( dialogKey, true, true, true );
			dialog.DidOk += delegate()
			{
				dialog.Dispose();
				if( didClose != null ){ didClose(); }
			};
		}
		else if( m_LimitList.isValidList == true )
		{
			QuestMng.Inst.DisposedMng.CheckDisposed(null);
			
			if( didClose != null )
			{
				didClose();
			}
		}
		else 
		{
			if( didClose != null )
			{
				didClose();
			}
			System.GC.Collect();
		}
	}


	public void SetNone()
	{
		m_InfoBar.BtnInvalid();
		m_Front.Invalid();
		m_List.Invalid();
		m_Detail.Invalid();
		DeleteActive();
	}

	// ロック
	public	void Lock( bool valid )
	{
		m_CoverColi.enabled = valid;
	}
	
	public bool IsDirectionEnd()
	{
		// True whenever the fame-level-up effect reports no animation running.
		return m_FameLvUp.isAnim == false;
	}
	
	public void ReserveFameLvUp( Action didEnd = null )
	{
		// On a level-up, the cached level rises by one (e.g. 12 to 13), the front label updates
		// and didEnd goes to ReserveAnim. Otherwise didEnd runs at once.
		if( QuestMng.Inst.IsFameLvUp() )
		{
			m_FameLevel ++;
			m_Front.SetFameLevel( m_FameLevel );
			m_FameLvUp.ReserveAnim( didEnd );
		}
		else
		{
			if( didEnd != null )
			{
				didEnd();
			}
		}
	}



	// ---------------------------------------
	// チュートリアル
	public void Display( bool disp )			{ m_Tutorial.Display( disp ); }
	public void DispTouchQuest( bool disp )		{ m_Tutorial.DispTouchQuest( disp ); }
	/// <summary>
	/// Creates a front icon whatever disp is; CreateFrontIcon does nothing once the tutorial has
	/// ended.
	/// </summary>
	public void DispIconQuest( bool disp )			{ QUITutorial.CreateFrontIcon(); }
	public void DispIconOrder( bool disp )		{ m_Tutorial.DispIconOrder( disp ); }
	public bool IsTutorialEnd()					{ return m_Tutorial.IsEnd(); }


	// ---------------------------------------
	// イベント
	public void StartEvent( int eventID, Action didEnd )
	{
		// An event ID of 0 means no event, so didEnd is called directly.
		if( eventID != 0 )
		{
			m_EventDidEnd		= didEnd;
		    m_EventID			= eventID;
		    // When the fade-out ends, all panels hide, the fade callback is swapped to AfterFadeIn
		    // and the screen fades back in over 0.3 seconds.
		    GraphicsMng.Inst.Fade.DidEnd = delegate()
		    {
		    	SetNone();
		    	GraphicsMng.Inst.Fade.DidEnd = AfterFadeIn;
		    	GraphicsMng.Inst.Fade.In( 0.3f );
		    };
		    GraphicsMng.Inst.Fade.Out( 0.3f );
		}
		else if( didEnd != null )
		{
			didEnd();
		}
	}


	// ---------------------------------------
	// 終了
	public void CloseEvent()
	{
		if( EventStage.Inst != null )
		{
			EventStage.Inst.Close( false );
		}
	}
	
	public void AfterFadeIn()
	{
		if( m_EventDidEnd != null )
		{
			// didEnd is attached to the stage's close event and then cleared, so a later
			// AfterFadeIn does not add it twice.
			EventStage.Inst.DidClose += m_EventDidEnd;
			m_EventDidEnd = null;
		}
		EventStage.Inst.Open( m_EventID, EventStage.ECloseMode.eAuto, UILabel.Effect.None );
	}



	// ---------------------------------------
	private void DeleteActive()
	{
		if( m_LimitList != null )
		{
			// The mode is read before disposal so the next QUILimitList.Init can restore it.
			m_LimitMode = (int)m_LimitList.GetDispMode();
		}
		
		Dispose( m_LimitList );
		m_LimitList = null;
	}

	private	void Dispose( IDisposable iDisposeable)
	{
		if( iDisposeable != null )
		{
			iDisposeable.Dispose();
			iDisposeable = null;
		}
	}

	public void UIFrontSetQmark(bool isLimitQuest = false){ m_Front.SetQmark(isLimitQuest); }
	public void SceneQuestDetail(QuestInfo m_QstInfo){ m_Scene.QuestDetail(m_QstInfo); }
	public int SceneGetSubQuestCount(int ID){ return m_Scene.getSubQuestCount(ID); }
	
	public void ResetScale( bool isLimited )
	{
		if( isLimited )	{ m_LimitList.ResetTweenScale(); }
		else			{ ResetTweenScale();}
	}
	
	public void ResetTweenScale(){
		// Sets unit scale directly on each active TweenScale child under this object; the tweens
		// themselves are left untouched.
		TweenScale[] tweens = this.GetComponentsInChildren< TweenScale >();
		foreach( TweenScale tween in tweens ){
			tween.transform.localScale = Vector3.one;
		}
	}
}
