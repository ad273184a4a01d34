/*
 * Wraps the selected-items list view in its own instantiated prefab. Selection and cursor-link
 * updates are forwarded to the view, and the confirm callback is kept for onSelectOk. Dispose
 * destroys the object, and OnDestroy drops the callback.
 */
using UnityEngine;
using System;

public class CERemoveSelectListController : MonoBehaviour
{
    [SerializeField]
    CERemoveSelectListView _View;

    Action m_DidEnd;

    public static CERemoveSelectListController Open(Action didEnd )
    {
        GameObject obj = Instantiate(MCSceneAssets.Load("Accessory/UIEquipItemSelectedList_dispose")) as GameObject;
        CERemoveSelectListController com = obj.GetComponent<CERemoveSelectListController>();
        com.Init(didEnd);
        return com;
    }

    void Init( Action didEnd)
    {
        // Stored so onSelectOk can call it. The view starts empty because its Init is called with
        // no equips.
        m_DidEnd = didEnd;
        _View.Init();
    }
    public void UpdateSelected(EquipInfo[] equips, Action didUpdate )
    {
        _View.UpdateSelected(equips, didUpdate);
    }
    public void UpdateCursorLink(Action<PSP2CursorBase, bool> LinkUpdate)
    {
        _View.UpdateCursorLink(LinkUpdate);
    }

    void onSelectOk()
    {
        if (m_DidEnd != null)
        {
            m_DidEnd();
        }
    }

    public void Dispose()
    {
        Destroy(gameObject);
    }


    /// <summary>
    /// With the callback cleared, onSelectOk on a destroyed instance does nothing.
    /// </summary>
    void OnDestroy()
    {
        m_DidEnd = null;
    }

    void Start()
    {
    }
    void Update()
    {
    }
}
