/*
 * Shows the card stats in the card trade window. Init blanks the name and hides every child. The
 * first SetCard passes its arguments to the base class, writes the card name and shows the
 * children again. SetParamater overrides the base hook and writes six stat values into their
 * labels.
 */
using UnityEngine;

public class UITradeReqWndCardState : AJUIRequestCardParamater
{
    public override void Init()
    {
        InitInternalLabel(false);
        InitInternalSprite();
        Labels["Label_Name"].text = string.Empty;

        enabled = false;
        for (int i = 0; i < transform.childCount; i++)
            transform.GetChild(i).gameObject.SetActive(false);
    }

    public override void SetCard(AttachmentInfo info, int personalty, int level)
    {
        //画面で隠しレベルを弾いてしまっているので
        if (personalty > 7) personalty = 0;

        base.SetCard(info, personalty, level);
        Labels["Label_Name"].text = info.Card.BaseCard.Name;

        // enabled marks whether the children are already shown, so repeat calls only update the
        // values.
        if (enabled) return;
        enabled = true;
        for (int i = 0; i < transform.childCount; i++)
            transform.GetChild(i).gameObject.SetActive(true);
    }

    protected override void SetParamater(int HP, int MP, int ATK, int DEF, int SPD, int INT)
    {
        Labels["Label_HP"].text = HP.ToString();
        Labels["Label_MP"].text = MP.ToString();
        Labels["Label_Atk"].text = ATK.ToString();
        Labels["Label_Def"].text = DEF.ToString();
        Labels["Label_Spd"].text = SPD.ToString();
        Labels["Label_Int"].text = INT.ToString();
    }
}
