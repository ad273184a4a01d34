/*
 * Trade request window for cocktail items. Init shows an empty 0/0 count, then builds the first
 * page. SetPanel lists all cocktails, takes one page of 25, drops those marked not tradeable and
 * creates one UITradeReqWndPanel per remaining item, giving each the count it can still register.
 * Back and next buttons bracket the page. Picking an item makes it current and resets the chosen
 * count, which onAdd and onSub then move. onEnter stores that count on the item, adds it to the
 * trade manager and raises DidReturn.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// [instance] トレード申請ウィンドウ (アイテム)
/// </summary>
public class UIAcTradeReqWndItem : IUIAcTradeRequestWnd
{
    private AttachmentInfo m_Info;
    private int m_SelectNum;
    private int currentPage = 1;	// 1始まり

    /// <summary>
    /// ウィンドウを開く
    /// </summary>
    public static UIAcTradeReqWndItem Open()
    {
        GameObject obj = Instantiate(MCSceneAssets.Load(AccessDefine.PrefabRoot + "Request/UIItemRequest")) as GameObject;
        UIAcTradeReqWndItem com = obj.AddComponent<UIAcTradeReqWndItem>();
        com.Init();
        return com;
    }

    /// <summary>
    /// インスタンス生成後の初期化処理
    /// </summary>
    protected override void Init()
    {
        base.Init();

        // With 0/0, the count buttons and the decision button all start disabled until an item is
        // picked.
        SetNum(0, 0);

        //リストセット
        RemakeList();
    }

    /// <summary>
    /// リスト生成
    /// </summary>
    protected override void CreateList()
    {
        if (m_Atlas.isInit)
        {
            StartCoroutine(SetPanel());
        }
        else
        {
            m_Atlas.Init(() =>
            {
                StartCoroutine(SetPanel());
            });
        }
    }

    //ボタンの生成処理
    private GameObject CreateButton(UIGrid grid, NextBackButton.ButtonMode mode, System.Action action)
    {
        GameObject prefab = MCSceneAssets.Load<GameObject>(AccessDefine.PrefabRoot + "Request/UIRequestPanel_NextBack25");
        GameObject button = Instantiate(prefab) as GameObject;
        button.transform.parent = grid.transform;
        button.transform.localScale = Vector3.one;
        button.transform.localPosition = Vector3.zero;

        string str = (mode == NextBackButton.ButtonMode.Back) ? "000_" : "999_";
        button.name = str + button.name;

        NextBackButton nb = button.AddComponent<NextBackButton>();
        nb.Mode = mode;
        nb.OnEnterAction = action;

        return button;
    }

    IEnumerator SetPanel()
    {
        yield return Resources.UnloadUnusedAssets();

        CocktailInfo[] itemAll = CocktailInfo.CreateCocktailList();
        List<AttachmentInfo> list = new List<AttachmentInfo>();

        int offset = (currentPage - 1) * 25;
        // Filtering on isDisableTrade happens after the page is cut, so a page can show fewer than
        // 25 panels while paging still counts every cocktail.
        int dispCount = Mathf.Min(itemAll.Length - offset, 25);

        AttachmentMng mng = GameMng.Inst.TradeMng.GetActiveAttachment();
        for (int i = offset; i < offset + dispCount; i++)
        {
            if (!itemAll[i].isDisableTrade)
                list.Add(new AttachmentInfo(itemAll[i], Mathf.Max(0, mng.GetRestItemRegisterNum(itemAll[i].TemplateID))));
        }

        UIGrid grid = GetComponentInChildren<UIGrid>();
        foreach (Transform t in grid.transform)
        {
            DestroyObject(t.gameObject);
        }

        grid.repositionNow = true;
        grid.maxPerLine = 0;

        UIDraggablePanel drag = GetComponentInChildren<UIDraggablePanel>();

        GameObject prefabs = MCSceneAssets.Load<GameObject>(AccessDefine.PrefabRoot + "Request/UIRequestPanel");
        GameObject obj = null;

        if (currentPage > 1)
        {
            CreateButton(grid, NextBackButton.ButtonMode.Back, () =>
            {
                currentPage--;
                RemakeList();
            });
        }

        // The next-page test uses the unfiltered count. With 30 cocktails, page 1 shows Next
        // because 30 > 25.
        if (itemAll.Length > currentPage * 25)
        {
            CreateButton(grid, NextBackButton.ButtonMode.Next, () =>
            {
                currentPage++;
                RemakeList();
            });
        }

        foreach (AttachmentInfo item in list)
        {
            obj = Instantiate(prefabs) as GameObject;
            obj.transform.parent = grid.transform;
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localScale = Vector3.one;
            SetComponent(obj, item);
        }

        grid.sorted = true;
        grid.Reposition();

        drag.ResetPosition();

        System.GC.Collect();
    }
    
    private void SetComponent(GameObject obj, AttachmentInfo info)
    {
        UITradeReqWndPanel com = null;
        com = obj.GetComponent<UITradeReqWndPanel>();

        if (com == null)
        {
            com = obj.AddComponent<UITradeReqWndPanel>();
        }

        com.Init(info, m_Atlas);
        com.DidEnter = (AttachmentInfo item) =>
        {
            if (item == null) return;
            SetInfo(item);
        };
    }

    //アイテム情報の表示
    private void SetInfo(AttachmentInfo info)
    {
        m_Info = info;

        if (m_Info.isCocktail)
        {
            //名前がサーバー返却値なので
            string name = PresentName.GetName(m_Info.PresentType, m_Info.TemplateId);
            Labels["Label_ItemName"].text = name;
        }

        // The count restarts at zero on each pick, so a previous item's count never carries over.
        m_SelectNum = 0;
        SetNum(m_SelectNum, m_Info.Num);
    }

    //カクテルの選択数調整
    private void SetNum(int num, int max)
    {
        Labels["Label_Num"].text = string.Format("{0}/{1}", num, max);
        // The buttons keep the count within 0 to max. With max 3, only increase is enabled at 0
        // and only decrease at 3, and the decision button needs at least one.
        Buttons["Button_L"].SetEnable(num > 0);
        Buttons["Button_R"].SetEnable(num < max);
        Buttons["Button_Decision"].SetEnable(num > 0);
    }
    
    //選択
    private void onEnter()
    {
        m_Info.SetNum(m_SelectNum);
        GameMng.Inst.TradeMng.AddTradeInfo(m_Info);

        // This window leaves by raising DidReturn directly, where the card window calls
        // Btn_Return.
        if (DidReturn != null) DidReturn();
        
    }

    //個数足し
    private void onAdd()
    {
        if (m_Info == null) return;

        SetNum(++m_SelectNum, m_Info.Num);
    }

    //個数引き
    private void onSub()
    {
        if (m_Info == null) return;

        SetNum(--m_SelectNum, m_Info.Num);
    }
}
