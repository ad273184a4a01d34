/*
 * Wraps one server league record for display and for entry checks. Identity, state, point, interim
 * rank and player count are read live from the stored record. Rank, the win, loss and chain
 * counters, and the chain deadline are copied into fields by UpdateFrom. Both UpdateFrom overloads
 * pass through UpdateInfo, which turns the remaining chain time into an absolute server time,
 * resets the chain timer and rebuilds the qualification text. Display order and name index come
 * from the league parameter row when one was loaded, otherwise from the league index.
 */
using System;
using ZALDENEX.Net;
using UnityEngine;

public class ColosseumLeagueInfo : ColosseumLeagueBase
{
	/// <summary>
	/// Parameter row for this colosseum and league, loaded by UpdateFrom(RocColosseumLeague); it
	/// stays null until then.
	/// </summary>
	private ZALDENEX.Net.Tm_colosseum_league_list		m_TmColosseumLeagueList;
	private TimeLimitCounter						m_ChainTimer = new TimeLimitCounter();
	private const int								NEXT_LINE_CNT = 1;

	// Colosseum's ID + League's Index
	public override int ColosseumID { get { return m_RocColosseumLeague.ColosseumTemplateId; } }
	public override int Index { get { return m_RocColosseumLeague.LeagueIndex; } }
	public override ColosseumDefine.ELeagueState State { get { return (ColosseumDefine.ELeagueState)m_RocColosseumLeague.State; } }
	public override int Point { get { return m_RocColosseumLeague.Point; } }
	/// <summary>
	/// Rank is the value copied at the last UpdateFrom(RocColosseumLeague) and is not read live, so
	/// a battle update leaves it unchanged.
	/// </summary>
	public override int Rank { get { return m_Rank; } }
	public override int InterimRank { get { return m_RocColosseumLeague.InterimRank; } }
	public override int PlayerCount { get { return m_RocColosseumLeague.PlayerCount; } }
	public override int Win { get { return m_Win; } }
	public override int Lose { get { return m_Lose; } }
	public override int Chain { get { return m_Chain; } }
	public override int Least { get { return m_Least; } }
	public override int EventWin { get { return m_EventWin; } }
	public override int EventLose { get { return m_EventLose; } }
	public override int EventChain { get { return m_EventChain; } }
	public override ulong LeastChain { get { return m_LeastChain; } }
	public override ulong UseLeastChain { get { return m_UseLeastChain; } }
	public override string CondMsg { get { return m_CondMsg; } }
	public override string CondMsg2 { get { return m_CondMsg2; } }
	public override string Name { get { return LocalizeName.ColosseumLeagueName(NameIndex); } }
	public override int PlayerRate { get { return m_PlayerRate; } }
	/// <summary>
	/// Built from the stored rate, so 45 gives "45%"; the base's "---%" placeholder is never shown
	/// through this getter.
	/// </summary>
	public override string PlayerRateStr { get { return PlayerRate.ToString() + "%"; } }
	/// <summary>
	/// True while the deadline set on the timer in UpdateInfo has not passed.
	/// </summary>
	public bool isChain { get { return m_ChainTimer.isValid; } }
	public bool isClose { get { return (State == ColosseumDefine.ELeagueState.eEntryDisable); } }
	/// <summary>
	/// Falls back to the league index when no parameter row is loaded, which is the case before
	/// UpdateFrom has run.
	/// </summary>
	public override int DisplayIndex { get { return (m_TmColosseumLeagueList == null) ? Index : m_TmColosseumLeagueList.sort_index; } }
	public override int NameIndex { get { return (m_TmColosseumLeagueList == null) ? Index : m_TmColosseumLeagueList.name_index; } }


	/// <summary>
	/// Leaves the record null, so UpdateFrom must be called before any record-backed getter is
	/// read.
	/// </summary>
	public ColosseumLeagueInfo()
		:base()
	{}

	public ColosseumLeagueInfo(RocColosseumLeague rocColosseumLeague)
		:base(rocColosseumLeague)
	{
		// Fills the rank, counters, parameter row and timer at construction; the base constructor
		// only stores the record.
		UpdateFrom(rocColosseumLeague);
	}

	// Check EntryState
	public override bool IsJoin()
	{
		// Joined means either of the two join states, whether or not further entry is open.
		if( (State == ColosseumDefine.ELeagueState.eJoinEntryDisable) ||
			(State == ColosseumDefine.ELeagueState.eJoinEntryEnable) )
		{
			return true;
		}
		return false;
	}

	public override bool IsEntryEnable()
	{
		// Entry is open both in the plain open state and in the joined-and-still-open state.
		if( (State == ColosseumDefine.ELeagueState.eEntryEnable) ||
			(State == ColosseumDefine.ELeagueState.eJoinEntryEnable) )
		{
			return true;
		}
		return false;
	}



