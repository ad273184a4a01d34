/// <summary>
/// カウンター
/// </summary>
public class Timer
{
    /// <summary>
    /// Counts down from m_Max, and SetTime always clamps it to the range 0 to m_Max.
    /// </summary>
    float m_Time = 0;
    float m_Max = 0;
    bool m_RealTime = true;

    public Timer() {}
    public Timer(bool realTime)
    {
        m_RealTime = realTime;
    }

    public Timer(float time)
    {
        Set(time);
    }
    public Timer(bool realTime, float time)
    {
        m_RealTime = realTime;
        Set(time);
    }

    /// <summary>タイマーMAX秒数</summary>
    public float Max { get { return m_Max; } }
    /// <summary>タイマー残秒数</summary>
    public float Rest { get { return m_Time; } }
    /// <summary>タイマー経過秒数</summary>
    public float Past { get { return Max - m_Time; } }

    /// <summary>タイマー残秒数割合計算</summary>
    public float RestRate { get { return (0 < Max) ? Rest / Max : 0.0f; } }
    /// <summary>タイマー経過秒数割合計算</summary>
    public float PastRate { get { return (0 < Max) ? Past / Max : 1.0f; } }

    /// <summary>
    /// An exact comparison with 0 works because SetTime clamps at 0.
    /// </summary>
    public bool End { get { return m_Time == 0; } }

    public void Set(float time)
    {
        SetMax(time);
        SetTime(m_Max);
    }

    public void Reset(float max, float time)
    {
        SetMax(max);
        // The time is clamped to the new max, so Reset(5, 8) leaves Rest at 5.
        SetTime(time);
    }

    public void Reset()
    {
        SetTime(m_Max);
    }

    public void forceEnd()
    {
        SetTime(0);
    }


    public void Resume(float time)
    {
        SetTime(time);
    }

    /// <summary>
    /// Updateで計測しないといけない
    /// </summary>
    /// <returns></returns>
    public bool Update()
    {
        // With max 2 and 0.5 s per call, the fourth call returns true, and every later call keeps
        // returning true.
        SetTime(m_Time - DeltaTime());
        return m_Time == 0;
    }


	void SetMax(float max)
	{
		// A negative max becomes 0. After that, Rest is always 0 and End is true.
		m_Max = UnityEngine.Mathf.Clamp(max, 0, float.MaxValue);
    }
    
    void SetTime(float time)
    {
		m_Time = UnityEngine.Mathf.Clamp(time, 0, m_Max);
    }

    private float DeltaTime()
    {
        // realTime selects AppMng.DeltaTime. Otherwise Unity's scaled Time.deltaTime is used.
        return m_RealTime ? AppMng.DeltaTime :  UnityEngine.Time.deltaTime;
    }
}
