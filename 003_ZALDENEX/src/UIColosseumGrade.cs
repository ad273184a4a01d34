using System;
using UnityEngine;

/// <summary>
/// The player's standing in the joined league (rank, points, wins and losses), with the deck
/// button; CheckState tells whether the league still lets the deck be changed.
/// </summary>
public class UIColosseumGrade : MCView
{
	private SceneColosseum m_Scene;

	public ColosseumLeagueInfo LeagueInfo { get; private set; }

	public static UIColosseumGrade Open( SceneColosseum scene, ColosseumLeagueInfo info )
	{
		UIColosseumGrade view = PrefabView.Open<UIColosseumGrade>( "Colosseum/UIColGrade" );
		view.Init( scene, info );
		return view;
	}

	private void Init( SceneColosseum scene, ColosseumLeagueInfo info )
	{
		m_Scene		= scene;
		LeagueInfo	= info;
		InitInternalLabel();
		InitInternalSprite();
		InitInternalButton();
		if( info == null )
		{
			return;
		}
		SetLabel( "Label_Rank", info.Rank.ToString() );
		SetLabel( "Label_Point", info.Point.ToString() );
		SetLabel( "Label_Win", info.Win.ToString() );
		SetLabel( "Label_Lose", info.Lose.ToString() );
	}

	private void SetLabel( string name, string text )
	{
		UILabel label;
		if( Labels.TryGetValue( name, out label ) )
		{
			label.text = text;
		}
	}

	/// <summary>
	/// onOk when the joined league still takes entries (the deck may change), otherwise onNg.
	/// </summary>
	public void CheckState( Action onOk, Action onNg )
	{
		ColosseumLeagueInfo info = GameMng.Inst.ColosseumMng.GetJoinLeagueInfo();
		bool isOk = info != null && info.State == ColosseumDefine.ELeagueState.eJoinEntryEnable;
		Action action = isOk ? onOk : onNg;
		if( action != null )
		{
			action();
		}
	}

	/// <summary>Deck button: opens the deck choice of the league.</summary>
	private void Btn_Deck()
	{
		UIColDeckSelect.Open( this );
	}

	public void Dispose()
	{
		Destroy( gameObject );
	}
}
