/*
 * Wraps one status-change result from the battle log, exposing its player and four flags. The base
 * always gets true for validity, so every getter checks m_Log for null itself. When the log is
 * missing it returns false, or player value 0. None of these properties has a setter.
 */
using static BattleDefine;

/// <summary>
/// ステータス変化ログクラス
/// </summary>
public class BattleLogResultInfoSave : IBattleLogInfoItem
{
	#region private members
	private BattleLogDataSave m_Log;
	#endregion private members
	#region public properices
	/// <summary>
	/// ステータス変化を受けるプレイヤー
	/// </summary>
	public EBattlePlayer PlayerIdx
	{
		get
		{
			// Casting 0 keeps the result typed as EBattlePlayer when there is no log.
			return (EBattlePlayer)( m_Log == null ? 0 : m_Log.PlayerIdx );
		}
	}

	/// <summary>
	/// 成功フラグ
	/// </summary>
	public bool isSuccess
	{
		get
		{
			return ( m_Log == null ? false : m_Log.isSuccess );
		}
	}

	/// <summary>
	/// 技フラグ
	/// </summary>
	public bool isSave
	{
		get
		{
			return ( m_Log == null ? false : m_Log.isSave );
		}
	}

	/// <summary>
	/// 回避フラグ
	/// </summary>
	public bool isAvoid
	{
		get
		{
			return ( m_Log == null ? false : m_Log.isAvoid );
		}
	}

	/// <summary>
	/// 神速フラグ
	/// </summary>
	public bool isBlink
	{
		get
		{
			return ( m_Log == null ? false : m_Log.isBlink );
		}
	}
	#endregion public properices
	#region workarea
	#endregion workarea

	#region functions
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public BattleLogResultInfoSave( BattleLogDataSave log )
		: base( BattleDefine.EBattleLogInfoItemType.eResult_Save, true )
	{
		m_Log = log;
	}
	#endregion functions
}
