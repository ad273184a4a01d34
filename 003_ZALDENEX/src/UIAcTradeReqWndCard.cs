/*
 * Trade request window for cards. Init gathers the two popup lists, hooks them to this component,
 * hides the stat panel and builds the first page. SetList takes the tradable cards of the current
 * rank, cuts out one page of 25 and fills the grid with optional back and next buttons plus one
 * UITradeReqWndPanel per card. Picking a card shows its stats for the chosen personality and level
 * indices. onEnter applies those indices to the card and adds it to the trade manager. The rare
 * tabs change the rank and restart at page one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// [instance] トレード申請ウィンドウ (カード)
/// </summary>
public class UIAcTradeReqWndCard : IUIAcTradeRequestWnd
{
    private CardDefine.ERank m_Rank;
    private UITradeReqWndCardState m_Status;
    private AttachmentInfo m_Info;
    private int currentPage = 1;	// 1始まり

    /// <summary>
    /// Popup components keyed by GameObject name. The code reads "Popup_List_L" for personality and
    /// "Popup_List_R" for level.
    /// </summary>
    private Dictionary<string, FixedMessageApply> Dropdowns = new Dictionary<string, FixedMessageApply>();

    /// <summary>
    /// ウィンドウを開く
    /// </summary>
    public static UIAcTradeReqWndCard Open()
    {
        GameObject obj = Instantiate(MCSceneAssets.Load(AccessDefine.PrefabRoot + "Request/UICardRequest")) as GameObject;
        UIAcTradeReqWndCard com = obj.AddComponent<UIAcTradeReqWndCard>();
        com.Init();
        return com;
    }

    /// <summary>
    /// インスタンス生成後の初期化処理
    /// </summary>
    protected override void Init()
    {
        base.Init();

        FixedMessageApply[] objs = GetComponentsInChildren<FixedMessageApply>();
        foreach (FixedMessageApply fma in objs)
        {
            if (Dropdowns.ContainsKey(fma.gameObject.name)) return;
            Dropdowns.Add(fma.gameObject.name, fma);
        }

        //人格+レベル
        Dropdowns["Popup_List_L"]._PopupList.functionName = "onParsonal";
        Dropdowns["Popup_List_R"]._PopupList.functionName = "onLevel";

        foreach (FixedMessageApply fma in Dropdowns.Values)
        {
            fma._PopupList.eventReceiver = gameObject;
            fma.Init();
        }

        m_Status = GetComponentInChildren<UITradeReqWndCardState>();
        m_Status.Init();

        //リストセット
        SetBtnEnable(false, "Tab_0");
        currentPage = 1;
        RemakeList();
    }

    /// <summary>
    /// リスト生成
    /// </summary>
    protected override void CreateList()
    {
        if (m_Atlas.isInit)
        {
            // When the atlas must first be initialised, the list is built for eRank1 rather than
            // m_Rank.
            StartCoroutine(SetList(m_Rank));
        }
        else
        {
            m_Atlas.Init(() =>
            {
                StartCoroutine(SetList(CardDefine.ERank.eRank1));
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

        // The grid sorts children by name, so "000_" keeps the back button first and "999_" keeps
        // next last. Card panels, named "500_" plus their id, fall in between.
        string str = (mode == NextBackButton.ButtonMode.Back) ? "000_" : "999_";
        button.name = str + button.name;

        NextBackButton nb = button.AddComponent<NextBackButton>();
        nb.Mode = mode;
        nb.OnEnterAction = action;

        return button;
    }

    /// <summary>
    /// リスト再生成
    /// </summary>
    protected override void RemakeList()
    {
        base.RemakeList();
    }

    IEnumerator SetList(CardDefine.ERank rank)
    {
        bool btn_enable = true;
        string tab_name = "Tab_";

        SetBtnEnable(btn_enable, tab_name + ((int)rank).ToString());

        // Unused assets are unloaded before the new page of panels is created.
        yield return Resources.UnloadUnusedAssets();

        //送信カード取得
        CardInfo[] cardAll = CardInfo.GetTradeCard((int)rank);
        // Page slicing by 25. With 60 cards, page 2 gives offset 25 and 25 cards, and page 3 gives
        // offset 50 and min(10, 25) = 10 cards.
        int offset = (currentPage - 1) * 25;
        int dispCount = Mathf.Min(cardAll.Length - offset, 25);
        CardInfo[] cardDisp = new CardInfo[dispCount];
        System.Array.Copy(cardAll, offset, cardDisp, 0, dispCount);

        //data変換
        AttachmentInfo[] list = new AttachmentInfo[cardDisp.Length];
        int cnt = 0;
        while (cnt < list.Length)
        {
            list[cnt] = new AttachmentInfo(cardDisp[cnt]);
            cnt++;
        }

        UIGrid grid = GetComponentInChildren<UIGrid>();

        //初期化
        foreach (Transform t in grid.transform)
        {
            // Removes every child of the grid, including the previous page's back and next
            // buttons.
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

        // Next appears only when cards remain past this page. With 60 cards, 60 > 50 holds on page
        // 2, but 60 > 75 fails on page 3.
        if (cardAll.Length > currentPage * 25)
        {
            CreateButton(grid, NextBackButton.ButtonMode.Next, () =>
            {
                currentPage++;
                RemakeList();
            });
        }

        foreach (AttachmentInfo info in list)
        {
            obj = Instantiate(prefabs) as GameObject;
            obj.transform.parent = grid.transform;
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
            SetComponent(obj, info);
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
        com.DidEnter = (AttachmentInfo item) => { 
            // Stats use the popup indices current at the moment of picking. Later popup changes
            // rerun SetCard through onParsonal and onLevel.
            m_Status.SetCard(item, Dropdowns["Popup_List_L"].Idx, Dropdowns["Popup_List_R"].Idx); 
            m_Info = item;

            // The level popup is rebuilt with the negation of the card's DisableReincarnateBase
            // flag.
            Dropdowns["Popup_List_R"].RemakeLevel(!m_Info.Card.BaseCard.DisableReincarnateBase);
        };
    }

    private void Update()
    {
        // Runs every frame, so the enter button is enabled only after a card has been picked.
        Buttons["Button_Enter"].SetEnable(m_Info != null);
    }

    private void SetGridAllActive()
    {

    }

    protected override void SelfDispose()
    {
        Dropdowns.Clear();

        base.SelfDispose();
    }

    //選択
    private void onEnter()
    {
        if (m_Info == null) return;

        // The chosen personality and level indices are written into the card info before it is
        // handed to the trade manager.
        m_Info.SetCardDetail(Dropdowns["Popup_List_L"].Idx, Dropdowns["Popup_List_R"].Idx);

        GameMng.Inst.TradeMng.AddTradeInfo(m_Info);

        Btn_Return();
    }

    //人格
    private void onParsonal()
    {
        if (m_Info == null) return;

        m_Status.SetCard(m_Info, Dropdowns["Popup_List_L"].Idx, Dropdowns["Popup_List_R"].Idx);
    }

    //レベル
    private void onLevel()
    {
        if (m_Info == null) return;

        m_Status.SetCard(m_Info, Dropdowns["Popup_List_L"].Idx, Dropdowns["Popup_List_R"].Idx);
    }

    //リストリフレッシュ
    private void onRare1()
    {
        // Every rarity tab returns to page one, because the old page number may lie beyond the new
        // rank's card count.
        m_Rank = CardDefine.ERank.eRank1;
        currentPage = 1;
        RemakeList();
    }

    private void onRare2()
    {
        m_Rank = CardDefine.ERank.eRank2;
        currentPage = 1;
        RemakeList();
    }

    private void onRare3()
    {
        m_Rank = CardDefine.ERank.eRank3;
        currentPage = 1;
        RemakeList();
    }

    private void onRare4()
    {
        m_Rank = CardDefine.ERank.eRank4;
        currentPage = 1;
        RemakeList();
    }

    private void onRare5()
    {
        m_Rank = CardDefine.ERank.eRank5;
        currentPage = 1;
        RemakeList();
    }
}
