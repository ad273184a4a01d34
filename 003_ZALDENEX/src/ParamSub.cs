/*
 * Adds up the stats of every filled slot of a deck and counts those slots in Num; AGI is summed
 * from each card's Spd. The parameterless constructor leaves all totals at zero.
 */
using UnityEngine;

public class ParamSub
{
	public ParamSub(){}
	public ParamSub(DeckInfo deck)
	{
		Update(deck);
	}
	
	public int HP
	{
		get{ return m_iHp; }
	}
	public int MP
	{
		get{ return m_iMp; }
	}
	public int ATK
	{
		get{ return m_iAtk; }
	}
	public int DEF
	{
		get{ return m_iDef; }
	}
	public int AGI
	{
		get{ return m_iAgi; }
	}
	public int INT
	{
		get{ return m_iInt; }
	}
	
	public int Num
	{
		get{ return m_iNum; }
	}

	private int m_iHp = 0;
	private int m_iMp = 0;
	private int m_iAtk = 0;
	private int m_iDef = 0;
	private int m_iAgi = 0;
	private int m_iInt = 0;

	private int m_iNum = 0;

	void Update(DeckInfo deck)
	{
		for(int i=0; i<DeckInfo.Capacity; ++i)
		{
			// Empty slots are skipped, so a deck with three filled slots gives Num 3, whatever
			// Capacity is.
			if(deck.CardIdx[i] == DeckInfo.InvalidId)
			{
				continue;
			}

			AddParam(GameMng.Inst.PlayerInfo.Card.GetCardByIdx( deck.CardIdx[i] ) );
		}
	}

	void AddParam(CardInfo card)
	{
		m_iHp  += card.HP;
		m_iMp  += card.MP;
		m_iAtk += card.Atk;
		m_iDef += card.Def;
		m_iAgi += card.Spd;
		m_iInt += card.Int;
		
		m_iNum++;
	}
}
