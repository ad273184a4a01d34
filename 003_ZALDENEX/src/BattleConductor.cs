/*
 * Keeps the current entry of a BattleLogAnalyzer for the battle presentation, along with the
 * player that entry targets, and answers lookahead and lookbehind questions around it. The
 * constructor and SetNextLog both re-read the current entry from the analyzer and then recompute
 * the last player from it. The cached entry and player therefore match the analyzer only after one
 * of those calls. The typed getters cast the current entry directly, so the caller must ask for
 * the type that fits GetBattleEvent.
 */
using UnityEngine;

/// <summary>
/// 演出.
/// </summary>
public class BattleConductor
{
	/// <summary>
	/// Owns the log array and the cursor; every lookup here is delegated to it.
	/// </summary>
	private BattleLogAnalyzer m_Analyzer;
	/// <summary>
	/// Cached current entry, refreshed only in the constructor and SetNextLog; advancing the
	/// analyzer anywhere else leaves it stale.
	/// </summary>
	private IBattleLogInfo m_BattleLog;
	/// <summary>
	/// Player from the latest entry that names one; result, turn-over and end entries leave it
	/// unchanged because SetLastPlayerIdx has no case for them.
	/// </summary>
	private BattleDefine.EBattlePlayer m_LastPlayer;
	private ELogMode m_LogMode;
	private enum ELogMode
	{
		eTopEvent = 0,
		eReaction_Next = 1,
		eReaction_Prev = 2,
        eTopEvent_Result = 3,
	}

	public BattleConductor(BattleLogAnalyzer analyzer)
	{
		m_Analyzer = analyzer;
		// Null when the analyzer holds no log; isValid is then false and SetLastPlayerIdx returns
		// early.
		m_BattleLog = m_Analyzer.GetLog();
		SetLastPlayerIdx();
	}

	public bool isValid
	{
		get { return m_Analyzer != null && m_BattleLog != null; }
	}

	/// 最後に対象となったプレイヤー(プレイヤー１,プレイヤー２).
	public bool isLastTargetPlayer1
	{
		get { return m_LastPlayer == BattleDefine.EBattlePlayer.ePlayer1;}
	}

    /// <summary>
    /// 初期化予定・未使用。.
    /// </summary>
    public void Init()
    { }


	/// <summary>
	/// バトルログを進める.
	/// </summary>
	public bool SetNextLog()
	{
		// The analyzer does not move past an eEnd entry and returns false, but the entry and
		// player are still re-read so the cached state stays in step.
		bool result = m_Analyzer.SetNext();
		m_BattleLog = m_Analyzer.GetLog();
		m_LogMode = ELogMode.eTopEvent;
		
		SetLastPlayerIdx();
		return result;
	}
	
	/// <summary>
	/// デバックダンプ
	/// </summary>
	public void Dump()
	{
		m_BattleLog.Dump();
	}
	
	/// <summary>
	/// バトルログを取得.
	/// </summary>
	public BattleDefine.EBattleEvent GetBattleEvent()
	{
		return m_BattleLog.BattleEvent;
	}
	
	public BattleDefine.EBattlePlayer GetLastPlayerIdx()
	{
		return m_LastPlayer;
	}

	/// リアクション状態か? True:リアクション状態.
	public bool IsReaction()
	{
		if (m_LogMode == ELogMode.eReaction_Prev || m_LogMode == ELogMode.eTopEvent_Result) {
			return false;
		}

		return false;
	}

	/// <summary>
	/// ここから暫定処理
	/// </summary>
	/// <returns></returns>
	public bool SetNextReactionLog()
	{
		return false;
	}

    /// 結果情報を取得
    public BattleLogInfoResult.EType GetEventResultType()
    {
        return m_BattleLog.GetBattleEventResult();
    }

    /// <summary>
    /// バトル演出途中でキャンセル.
    /// </summary>
    /// <returns><c>true</c>, CancelWait, <c>false</c> otherwise.</returns>
    public bool IsFaseWaitSkip()
	{
        //次のログの種類を取得
		var nextLog = m_Analyzer.GetNextLog();
        if (nextLog == null)
        {
			return false;
        }


        //アビリティかどうか.
        if (nextLog.BattleEvent != BattleDefine.EBattleEvent.eAbility)
        {
            return false;
        }
		
        //アビリティを飛ばして、次のリザルトが成功かどうか.
        nextLog = m_Analyzer.GetNextLog(2);
        if (nextLog == null || nextLog.BattleEvent != BattleDefine.EBattleEvent.eResult)
        {
            return false;
        }

        var resultLog = nextLog.GetEventResultInfo<BattleLogData>();
        // Only a save-type result counts, and its success flag decides whether the wait can be
        // skipped.
        if (resultLog != null && resultLog.IsSave())
        {
            return resultLog.isSuccess;
        }

        return false;
	}

