/*
 * Defines IGameDataItem, a base for saved data held as an int array that packs to and from a flat
 * object array, and DeckData, which packs deck selection and card numbers into one flat list.
 * DeckData.Pack writes from the DeckInfo array given to SetDeckData, while Unpack fills
 * DeckIndexList and DeckCardList, so the two directions use different storage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// UGCゲームデータ
/// </summary>
namespace ZALDENEX
{
  public abstract class IGameDataItem : IMsgPackSerializable
  {
    protected int[] _Data = new int[0];

    /// <summary>
    /// Reset runs here, after the array is sized, so a subclass override executes before the
    /// subclass constructor body.
    /// </summary>
    public IGameDataItem(int length)
    {
      _Data = new int[length];
      Reset();
    }

    public int Length
    {
      get
      {
        return _Data.Length;
      }
    }

    public void Set(int idx, int data)
    {
      // Indexes at or beyond Length are ignored rather than growing the array.
      if (idx >= Length) return;
      _Data[idx] = data;
    }

    public virtual void Reset()
    {
      for (int i = 0; i < Length; ++i)
      {
        _Data[i] = 0;
      }
    }

    public object[] Pack()
    {
      object[] list = new object[Length];
      for (int i=0; i<Length; ++i)
      {
        list[i] = _Data[i];
      }
      return list;
    }

    public void Unpack(object[] list)
    {
      // Resizes to the incoming length, so Length afterwards follows the saved data rather than
      // the size passed to the constructor.
      _Data = new int[list.Length];
      for (int i=0; i<Length; ++i)
      {
        _Data[i] = System.Convert.ToInt32(list[i]);
      }
    }

    public virtual void Dump()
    {
      string str = string.Format("GameData type:{0}",GetType())+"\n";
      foreach (int data in _Data)
      {
        str += data+"\n";
      }
    }

  }

  /// <summary>
  /// デッキ情報
  /// </summary>
  public class DeckData : IMsgPackSerializable
  {
  
    public bool            IsValid{ get; private set; }
    public int             FieldDeckIndex{ get; private set; }
    public int             ArinaDeckIndex{ get; private set; }
    public List<int>       DeckIndexList{ get; private set; }    // インデックスのリスト
    public List<int[]>     DeckCardList{ get; private set; }     // カード管理番号のリスト

    DeckInfo[] m_DeckArray;

    public DeckData()
    {
      IsValid = false;
      FieldDeckIndex = -1;
      ArinaDeckIndex = -1;
      DeckIndexList = new List<int>();
      DeckCardList = new List<int[]>();
      m_DeckArray = null;
    }

    /// <summary>
    /// デッキ情報取得
    /// </summary>
    public void SetDeckData(bool isValid, int fieldDeckIndex, int arinaDeckIndex, DeckInfo[] deckArray)
    {
      IsValid = isValid;
      FieldDeckIndex = fieldDeckIndex;
      ArinaDeckIndex = arinaDeckIndex;
      m_DeckArray = deckArray;
    }

    /// <summary>
    /// シリアライズ
    /// </summary>
    /// <returns></returns>
    public object[] Pack()
    {
      DumpPack();

      ArrayList list = new ArrayList();
      // The flag is written as false whenever no deck array was set, which makes Unpack stop after
      // the three header values.
      list.Add(IsValid && m_DeckArray != null);
      list.Add(FieldDeckIndex);
      list.Add(ArinaDeckIndex);

      if (m_DeckArray == null)
      {
        return list.ToArray(typeof(object)) as object[];
      }

      // After the header, each deck contributes its Index followed by all of its card numbers.
      for (int i=0; i<m_DeckArray.Length; ++i)
      {
        list.Add(m_DeckArray[i].Index);
        int[] cardIdx = m_DeckArray[i].CardIdx;
        for (int j = 0; j <cardIdx.Length; ++j)
        {
          list.Add(cardIdx[j]);
        }
      }
      return list.ToArray(typeof(object)) as object[];
    }

    /// <summary>
    /// デシリアライズ
    /// </summary>
    /// <param name="list"></param>
    public void Unpack(object[] list)
    {
      if (list == null || list.Length == 0) return;

      int cnt = 0;
      IsValid = System.Convert.ToBoolean(list[cnt++]);
      FieldDeckIndex = System.Convert.ToInt32(list[cnt++]);
      ArinaDeckIndex = System.Convert.ToInt32(list[cnt++]);
      // When the flag is false, the deck lists keep whatever they held before.
      if (!IsValid) return;

      DeckIndexList.Clear();
      DeckCardList.Clear();
      // Reads a fixed shape of five decks, each an index plus ten cards: 3 header values + 5 × 11
      // = 58 entries in total.
      for (int i=0; i<5; ++i)
      {
        DeckIndexList.Add(System.Convert.ToInt32(list[cnt++]));
        int[] cards = new int[10];
        for (int j=0; j<10; ++j)
        {
          cards[j] = System.Convert.ToInt32(list[cnt++]);
        }
        DeckCardList.Add(cards);
      }

      DumpUnPack();

    }

    /// <summary>
    /// パケット時のダンプ
    /// </summary>
    public void DumpPack()
    {
    }

    /// <summary>
    /// パース時のダンプ
    /// </summary>
    public void DumpUnPack()
    {
    }
  }
}
