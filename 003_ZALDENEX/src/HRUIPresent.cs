/*
 * Shows a dialog listing friends to send a present to, with a gold title for rank 4 and silver for
 * any other rank. Open instantiates the prefab under the result screen's anchor and runs Init.
 * Init caches the grid, drag panel and titles, fills the list with one HRUIPresentList row per
 * friend and opens the dialog with a Dialog_DispAction. The row buttons are enabled once opening
 * ends, the object is destroyed once closing ends, and UpdateList rebuilds the rows for a new
 * rank.
 */
using UnityEngine;

public class HRUIPresent : MCView
{
    bool m_isClose;
    UIGrid m_Grid;
    UIDraggablePanel m_Drag;
    UISprite m_UISprite_Gold;
    UISprite m_UISprite_Silver;

    public static HRUIPresent Open(
        CardDefine.ERank rank)
    {
        GameObject o = GameObject.Instantiate(MCSceneAssets.Load("HuntResult/UI_HuntPresent")) as GameObject;

        HRUIPresent p = o.AddComponent<HRUIPresent>();

        ParentChild.MakeParentChild(
            GameObject.Find("UI_HuntResult/Camera/Anchor"),
            o);

        p.Init(rank);

        return p;
    }

    public void Dispose()
    {
        // Makes sure the close animation is started only once.
        if (m_isClose)
        {
            return;
        }
        m_isClose = true;	// 不要な稼働を防ぐため

        Dialog_DispAction anim = base.gameObject.GetComponent<Dialog_DispAction>();
        anim.Close();
    }

	public void Init( CardDefine.ERank rank )
    {

        m_Grid = base.transform.FindChild("Panel/List_SendSlime/Grid").gameObject.GetComponent<UIGrid>();
        m_Drag = base.transform.FindChild("Panel/List_SendSlime").gameObject.GetComponent<UIDraggablePanel>();
        m_UISprite_Gold = base.transform.FindChild("Panel/Text_Gold").gameObject.GetComponent<UISprite>();
        m_UISprite_Silver = base.transform.FindChild("Panel/Text_silber").gameObject.GetComponent<UISprite>();

        SetTitle(rank);

        CreateList(GameMng.Inst.FriendMng.GetFriendList());

        InitInternalButton(true);

        Dialog_DispAction anim = base.gameObject.AddComponent<Dialog_DispAction>();
        anim.Init(base.gameObject);
        // Row buttons start disabled and are enabled only after the open animation finishes.
        anim.DidOpen = () =>
        {
            UIButtonMessage[] uibList = base.gameObject.GetComponentsInChildren<UIButtonMessage>();
            foreach (UIButtonMessage button in uibList)
            {
                button.SetEnable(true);
            }
        };
        anim.DidClose = () =>
        {
            GameObject.Destroy(base.gameObject);
        };

        anim.Open();
	}

    public void UpdateList(CardDefine.ERank rank)
    {
        // Replaces the grid with a fresh empty object at the same place, with the same cell size
        // and arrangement. It then destroys the old grid together with all its rows, so the list
        // is rebuilt from scratch.
        GameObject obj = new GameObject();
        obj.name = "Grid";
        obj.transform.parent = m_Grid.gameObject.transform.parent;
        obj.transform.localScale = (m_Grid.gameObject.transform.localScale);
        obj.transform.position = (m_Grid.gameObject.transform.position);

        float cellWidth = m_Grid.cellWidth;
        float cellHeight = m_Grid.cellHeight;
        UIGrid.Arrangement arrangement = m_Grid.arrangement;

        GameObject.Destroy(m_Grid.gameObject);

        m_Grid = obj.AddComponent<UIGrid>();
        m_Grid.cellWidth = cellWidth;
        m_Grid.cellHeight = cellHeight;
        m_Grid.arrangement = arrangement;

        SetTitle(rank);

        CreateList(GameMng.Inst.FriendMng.GetFriendList());
    }

    public void EnableBtnMessage()
    {
        UIButtonMessage[] uibList = base.gameObject.GetComponentsInChildren<UIButtonMessage>();
        foreach (UIButtonMessage button in uibList)
        {
            button.SetEnable(true);
        }
    }

    void Start()
    {

    }

    void Update()
    {

    }

    void SetTitle( CardDefine.ERank rank )
    {
        if( CardDefine.ERank.eRank4 == rank )
        {
            m_UISprite_Gold.enabled = true;
            m_UISprite_Silver.enabled = false;
        }
        else
        {
            m_UISprite_Gold.enabled = false;
            m_UISprite_Silver.enabled = true;
        }
    }

    /// <summary>
    /// Parents one row per friend under the grid. With sorted set, Reposition orders the rows by
    /// object name, which HRUIPresentList.Init builds for this order, and the drag panel returns to
    /// its start.
    /// </summary>
    void CreateList( ZALDENEX.FriendInfo[] info)
    {
        if( !DeleteList() )
        {
            return;
        }

        for( int i = 0; i < info.Length; i++ )
        {
            HRUIPresentList	list = HRUIPresentList.Create( info[i] );
            list.gameObject.transform.parent = m_Grid.transform;
            list.gameObject.transform.localPosition = Vector3.zero;
            list.gameObject.transform.localScale = Vector3.one;
            list.ResetComponent();
        }
        m_Grid.sorted = true;
        m_Grid.Reposition();
        m_Drag.ResetPosition();
    }

    /// <summary>
    /// Returns false only when there is no grid, in which case the list is not built.
    /// </summary>
    bool DeleteList()
    {
        if( m_Grid == null )
        {
            return false;
        }

        return true;
    }
}
