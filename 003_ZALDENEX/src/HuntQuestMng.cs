/*
 * Collects per-hunt statistics into one SendHuntInfo. Init creates it, HuntInit zeroes its
 * counters and replaces its lists at the start of each hunt, and the Add_ methods increment a
 * counter or append an index. GetSendInfo hands out that same live object. Init must run first,
 * and after Dispose the methods that touch the object fail with a NullReferenceException.
 */
using UnityEngine;

/// <summary>
/// HuntQuestMng class.
/// </summary>
public class HuntQuestMng
{
	SendHuntInfo	m_SentInfo;				//!< send info
	//-------------------------------------------
	/// <summary>
	/// Init this instance.
	/// </summary>
	public void	Init()
	{
		m_SentInfo	= new SendHuntInfo();
	}
	//-------------------------------------------
	/// <summary>
	/// Dispose this instance.
	/// </summary>
	public void	Dispose()
	{
		m_SentInfo	= null;
	}
	//-------------------------------------------
	public void	HuntInit()
	{
		m_SentInfo.HuntInit();
	}
	//-------------------------------------------
	public void	Add_Damage()
	{
		m_SentInfo.AddDmgCnt();
	}
	//-------------------------------------------
	public void	Add_MissShot()
	{
		m_SentInfo.AddMissShotCnt();
	}
	//-------------------------------------------
	public void Add_Killed( int id )
	{
	}
	//-------------------------------------------
	public void	Add_Gimmick( int id )
	{
		// The id is ignored, and each call adds exactly one.
		m_SentInfo.AddGimmickCnt();
	}
	//-------------------------------------------
	public void	Add_Break( bool isBreak, int id )
	{
		// Only a true flag counts. The id is not recorded.
		if( isBreak )
		{
			m_SentInfo.AddBreakCnt();
		}
	}
	//-------------------------------------------
	public void	Add_Bonus( bool isBonus, int id )
	{
		if( isBonus )
		{
			m_SentInfo.AddBonusCnt();
		}
	}
	//-------------------------------------------
	public void	Add_CasinoReload()
	{
		m_SentInfo.AddCasinoReloadCnt();
	}
	//-------------------------------------------
	public void	Add_CasinoBonus()
	{
		m_SentInfo.AddCasinoBonusCnt();
	}
	//-------------------------------------------
	public void	Add_CasinoDrumIndex( int index )
	{
		// This calls the index overload, which appends index to CasinoDrumIndex and leaves
		// CasinoBonusCnt unchanged.
		m_SentInfo.AddCasinoBonusCnt( index );
	}
	//-------------------------------------------
	public int[]	GetCasinoDrumIndexList()
	{
		// ArrayList.ToArray(typeof(int)) builds a new Int32 array, so the cast holds. For example,
		// drums 2 then 0 give {2, 0}, and the result is empty right after HuntInit.
		return (int[])m_SentInfo.CasinoDrumIndex.ToArray( typeof( int ) );
	}
	//-------------------------------------------
	public void	Add_LotIndex( int index )
	{
		m_SentInfo.AddLotCnt( index );
	}
	//-------------------------------------------
	public int[]	GetLotIndexList()
	{
		return (int[])m_SentInfo.LotIndex.ToArray( typeof( int ) );
	}
	//-------------------------------------------
	public SendHuntInfo	GetSendInfo()
	{
		// This returns the live object, so later Add_ calls and HuntInit change what callers hold.
		// SendHuntInfo.Clone gives a separate snapshot.
		return m_SentInfo;
	}
}
