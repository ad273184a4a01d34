using System;
using UnityEngine;
using ZALDENEX.Net;

/// <summary>
/// Scripted battles of the colosseum tutorial: the battle logs and rival decks shipped with the
/// game (StreamingAssets/Tutorial, read by TutorialBattleLogFile), by battle index and deck group,
/// and the practice battle.
/// </summary>
public class TutorialBattleMng
{
	/// <summary>Battles the tutorial can load (three battles and two spare ones).</summary>
	private const int BATTLE_MAX = 5;

	public TutorialBattleLog[] BattleLog { get; private set; }
	public TutorialBattleDeck[] BattleDeck { get; private set; }
	public TutorialBattleLog PracBattleLog { get; private set; }
	public TutorialBattleDeck PracBattleDeck { get; private set; }

	public void Init()
	{
		BattleLog		= new TutorialBattleLog[BATTLE_MAX];
		BattleDeck		= new TutorialBattleDeck[BATTLE_MAX];
		PracBattleLog	= null;
		PracBattleDeck	= null;
	}

	/// <summary>
	/// Loads battle index of the deck group; didLoad(false) when its files are missing or broken.
	/// </summary>
	public void Load( int index, int groupId, Action<bool> didLoad )
	{
		string suffix = groupId.ToString( "00" ) + "_" + index.ToString( "00" );
		LoadFile( index, "battle_log_" + suffix, "battle_deck_" + suffix, ( bool success, TutorialBattleLogFile file ) =>
		{
			if( success && index < BATTLE_MAX )
			{
				BattleLog[index]	= file.GetLogData();
				BattleDeck[index]	= file.GetDeckData();
			}
			if( didLoad != null )
			{
				didLoad( success );
			}
		});
	}

	public void LoadPractice( Action<bool> didLoad )
	{
		LoadFile( 0, "practice_log", "practice_deck", ( bool success, TutorialBattleLogFile file ) =>
		{
			if( success )
			{
				PracBattleLog	= file.GetLogData();
				PracBattleDeck	= file.GetDeckData();
			}
			if( didLoad != null )
			{
				didLoad( success );
			}
		});
	}

	private void LoadFile( int index, string logName, string deckName, Action<bool, TutorialBattleLogFile> didLoad )
	{
		GameObject obj = new GameObject( "TutorialBattleLogFile_" + logName );
		TutorialBattleLogFile file = obj.AddComponent<TutorialBattleLogFile>();
		file.Init( index, logName, deckName );
		file.Load( ( bool success, int idx, TutorialBattleLogFile loaded ) =>
		{
			didLoad( success, loaded );
			UnityEngine.Object.Destroy( obj );
		});
	}
}