    /// <summary>
    /// リザルトを取得.
    /// </summary>
    /// <returns>The next result.</returns>
    public ResultLog GetNextResult<ResultLog>()
        where ResultLog : IBattleLogInfoItem, new()
    {
        // Only the entry directly after the cursor is checked; if it is not a result, default is
        // returned, which is null for reference types.
        var nextLog = this.GetNextLog(BattleDefine.EBattleEvent.eResult);
        return (nextLog!=null) ? nextLog.GetEventResultInfo<ResultLog>() : default(ResultLog);
    }

    /// <summary>
    /// ログを取得
    /// </summary>
    public IBattleLogInfo GetNextLog(BattleDefine.EBattleEvent filter)
    {
        var nextLog = m_Analyzer.GetNextLog();
        if (nextLog == null)
        {
            return null;
        }
        
        //処理対象かどうか.
        return (nextLog.BattleEvent == filter) ? nextLog : null;
    }

	public BattleLogInfoAbility GetPrevAbilityLog()
	{
		IBattleLogInfo log = null;
		// Looks one and then two entries back and stops at the first ability; from cursor 4 it
		// checks entry 3, then entry 2.
		for (int n = 1; n < 3; n++)
		{
			log = m_Analyzer.GetPrevLog(n);
			if (log != null && log.BattleEvent == BattleDefine.EBattleEvent.eAbility)
			{
				break;
			}
		}
		
		// Needed because when the loop ends without a match, log holds the entry two back, which
		// may be any event or null.
		if(log == null || log.BattleEvent != BattleDefine.EBattleEvent.eAbility)
		{
			return null;
		}
		return (BattleLogInfoAbility)log;
	}

    /// <summary>
    /// ログ情報を取得.
    /// </summary>
    /// <returns>The log info.</returns>
    /// <typeparam name="LogInfo">The 1st type parameter.</typeparam>
    public LogInfo GetLogInfo<LogInfo>()
        where LogInfo : IBattleLogInfo
    {
        // A direct cast, so asking for a type that does not match the current entry throws
        // InvalidCastException.
        return (LogInfo)m_BattleLog;
    }

    /// <summary>
    /// 攻撃の情報をかくにん.
    /// </summary>
    /// <returns>The attack info.</returns>
	public BattleLogInfoAttack GetAttackInfo()
	{
		return GetLogInfo<BattleLogInfoAttack>();
	}

    /// <summary>
    /// アビリティの情報をかくにん.
    /// </summary>
    /// <returns>The ability info.</returns>
	public BattleLogInfoAbility GetAbilityInfo()
	{
        return GetLogInfo<BattleLogInfoAbility>();
	}

    /// <summary>
    /// 結果情報.
    /// </summary>
    /// <returns>The event result.</returns>
	public BattleLogInfoResult GetEventResult()
	{
        return GetLogInfo<BattleLogInfoResult>();
	}

    /// <summary>
    /// 結果情報.
    /// </summary>
    /// <returns>The event result info.</returns>
	public EventResultInfo GetEventResultInfo<EventResultInfo>()
        where EventResultInfo : IBattleLogInfoItem, new()
    {
        // Unlike the typed getters, this guards against a missing entry and returns default
        // instead.
        if (m_BattleLog == null)
        {
            return default(EventResultInfo);
        }

        return m_BattleLog.GetEventResultInfo<EventResultInfo>();
    }

    /// <summary>
    /// last ターゲット.
    /// </summary>
	private void SetLastPlayerIdx()
	{
        if (m_BattleLog == null)
        {
            return;
        }
		
        // Only these five event kinds carry a player: attack and ability use the target player,
        // while card-in, repeat and poison use the entry's own player.
        switch (m_BattleLog.BattleEvent)
		{
		case BattleDefine.EBattleEvent.eCardIn:
			m_LastPlayer = GetLogInfo<BattleLogInfoEntree>().PlayerIdx;
			break;
			
		case BattleDefine.EBattleEvent.eAttack:
			m_LastPlayer = GetLogInfo<BattleLogInfoAttack>().TargetPlayerIndex;
			break;
			
		case BattleDefine.EBattleEvent.eAbility:
			m_LastPlayer = GetLogInfo<BattleLogInfoAbility>().TargetPlayerIdx;
			break;
			
		case BattleDefine.EBattleEvent.eRepeat:
			m_LastPlayer = GetLogInfo<BattleLogInfoRepeat>().PlayerIdx;
			break;
			
		case BattleDefine.EBattleEvent.ePoison:
			m_LastPlayer = GetLogInfo<BattleLogInfoPoison>().PlayerIdx;
			break;
		}
	}
}
