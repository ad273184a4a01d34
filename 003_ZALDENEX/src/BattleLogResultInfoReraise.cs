/*
 * Wraps one revive result from the battle log. The base gets log != null as validity, and each
 * getter checks isValid. With no log it falls back to ePlayer1, false or BattleLogCard(0, 0).
 */
#region using
using static BattleDefine;

#endregion using

/// <summary>
/// 蘇生ログクラス
/// </summary>
public class BattleLogResultInfoReraise : IBattleLogInfoItem
{
	#region private members
	private BattleLogDataReraise m_Log;
	#endregion private members

	#region public properices
	/// <summary>
	/// 蘇生を受けるプレイヤー
	/// </summary>
	public EBattlePlayer PlayerIdx
	{
		get
		{
			return ( isValid ? m_Log.PlayerIdx : BattleDefine.EBattlePlayer.ePlayer1 );
		}
		private set {}
	}

	/// <summary>
	/// 成功フラグ
	/// </summary>
	public bool isSuccess
	{
		get
		{
			// A missing log reads as a failed revive.
			return ( isValid ? m_Log.isSuccess : false );
		}
		private set {}
	}

	/// <summary>
	/// 蘇生したカード
	/// </summary>
	public BattleLogCard ReraiseCard
	{
		get
		{
			// While invalid, an empty card is newly created on each read.
			return ( isValid ? m_Log.ReraiseCard : new BattleLogCard( 0, 0 ) );
		}
		private set {}
	}
	#endregion public properices

	#region functions
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public BattleLogResultInfoReraise( BattleLogDataReraise log )
		: base( BattleDefine.EBattleLogInfoItemType.eResult_Reraise, ( log != null ) )
	{
		m_Log = log;
	}
	#endregion functions
}
