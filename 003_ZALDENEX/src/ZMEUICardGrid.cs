/*
 * Keeps the selection state of a fixed number of card slots for the merge/empower scene, plus a
 * delete list of chosen slot indices. Init must run first: it builds the delete list before
 * CreateCard, because CreateCard ends by resetting it. CreateCard then fills every slot with a
 * fresh ZMEUIDeckCard, and SetCardTexture copies the card unique IDs into those slots. The
 * selection methods read or write each slot's ZMEUISelectedUnite. UID-based methods search the
 * slots linearly, while index-based ones use the caller's index directly.
 */
using System.Collections.Generic;
using UnityEngine;

public class ZMEUICardGrid : MonoBehaviour
{
    private const int CARD_SELECT_LIMIT = 16;
    
     SceneZombieMergeEmpower m_Scene = null;
     /// <summary>
     /// One entry per slot, with length m_CardMax after Init, ResetCard or DestroyCard; the slots
     /// hold no GameObject, because CreateCard passes null.
     /// </summary>
     ZMEUIDeckCard [] m_UIDeckCardAry = null;
     GameObject m_Card_Root = null;

    public ZMEDeleteList m_DeleteList = null;
    private bool      m_GridValid = false;
    /// <summary>
    /// Next slot CreateCard fills; callers set it to zero before every fill.
    /// </summary>
    int         m_CardNum = 0;
    int         m_CardMax = 0;
    bool    m_bCtrl = true; //操作できるかどうか

    public bool Ctrl
    {
        set { m_bCtrl = value; }
        get { return m_bCtrl; }
    }

    /// <summary>
    /// Creates m_DeleteList before CreateCard resets it and allocates the slot array that
    /// CreateCard fills, then clears the selection and invalid flags on every slot.
    /// </summary>
    public void Init(SceneZombieMergeEmpower scene, int cardMax, bool isSell) {
        m_Scene = scene;
        m_DeleteList = new ZMEDeleteList(CARD_SELECT_LIMIT, isSell);
        m_UIDeckCardAry = new ZMEUIDeckCard[cardMax];
        m_CardNum = 0;
        m_CardMax = cardMax;
        m_Card_Root = GameObject.Find("CardSelect_root");

        CreateCard(scene);

        SetSelect(false);
        SetSelectInvalid(false);

        SetGridValid(true); // 有効
    }

    /// <summary>
    /// Rebuilds the slots at a new size with new objects and keeps the delete list object and the
    /// scene root; earlier selections are lost, and CreateCard resets the delete list.
    /// </summary>
    public void ResetCard(SceneZombieMergeEmpower scene, int cardMax) {
        m_UIDeckCardAry = new ZMEUIDeckCard[cardMax];
        m_CardNum = 0;
        m_CardMax = cardMax;

        CreateCard(scene);
    }

    /// <summary>
    /// Shows or hides the CardSelect_root object found in Init and makes GetGridValid follow the
    /// same flag.
    /// </summary>
    public void SetDisp(bool disp) {
        m_Card_Root.SetActive(disp);

        SetGridValid(disp);
    }

    //カード一覧取得が有効かどうか？
    public void SetGridValid(bool valid)
    {
        m_GridValid = valid;
    }
    public bool GetGridValid()
    {
        return m_GridValid;
    }

    public void SetSelectInvalid(bool bInvalid) {
        SetCardSelectInvalid(bInvalid);
    }

    public void SetSelect(bool bSelect)
    {
        for (int i = 0; i < m_CardMax; i++) {
            m_UIDeckCardAry[i].SelectedUnite.SetSelect(bSelect);
        }
    }

    public void SetEnablePanel(int index, bool bEnable)
    {
    }
    /// <summary>
    /// Returns false when the slot array is empty; otherwise returns the selection of slot cardNum.
    /// </summary>
    public bool GetSelect(int cardNum) {
        if (m_UIDeckCardAry.Length <= 0) {
            return false;
        }

        return m_UIDeckCardAry[cardNum].SelectedUnite.GetSelect();
    }

    public int GetSelectCount()
    {
        int i = 0;
        int count = 0;

        for (i = 0; i < m_CardMax; i++) {
            if (m_UIDeckCardAry[i].SelectedUnite.GetSelect()) {
                count++;
            }
        }
        return count;
    }

    /// <summary>
    /// Returns early when m_CardMax is 0, because a do-while body always runs at least once.
    /// Otherwise it fills slots from m_CardNum up to m_CardMax-1; with m_CardMax 3, slots 0, 1 and
    /// 2 get new objects whose index equals their slot.
    /// </summary>
    public void CreateCard(SceneZombieMergeEmpower scene) {

        if (m_CardMax == 0) {
            return;
        }

        do {
            m_UIDeckCardAry[m_CardNum] = new ZMEUIDeckCard();
            m_UIDeckCardAry[m_CardNum].Init(scene, null, m_CardNum);

            m_CardNum++;

        } while (m_CardNum < m_CardMax);
        
        m_DeleteList.Reset();
    }
	/// <summary>
	/// Copies only unique IDs and stops at the shorter of m_CardMax and cd.Length; with 5 slots and
	/// 3 cards, slots 3 and 4 keep their earlier UniqueID, which is -1 for fresh slots.
	/// </summary>
	public void SetCardTexture(CardInfo[] cd){
		for (int i = 0; i < m_CardMax && i < cd.Length; i++) {
            m_UIDeckCardAry[i].UniqueID = cd[i].UniqueCardID;
            
        }
    }

