/*
 * Fills one row of a present list, either from a PresentContentInfo or from an AttachmentInfo,
 * setting the title, the count text, an optional delete button and an icon through ItemIconAtlas.
 * Only the AttachmentInfo path stores m_Info, and onDelete raises DidDelete only when m_Info is
 * set, so rows built from content info never report deletion. Dispose clears the handler and
 * destroys the row's GameObject.
 */
using System;
using UnityEngine;

public class PresentAttachment : MCView, IDisposable
{
    public event Action DidDelete;

    public AttachmentInfo Info { get { return m_Info; } }

    private PresentContentInfo m_ContentInfo;
    private AttachmentInfo m_Info;

    public void Init(PresentContentInfo contentInfo, ItemIconAtlas itemIconAtlas, bool isDeleteBtn)
    {
        m_ContentInfo = contentInfo;

        transform.FindChild("PresentTitle").GetComponent<UILabel>().text = m_ContentInfo.Name;
        transform.FindChild("PresentNum").GetComponent<UILabel>().text = m_ContentInfo.Num;

        // The Button child may be absent, so it is looked up before being toggled.
        if (transform.FindChild("Button") != null)
        {
            transform.FindChild("Button").gameObject.SetActive(isDeleteBtn);
        }

        UISprite icon = transform.FindChild("PresentImg").GetComponent<UISprite>();
        UISprite card = transform.FindChild("PresentCard").GetComponent<UISprite>();
        itemIconAtlas.SetSprite(icon, card, (int)contentInfo.Type, contentInfo.TemplateID, CardResourceDefine.ESpriteType.eIcon);
    }

    public virtual void Dispose()
    {
        DidDelete = null;
        GameObject.Destroy(gameObject);
    }

    public void Init(AttachmentInfo info, ItemIconAtlas atlas, bool isDeleteBtn)
    {
        m_Info = info;

        if (transform.FindChild("Button") != null)
        {
            transform.FindChild("Button").gameObject.SetActive(isDeleteBtn);
        }

        // Cocktail takes precedence over card when both flags are set; other kinds get an empty
        // title.
        if (info.isCocktail)
        {
            transform.FindChild("PresentTitle").GetComponent<UILabel>().text = info.Cocktail.Name;
        }
        else if (info.isCard)
        {
            transform.FindChild("PresentTitle").GetComponent<UILabel>().text = info.Card.BaseCard.Name;
        }
        else
        {
            transform.FindChild("PresentTitle").GetComponent<UILabel>().text = string.Empty;
        }

        if (info.ItemType != 0)
        {
            transform.FindChild("PresentNum").GetComponent<UILabel>().text = info.Num.ToString();
        }
        else if (info.ItemType == 0)
        {
            // For type 0 the count line is built from personality and level instead of a quantity.
            // For example, no personality with Level 5 gives " Lv.5" with a leading space, and no
            // level gives " Lv.1~".
            string num = string.Empty;
            if (info.isPersonal)
            {
                num += CardDefine.GetPersonality(info.Personal);
            }
            if (info.isLevel)
            {
                num += " Lv." + info.Level.ToString();
            }
            else
            {
                num += " Lv.1~";
            }
            transform.FindChild("PresentNum").GetComponent<UILabel>().text = num;
        }

        UISprite icon = transform.FindChild("PresentImg").GetComponent<UISprite>();
        UISprite card = transform.FindChild("PresentCard").GetComponent<UISprite>();
        // The sprite type comes from GetItemType here, not from the ItemType field tested above.
        atlas.SetSprite(icon, card, (int)info.GetItemType(), info.TemplateId, CardResourceDefine.ESpriteType.eIcon);
    }

    private void Start()
    {
    }

    private void Update()
    {
    }

    private void onDelete()
    {
        if (m_Info == null)
        {
            return;
        }

        if (DidDelete != null)
        {
            DidDelete();
        }
    }
}
