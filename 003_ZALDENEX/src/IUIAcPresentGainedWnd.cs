/*
 * Shows the player what they gained from receiving presents, as a scrolling list of cards, items,
 * equipment, values and HP growth taken from the present store. Open builds the window only when
 * something was gained. Init hides both messages, remembers the current cursor and waits for the
 * icon atlas before CreateList fills the grid. Repeated cards and equipment are merged into one
 * panel with a count. BtnOk only raises DidOk, so the caller must call Dispose to close the window
 * and restore the cursor.
 */
using System;
using UnityEngine;

public class IUIAcPresentGainedWnd : MCView
{
    /// <summary>
    /// Raised by BtnOk; cleared by Dispose so nothing fires after closing.
    /// </summary>
    public Action DidOk;

    ItemIconAtlas m_Atlas = new ItemIconAtlas();
    /// <summary>
    /// Set by Dispose so later calls return at once.
    /// </summary>
    bool m_isClose;

    // リストパネル
    GameObject m_panelPrefab;
    /// <summary>
    /// Number of panels added so far; it names each clone and picks the gained or empty message.
    /// </summary>
    int m_panelCount;

    /// <summary>
    /// Cursor active when Init ran; Dispose puts it back.
    /// </summary>
    PSP2CursorBase m_prevCursor;

    public IUIAcPresentGainedWnd()
        : base()
    {
    }

    /// <summary>
    /// Returns null when nothing was gained, so callers must check before use.
    /// </summary>
    public static IUIAcPresentGainedWnd Open()
    {
        // The window opens only if the three array lengths plus the two other amounts sum to more
        // than zero.
        if ( GameMng.Inst.PlayerInfo.Present.getGainedCardList().Length +
              GameMng.Inst.PlayerInfo.Present.getGainedItem().Length +
              GameMng.Inst.PlayerInfo.Present.getGainedEquipList().Length +
              GameMng.Inst.PlayerInfo.Present.getGainedValue().Length +
              GameMng.Inst.PlayerInfo.Present.getGainedHPGrow() <= 0 )
        {
            return null;
        }

        var obj = MonoBehaviour.Instantiate(MCSceneAssets.Load(
            AccessDefine.PrefabRoot + "Present"
            + "/" + "UIPresentGained")) as GameObject;

        // The prefab does not carry this component, so it is added here and then initialised.
        IUIAcPresentGainedWnd wndView = obj.AddComponent<IUIAcPresentGainedWnd>();

        wndView.Init();
        return wndView;
    }

    void Init()
    {
        InitInternalPSP2Cursor();
        InitInternalLabel(false);

        // Both messages stay hidden until CreateList knows whether any panel was made.
        Labels["_label_gainedMsg"].gameObject.SetActive(false);
        Labels["_label_emptyMsg"].gameObject.SetActive(false);

        m_panelPrefab = MCSceneAssets.Load<GameObject>(
            AccessDefine.PrefabRoot + "Panel" +
            "/" + "AcPanel_PresentGain");

        // Saved before any list cursor is set up, so Dispose can return to the screen that opened
        // this window.
        m_prevCursor = PSP2KeyInput.CurrentCursor;

        // Panels take their icons from the atlas, so the list is built only in the Init callback.
        m_Atlas.Init(() => {
            CreateList();
        });

    }