    /// <summary>
    /// Destroys each slot's GameObject, then allocates an empty array of the new size; CreateCard
    /// must run again before the selection methods read the slots.
    /// </summary>
    public void DestroyCard(int iCardMax) {
        for (int i = 0; i < m_CardMax; i++) {
            Destroy(m_UIDeckCardAry[i].Card);
        }

        m_CardMax = iCardMax;
        m_UIDeckCardAry = new ZMEUIDeckCard[m_CardMax];
        m_CardNum = 0;
        m_DeleteList.Reset();
    }

    /// <summary>
    /// Like DestroyCard, but keeps the current array object, so only m_CardMax and m_CardNum
    /// change.
    /// </summary>
    public void DeleteCard(int iCardMax) {

        for (int i = 0; i < m_CardMax; i++) {
            Destroy(m_UIDeckCardAry[i].Card);
        }

        m_CardNum = 0;
        m_CardMax = iCardMax;
        m_DeleteList.Reset();
    }

    public void SetCardIndex(int index) {
        m_DeleteList.Set(index);
        m_DeleteList.Dump();
    }

    /// <summary>
    /// Makes the selection flags mirror the delete list: every slot is cleared, then each index
    /// stored in the list is set, so every entry must be a valid slot index.
    /// </summary>
    public void UpdateSelectCard() {
        for(int i = 0; i < m_UIDeckCardAry.Length; i++) {
            m_UIDeckCardAry[i].SelectedUnite.SetSelect(false);
        }

        for(int i = 0; i < m_DeleteList.ValueNum; i++) {
            m_UIDeckCardAry[m_DeleteList.List[i]].SelectedUnite.SetSelect(true);
        }
    }

    /// <summary>
    /// Keeps, in their original order, only the delete-list indices whose slot UniqueID still
    /// appears in card. Example: the list [2, 5] becomes [2] when slot 5's UID is missing from
    /// card.
    /// </summary>
    public void CheckDeleteList(CardInfo[] card) {
        List<int> deleteList = new List<int>();
        
        for (int i = 0; i < m_DeleteList.ValueNum; i++) {
            for(int j = 0; j < card.Length; j++) {
				if(m_UIDeckCardAry[m_DeleteList.List[i]].UniqueID == card[j].UniqueCardID) {
                    deleteList.Add(m_DeleteList.List[i]);
                    break;
                }
            }
        }
        m_DeleteList.setList(deleteList);
    }

    void SetCardSelectInvalid(bool bInvalid) {
        for (int i = 0; i < m_CardMax; i++) {
            m_UIDeckCardAry[i].SelectedUnite.SetInvalid(bInvalid);
        }
    }

    // Use this for initialization
    void Start ()
    {
    }
	
	// Update is called once per frame
	void Update ()
    {
    }

    public void    DumpSelectedCard()
    {
        int count = 0;
        int i = 0;
        for(i = 0; i < m_CardMax; i++)
        {
            if(m_UIDeckCardAry[i].SelectedUnite.GetSelect())
            {
                count++;
            }
        }

        if(count == 0)
        {
            return;
        }
    }

    
    
    /// <summary>
    /// Returns the selection of the first slot that holds UID; returns false when the array is
    /// empty or no slot matches.
    /// </summary>
    public bool GetSelectUnite(int UID)
    {
        if (m_UIDeckCardAry.Length <= 0)
        {
            return false;
        }
        for (int i = 0; i < m_UIDeckCardAry.Length; i++)
        {
            if(m_UIDeckCardAry[i].UniqueID == UID)
                return m_UIDeckCardAry[i].SelectedUnite.GetSelect();
        }

        return false;
    }

    /// <summary>
    /// Forwards a tap to the first slot with this UID; Selected toggles it and notifies the scene,
    /// unless the scene is in merge mode's return sub-mode.
    /// </summary>
    public void AJUICardSelected(int UID)
    {
        for (int i = 0; i < m_UIDeckCardAry.Length; i++)
        {
            if (m_UIDeckCardAry[i].UniqueID == UID)
            {
                m_UIDeckCardAry[i].SelectedUnite.Selected();
                break;
            }
        }
    }

    /// <summary>
    /// UIDs come out in slot order, and the array is empty when nothing is selected.
    /// </summary>
    public int[] GetSelectedCardUID() 
    {
        //選択されているunitemanageridを一辞リストで返す
        List<int> retVal = new List<int>() { };
        for (int i = 0; i < m_CardMax; i++)
        {
            if (m_UIDeckCardAry[i].SelectedUnite.GetSelect())
            {
                retVal.Add(m_UIDeckCardAry[i].UniqueID);
            }
                
        }
        return retVal.ToArray();
    }
    /// <summary>
    /// Selects every slot whose UID is in the array and reports each slot index to the scene; a UID
    /// listed twice reports its slot twice. Unlike Selected, this always sets the flag instead of
    /// toggling it.
    /// </summary>
    public void SetSelectCardByUID(int[] UID )
    {
        for (int k = 0; k < UID.Length; k++)
        {
            for (int i = 0; i < m_CardMax; i++)
            {
                if (UID[k] == m_UIDeckCardAry[i].UniqueID)
                {
                    m_UIDeckCardAry[i].SelectedUnite.SetSelect(true);
                    m_Scene.DelegateCardIndex(i);
                }
            }
        }
    }
}
