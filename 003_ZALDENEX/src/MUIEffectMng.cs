/*
 * Plays the reward popups after a mission step one at a time: an experience and money window
 * (MUIExp) and a level-up screen (MUILevelup). Callers queue work with SetExpAnim, AddMoneyAnim
 * and SetLvUpAnim. Update, called by the owner, plays experience before level-up and clears isAnim
 * once neither is pending. Both paths share m_Step: it is eWait while a window is open and returns
 * to eStart when that window closes. A level-up also waits for PlayLvupAnim, and experience set
 * while a level-up is pending is held back (isReserveExp) until the level-up screen ends.
 */
using System;
using UnityEngine;


[Serializable]
public class MUIEffectMng
{
	[SerializeField] MUIDirectionMng   m_Direction   = null;
	[SerializeField] M3DDirectionMng    m_Direction3D = null;
	public MUIDirectionMng DirMng{ get{ return m_Direction; } }
	public M3DDirectionMng  Dir3DMng{ get{ return m_Direction3D; } }

	public MissionUIManager UIMng{ get; private set; }

	public bool isAnim{ get; private set; }
	public bool isExpAnim{ get; private set; }
	public bool isLvUpAnim{ get; private set; }
	
	MissionPlayerMng m_LvupInfo;
	int    m_Exp   = 0;
	int    m_Mony  = 0;
	bool   m_bLvupAnim = false;
	bool m_isReward = false;


	//--------------------------------------------------------------------------------
	public void Init( MissionUIManager uiMng )
	{
		// Both serialized direction managers must be assigned before Init runs. The 3D one is
		// initialised first, then the 2D one with the UI manager.
		Dir3DMng.Init();
		DirMng.Init( uiMng );
		this.UIMng = uiMng;
	}

	//--------------------------------------------------------------------------------
	public void Update()
	{
		if( isAnim == false ){ return; }

		if( isExpAnim   ){ UpdateExp();  return; }
		if( isLvUpAnim  ){ UpdateLvup(); return; }
		isAnim = false;
	}


	//--------------------------------------------------------------------------------
	public bool isReserveExp{ get; private set; }
	public void SetExpAnim( int exp, bool isReward )
	{
		m_Exp    = exp;
		// An open window keeps m_Step at eWait. Otherwise the step restarts, so UpdateExp opens a
		// fresh window.
		if( m_Step != EAnimStep.eWait ){ m_Step = EAnimStep.eStart; }
		isExpAnim    = true;
		isAnim       = true;
		m_isReward = isReward;
		if( isLvUpAnim )
		{
			isReserveExp = true;
			isExpAnim = false;
		}
		else
		{
			isReserveExp = false;
		}
	}

	//--------------------------------------------------------------------------------
	public void AddMoneyAnim( int money, bool isReward )
	{
		m_Mony = money;
		// Money is read only when the window opens. If an experience window is already queued or
		// reserved behind a level-up, storing m_Mony is enough and the money is shown with that
		// window. Otherwise a window with 0 experience is queued for the money alone.
		if( isExpAnim || ( isReserveExp && isLvUpAnim ) ){ return; }
		SetExpAnim( 0, isReward );
	}

	//--------------------------------------------------------------------------------
	public void SetLvUpAnim( MissionPlayerMng playerMng )
	{
		m_LvupInfo = playerMng;
		isLvUpAnim = true;
		m_bLvupAnim = false;
		isAnim  = true;
	}

	public void PlayLvupAnim()
	{
		m_bLvupAnim = true;
	}
	
	//--------------------------------------------------------------------------------
	enum EAnimStep :int
	{
		eStart = 0,
		eWait,
		eEnd,
	};
	//--------------------------------------------------------------------------------
	EAnimStep m_Step = EAnimStep.eStart;
	//--------------------------------------------------------------------------------
	void UpdateExp()
	{
		if( m_Step == EAnimStep.eWait ){ return; }

		MUIExp exp = MUIExp.Open( m_Exp, m_Mony , m_isReward );
		exp.DidClose += delegate(){
			m_Step = EAnimStep.eEnd;
			m_Step = EAnimStep.eStart;
			isExpAnim    = false;
			
			if( isLvUpAnim )
			{
				UpdateLvup();
			}
		};
		// These are cleared after MUIExp.Open has read them, so the next SetExpAnim or
		// AddMoneyAnim starts from zero.
		m_Exp  = 0;
		m_Mony = 0;

		m_Step = EAnimStep.eWait;
	}

	//--------------------------------------------------------------------------------
	void UpdateLvup()
	{
		if( m_Step != EAnimStep.eStart ){ return; }
		// A level-up waits for PlayLvupAnim and for any experience window to finish. When the
		// experience window closes, it calls UpdateLvup directly.
		if( !m_bLvupAnim || isExpAnim ){ return; }
		m_Step = EAnimStep.eWait;
		
		SetEnableFooter( false );
		MUILevelup lvup = MUILevelup.Open( m_LvupInfo );
		lvup.DidEnd += delegate()
		{
			GameObject.Destroy( lvup.gameObject );
			this.UIMng.UpdateFooterAfterLevelUp();
			m_Step = EAnimStep.eStart;
			isLvUpAnim = false;
			SetEnableFooter( true );
			
			// Reserved experience is released here. isAnim is still true, so the next Update opens
			// its window.
			if( isReserveExp )
			{
				isExpAnim = true;
			}
		};
	}

	//--------------------------------------------------------------------------------
	public void SetEnableFooter( bool bEnable )
	{
	}
}
