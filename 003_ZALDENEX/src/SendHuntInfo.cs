using System.Collections;

/// <summary>
/// SendHuntInfo class.
/// </summary>
public class	SendHuntInfo
{
	//-------------------------------------------
	/// <summary>
	/// Initializes a new instance of the <see cref="SendHuntInfo"/> class.
	/// </summary>
	public SendHuntInfo()
	{
	}
	//-------------------------------------------
	/// <summary>
	/// Initializes a new instance of the <see cref="SendHuntInfo"/> class.
	/// </summary>
	/// <param name="missShotCnt">Miss shot count.</param>
	/// <param name="dmgCnt">Dmg count.</param>
	/// <param name="gimmickCnt">Gimmick count.</param>
	/// <param name="breakCnt">Break count.</param>
	/// <param name="bonusCnt">Bonus count.</param>
	/// <param name="casinoReloadCnt">Casino reload count.</param>
	/// <param name="casinoBonusCnt">Casino bonus count.</param>
	/// <param name="casinoDrumIndex">Casino drum index.</param>
	/// <param name="lotIndex">Lot index.</param>
	public SendHuntInfo(	int missShotCnt, int dmgCnt, int gimmickCnt, 
							int breakCnt, int bonusCnt, int casinoReloadCnt,
							int casinoBonusCnt, int[] casinoDrumIndex, int[] lotIndex )
	{
		// Used by Clone to rebuild a snapshot; both array arguments must be non-null.
		MissShotCnt		= missShotCnt;
		DmgCnt			= dmgCnt;
		GimmickCnt		= gimmickCnt;
		BreakCnt		= breakCnt;
		BonusCnt		= bonusCnt;
		CasinoReloadCnt	= casinoReloadCnt;
		CasinoBonusCnt	= casinoBonusCnt;
		// The arrays are copied element by element, so later changes to them do not reach this
		// instance.
		CasinoDrumIndex	= new ArrayList();
		for( int i = 0; i < casinoDrumIndex.Length; i++ )
		{
			CasinoDrumIndex.Add( casinoDrumIndex[i] );
		}
		LotIndex		= new ArrayList();
		for( int i = 0; i < lotIndex.Length; i++ )
		{
			LotIndex.Add( lotIndex[i] );
		}
	}
	//-------------------------------------------
	/// <summary>
	/// Gets the miss shot count.
	/// </summary>
	/// <value>The miss shot count.</value>
	public int		MissShotCnt
	{
		get; private set;
	}
	//-------------------------------------------
	/// <summary>
	/// Gets the dmg count.
	/// </summary>
	/// <value>The dmg count.</value>
	public int		DmgCnt
	{
		get; private set;
	}
	//-------------------------------------------
	/// <summary>
	/// Gets the gimmick count.
	/// </summary>
	/// <value>The gimmick count.</value>
	public int		GimmickCnt
	{
		get; private set;
	}
	//-------------------------------------------
	/// <summary>
	/// Gets the break count.
	/// </summary>
	/// <value>The break count.</value>
	public int		BreakCnt
	{
		get; private set;
	}
	//-------------------------------------------
	/// <summary>
	/// Gets the bonus count.
	/// </summary>
	/// <value>The bonus count.</value>
	public int		BonusCnt
	{
		get; private set;
	}
	//-------------------------------------------
	/// <summary>
	/// Gets the casino reload count.
	/// </summary>
	/// <value>The casino reload count.</value>
	public int		CasinoReloadCnt
	{
		get; private set;
	}
	//-------------------------------------------
	/// <summary>
	/// Gets the casino bonus count.
	/// </summary>
	/// <value>The casino bonus count.</value>
	public int		CasinoBonusCnt
	{
		get; private set;
	}
	//-------------------------------------------
	/// <summary>
	/// Gets the index of the casino drum.
	/// </summary>
	/// <value>The index of the casino drum.</value>
	public ArrayList	CasinoDrumIndex
	{
		get; private set;
	}
	//-------------------------------------------
	/// <summary>
	/// Gets the index of the lot.
	/// </summary>
	/// <value>The index of the lot.</value>
	public ArrayList	LotIndex
	{
		get; private set;
	}
	//-------------------------------------------
	/// <summary>
	/// Hunts the init.
	/// </summary>
	public void	HuntInit()
	{
		MissShotCnt		= 0;
		DmgCnt			= 0;
		GimmickCnt		= 0;
		BreakCnt		= 0;
		BonusCnt		= 0;
		CasinoReloadCnt	= 0;
		CasinoBonusCnt	= 0;
		// New lists replace the old ones rather than clearing them, so any list obtained before
		// this call keeps its old contents.
		CasinoDrumIndex	= new ArrayList();
		LotIndex		= new ArrayList();
	}
	//-------------------------------------------
	/// <summary>
	/// Clone this instance.
	/// </summary>
	public SendHuntInfo	Clone()
	{
		// Unboxes each entry; the lists only ever receive ints through AddCasinoBonusCnt(int) and
		// AddLotCnt.
		int[] tmpCasinoDrumIndex	= new int[CasinoDrumIndex.Count];
		for( int i = 0; i < CasinoDrumIndex.Count; i++ )
		{
			tmpCasinoDrumIndex[i]	= (int)CasinoDrumIndex[i];
		}
		int[] tmpLotIndex			= new int[LotIndex.Count];
		for( int i = 0; i < LotIndex.Count; i++ )
		{
			tmpLotIndex[i]			= (int)LotIndex[i];
		}
		
		// Deep copy: the returned object shares no lists with this one, so a snapshot can be kept
		// while counting goes on.
		SendHuntInfo	info		= new SendHuntInfo(	MissShotCnt, DmgCnt, GimmickCnt, 
														BreakCnt, BonusCnt, CasinoReloadCnt,
														CasinoBonusCnt, tmpCasinoDrumIndex, tmpLotIndex );
		return info;
	}
	//-------------------------------------------
	/// <summary>
	/// Adds the miss shot count.
	/// </summary>
	public void	AddMissShotCnt()
	{
		MissShotCnt++;
	}
	//-------------------------------------------
	/// <summary>
	/// Adds the dmg count.
	/// </summary>
	public void	AddDmgCnt()
	{
		DmgCnt++;
	}
	//-------------------------------------------
	/// <summary>
	/// Adds the gimmick count.
	/// </summary>
	public void	AddGimmickCnt()
	{
		GimmickCnt++;
	}
	//-------------------------------------------
	/// <summary>
	/// Adds the break count.
	/// </summary>
	public void	AddBreakCnt()
	{
		BreakCnt++;
	}
	//-------------------------------------------
	/// <summary>
	/// Adds the bonus count.
	/// </summary>
	public void	AddBonusCnt()
	{
		BonusCnt++;
	}
	//-------------------------------------------
	/// <summary>
	/// Adds the casino reload count.
	/// </summary>
	public void	AddCasinoReloadCnt()
	{
		CasinoReloadCnt++;
	}
	//-------------------------------------------
	/// <summary>
	/// Adds the casino bonus count.
	/// </summary>
	public void	AddCasinoBonusCnt()
	{
		CasinoBonusCnt++;
	}
	//-------------------------------------------
	/// <summary>
	/// Adds the casino bonus count.
	/// </summary>
	public void	AddCasinoBonusCnt( int index )
	{
		// This overload adds to the drum index list and does not change CasinoBonusCnt.
		CasinoDrumIndex.Add( index );
	}
	//-------------------------------------------
	/// <summary>
	/// Adds the lot count.
	/// </summary>
	public void	AddLotCnt( int index )
	{
		LotIndex.Add( index );
	}
};
