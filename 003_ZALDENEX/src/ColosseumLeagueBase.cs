/*
 * Defines the common shape of a colosseum league entry: protected backing fields plus abstract
 * getters that each subclass implements. There are two constructors. One only stores a server
 * league record for a subclass to read. The other seeds the fields with fixed starter values built
 * around a given index. The join and entry checks default to false unless a subclass overrides
 * them.
 */
using System;
using ZALDENEX.Net;
using UnityEngine;

public abstract class ColosseumLeagueBase
{
	protected int m_ColosseumID;
	protected int m_Index;
	protected ColosseumDefine.ELeagueState m_State;
	protected int m_Point;
	protected int m_Rank;
	protected int m_InterimRank;
	protected int m_PlayerCount;
	protected int m_Win;
	protected int m_Lose;
	protected int m_Chain;
	protected int m_Least;
	protected int m_EventWin;
	protected int m_EventLose;
	protected int m_EventChain;
	protected ulong m_LeastChain;
	protected ulong m_UseLeastChain;
	protected string m_CondMsg = string.Empty;
	protected string m_CondMsg2 = string.Empty;
	protected string m_Name = string.Empty;
	protected int m_PlayerRate;
	protected string m_PlayerRateStr = string.Empty;
	protected int m_DisplayIndex;
	protected int m_NameIndex;

	/// <summary>
	/// Server league record; it is set only by the record constructor and stays null on the index
	/// constructor path.
	/// </summary>
	protected RocColosseumLeague m_RocColosseumLeague;
	public abstract int ColosseumID { get; }
	public abstract int Index { get; }
	public abstract ColosseumDefine.ELeagueState State { get; }
	public abstract int Point { get; }
	public abstract int Rank { get; }
	public abstract int InterimRank { get; }
	public abstract int PlayerCount { get; }
	public abstract int Win { get; }
	public abstract int Lose { get; }
	public abstract int Chain { get; }
	public abstract int Least { get; }
	public abstract int EventWin { get; }
	public abstract int EventLose { get; }
	public abstract int EventChain { get; }
	public abstract ulong LeastChain { get; }
	public abstract ulong UseLeastChain { get; }
	public abstract string CondMsg { get; }
	public abstract string CondMsg2 { get; }
	public abstract string Name { get; }
	public abstract int PlayerRate { get; }
	public abstract string PlayerRateStr { get; }
	public abstract int DisplayIndex { get; }
	public abstract int NameIndex { get; }


	// Constructor
	public ColosseumLeagueBase(RocColosseumLeague rocLeague)
	{
		// Only the record is stored here, so every backing field keeps its C# default (zero, or
		// the initialized empty strings). A subclass built this way must read from the record or
		// fill the fields itself.
		m_RocColosseumLeague = rocLeague;
	}


	/// <summary>
	/// Seeds a league that has no server record: open for entry, rank and interim rank 1, six
	/// players, Least 3, zero wins, losses and chains, and a placeholder rate text. Point,
	/// PlayerRate and Name are left at their defaults.
	/// </summary>
	public ColosseumLeagueBase(int index = 0)
	{
		m_ColosseumID = 0;
		m_Index = index;
		m_State = ColosseumDefine.ELeagueState.eEntryEnable;
		m_Rank = 1;
		m_InterimRank = 1;
		m_PlayerCount = 6;
		m_Win = 0;
		m_Lose = 0;
		m_Chain = 0;
		m_Least = 3;
		m_EventWin = 0;
		m_EventLose = 0;
		m_EventChain = 0;
		m_LeastChain = 0;
		m_UseLeastChain = 0;
		// Reads m_Index (set above) directly, so these equal the given index in every subclass.
		m_DisplayIndex = m_Index;
		m_NameIndex = m_Index;
		m_CondMsg = string.Empty;
		m_CondMsg2 = string.Empty;
		m_PlayerRateStr = "---%";
	}
	// Function
	public virtual bool IsJoin()
	{
		// Base answer for the join check; a subclass that tracks league state overrides this and
		// the entry check below.
		return false;
	}

	public virtual bool IsEntryEnable()
	{
		return false;
	}
}
