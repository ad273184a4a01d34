/*
 * Shows the selected equips as a scrolling grid of pooled CEMixingListItem rows. UpdateSelected
 * records the count, enables Enter only when it is above zero, and starts ResetClip. ResetClip
 * fills one row per equip, clears the surplus rows, then calls the callback. UpdateCursorLink
 * chains the cursor of the last visible row and reports the first and last row cursors to the
 * caller.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class CERemoveSelectListView : MonoBehaviour
{
    [SerializeField]
    CEMixingListItem _Prefab;
    [SerializeField]
    UIButton _Enter;
    [SerializeField]
    UIDraggablePanel _DragPanel;
    [SerializeField]
    UIGrid _Grid;

    /// <summary>
    /// A pool that only grows. Rows beyond the current count are reused and cleared, not destroyed.
    /// </summary>
    List<CEMixingListItem> _ObjectCaches = new List<CEMixingListItem>();

    /// <summary>
    /// Holds the previous count until UpdateSelected overwrites it. ResetClip compares against this
    /// old value.
    /// </summary>
    int m_SelectedNum;

    [SerializeField]
    int _CursorLayerId;



    /// <summary>
    /// Because of params, a call with no arguments passes an empty array, so the list starts empty
    /// with Enter disabled.
    /// </summary>
    public void Init(params EquipInfo[] defaultEquips)
    {
        UpdateSelected(defaultEquips);
    }

    /// <summary>
    /// enabled acts as a busy flag. A call made while ResetClip is running skips the rebuild but
    /// still updates the count and the button. StartCoroutine runs ResetClip up to its first yield
    /// before m_SelectedNum is reassigned.
    /// </summary>
    public void UpdateSelected(EquipInfo[] equips, Action didUpdate = null)
    {
        if (enabled)
        {
            StartCoroutine(ResetClip(equips, didUpdate));
        }
        m_SelectedNum = equips.Length;
        _Enter.SetEnable(m_SelectedNum > 0);
    }

    IEnumerator ResetClip(EquipInfo[] equips, Action didUpdate)
    {
        enabled = false;

        // Shrinking the list, say from 5 rows to 3, sets repositionClipping. The panel is then
        // hidden for one frame and its y is reset to 0. Growing or keeping the same size leaves
        // the scroll position alone.
        _DragPanel.repositionClipping = (m_SelectedNum > equips.Length);
        if (_DragPanel.repositionClipping)
        {
            float prevAlpha = _DragPanel.panel.alpha;
            _DragPanel.panel.alpha = 0;
            // The reposition happens while alpha is 0, so the jump is not visible.
            yield return 0;
            Vector3 pos = _DragPanel.transform.localPosition;
            _DragPanel.transform.localPosition = new Vector3(pos.x, 0, pos.z);
            _DragPanel.panel.alpha = prevAlpha;
        }
        int objectNum = DisplayEquipsList(equips);
        HideEquipsList(objectNum);

        enabled = true;

        if (didUpdate != null)
        {
            didUpdate();
        }

    }

    /// <summary>
    /// Only rows whose GameObject is active count. With none, LinkUpdate gets (null, true).
    /// Otherwise the last row is linked up to the row before it. claItemDown is always null here,
    /// because listLastIndex + 1 equals Count. LinkUpdate is then called with the last row's cursor
    /// and false, and then with the first row's cursor and true. With one row, both calls pass the
    /// same cursor.
    /// </summary>
    public void UpdateCursorLink(Action<PSP2CursorBase, bool> LinkUpdate)
    {
        List<CEMixingListItem> activeItems =
            _ObjectCaches.FindAll((CEMixingListItem item) => { return item.gameObject.activeSelf; });

        if (activeItems.Count == 0)
        {
            LinkUpdate(null, true);
            return;
        }

        int listLastIndex = activeItems.Count - 1;
        CEMixingListItem claItem = activeItems[listLastIndex];
        CEMixingListItem claItemUp = (listLastIndex > 0) ? activeItems[listLastIndex - 1] : null;
        CEMixingListItem claItemDown = (listLastIndex + 1 < activeItems.Count) ? activeItems[listLastIndex + 1] : null;

        if (claItemUp != null)
        {
            claItemUp.UpdateLinked_Down(claItem);
        }
        claItem.UpdateLinked(claItemUp, claItemDown);

        LinkUpdate(claItem._CursorBase, false);

        LinkUpdate(activeItems[0]._CursorBase, true);
    }



    /// <summary>
    /// Clears every pooled row from hideIndex to the end by giving it a null info.
    /// </summary>
    void HideEquipsList(int hideIndex)
    {
        for (; hideIndex < _ObjectCaches.Count; hideIndex++)
        {
            _ObjectCaches[hideIndex].SetInfo(null);
        }
    }
    /// <summary>
    /// A new row is instantiated only when i runs past the pool. It is named with six zero-padded
    /// digits, so row 7 becomes "000007", and the grid is flagged to reposition. Returns
    /// equips.Length, which is the first index HideEquipsList clears.
    /// </summary>
    int DisplayEquipsList(EquipInfo[] equips)
    {
        GameObject obj = null;
        CEMixingListItem com = null;
        int i = 0;
        for (; i < equips.Length; i++)
        {
            if (i >= _ObjectCaches.Count)
            {
                obj = GameObject.Instantiate(_Prefab.gameObject) as GameObject;
                obj.transform.parent = _Grid.transform;
                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                obj.name = i.ToString("000000");

                com = obj.GetComponent<CEMixingListItem>();
                com.Init(null, i + 1000, _CursorLayerId);
                _ObjectCaches.Add(com);

                _Grid.repositionNow = true;
            }
            com = _ObjectCaches[i];
            com.SetInfo(equips[i]);

        }

        return i;
    }


    /// <summary>
    /// Only drops the references. The row objects stay under the grid.
    /// </summary>
    public void Dispose()
    {
        _ObjectCaches.Clear();
    }
    void OnDestroy()
    {

    }

    void Start()
    {
    }
    void Update()
    {
    }
}
