/*
 * Shows field and colosseum icons on a card. While either icon is visible, it rescales itself
 * every frame against its parent so that it keeps the size given by ScaleL.
 */
using UnityEngine;

public class ZMEUIDeckMark : MonoBehaviour
{
    public Vector3 ScaleL = Vector3.one;
    private Vector3 m_DefaultPos = new Vector3();
    private bool m_bUpdate = false;
    private GameObject m_Field = null;
    private GameObject m_Colosseum = null;
    private bool m_bInit = false;
    private bool m_bReserveF = false;
    private bool m_bReserveB = false;

    void Start()
    {
        m_DefaultPos = transform.localPosition;
        m_Field = transform.FindChild("card_icon_field").gameObject;
        m_Colosseum = transform.FindChild("card_icon_Colosseum").gameObject;
        // SetDisp may run before Start; in that case it only stores its flags, and this branch
        // applies them once the child icons are cached.
        if (!m_bInit)
        {
            m_bInit = true;
            SetDisp(false, false);
        }
        else
        {
            SetDisp(m_bReserveF, m_bReserveB);
        }
    }

    // Update is called once per frame
    void Update() 
    {
        if(!m_bUpdate)
        {
            return;
        }

        Vector3 parent = transform.parent.gameObject.transform.localScale;

        // Dividing by the parent scale cancels it: with ScaleL.x 1 and a parent x scale of 2, the
        // local x scale becomes 0.5, and x moves by ScaleL.x + parent.x - 1, which is +2 here.
        transform.localScale = new Vector3(ScaleL.x / parent.x, ScaleL.y / parent.y, 1);
        transform.localPosition = new Vector3(m_DefaultPos.x - (1 - ScaleL.x - parent.x), m_DefaultPos.y, m_DefaultPos.z);
    }

    public void  SetDisp(bool isField, bool isBattle)
    {
        if(!m_bInit)
        {
            m_bInit = true;
            m_bReserveF = isField;
            m_bReserveB = isBattle;
            return;
        }

        m_Field.GetComponent<UISprite>().enabled = isField;
        m_Colosseum.GetComponent<UISprite>().enabled = isBattle;
        if (m_Field.GetComponent<UISprite>().enabled)
        {
            // With both icons shown, the colosseum icon moves right by its own width so that it
            // sits beside the field icon.
            m_Colosseum.transform.localPosition = new Vector3(m_Colosseum.transform.localScale.x, 0, -1);
        }
        else
        {
            m_Colosseum.transform.localPosition = new Vector3(0, 0, -1);
        }
        
        m_bUpdate = isField | isBattle;
    }
}
