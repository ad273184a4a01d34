/*
 * Holds the data for one card-grid slot: the card's unique ID, its GameObject, its selection-state
 * object, and the field and colosseum markers.
 */
using UnityEngine;

public class ZMEUIDeckCard {
    // Invalid Index
    public const int INT_INVALID_IDX = -1;

    /// <summary>
    /// Starts at -1 and Init leaves it unchanged, so a new slot reports -1 until
    /// ZMEUICardGrid.SetCardTexture assigns an ID.
    /// </summary>
    public int UniqueID = INT_INVALID_IDX;

    protected GameObject    m_Card = null;

    protected ZMEUISelectedUnite m_UISelectedUnite = null;

    protected int           m_Index = INT_INVALID_IDX;

    protected bool m_IsField = false;
    protected int m_FieldNumber = 0;
    protected bool m_IsColosseum = false;
    protected int m_ColosseumNumber = 0;

    public GameObject Card
    {
        get { return m_Card; }
        set { m_Card = value; }
    }

    public ZMEUISelectedUnite SelectedUnite
    {
        get { return m_UISelectedUnite; }
        set { m_UISelectedUnite = value; }
    }

    public int Index
    {
        get { return m_Index; }
        set { m_Index = value; }
    }

    public bool IsField
    {
        get { return m_IsField; }
        set { m_IsField = value; }
    }

    public int FieldNumber
    {
        get { return m_FieldNumber; }
        set { m_FieldNumber = value; }
    }

    public bool IsColosseum
    {
        get { return m_IsColosseum; }
        set { m_IsColosseum = value; }
    }

    public int ColosseumNumber
    {
        get { return m_ColosseumNumber; }
        set { m_ColosseumNumber = value; }
    }

    /// <summary>
    /// Replaces any earlier selection object with a new one bound to idx, so old selection and
    /// invalid flags are dropped, and it clears the field and colosseum markers.
    /// </summary>
    public void Init(SceneZombieMergeEmpower scene, GameObject card, int idx) {

        Card = card;

        SelectedUnite = new ZMEUISelectedUnite();
        SelectedUnite.Init(scene, idx);

        Index = idx;
        IsField = false;
        FieldNumber = 0;
        IsColosseum = false;
        ColosseumNumber = 0;
    }
}
