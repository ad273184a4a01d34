using UnityEngine;

/// <summary>
/// シェイク制御：正弦波によってブレを計算
/// 依存：無し(Timer未使用)
/// </summary>
public class Vibrate
{
    /// <summary>
    /// Seconds since Set, fed into the sine term.
    /// </summary>
    float m_Term = 0.0f;            // 測定時間
    Vector3 m_Shake = new Vector3();    // シェイク計算後の値
    Vector3 m_Dir = new Vector3();      // シェイク補正の計算
    float m_Frequency = 60.0f;      // 周波数（速さ）
    float m_Scale = 3.0f;           // 倍率
    /// <summary>
    /// m_Ratio is multiplied by this every frame, so values below 1 fade the shake; at 0.5 it
    /// reaches about 0.001 after 10 frames.
    /// </summary>
    float m_WeekRatio = 0.5f;       // 弱まりの割合
    float m_Ratio = 1.0f;             // 現在の振動割合

    /// <summary>　シェイクが終わっているか　</summary>
    public bool IsEnd { get { return m_Ratio == 0.0f; } }
    /// <summary>　シェイク後の値　</summary>
    public Vector3 Shake { get { return m_Shake; } }


    /// <summary>
    /// コンストラクタ
    /// </summary>
    public Vibrate() { }


    /// <summary>
    /// シェイクの設定
    /// </summary>
    /// <param name="dir">シェイクの方向</param>
    /// <param name="scale">シェイクの大きさ</param>
    /// <param name="frequency">シェイクの速さ</param>
    public void Set(Vector3 dir, float scale, float frequency,float weekRatio)
    {
        // 変数の初期化
        m_Term = 0.0f;
        m_Ratio = 1.0f;

        m_Dir = dir;
        // Normalizing makes scale alone set the amplitude; a zero direction stays zero and gives
        // no shake.
        m_Dir.Normalize();

        m_Scale = scale;
        m_Frequency = frequency;

        m_WeekRatio = weekRatio;
    }

    /// <summary>
    /// 毎フレーム、計算を行う際に呼ぶ
    /// </summary>
    public void Update()
    {
        // 測定時間
        m_Term += Time.deltaTime;

        // ブレ計算
        m_Shake = m_Dir * (Mathf.Sin(m_Term * m_Frequency) * m_Ratio * m_Scale);

        // 弱まり割合計算
        m_Ratio *= m_WeekRatio;
        if (Mathf.Abs(m_Ratio) <= float.Epsilon) m_Ratio = 0.0f;
    }
}
