/*
 * Stores ints and reads them back in insertion order through a moving cursor, so despite its name
 * it works first-in, first-out.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// 演出過程の制御用クラス
/// </summary>
public class BattleDirectionStack
{
    private ArrayList m_List = new ArrayList();
    private int m_PopIdx;

    public BattleDirectionStack()
    {
    }

    /// <summary>情報初期化</summary>
    public void Reset()
    {
        m_List.Clear();
        m_PopIdx = 0;
    }

    /// <summary>情報を追加</summary>
    public void Push(int val)
    {
        m_List.Add( val );
    }

    /// <summary>情報を取得(取得するごとに次へ進む)</summary>
    public int Pop()
    {
        // Returns -1 once the cursor passes the end. Count still reports every pushed item, not
        // just those left, and Reset clears both.
        if ( m_PopIdx >= m_List.Count)
            return -1;

        return (int)m_List[m_PopIdx++];
    }

    /// <summary>情報数取得</summary>
    public int Count() { return m_List.Count; }

}
