using UnityEngine;

/// <summary>
/// Linear interpolation from the start value to the end value over a fixed number of Update calls.
/// </summary>
class CAutoScroll {
  private int       m_iLimitFrame   = 0;
  private int       m_iCount        = 0;
  private float m_fStartVal;
  private float m_fEndVal;

  /// <summary>
  /// コンストラクタ
  /// </summary>
  /// <param name="limitFrame">最大フレーム数</param>
  public CAutoScroll(int limitFrame)
  {
    m_iLimitFrame   = limitFrame;
    // A limit of 0 becomes 1 so that Ratio never divides by zero.
    if (m_iLimitFrame == 0)
    {
      m_iLimitFrame   = 1;
    }
  }

  /// <summary>
  /// 終了したか
  /// </summary>
  /// <value>true: 終了した</value>
  public bool isLimit
  {
    get
    {
      // Exact equality; Update stops at the limit, so the count can never skip past it.
      return (m_iCount == m_iLimitFrame);
    }
    set{}
  }

  /// <summary>
  /// 終了割合
  /// </summary>
  /// <value>終了割合</value>
  private float Ratio
  {
    get
    {
      return (float)m_iCount / m_iLimitFrame;
    }
    set{}
  }

  /// <summary>
  /// 値をリセット
  /// </summary>
  public void Reset()
  {
    // The count is zeroed before the values are cleared; callers call Set again afterwards.
    m_iCount  =  0;
    Set(0, 0);
  }

  /// <summary>
  /// 更新
  /// </summary>
  public void Update()
  {
    if (!isLimit)
    {
      m_iCount++;
    }
  }

  /// <summary>
  /// 開始値と終了値を設定
  /// </summary>
  /// <param name="startVal">開始地</param>
  /// <param name="endVal">終了値</param>
  public void Set(float startVal, float endVal)
  {
    m_fStartVal = startVal;
    m_fEndVal   = endVal;
  }

  /// <summary>
  /// 現在の値を返す
  /// </summary>
  /// <returns>値</returns>
  public float GetValue()
  {
    // Example: start 100, end 0, count 3 of 10 gives 70.
    return (m_fEndVal * Ratio + m_fStartVal * (1f - Ratio));
  }

  /// <summary>
  /// 分割した値を返す
  /// </summary>
  /// <returns>値</returns>
  public float GetRange()
  {
    return ((m_fEndVal - m_fStartVal) / m_iLimitFrame);
  }
}
