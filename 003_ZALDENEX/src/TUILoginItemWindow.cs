/*
 * Shows one reward from a login or campaign bonus entry: Init stores the first slot's template id,
 * amount and type, and SetItemWindow later turns them into name, quantity, icon and panel state.
 * The three fields are the only state shared between the two calls, so Init must run first. The
 * login-bonus Init hides the object, the campaign Init leaves visibility unchanged, and
 * SetItemWindow shows it.
 */
using UnityEngine;
using ZALDENEX.Net;

public class TUILoginItemWindow : MCView
{
    #region member
    [SerializeField]
    GameObject _CardPanel;
    [SerializeField]
    GameObject _ItemPanel;

    /// <summary>
    /// An all-zero triple means no reward was stored.
    /// </summary>
    int m_TemplateId;
    int m_Value;
    int m_Type;
    #endregion member

    #region method

    public void Init(Tm_loginbonus_bonus_list item)
    {
        if (item == null) { return; }

        InitInternalLabel(false);
        InitInternalSprite();
        SetInitData(item.template_id_0, item.value_0, item.type_0);

        if (item.type_0 == 1 
            || item.type_0 == 12 )
        {
            // For types 1 and 12, value_0 is replaced by a count of matching slots. For example,
            // template ids 5, 5, 7 give 2.
            m_Value = 1;
            if (item.template_id_1 == m_TemplateId) { ++m_Value; }
            if (item.template_id_2 == m_TemplateId) { ++m_Value; }
        }

        SetActive(false);
    }

    public void Init(Tm_logincampaign_bonus_list item)
    {
        if (item == null) { return; }

        InitInternalLabel(false);
        InitInternalSprite();
        SetInitData(item.template_id_0, item.value_0, item.type_0);

        if (item.type_0 == 1 
            || item.type_0 == 12)
        {
            m_Value = 1;
            if (item.template_id_1 == m_TemplateId) { ++m_Value; }
            if (item.template_id_2 == m_TemplateId) { ++m_Value; }
        }
    }

    public void SetItemWindow(ItemIconAtlas m_ItemIconAtlas)
    {
        // A null or empty entry leaves all three at zero, so the window is not filled or shown.
        if (m_TemplateId == 0 && m_Value == 0 && m_Type == 0) { return; }
        Labels["Label_Item_name"].text = PresentName.GetName(m_Type, m_TemplateId);
        Labels["Label_Item_num"].text = PresentName.GetQuantity(m_Type, m_Value, -1);

        m_ItemIconAtlas.SetSprite(Sprites["Item"], Sprites["Card"], m_Type, m_TemplateId, CardResourceDefine.ESpriteType.eCard);

        // Constraint type keeps only the card panel; every other type keeps the item panel and
        // picks its mask sprite.
        switch ((ServerDefine)m_Type)
        {
            case ServerDefine.ACCOUNT_STATUS_CONSTRAINT:
                _ItemPanel.SetActive(false);
                break;
            case ServerDefine.PRESENT_TYPE_EQUIP:
                _CardPanel.SetActive(false);
                Sprites["Mask"].spriteName = "icon_mask_l_Gear";
                break;
            default:
                _CardPanel.SetActive(false);
                Sprites["Mask"].spriteName = "icon_mask_l";
                break;
        }

        SetActive(true);
    }

    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }

    void SetInitData(int templeteID, int value, int type)
    {
        m_TemplateId = templeteID;
        m_Value = value;
        m_Type = type;
    }
    #endregion method
}
