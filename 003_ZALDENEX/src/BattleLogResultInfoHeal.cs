/*
 * Wraps one heal result from the battle log. The base always gets true for validity, so each
 * getter checks m_Log for null itself.
 */
#region using
using static BattleDefine;

#endregion using

/// <summary>
/// 回復ログクラス
/// </summary>
public class BattleLogResultInfoHeal : IBattleLogInfoItem
{
	#region private members
	private BattleLogDataResultHeal m_Log;		// 回復ログ
	#endregion private members
	#region public properices
	/// <summary>
	/// 回復するプレイヤー
	/// </summary>
	public EBattlePlayer PlayerIdx
	{
		get
		{
			// With no log, the player is the EBattlePlayer value cast from 0.
			return (EBattlePlayer)( m_Log == null ? 0 : m_Log.PlayerIdx );
		}
		private set {}
	}

	/// <summary>
	/// 回復したカード
	/// </summary>
	public BattleLogCard HealCard
	{
		get
		{
			// With no log, this returns a new BattleLogCard(0, 0).
			return ( m_Log == null ? new BattleLogCard( 0, 0 ) : m_Log.HealCard );
		}
		private set {}
	}
	#endregion public properices
	#region functions
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public BattleLogResultInfoHeal( BattleLogDataResultHeal log )
		: base( BattleDefine.EBattleLogInfoItemType.eResult_Heal, true )
	{
		m_Log = log;
	}
	#endregion functions
}
