using UnityEngine;

/// <summary>
/// Opening of a card battle: both players' names and the cards they bring, shown for a while;
/// then (or at once when skipped) the scene goes on with FinishBeforeEffect.
/// </summary>
public class CardBattleBegin : MCView
{
	private const float SHOW_TIME = 3.0f;

	private float m_Time;
	private bool m_IsPlay;

	public string MyName { get; private set; }
	public string EnemyName { get; private set; }
	public BattleCardInfo[] MyCards { get; private set; }
	public BattleCardInfo[] EnemyCards { get; private set; }
	public bool IsOfficial { get; private set; }

	public void Init( string myName, BattleCardInfo[] myCards, string enemyName, BattleCardInfo[] enemyCards, bool isOfficial )
	{
		MyName		= myName;
		MyCards		= myCards;
		EnemyName	= enemyName;
		EnemyCards	= enemyCards;
		IsOfficial	= isOfficial;
		InitInternalLabel( false );
		UILabel label;
		if( Labels.TryGetValue( "Label_MyName", out label ) )
		{
			label.text = myName;
		}
		if( Labels.TryGetValue( "Label_EnemyName", out label ) )
		{
			label.text = enemyName;
		}
		m_Time		= 0f;
		m_IsPlay	= true;
	}

	/// <summary>Ends the opening at once.</summary>
	public void onSkip()
	{
		Finish( true );
	}

	private void Update()
	{
		if( !m_IsPlay )
		{
			return;
		}
		m_Time += AppMng.DeltaTime;
		if( m_Time >= SHOW_TIME )
		{
			Finish( false );
		}
	}

	private void Finish( bool isSkip )
	{
		if( !m_IsPlay )
		{
			return;
		}
		m_IsPlay = false;
		SceneCardBattle scene = FindObjectOfType<SceneCardBattle>();
		if( scene != null )
		{
			scene.FinishBeforeEffect( isSkip );
		}
	}
}
