/*
 * Keeps an ordered list of game data items and lets callers fetch, reset or replace one by its
 * exact type. Pack emits one entry per item in list order, and Unpack hands the i-th decoded entry
 * to the i-th item, so both sides need the item order that Init sets up.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// UGCゲームデータ
/// </summary>
public class GameData 
{
  List<ZALDENEX.IGameDataItem> m_Item = new List<ZALDENEX.IGameDataItem>();

  public GameData()
  {
    Init();
  }

  /// <summary>
  /// 初期化
  /// </summary>
  public void Init()
  {
    m_Item.Add(new MissionData());
  }

  /// <summary>
  /// ゲームデータの取得
  /// </summary>
  public T Get<T>() where T : ZALDENEX.IGameDataItem
  {
    // This matches the exact runtime type, so an item whose type is a subclass of T is not found;
    // the method returns null when no item of that type is registered.
    ZALDENEX.IGameDataItem ret = m_Item.Find((ZALDENEX.IGameDataItem obj)=>{ return obj.GetType() == typeof(T); });
    if(ret == null) return null;

    return (T)ret;
  }

  /// <summary>
  /// データのリセット
  /// </summary>
  public void Reset<T>() where T : ZALDENEX.IGameDataItem
  {
    T data = Get<T>();
    if(data == null) return;
    data.Reset();
  }

  /// <summary>
  /// データの記録
  /// </summary>
  public void Set<T>(T data) where T : ZALDENEX.IGameDataItem
  {
    if(data == null) return;
    
    // 置き換え
    int idx = m_Item.FindIndex((ZALDENEX.IGameDataItem item)=>{ return item.GetType() == typeof(T); });
    if(idx == -1) return;
    
    m_Item.RemoveAt(idx);
    m_Item.Insert(idx,data);
  }

  /// <summary>
  /// 圧縮
  /// </summary>
  /// <returns></returns>
  public List<object> Pack()
  {
    List<object> list = new List<object>();
    foreach(ZALDENEX.IGameDataItem item in m_Item)
    {
      list.Add(item.Pack());
    }
    return list;
  }

  /// <summary>
  /// 展開
  /// </summary>
  /// <param name="data"></param>
  public void Unpack(byte[] data)
  {
    object[] unpackList = MsgPackHelper.Unpack(data);
    for (int i=0; i<m_Item.Count; ++i)
    {
      m_Item[i].Unpack(unpackList[i] as object[]);
      m_Item[i].Dump();
    }
  }

}