	public void UpdatePlayerRate(int playerRate)
	{
		m_PlayerRate = playerRate;
	}

	// Update RocColosseumLeague
	public void UpdateFrom(RocColosseumLeague rocColosseumLeague)
	{
		m_RocColosseumLeague = rocColosseumLeague;
		m_Rank = m_RocColosseumLeague.Rank;
		// The parameter row must be fetched before UpdateInfo runs, because UpdateCondMes reads
		// NameIndex, and NameIndex depends on this row.
		m_TmColosseumLeagueList = ZALDENEXApp.SharedInstance.ParamManager.GetTmColosseumLeague(m_RocColosseumLeague.ColosseumTemplateId, m_RocColosseumLeague.LeagueIndex, true);
		UpdateInfo(rocColosseumLeague.Win, rocColosseumLeague.Lose, rocColosseumLeague.Chain, rocColosseumLeague.Least, 
				   rocColosseumLeague.EventWin, rocColosseumLeague.EventLose, rocColosseumLeague.EventChain, rocColosseumLeague.LeastChain);
	}

	// Update RocColosseumBattle
	public void UpdateFrom(RocColosseumBattle rocColosseumBattle)
	{
		// Refreshes only the counters, chain deadline and message from a battle result; the rank,
		// record and parameter row keep their last values.
		UpdateInfo(rocColosseumBattle.Win, rocColosseumBattle.Lose, rocColosseumBattle.Chain, rocColosseumBattle.Least, 
				   rocColosseumBattle.EventWin, rocColosseumBattle.EventLose, rocColosseumBattle.EventChain, rocColosseumBattle.LeastChain);
	}

	// Get TimeLimiter
	public TimeLimitCounter GetChainTimer()
	{
		return m_ChainTimer;
	}
	
	private void UpdateInfo(int win, int lose, int chain, int least, int eventWin, int eventLose, int eventChain, ulong leastChain)
	{
		m_Win = win;
		m_Lose = lose;
		m_Chain = chain;
		m_Least = least;
		m_EventWin = eventWin;
		m_EventLose = eventLose;
		m_EventChain = eventChain;
		m_LeastChain = leastChain;
		// LeastChain is a remaining duration, and adding the current server time turns it into an
		// absolute deadline: server time 1000 plus 300 gives 1300.
		m_UseLeastChain = ZALDENEXNetManager.SharedInstance.ServerTime + LeastChain;
		// The timer is reset to the new deadline on every update, so isChain follows the latest
		// server data.
		m_ChainTimer.UpdateJST(UseLeastChain);
		UpdateCondMes();
	}
					   
	private void UpdateCondMes()
	{
		// Replaces only the first message, using the localized qualification text for this
		// colosseum and name index; m_CondMsg2 is not touched here.
		m_CondMsg = LocalizeName.ColosseumLeagueQualification(ColosseumID, NameIndex);
	}
	private void InitCondMes()
	{
		m_CondMsg = string.Empty;
		m_CondMsg2 = string.Empty;
	}
	private void AddCondMes(string str)
	{
		m_CondMsg = m_CondMsg + str;
	}
	private void AddCondMes2(string str)
	{
		m_CondMsg2 = m_CondMsg2 + str + " ";
	}
	private void LvCond(int lvStart, int lvEnd, string str)
	{
		if(lvStart != 0 && lvEnd != 0)
		{
			AddCondMes(str + lvStart.ToString() + "~" + lvEnd.ToString());
		}
		else if(lvEnd != 0)
		{
			AddCondMes(str + lvEnd.ToString() + Localization.instance.Get( "COLOSSEUM_LEAGUE_CONDITION_UNDER"));
		}
		else if(lvStart != 0)
		{
			AddCondMes( str + lvStart.ToString() + Localization.instance.Get( "COLOSSEUM_LEAGUE_CONDITION_OVER"));
		}
		
	}
	private void SameCond()
	{
		if(m_TmColosseumLeagueList.card_same > 0)
		{
			AddCondMes2( Localization.instance.Get( "COLOSSEUM_LEAGUE_CONDITION_NO_SAME" ));
		}
	}
	private void CardCond(int cardCnt, string str)
	{
		if(cardCnt == -1){}
		else if(cardCnt == 0)
		{
			AddCondMes2( str + Localization.instance.Get( "COLOSSEUM_LEAGUE_CONDITION_BAN"));
		}
		else 
		{
			AddCondMes2( str + cardCnt + Localization.instance.Get( "COLOSSEUM_LEAGUE_CONDITION_NUM_UNDER"));
		}
	}
	private void NoCond()
	{
		if(CondMsg.Equals(string.Empty) && CondMsg2.Equals(string.Empty))
		{
			AddCondMes( Localization.instance.Get( "COLOSSEUM_LEAGUE_CONDITION_NONE"));
		}
	}

}
