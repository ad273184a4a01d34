/*
 * Plays the player level-up animation, then any unlock notices, and raises DidEnd when all are
 * done. Open instantiates the prefab. Init attaches MUIDirectionLvup to the Panel/UI_Player_LVUP
 * child, gives it the previous level, new level and needed experience, and fills a notice queue.
 * Update waits for the animation to stop and shows each queued notice as a system OK dialog,
 * moving on when OK is pressed. When the current notice is eNone, it fires DidEnd.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;


public class MUILevelup : MCView ,System.IDisposable
{
	MUIDirectionLvup m_Anim;

	Queue<EUnlockType> m_UnlockNoticeQueue = new Queue<EUnlockType>();
	EUnlockType m_UnlockNotice; 

	public event System.Action DidEnd;
	
	//--------------------------------------------------------------------------------
	public static MUILevelup Open( MissionPlayerMng playerMng )
	{
		GameObject obj = GameObject.Instantiate( MCSceneAssets.Load( "Mission/UILevelup" ) ) as GameObject;
		MUILevelup wnd = obj.AddComponent< MUILevelup >();
		
		wnd.Init( playerMng );
		return wnd;
	}
	
	//--------------------------------------------------------------------------------
	public virtual void Dispose()
	{
		DidEnd     = null;
		GameObject.Destroy( this.gameObject );
	}
	
	//--------------------------------------------------------------------------------
	void Init( MissionPlayerMng playerMng )
	{
		m_Anim = gameObject.transform.FindChild( "Panel/UI_Player_LVUP" ).gameObject.AddComponent< MUIDirectionLvup >();
		m_Anim.Init( null, string.Empty );
		
		m_Anim.Set( playerMng.prevLv, playerMng.newLv, playerMng.NeedExp );
		m_Anim.StartAnim();

		// 通知ウィンドウ
		if( playerMng.newLv.Lv == 20 ){	m_UnlockNoticeQueue.Enqueue(EUnlockType.eTrade); }
		if( playerMng.newLv.Lv == 5 ){	m_UnlockNoticeQueue.Enqueue(EUnlockType.eBattleSkip); }
		// Notices are queued only when the new level is exactly 20 (trade) or exactly 5 (battle
		// skip). The trailing eNone marks the end of the queue, and SetNextNotice also falls back
		// to eNone when the queue is empty.
		m_UnlockNoticeQueue.Enqueue(EUnlockType.eNone);
		SetNextNotice();
	}

	void SetNextNotice()
	{
		if( m_UnlockNoticeQueue.Count > 0 )
		{
			m_UnlockNotice = m_UnlockNoticeQueue.Dequeue();
		}
		else
		{
			m_UnlockNotice = EUnlockType.eNone;
		}
	}

	//--------------------------------------------------------------------------------
	void Start()
	{
	}
	
	//--------------------------------------------------------------------------------
	void Update()
	{
		if( m_Anim == null ){ return; }
		if( m_Anim.isAnim   ){ return; }

		if( m_UnlockNotice != EUnlockType.eNone )
		{
			UnlockWnd();
		}
		else
		{
			// Clearing m_Anim makes every later Update return at once, so DidEnd fires only one
			// time.
			m_Anim = null;
			if( DidEnd != null )
			{
				DidEnd();
			}
		}
	}

	bool m_isUnlockWnd = false;
	void UnlockWnd()
	{
		if( m_isUnlockWnd ){ return; } // 2度強制表示させない

		string textKey = string.Empty;

		switch( m_UnlockNotice )
		{
		case EUnlockType.eTrade:
		 	textKey = "SYSTEMPOP_ACCESS_TRADE_28";
			break;
		case EUnlockType.eBattleSkip:
			textKey = "SYSTEMPOP_QUEST_09";	//バトルスキップが使えるようになりました。
			break;
		default:
			break;
		}

		// A notice type that has no text key is skipped by moving to the next notice.
		if( string.IsNullOrEmpty( textKey ) ){ SetNextNotice(); return; }
		
		// Update calls UnlockWnd every frame while a notice is pending. This flag is cleared only
		// in the OK handler, so only one dialog is open at a time.
		m_isUnlockWnd = true;
		var wnd = Dialog_SystemOk.Open( textKey
		                       , true
		                       , true, true );
		
		wnd.DidOk += delegate() {
			wnd.Dispose();
			m_isUnlockWnd = false;
			SetNextNotice();
		};
	}

	enum EUnlockType
	{
		eNone = 0,
		eTrade,
		eBattleSkip,
	};
}
