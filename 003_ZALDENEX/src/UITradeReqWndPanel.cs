/*
 * One selectable entry in a trade request grid. Init names the object "500_" plus the template id,
 * so the grid's name sort places it between the back and next buttons. It then sets the scaled
 * name label and the atlas icon, and shows the card background only for cards. onEnter hands the
 * stored info to DidEnter.
 */
using UnityEngine;
using System;

/// <summary>
/// [instance] トレード申請表示パネル
/// </summary>
public class UITradeReqWndPanel : MCView
{
    public Action<AttachmentInfo> DidEnter;

    private AttachmentInfo m_Info;

    public void Init(AttachmentInfo info, ItemIconAtlas atlas)
    {
        InitInternalLabel(false);
        InitInternalSprite();

        m_Info = info;
        gameObject.name = "500_" + m_Info.TemplateId.ToString();

        Labels["Label_Name"].SetLavelWithScaling(PresentName.GetName(info.PresentType, info.TemplateId));
        atlas.SetSprite(Sprites["Item_Dummy"], Sprites["Card_Dummy"], info.PresentType, info.TemplateId, CardResourceDefine.ESpriteType.eIcon);
        Sprites["Face_Card_BG_S"].enabled = info.isCard;
    }

    public void KillSprite()
    {

    }

    //選択
    private void onEnter()
    {
        if (DidEnter != null) DidEnter(m_Info);
    }
}
