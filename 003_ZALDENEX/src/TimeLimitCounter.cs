/// <summary>
/// Holds an end time in Unix seconds and measures the time left against ZALDENEXNetManager's server
/// time. An end time of 0 means eternal, and such a counter is never valid. The Update methods set
/// the end time from a DateTime or from helper-converted values, while UpdateRestTime and AddTime
/// work directly in seconds. The Rest properties split the remaining seconds into days, hours,
/// minutes and seconds.
/// </summary>
[System.Serializable]
// 期間を保つクラス
public class TimeLimitCounter
{
    ulong m_EndTime = 0;

    /// <summary>
    /// Example with 90061 s left: RestDay is 1, RestHourSec is 3661, RestHour is 1, RestMinSec is
    /// 61, RestMin is 1 and RestSec is 1, while RestNetHour is 25.
    /// </summary>
    public int RestDay { get { return (int)UnixTimeUtil.ToDay(Rest); } }
    public int RestHour { get { return (int)UnixTimeUtil.ToHour(RestHourSec); } }
    public int RestNetHour { get { return (int)UnixTimeUtil.ToHour(Rest); } }
    public int RestMin { get { return (int)UnixTimeUtil.ToMin(RestMinSec); } }
    public int RestSec { get { return (int)(RestMinSec % UnixTimeUtil.UNIX_MIN_SEC); } }
    /// <summary>
    /// True only when less than one minute is left, for example 45 s.
    /// </summary>
    public bool isRestSec { get { return RestNetHour == 0 && RestMin == 0 && RestSec > 0; } }

    public bool isValid { get { return m_EndTime > ZALDENEXNetManager.SharedInstance.ServerTime; } }
    public bool isEternal { get { return m_EndTime == 0; } }
    public ulong EndTime { get { return m_EndTime; } set { m_EndTime = value; } }
    /// <summary>
    /// Zero unless the counter is valid, which keeps the ulong subtraction from wrapping around.
    /// </summary>
    ulong Rest { get { return (isValid) ? m_EndTime - ZALDENEXNetManager.SharedInstance.ServerTime : 0; } }
    ulong RestHourSec { get { return (isValid) ? Rest - (ulong)RestDay * UnixTimeUtil.UNIX_DAY_SEC : 0; } }
    ulong RestMinSec { get { return (isValid) ? RestHourSec - (ulong)RestHour * UnixTimeUtil.UNIX_HOUR_SEC : 0; } }

    /// <summary>
    /// 日付変換更新
    /// </summary>
    /// <param name="date"></param>
    public void Update(System.DateTime date)
    {
        m_EndTime = ElbeRix.Unity.MCSystem.GetUnixTimeFrom(date);
    }
    /// <summary>
    /// 日付変換更新
    /// </summary>
    /// <param name="unixTime"></param>
    public void Update20Decimal(ulong unixTime)
    {
        Update(ZALDENEX.UnixTimeHelper.GetDateTimeBigInt20Decimal(unixTime));
    }
    /// <summary>
    /// 日付変換更新
    /// </summary>
    /// <param name="unixTime"></param>
    public void UpdateJST(ulong unixTime)
    {
        Update(ZALDENEX.UnixTimeHelper.GetDateTimeJST(unixTime));
    }
    /// <summary>
    /// 残りの秒数から更新(ネットにつないだ時間を加算)
    /// </summary>
    /// <param name="restTime"></param>
    public void UpdateRestTime(ulong restTime)
    {
        // Counts from the current server time rather than from the old end time.
        m_EndTime = ZALDENEXNetManager.SharedInstance.ServerTime + restTime;
    }

    /// <summary>
    /// 現在の終了時刻に加算
    /// </summary>
    /// <param name="restTime"></param>
    public void AddTime(ulong restTime)
    {
        m_EndTime += restTime;
    }

    /// <summary>
    /// 任意のTimeLimitCounterと同じになる
    /// </summary>
    /// <param name="timeLimitCounter"></param>
    public void Copy(TimeLimitCounter timeLimitCounter)
    {
        m_EndTime = timeLimitCounter.m_EndTime;
    }

    public void Dump()
	{

    }
}
