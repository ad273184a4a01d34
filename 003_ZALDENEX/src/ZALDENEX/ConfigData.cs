/*
 * Holds player settings: message speed, BGM volume and SE volume as integers from 0 to 100, plus
 * three enum choices. The float properties turn those integers into 0 to 1 ratios for use at
 * runtime. Pack writes the six values in a fixed order, with enums as ints, and Unpack reads them
 * back in the same order. Any new field has to be appended at the end of both.
 */
using UnityEngine;

/// <summary>
/// UGCゲームデータ
/// </summary>
namespace ZALDENEX
{
  /// <summary>
  /// データコンフィグ
  /// </summary>
  public class ConfigData : IMsgPackSerializable
  {
    // 発言速度
    public int MsgSpd
    {
      get
      {
        return m_MsgSpd;
      }
      set
      {
        // The setter clamps to 0..100, so 150 becomes 100 and -5 becomes 0; Unpack writes the
        // field directly and bypasses this clamp.
        m_MsgSpd = Mathf.Clamp(value,0,100);
      }
    }
    private int m_MsgSpd = 100;

    // BGM音量
    public int BGM
    {
      get
      {
        return m_BGM;
      }
      set
      {
        m_BGM = Mathf.Clamp(value,0,100);
      }
    }
    private int m_BGM = 100;

    // SE音量
    public int SE
    {
      get
      {
        return m_SE;
      }
      set
      {
        m_SE = Mathf.Clamp(value,0,100);
      }
    }
    private int m_SE = 100;

    // 効果範囲
    public GameDefine.EConfigScope Scope
    {
      get
      {
        return m_Scope;
      }
      set
      {
        m_Scope = value;
      }
    }
    private GameDefine.EConfigScope m_Scope;

    // 所持ボタン位置
    public GameDefine.EConfigPos Position
    {
      get
      {
        return m_Position;
      }
      set
      {
        m_Position = value;
      }
    }
    private GameDefine.EConfigPos m_Position;

    // 全自動売り払い
    public GameDefine.EConfigAutoSell AutoSell
    {
      get
      {
        return m_AutoSell;
      }
      set
      {
        m_AutoSell = value;
      }
    }
    private GameDefine.EConfigAutoSell m_AutoSell;


    /// <summary>
    /// Converts percent to ratio, so a stored 75 gives 0.75; the private setter has no body, so the
    /// value is always derived from m_MsgSpd, as with BGMVol and SEVol.
    /// </summary>
    public float MsgSpdRatio
    {
      get
      {
        return m_MsgSpd / 100f;
      }
      private set
      {
      }
    }

    public float BGMVol
    {
      get
      {
        return m_BGM / 100f;
      }
      private set
      {
      }
    }

    public float SEVol
    {
      get
      {
        return m_SE / 100f;
      }
      private set
      {
      }
    }

    public void Dump()
    {

    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public ConfigData()
    {
      m_MsgSpd = 100;
      m_BGM = 100;
      m_SE = 100;
      m_Scope = GameDefine.EConfigScope.eNormal;
      m_Position = GameDefine.EConfigPos.eRight;
      m_AutoSell = GameDefine.EConfigAutoSell.eNotSet;
    }

    /// <summary>
    /// 圧縮
    /// </summary>
    /// <returns></returns>
    public object[] Pack()
    {
      // This order is the serialized layout: speed, BGM, SE, scope, position, auto-sell.
      return new object[]{
        this.m_MsgSpd, 
        this.m_BGM, 
        this.m_SE, 
        (int)this.m_Scope, 
        (int)this.m_Position, 
        (int)this.m_AutoSell 
      };
    }

    /// <summary>
    /// 解凍
    /// </summary>
    /// <param name="list"></param>
    public void Unpack(object[] list)
    {
      int cnt = 0;
      // After each read the method stops once the list is used up, so a three-entry list sets the
      // three numeric values and leaves scope, position and auto-sell at their current values.
      this.m_MsgSpd = System.Convert.ToInt32(list[cnt++]); if(cnt >= list.Length) return;
      this.m_BGM = System.Convert.ToInt32(list[cnt++]); if(cnt >= list.Length) return;
      this.m_SE = System.Convert.ToInt32(list[cnt++]); if(cnt >= list.Length) return;
      this.m_Scope = (GameDefine.EConfigScope)System.Convert.ToInt32(list[cnt++]); if(cnt >= list.Length) return;
      this.m_Position = (GameDefine.EConfigPos)System.Convert.ToInt32(list[cnt++]); if(cnt >= list.Length) return;
      this.m_AutoSell = (GameDefine.EConfigAutoSell)System.Convert.ToInt32(list[cnt++]); if(cnt >= list.Length) return;
    }

  }
}
