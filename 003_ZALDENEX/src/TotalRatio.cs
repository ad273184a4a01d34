/*
 * Picks an array index at random with probability proportional to its weight, using
 * UnityEngine.Random. The two Ratio overloads apply the same cumulative-sum walk, one to RatioData
 * objects and one to plain ints.
 */
using UnityEngine;

/// <summary>
/// 確率計算クラス
/// 依存：UnityEngine.Random
/// </summary>
public class TotalRatio
{
    /// <summary>　確率データ</summary>
    public class RatioData
    {
        int m_Ratio;

        public RatioData(int ratio)
        {
            Ratio = ratio;
        }

        /// <summary>　確率。値が大きいほど確率が上がる　</summary>
        public int Ratio { get { return m_Ratio; } private set { m_Ratio = value; } }
    }

    /// <summary>
    /// 確率抽選
    /// </summary>
    /// <param name="ratioData">確率データリスト</param>
    /// <returns>抽選結果：配列インデクス</returns>
    public static int Ratio(RatioData[] ratioData)
    {
        // データが無いとき
        if (ratioData == null) { return 0; }


        // ratio値から最大値を取る
        int totalRatio = 0;
        // The sum of all weights sets the range for the draw.
        for (int i = 0; i < ratioData.Length; ++i) { totalRatio += ratioData[i].Ratio; }

        // 0~totalRatioの間でランダムな値を生成
        int result = Random.Range(0, totalRatio);

        totalRatio = 0;

        // 該当範囲のインデクスを取る
        int index = 0;
        // The int overload of Random.Range excludes its max, so the result runs from 0 to total-1.
        // With weights {1,3}, a result of 0 picks index 0, and 1 to 3 pick index 1.
        for (; index < ratioData.Length; ++index)
        {
            totalRatio += ratioData[index].Ratio;

            if (result < totalRatio) { break; }
        }

        // Null input returns 0. For empty or all-zero weights, Random.Range(0, 0) gives 0, no sum
        // exceeds it, and Length is returned.
        return index;
    }
    /// <summary>
    /// 確率抽選
    /// </summary>
    /// <param name="ratioAry">確率データリスト</param>
    /// <returns>抽選結果：配列インデクス</returns>
    public static int Ratio(int[] ratioAry)
    {
        // データが無いとき
        if (ratioAry == null) { return 0; }


        // ratio値から最大値を取る
        int totalRatio = 0;
        for (int i = 0; i < ratioAry.Length; ++i) { totalRatio += ratioAry[i]; }

        // 0~totalRatioの間でランダムな値を生成
        int result = Random.Range(0, totalRatio);

        totalRatio = 0;

        // 該当範囲のインデクスを取る
        int index = 0;
        for (; index < ratioAry.Length; ++index)
        {
            totalRatio += ratioAry[index];

            if (result < totalRatio) { break; }
        }

        return index;
    }
}
