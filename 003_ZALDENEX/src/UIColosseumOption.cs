using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Option buttons of the colosseum (rules, character, deck edit, ticket shop) with the ticket count.
/// During the colosseum tutorial the buttons are locked, but for the deck edit while the tutorial leads to it.
/// </summary>
public class UIColosseumOption : MCView
{
	public event Action DidRule;
	public event Action DidChara;
	public event Action DidEdit;
	public event Action DidTicket;

	/// <summary>Called once the panel is gone.</summary>
	public Action DidDispose;

	private SceneColosseum m_Scene;
	private bool m_IsLock;

	public static UIColosseumOption Open( SceneColosseum scene, int ticketNum )
	{
		UIColosseumOption view = PrefabView.Open<UIColosseumOption>( "Colosseum/UIColOption" );
		view.Init( scene, ticketNum );
		return view;
	}

	private void Init( SceneColosseum scene, int ticketNum )
	{
		m_Scene = scene;
		InitInternalLabel();
		InitInternalSprite();
		InitInternalButton();
		setTicketNum( ticketNum );
	}

	public void setTicketNum( int ticketNum )
	{
		UILabel label;
		if( Labels.TryGetValue( "Label_Ticket", out label ) )
		{
			label.text = ticketNum.ToString();
		}
	}

	/// <summary>
	/// The colosseum tutorial runs: the options are off, but for the deck edit while the tutorial's step leads to the
	/// arena deck (its first steps point at it).
	/// </summary>
	public void TutorialLock( TutorialDefine.ETutorialEvent step )
	{
		bool isDeckStep = step <= TutorialDefine.ETutorialEvent.eDeckColEdit;
		m_IsLock = !isDeckStep;
		foreach( KeyValuePair<string, UIButtonMessage> button in Buttons )
		{
			UIButtonExtension.SetEnable( button.Value, isDeckStep && button.Key == "Btn_Edit" );
		}
	}

	public void Dispose()
	{
		Destroy( gameObject );
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		if( DidDispose != null )
		{
			Action didDispose = DidDispose;
			DidDispose = null;
			didDispose();
		}
	}

	private void Fire( Action action )
	{
		if( !m_IsLock && action != null )
		{
			action();
		}
	}

	private void Btn_Rule()		{ Fire( DidRule ); }
	private void Btn_Chara()	{ Fire( DidChara ); }
	private void Btn_Edit()		{ Fire( DidEdit ); }
	private void Btn_Ticket()	{ Fire( DidTicket ); }
}
