/*
 * Keeps the player's presents as PresentInfo entries in the binder's m_List, sorted newest first
 * after every change. UpdateFrom merges a server page, replacing entries whose index is already
 * held and appending new ones. TotalCount takes the server's count, which can be larger than the
 * number of loaded entries. IndexCache takes a snapshot of every loaded present index, ordered
 * oldest first, into m_IndexList. GetGainListFromIndexCache then hands those indexes out in pages
 * of 50. StartCollect and EndCollect only toggle the flag that isCollect reports.
 */
using System;
using System.Linq;
using ZALDENEX.Net;
using System.Collections.Generic;

public class PresentCollection : IListBinder<PresentInfo> {

    public int TotalCount { get; private set; }
    public int CacheNum { get { return m_IndexList.Count; } }

    /// <summary>
    /// Page size for both the binder and GetGainListFromIndexCache, so page n covers cached
    /// positions n*50 through n*50+49.
    /// </summary>
    public const int LIST_PAR_INDEX = 50;
    protected override int GetListParIndex() { return LIST_PAR_INDEX; }
    protected override int GetTotalCount() { return TotalCount; }

    bool m_isCollect = false;
    public bool isCollect { get { return m_isCollect; } }
    private List<int> m_IndexList = new List<int>();

    public void Init() {
        m_List.Clear();
    }
    public void Disose() {
        if (m_List != null) {
            foreach (PresentInfo info in m_List) {
                info.Dispose();
            }
            m_List.Clear();
            m_List = null;
        }
    }
    public void Clear() {
        m_List.Clear();
        m_IndexList.Clear();
        m_isCollect = false;
    }
    public void IndexCache() {
        // The list is sorted oldest first only while the indexes are copied, so m_IndexList runs
        // from the earliest RegisterDate upward, with ties broken by ascending index. SortNewer
        // then puts m_List back into its usual order.
        SortOlder();
        m_IndexList.Clear();
        foreach (PresentInfo info in m_List) {
            m_IndexList.Add(info.index);
        }
        SortNewer();
    }

    bool Contains(int index) {
        return GetInfoByIndex(index) != null;
    }

    public PresentInfo GetInfoByIndex(int index) {
        return m_List.Find(info => info.index == index);
    }

    int GetdArrayIndex(int presentIndex) {
        return m_List.FindIndex(info => info.index == presentIndex);
    }

    public PresentInfo[] ToArray() {
        return m_List.ToArray();
    }

    public bool Remove(int index) {
        int arrayIndex = m_List.FindIndex(info => info.index == index);
        if (arrayIndex == -1) {
            return false;
        }
        m_List.RemoveAt(arrayIndex);
        // After a removal, TotalCount is decremented so any server-side remainder not yet loaded
        // is still counted.
        --TotalCount;
        return true;
    }

    public void UpdateFrom(RocPresentList roc) {
        if (roc == null) {
            return;
        }
        TotalCount = roc.PresentTotalCount;
        foreach (RocPresent item in roc.PresentList) {
            // An index that is already held is updated in place with Replace, so a repeated page
            // never produces duplicate entries.
            if (Contains(item.Index) == false) {
                m_List.Add(new PresentInfo(item));
            } else {
                int arrayIndex = GetdArrayIndex(item.Index);
                if (arrayIndex == -1) {
                    continue;
                }
                m_List[arrayIndex].Replace(item);
            }
        }
        SortNewer();
    }
    public void AddInfo(RocPresentInfo roc) {
        if (roc == null) {
            return;
        }
        // An index that is already present is ignored, and TotalCount stays unchanged.
        if (GetInfoByIndex(roc.Index) != null) {
            return;
        }

        m_List.Add(new PresentInfo(roc));
        ++TotalCount;
        SortNewer();
    }

    void SortNewer() {
        m_List.Sort((x, y) => {
            if (x.index == y.index) {
                return 0;
            }
            // A later RegisterDate sorts first, and equal dates fall back to ascending index: two
            // presents with the same date and indexes 7 and 3 come out as 3, then 7.
            if (x.RegisterDate != y.RegisterDate) {
                return (x.RegisterDate > y.RegisterDate) ? -1 : 1;
            }
            return (x.index < y.index) ? -1 : 1;
        });
    }

    void SortOlder() {
        m_List.Sort((x, y) => {
            if (x.index == y.index) {
                return 0;
            }
            if (x.RegisterDate != y.RegisterDate) {
                return (x.RegisterDate < y.RegisterDate) ? -1 : 1;
            }
            return (x.index < y.index) ? -1 : 1;
        });
    }
    public void UpdateFrom(RocPlayerAsync roc) {
        // Only the count is refreshed here; the loaded entries stay as they are.
        TotalCount = roc.PresentCount;
    }

    public int[] GetGainListFromIndexCache(int index) {
        List<int> result = new List<int>();
        // For example, index 2 starts at position 100 and stops at 149 or at the end of the cache;
        // a page past the end returns an empty array.
        int beginIndex = index * LIST_PAR_INDEX;
        for (int i = beginIndex; i < beginIndex + LIST_PAR_INDEX && i < m_IndexList.Count; i++) {
            result.Add(m_IndexList[i]);
        }
        return result.ToArray();
    }

    public void StartCollect() {
        m_isCollect = true;
    }
    public void EndCollect() {
        m_isCollect = false;
    }

    void Dump() {
        if (m_List == null) {
            return;
        }
        string outStr = string.Empty;
        foreach (PresentInfo item in m_List) {
            outStr += item.index + "\n";
        }
    }
}
