using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// バトルログ解析
/// </summary>
public class BattleLogAnalyzer
{
	private int m_LogIdx;
	private IBattleLogInfo[] m_BattleLog;
	
	/// <summary>
	/// Initializes a new instance of the <see cref="BattleLogAnalyzer"/> class.
	/// </summary>
	public BattleLogAnalyzer()
	{
		m_LogIdx = 0;
	}

	/// <summary>
	/// 初期化する.
	/// </summary>
	/// <param name="source">Source.</param>
	public void Init(IBattleLogData[] source)
    {
		CreateLog(source);
	}

	/// <summary>
	/// 現在のバトルログを取得.
	/// </summary>
	/// <returns>バトルログ内容.</returns>
	public IBattleLogInfo GetLog()
	{
		if(m_BattleLog == null)	{ return null; }
		// The index is kept in range by SetNext stopping at the eEnd entry that CreateLog always
		// appends.
		return m_BattleLog[m_LogIdx];
	}

    /// <summary>
    /// Gets the prev log.
    /// </summary>
    /// <returns>The prev log.</returns>
    /// <param name="index">Index.</param>
	public IBattleLogInfo GetPrevLog(int index)
	{
		// Returns null when stepping back would go before the first entry.
		if(m_LogIdx - index < 0) { return null; }
		if(m_BattleLog == null)	{ return null; }	
		return m_BattleLog[m_LogIdx - index];
	}

    /// <summary>
    /// 次ログを取得.
    /// </summary>
    /// <returns>The next log.</returns>
    /// <param name="next">Next.</param>
	public IBattleLogInfo GetNextLog(int next = 1)
	{
		if(m_BattleLog == null)	{ return null; }
        if (m_LogIdx + next >= m_BattleLog.Length) { return null; }
		return m_BattleLog[m_LogIdx + next];
	}
	
	/// <summary>
	/// バトルログを１つ進める.
	/// </summary>
	public bool SetNext()
	{
		// Stops on eEnd, so the index never moves past the last entry. Calling this before Init
		// has built the log throws, because GetLog returns null.
		if(GetLog().BattleEvent == BattleDefine.EBattleEvent.eEnd) { return false; }
		m_LogIdx++;
		return true;
	}

    /// <summary>
    /// デバックダンプ.
    /// </summary>
	public void Dump()
	{
		if(m_BattleLog == null) { return; }
		foreach(IBattleLogInfo log in m_BattleLog)
		{
			log.Dump();
		}
	}
	
	// ログを作成
    /// <summary>
    /// 初期ログを作成する.
    /// </summary>
    /// <param name="source">Source.</param>
    private void CreateLog(IBattleLogData[] source)
	{
		if(source == null) { return; }
		List<IBattleLogInfo> logList = new List<IBattleLogInfo>();
		IBattleLogData logData = null;
		IBattleLogInfo logInfo = null;
		int sourceIdx = 0;
		
		//演出するログに加工する
		do
		{
			// The do-while reads source[0] before any length check, so an empty array throws.
			logData = source[sourceIdx++];
			logInfo = null;
			switch((ZALDENEX.Net.ServerDefine)logData.BattleEvent)
			{
                case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_CONSTRAINT:
                    logInfo = new BattleLogInfoEntree(logData);
                    break;
                case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_DENIED:
                    logInfo = new BattleLogInfoAttack(logData);
                    break;
                case ZALDENEX.Net.ServerDefine.ACCOUNT_STATUS_TRANSFER:
                    // The ability is also given the following source item, but that item is still
                    // read and converted on its own in the next pass.
                    logInfo = new BattleLogInfoAbility(logData, source[sourceIdx]);
                    break;
                case ZALDENEX.Net.ServerDefine.DLG_MAINTENANCE:
                    logInfo = new BattleLogInfoRepeat((BattleLogData)logData);
                    break;
                case ZALDENEX.Net.ServerDefine.NODLG_BOOT:
                    logInfo = new BattleLogInfoPoison((BattleLogData)logData);
                    break;

                // These two codes produce no log entry.
                case ZALDENEX.Net.ServerDefine.PLAYER_INVALID_ID:
                case ZALDENEX.Net.ServerDefine.ITEM_TYPE_GEM_ABI:
                    break;

                case ZALDENEX.Net.ServerDefine.BATTLE_EVENT_RESULT_TURNOVER:
                    logInfo = new BattleLogInfoTurnOver(logData);
                    break;

                // Every unlisted code becomes a result entry.
                default:
					logInfo = new BattleLogInfoResult(logData);
					break;
			}

			if(logInfo != null)
			{
				logList.Add(logInfo);
			}
		} while(sourceIdx < source.Length);

		// The end entry is appended before reordering, so the list is never empty when ReplaceLog
		// runs.
		logList.Add(new BattleLogInfoEnd());	//最後に必ず終了ログ
		ReplaceLog(logList);
		
		m_BattleLog = logList.ToArray();
		logList.Clear();
	}
	
	// ログを入れ替え
    /// <summary>
    /// ログを入れ替え。.
    /// </summary>
    /// <param name="list">List.</param>
	private void ReplaceLog(List<IBattleLogInfo> list)
	{
        //保存情報があった場合、同時に表示するように入れ替え.
		ReplaceLog_Save(list);
	}

    /// <summary>
    /// Replaces the log s ave.
    /// </summary>
    /// <param name="list">List.</param>
    /// <param name="startIdx">Start index.</param>
    private void ReplaceLog_Save(List<IBattleLogInfo> list, int startIdx = 0)
	{
        if (list == null || list.Count <= startIdx)
        {
            return;
        }

        // Moves each save ability, together with a save result that directly follows it, one place
        // later unless that place holds the end entry. For example, [A, R, X] becomes [X, A, R], and [A, X] becomes [X, A].
        var matchIndex = list.FindIndex(startIdx, (obj) =>
        {
            if (obj.BattleEvent != BattleDefine.EBattleEvent.eAbility)
            {
                return false;
            }
            var ab = (BattleLogInfoAbility)obj;
            return (ab.IsSave());
        });

        if (matchIndex < 0)
        {
            return;
        }

        var ability = (BattleLogInfoAbility)list[matchIndex];

		BattleLogData nextLog = (matchIndex + 1 < list.Count) ? list[matchIndex + 1].GetEventResultInfo<BattleLogData>() : null;
		// Only a save result moves with the ability; any other entry that follows it is left where
		// it is.
		if(nextLog != null && !nextLog.IsSave()) { nextLog = null;}

        //保存リザルトがある場合は、アビリティと一緒に移動
        BattleLogInfoResult resultLog = null;
        if (nextLog != null)
        {
            resultLog = (BattleLogInfoResult)list[matchIndex + 1];
            // The result is removed first, so matchIndex still points at the ability for the next
            // RemoveAt.
            list.RemoveAt(matchIndex + 1);
        }
        list.RemoveAt(matchIndex);
        if (list[matchIndex].BattleEvent != BattleDefine.EBattleEvent.eEnd) { matchIndex++; }
        if(resultLog != null)
        {
            // The result is inserted before the ability at the same index, so the ability ends up
            // first and the result right after it.
            list.Insert(matchIndex, resultLog);
        }
        list.Insert(matchIndex, ability);

        //入れ替えたポジション以降を検索
        ReplaceLog_Save(list, matchIndex + 1);
	}
}
