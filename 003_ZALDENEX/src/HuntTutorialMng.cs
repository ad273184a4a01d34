using System.Security.Cryptography;
using UnityEngine;

using TLogEvent = TutorialDefine.ETutorialEvent;


public class HuntTutorialMng
{
	// ----------------------------- Define
	public static readonly int ATTACKER_INDEX = 3;
	public const int HUNT_TUTORIAL_END = -1;

	// ----------------------------- Field
	private int m_GetEnemyCount;

	// ----------------------------- Proerty
	public int CardGetCount
	{
		get
		{
			// With more than 5 cards in the field deck the count is shown as is; otherwise one is
			// added.
			if( GameMng.Inst.PlayerInfo.Deck.FieldDeck.DeckNum > 5 )
			{
				return m_GetEnemyCount;
			}
			return m_GetEnemyCount + 1;
		}
	}
	
	public bool IsEndHunt
	{
		// Ends only on exact equality, so counting past the deck size never ends the hunt.
		get{ return m_GetEnemyCount == GameMng.Inst.PlayerInfo.Deck.FieldDeck.DeckNum; }
	}

	// ----------------------------- Init

	public HuntTutorialMng()
	{
		BootInit();
	}


	public void BootInit()
	{
		m_GetEnemyCount = 0;
	}
	
	public void Init()
	{
	}

	// ----------------------------- Execute Method
	
	public void AddHuntCount()
	{
		m_GetEnemyCount++;
	}
	
	public int GetHuntCount()
	{
		return m_GetEnemyCount;
	}
}
