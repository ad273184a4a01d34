/*
 * Keeps the list of attached entries (cards and stackable items) for a trade or a present and
 * enforces a cap on how much one entry can hold. AddInfo stores cards as given. It splits items
 * across entries of at most ItemNum_MaxVal each, topping up a partly filled entry first.
 * GetRestItemRegisterNum works out how much more of a template fits, and IsDiff compares two
 * managers type by type. GetCSVList merges split item entries back into one entry per template for
 * encoding. Dispose drops the list, so no other member may be called afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ZALDENEX.Net;

/// <summary>
/// 添付アイテム群を取り扱います
/// </summary>
public class AttachmentMng
{
    /// <summary>
    /// Total item capacity across all slots: 20 per entry times List_Limit (5) gives 100.
    /// </summary>
    public static int Trade_ItemNumMax = 20 * List_Limit;
    private const int Trade_ItemNum_MaxVal = 20;
    private const int Present_ItemNum_MaxVal = 5;
    private List<AttachmentInfo> m_Info;

    /// <summary>
    /// Per-entry stack cap, chosen by the constructor: 20 in trade mode, 5 in present mode.
    /// </summary>
    private int ItemNum_MaxVal = Present_ItemNum_MaxVal;

    public AttachmentMng(bool isTrade)
    {
        ItemNum_MaxVal = isTrade ? Trade_ItemNum_MaxVal : Present_ItemNum_MaxVal;
        m_Info = new List<AttachmentInfo>();
    }

    /// <summary>
    /// コピーコンストラクタ
    /// </summary>
    public AttachmentMng(AttachmentMng other, bool isTrade)
        : this(isTrade)
    {
        m_Info.Clear();

        // A null or empty source leaves this manager empty.
        if (other == null || other.InfoNum == 0) { return; }

        AttachmentInfo[] all = other.GetInfoArray();

        for (int i = 0; i < other.InfoNum; i++)
        {
            // Each entry is rebuilt through the AttachmentInfo copy constructor instead of sharing
            // the source's entry objects.
            AttachmentInfo copy = new AttachmentInfo(all[i]);

            m_Info.Add(copy);
        }
    }

    /// <summary>
    /// 添付情報の数
    /// </summary>
    public int InfoNum
    {
        get { return m_Info.Count; }
    }

    /// <summary>
    /// 添付累計リスト制限
    /// </summary>
    public static int List_Limit
    {
        // Number of slots; it reuses the present cap, so it is 5 in both modes.
        get { return Present_ItemNum_MaxVal; }
    }

    public void Dispose()
    {
        if (m_Info != null)
        {
            m_Info.Clear();
            // With the list nulled, every other member would dereference null, so the manager must
            // not be used after Dispose.
            m_Info = null;
        }
    }

    /// <summary>
    /// 相違があるか？
    /// </summary>
    /// <param name="other">比較対象</param>
    public bool IsDiff(AttachmentMng other)
    {
        if (other == null) { return true; }
        // Different entry totals count as a difference at once, before any per-type check.
        if (other.InfoNum != InfoNum) { return true; }

        bool isDiff = false;

        // Uses |= so both the item and the card comparisons run; either one reporting a difference
        // makes the result true.
        isDiff |= IsDiff(other, AttachmentInfo.EItemType.eItem);
        isDiff |= IsDiff(other, AttachmentInfo.EItemType.eCard);

        return isDiff;
    }

    /// <summary>
    /// 相違があるか？
    /// </summary>
    /// <param name="other">比較対象</param>
    private bool IsDiff(AttachmentMng other, AttachmentInfo.EItemType type)
    {
        // For one type the entry counts must match. Then, for every entry of other, the number of
        // matching entries in each list must agree, and for items the summed Num over those
        // matches must agree too. Example: other holds template 7 with Num 5 twice, this holds
        // template 7 with Num 5 once and Num 3 once; both counts are 2, but matches for Num 5 are
        // 1 against 2, so they differ.
        List<AttachmentInfo> otherItemList = other.GetTypeInfo(type);
        List<AttachmentInfo> thisItemList = GetTypeInfo(type);

        // 数が違う
        if (otherItemList.Count != thisItemList.Count) { return true; }

        List<AttachmentInfo> thisMatchList = null;
        List<AttachmentInfo> otherMatchList = null;

        // 存在しないものがあるか？ / 道具の数の差異もここで調べる
        foreach (AttachmentInfo otherItem in otherItemList)
        {
            thisMatchList = GetMatchItem(otherItem, thisItemList);      // 自クライアントの添付品群から 要素(otherItem)を検索した結果
            otherMatchList = GetMatchItem(otherItem, otherItemList);    // チェック対象の添付品群から 要素(otherItem)を検索した結果

            if (thisMatchList.Count != otherMatchList.Count) { return true; }

            // 道具の数の差異を調べる
            if (type == AttachmentInfo.EItemType.eCard) { continue; }// 道具じゃない

            int thisSum = GetAttachmentItemSum(thisMatchList);
            int otherSum = GetAttachmentItemSum(otherMatchList);

            if (thisSum != otherSum)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Sums Num over the given entries; an empty list gives 0.
    /// </summary>
    private int GetAttachmentItemSum(List<AttachmentInfo> list)
    {
        int ret = 0;

        foreach(AttachmentInfo item in list)
        {
            ret += item.Num;
        }

        return ret;
    }

    /// <summary>
    /// Returns the entries of list that count as the same as item. TemplateId and ItemType must be
    /// equal. For cards, Level and Personal must also agree, but only where both sides carry them
    /// (isLevel, isPersonal). Non-card entries must also have equal Num.
    /// </summary>
    private List<AttachmentInfo> GetMatchItem(AttachmentInfo item, List<AttachmentInfo> list)
    {
        List<AttachmentInfo> ret = list.FindAll(obj =>
        {
            // そもそもテンプレートIDが違う
            if (obj.TemplateId != item.TemplateId) { return false; }

            // アイテム種別違うなら次へ
            if (obj.ItemType != item.ItemType) { return false; }

            // カード系
            if (obj.isCard)
            {
                // レベルチェック
                if (obj.isLevel && item.isLevel && obj.Level != item.Level)
                {
                    return false;
                }

                // 個別レベルチェック
                if (obj.isPersonal && item.isPersonal && obj.Personal != item.Personal)
                {
                    return false;
                }

                return true;
            }

            // それ以外
            return obj.Num == item.Num;
        }
        );

        return ret;
    }

    public void Init(int playerId)
    {
    }

    /// <summary>
    /// Returns how many more of templateId can be added. It starts from ItemNum_MaxVal times
    /// List_Limit and charges a full entry's cap for each card and for each item entry of another
    /// template. It then subtracts the amount already held for this template and clamps at 0.
    /// Example in trade mode: one card, one entry of template 3 and 25 of template 8 give 100 - 20
    /// - 20 - 25 = 35 for template 8.
    /// </summary>
    public int GetRestItemRegisterNum(int templateId)
    {
        // アイテム群を取得
        List<AttachmentInfo> itemList = GetTypeInfo(AttachmentInfo.EItemType.eItem);
        List<AttachmentInfo> cardList = GetTypeInfo(AttachmentInfo.EItemType.eCard);

        // 別のテンプレートIDで登録されている項目
        List<AttachmentInfo> templateIdList = itemList.FindAll(other =>
        {
            return other.TemplateId != templateId;
        }
        );

        int restNum = ItemNum_MaxVal * List_Limit;

        // 登録されているアイテムの数
        int registeredItemNum = GetItemNum(templateId);

        restNum -= cardList.Count * ItemNum_MaxVal;
        restNum -= templateIdList.Count * ItemNum_MaxVal;

        // 残り数を返す
        restNum -= registeredItemNum;

        return Mathf.Max(0, restNum);
    }

    /// <summary>
    /// Sums Num over every entry, card or item, whose TemplateId equals templateId; the result is 0
    /// if none match.
    /// </summary>
    public int GetItemNum(int templateId)
    {
        List<AttachmentInfo> infoList = m_Info.FindAll(info =>
        {
            return info.TemplateId == templateId;
        }
        );

        if (infoList == null)
        {
            return 0;
        }

        int ret = 0;

        for (int i = 0; i < infoList.Count; i++)
        {
            ret += infoList[i].Num;
        }

        return ret;
    }

    /// <summary>
    /// Compares ItemType with the enum cast to int; the returned list is new but holds the same
    /// entry objects.
    /// </summary>
    public List<AttachmentInfo> GetTypeInfo(AttachmentInfo.EItemType type)
    {
        // タイプに応じたアイテムを返す
        return m_Info.FindAll(info =>
        {
            return info.ItemType == (int)type;
        });
    }

    public void Reflesh()
    {
        m_Info.Clear();
    }

    public void AddInfo(AttachmentInfo info)
    {
        if (info == null) { return; }

        // Cards are stored as the given object, one entry each; everything else goes through
        // AddItem, which copies the data into new entries.
        if (info.ItemType == (int)AttachmentInfo.EItemType.eCard)
        {
            m_Info.Add(info);
            return;
        }

        AddItem(info);
    }

    private void AddItem(AttachmentInfo info)
    {
        // Only item-type input with a positive Num is added; anything else is ignored without
        // notice.
        if (info.ItemType != (int)AttachmentInfo.EItemType.eItem) { return; }
        if (info.Num <= 0) { return; }

        // Picks the first item entry of the same template that is still below the cap, so a partly
        // filled entry is topped up before a new one is made.
        AttachmentInfo find =
        m_Info.Find(val =>
        {
            if (val.ItemType != info.ItemType) { return false; }
            if (val.TemplateId != info.TemplateId) { return false; }
            return val.Num < ItemNum_MaxVal;
        }
        );

        int addNum = info.Num;

        // アイテムの数を足しこむ
        if (find != null)
        {
            // addMax is the room left in that entry; after it is subtracted, addNum may go
            // negative, which just means nothing is left to place.
            int addMax = ItemNum_MaxVal - find.Num;

            // 足しこむ
            find.AddNum(Mathf.Min(addMax, addNum));

            // 差引
            addNum -= addMax;
        }

        AttachmentInfo addInfo = null;

        // まだ追加数が削られていない時はnewで項目を追加していく
        while (addNum > 0)
        {
            // Spreads the remainder over new entries of at most ItemNum_MaxVal each. Example in
            // present mode (cap 5): an entry holding 3 plus 9 more is filled to 5, then entries of
            // 5 and 2 are added.
            addInfo = new AttachmentInfo(info.Cocktail, Mathf.Min(addNum, ItemNum_MaxVal));

            m_Info.Add(addInfo);

            addNum -= ItemNum_MaxVal;
        }
    }

    public void RemoveInfo(int index)
    {
        // The index refers to the live list order; an out-of-range index makes RemoveAt throw.
        m_Info.RemoveAt(index);
    }

    public void ReplaceCardInfo(AttachmentInfo info, CardInfo card)
    {
        // Finds the position with IsFixed and inserts an entry built from card there; if no entry
        // matches, the list is left unchanged.
        int index = m_Info.FindIndex(item =>
        {
            return item.IsFixed(info);
        });

        if (index == -1) { return; }

        m_Info.Remove(info);

        m_Info.Insert(index, new AttachmentInfo(card));
    }

    public void RemoveInfo(AttachmentInfo info)
    {
        // List.Remove drops the first entry equal to info; the outcome is only logged, not
        // returned.
        if (m_Info.Remove(info)) { Debug.Log("Attachment RemoveInfo Success!!"); }
        else { Debug.Log("Attachment RemoveInfo Failed!!"); }
    }

    /// <summary>
    /// 添付ファイルを返す
    /// </summary>
    public AttachmentInfo[] GetInfoArray()
    {
        // Returns a snapshot array, so later changes to the list do not show in it.
        return m_Info.ToArray();
    }

    public List<AttachmentInfo> GetInfoList()
    {
        // Returns the live list itself; changes made through it bypass AddItem's stack caps.
        return m_Info;
    }

    /// <summary>
    /// エンコードした リストを取得
    /// </summary>
    /// <remarks>
    /// 20150821 非リスト化
    /// </remarks>
    public AttachmentInfo[] GetCSVArray()
    {
        return GetCSVList().ToArray();
    }

    /// <summary>
    /// エンコードした リストを取得
    /// </summary>
    public List<AttachmentInfo> GetCSVList()
    {
        // Merges item entries into one per type and template, with the Num values summed. The
        // first entry of a template is copied into a new object, so AddNum never touches m_Info's
        // entries. Cards pass through as they are, one each. Example in trade mode: item entries
        // of 20, 20 and 7 for one template become a single entry of 47.
        List<AttachmentInfo> result = new List<AttachmentInfo>();

        AttachmentInfo find = null;
        AttachmentInfo info = null;
        for (int i = 0; i < InfoNum; i++)
        {
            info = m_Info[i];
            if (info.isCard)
            {
                result.Add(info);
                continue;
            }

            find = result.Find(item =>
            {
                // 種別違い
                if (info.ItemType != item.ItemType) { return false; }

                return (info.TemplateId == item.TemplateId);
            }
            );

            if (find == null)
            {
                result.Add(new AttachmentInfo(info.Cocktail, info.Num));
            }
            else
            {
                find.AddNum(info.Num);
            }
        }

        return result;
    }

    /// <summary>
    /// デバッグ用：json化
    /// </summary>
    public AttachmentEncoder GetEncoder()
    {
        // Builds the encoder from the merged array, so it sees one entry per item template.
        return new AttachmentEncoder(GetCSVArray());
    }
}