    /// <summary>
    /// Runs once the atlas is ready and adds one panel per entry to the grid, merging repeats.
    /// </summary>
    void CreateList()
    {
        // 生成位置
        UIGrid grid = GetComponentInChildren<UIGrid>();

        // スクロールパネル
        UIDraggablePanel panel = GetComponentInChildren<UIDraggablePanel>();

        ZALDENEX.Net.RocCard[] cardList = GameMng.Inst.PlayerInfo.Present.getGainedCardList();
        ZALDENEX.Net.RocValueInfo[] itemList = GameMng.Inst.PlayerInfo.Present.getGainedItem();
        ZALDENEX.Net.RocEquip[] equipList = GameMng.Inst.PlayerInfo.Present.getGainedEquipList();
        ZALDENEX.Net.RocValueInfo[] valueList = GameMng.Inst.PlayerInfo.Present.getGainedValue();
        int hpGrow = GameMng.Inst.PlayerInfo.Present.getGainedHPGrow();

        // カウンター初期化
        m_panelCount = 0;

        // 個数まとめて生成
        {
            for (int i = 0; i < cardList.Length; i++)
            {
                // An Id of -1 marks a card already counted with an earlier equal Id, so it gets no
                // panel.
                if( cardList[i].Id != -1 )
                {
                    int cardCount = 1;

                    // Looks ahead for the same Id, counts it and marks it with -1. For Ids 5, 7, 5
                    // this gives panel 5 with count 2 and panel 7 with count 1; the third entry is
                    // skipped.
                    for (int j = i + 1; j < cardList.Length; j++)
                    {
                        if (cardList[i].Id == cardList[j].Id)
                        {
                            ++cardCount;
                            // Writes into the array returned by getGainedCardList.
                            cardList[j].Id = -1;
                        }
                    }

                    addPanel(grid).Init(m_Atlas, cardList[i], cardCount);
                    ++m_panelCount;
                }
            }

            // Items get one panel each, without merging.
            for (int i = 0; i < itemList.Length; i++)
            {
                addPanel(grid).Init(m_Atlas, itemList[i]);
                ++m_panelCount;
            }

            // Equipment is merged by EquipTemplateId the same way as cards.
            for (int i = 0; i < equipList.Length; i++)
            {
                if (equipList[i].EquipTemplateId != -1)
                {
                    int cardCount = 1;

                    for (int j = i + 1; j < equipList.Length; j++)
                    {
                        if (equipList[i].EquipTemplateId == equipList[j].EquipTemplateId)
                        {
                            ++cardCount;
                            equipList[j].EquipTemplateId = -1;
                        }
                    }

                    addPanel(grid).Init(m_Atlas, equipList[i], cardCount);
                    ++m_panelCount;
                }
            }

            for (int i = 0; i < valueList.Length; i++)
            {
                // Values whose Type is 13 or 14 get no panel and are not counted, so a list
                // holding only these shows the empty message.
                if( valueList[i].Type == 14 || valueList[i].Type == 13)
                {
                    continue;
                }
                addPanel(grid).Init(m_Atlas, valueList[i]);
                ++m_panelCount;
            }

            // HP growth gets a single panel, only when positive.
            if (0 < hpGrow)
            {
                addPanel(grid).Init(m_Atlas, hpGrow);
                ++m_panelCount;
            }

            if (m_panelCount == 0)
            {
                Labels["_label_gainedMsg"].gameObject.SetActive(false);
                Labels["_label_emptyMsg"].gameObject.SetActive(true);
            }
            else
            {
                Labels["_label_emptyMsg"].gameObject.SetActive(false);
                Labels["_label_gainedMsg"].gameObject.SetActive(true);
            }

            // The grid is sorted and laid out once all panels exist, then the scroll view goes
            // back to its start.
            grid.sorted = true;
            grid.Reposition();

            panel.ResetPosition();
        }

        InitPSP2Cursor(grid);
    }

    /// <summary>
    /// Clones the row prefab under the grid and returns its UIAcWndPanel_PresentGained component
    /// for the caller to Init.
    /// </summary>
    UIAcWndPanel_PresentGained addPanel(UIGrid grid)
    {
        GameObject newPanel = MonoBehaviour.Instantiate(m_panelPrefab) as GameObject;
        newPanel.transform.parent = grid.transform;
        // Position and scale are reset so the clone sits in grid space; Reposition places it
        // later.
        newPanel.transform.localPosition = Vector3.zero;
        newPanel.transform.localScale = Vector3.one;

        UIPanel panel = newPanel.GetComponent<UIPanel>();

        // Any UIPanel on the clone is removed so the row does not carry its own panel inside the
        // scroll view.
        if (panel != null)
        {
            GameObject.Destroy(panel);
        }

        // m_panelCount is added to the name before the caller increments it, so the clones are
        // named _0, _1 and so on.
        newPanel.name = newPanel.name + "_" + m_panelCount;

        return newPanel.GetComponent<UIAcWndPanel_PresentGained>();
    }

    void InitPSP2Cursor(UIGrid grid)
    {
    }

    public void BtnOk()
    {
        if(DidOk != null)
        {
            DidOk();
        }
    }

    /// <summary>
    /// The flag makes a second call do nothing. DidOk is dropped before the object is destroyed and
    /// the saved cursor is restored.
    /// </summary>
    public void Dispose()
    {
        if (m_isClose)
        {
            return;
        }

        DidOk = null;
        m_isClose = true;
        GameObject.Destroy(this.gameObject);
        PSP2KeyInput.SetCurrentCursor(m_prevCursor);
    }
}
