/*
 * Wraps a Stack of BattleEffectStackInfo, so the most recently pushed waiting effect is popped
 * first. Pop returns null rather than throwing when nothing is waiting, and Release discards every
 * waiting entry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

using static BattleDefine;

public class BattleEffectStack
{
    /// <summary>
    /// 演出用
    /// </summary>
    private Stack<BattleEffectStackInfo> m_EffectStack = new Stack<BattleEffectStackInfo>();


    // =========================================================== //
    //
    //      情報取得、設定
    //
    // =========================================================== //

    public bool isContains
    {
        get
        {
            // BattleEffectMng reads this each frame before popping.
            return m_EffectStack.Count > 0;
        }
        private set{}
    }


    // =========================================================== //
    //
    //      呼び出し関数
    //
    // =========================================================== //

    /// <summary>
    /// 破棄開放時の処理
    /// </summary>
    public void Release()
    {
        m_EffectStack.Clear();
    }

    /// <summary>
    /// データ取り出し
    /// </summary>
    /// <returns></returns>
    public BattleEffectStackInfo Pop()
    {
        if( isContains == false )
        {
            return null;
        }

        return m_EffectStack.Pop();

    }

    /// <summary>
    /// データ追加
    /// </summary>
    /// <param name="info"></param>
    public void Push( BattleEffectStackInfo info )
    {
        m_EffectStack.Push( info );
    }
}
