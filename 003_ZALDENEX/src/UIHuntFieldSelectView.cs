/*
 * Shows seven field buttons at offsets -3 to 3 around the field select model's focus and turns
 * taps and revolver events into focus moves. The centre button reports its selection to
 * didSelected. Every other button asks onForceFocus to spin the revolver by the offset it passes,
 * and an offset of zero just ends the current move. Locking works by disabling the revolver, and
 * FocusByHuntTemplateId can briefly lift the lock to jump to a given field. Fever animations play
 * only on the centre button.
 */
using System;
using UnityEngine;

public class UIHuntFieldSelectView: MonoBehaviour
{
	[SerializeField] private UIHuntFieldSelectModel _Model;
	[SerializeField] private UIRevolverRoot m_Revolver;
	[SerializeField] private UIRevolverRootView m_RevolverView;
	public float DefaultAnimTime{ get{ return m_RevolverView.GetDefaultAnimationTime(); } }

	[Serializable]
	private class FieldButtons
	{
		[SerializeField] private UIHuntFieldButton _Center_p3;
		[SerializeField] private UIHuntFieldButton _Center_p2;
		[SerializeField] private UIHuntFieldButton _Center_p1;
		[SerializeField] private UIHuntFieldButton _Center;
		[SerializeField] private UIHuntFieldButton _Center_n1;
		[SerializeField] private UIHuntFieldButton _Center_n2;
		[SerializeField] private UIHuntFieldButton _Center_n3;
		/// <summary>
		/// Index 0 to 6 maps to offsets -3 to 3 from the focus, with 3 as the centre; any other
		/// index returns null.
		/// </summary>
		public UIHuntFieldButton this[int index]
		{
			get
			{
				switch( index )
				{
				case 0: return _Center_p3;
				case 1: return _Center_p2;
				case 2: return _Center_p1;
				case 3: return _Center;
				case 4: return _Center_n1;
				case 5: return _Center_n2;
				case 6: return _Center_n3;
				}
				return null;
			}
		}

		public UIHuntFieldButton btnCenter { get { return this[3]; } }
	}
	[SerializeField] private FieldButtons m_Buttons;
	[SerializeField] private UISprite m_SpotLight;

	public void Init( System.Action<int> didSelected, System.Action didMove, System.Action<int> didMoveEnd, System.Action didProcEnd )
	{
		m_RevolverView._DidMove = () =>
		{
			// The move sound plays before the caller's didMove on every revolver move.
			AppMng.Inst.SoundMng.SE.Play( SoundDefine.SE.SND1019 , false, false );
			if (didMove != null)
			{
				didMove();
			}
		};
		m_RevolverView._DidMoveEnd = didMoveEnd;
		// Added with += so it joins handlers from AddEvent_didMoveProc instead of replacing them;
		// calling Init twice adds it twice.
		m_RevolverView._DidMoveProc += didProcEnd;

		int index = 0;
		// The order of these calls must match the indexer: the fourth button is the centre and is
		// the only one that gets didSelected.
		m_Buttons[index++].Init( onForceFocus );
		m_Buttons[index++].Init( onForceFocus );
		m_Buttons[index++].Init( onForceFocus );
		m_Buttons[index++].Init( didSelected );
		m_Buttons[index++].Init( onForceFocus );
		m_Buttons[index++].Init( onForceFocus );
		m_Buttons[index++].Init( onForceFocus );

		UpdateDisplay();
	}

	public void AddEvent_didMoveProc( System.Action eventProc )
	{
		m_RevolverView._DidMoveProc += eventProc;
	}
	public void SubEvent_didMoveProc( System.Action eventProc )
	{
		m_RevolverView._DidMoveProc -= eventProc;
	}

	public void SpotLight( bool isDisplay )
	{
		m_SpotLight.enabled = isDisplay;
	}
	public void DisplayReccomend()
	{
		int index = 0;
		m_Buttons[index++].ViewReccomend( _Model.GetInfoByFocus( -3 ) );
		m_Buttons[index++].ViewReccomend( _Model.GetInfoByFocus( -2 ) );
		m_Buttons[index++].ViewReccomend( _Model.GetInfoByFocus( -1 ) );
		m_Buttons[index++].ViewReccomend( _Model.GetInfoByFocus(  0 ) );
		m_Buttons[index++].ViewReccomend( _Model.GetInfoByFocus(  1 ) );
		m_Buttons[index++].ViewReccomend( _Model.GetInfoByFocus(  2 ) );
		m_Buttons[index++].ViewReccomend( _Model.GetInfoByFocus(  3 ) );
	}

	public void PlayFever_Entry()
	{
		m_Buttons.btnCenter.PlayFever();
	}
	public void PlayFever_Wait( float time )
	{
		StartCoroutine( m_Buttons.btnCenter.PlayFever_Wait( time ) );
	}
	public void PlayFever_Complete( System.Action didEnd )
	{
		StartCoroutine( m_Buttons.btnCenter.PlayFever_Complete( didEnd ) );
	}

	public void Lock( bool enable = true )
	{
		m_Revolver.enabled = !enable;
	}
	private bool GetLock()
	{
		return !m_Revolver.enabled;
	}

	public void UpdateDisplay()
	{
		int index = 0;
		m_Buttons[index++].UpdateInfo( _Model.GetInfoByFocus( -3 ) );
		m_Buttons[index++].UpdateInfo( _Model.GetInfoByFocus( -2 ) );
		m_Buttons[index++].UpdateInfo( _Model.GetInfoByFocus( -1 ) );
		m_Buttons[index++].UpdateInfo( _Model.GetInfoByFocus( 0 ) );
		m_Buttons[index++].UpdateInfo( _Model.GetInfoByFocus( 1 ) );
		m_Buttons[index++].UpdateInfo( _Model.GetInfoByFocus( 2 ) );
		m_Buttons[index++].UpdateInfo( _Model.GetInfoByFocus( 3 ) );
	}

	public void ForceCallbackMoveEnd()
	{
		// Reports a finished move with an offset of 0.
		if (m_RevolverView._DidMoveEnd != null) 
		{
			m_RevolverView._DidMoveEnd( 0 );
		}
	}

	private void onForceFocus( int destination )
	{
		if( 0 < destination )
		{
			// A destination of 2 calls ForceNext(2) and -2 calls ForcePrev(2); Abs turns the
			// signed offset into a step count.
			m_Revolver.ForceNext( Mathf.Abs( destination ) );
		}
		else if( 0 > destination )
		{
			m_Revolver.ForcePrev( Mathf.Abs( destination ) );
		}
		else
		{
			m_RevolverView.ProcEnd();
		}
		
	}

	public void FocusByHuntTemplateId( int huntTemplateId, bool force = false )
	{
		// The previous lock state is saved so a forced jump restores it afterwards instead of
		// leaving the revolver unlocked.
		bool isLock = GetLock();
		if( force )
		{
			Lock( false );
		}
		
		int destination = _Model.GetDestination( huntTemplateId );
		onForceFocus( destination );
		
		if( force )
		{
			Lock( isLock );
		}
	}

	private void Start()
	{
		enabled = false;
	}
	
	private void Update ()
	{
	
	}
}
