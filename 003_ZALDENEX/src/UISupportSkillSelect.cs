/*
 * Builds a dialog over a deck: ten select buttons, one per slot, show the card's attribute icon,
 * card icon and name, or dashes with hidden icons for slots past the deck size. Nine attribute
 * sprites get consecutive attribute values. A Dialog_DispAction component added in Init plays the
 * open and close animation, and the OK button is enabled only once the open animation ends. The OK
 * and cancel handlers raise DidOk(true) or DidClose and then close the dialog, which destroys its
 * GameObject from the close callback.
 */
using UnityEngine;
using System;


public class UISupportSkillSelect : MCView, IDisposable {
    /// <summary>
    /// Shared value for the red, green and blue channels of DisableColor.
    /// </summary>
    private const float grayColor = 0.19607843f;

    public Action<bool> DidOk;
    public Action DidClose;

    private bool            m_isWindow;
    private DeckInfo        m_DeckInfo;

    private string btnHeadName { get { return "Button_Select"; } }

    private Color EnabeleColor {
        get { return Color.white; }
    }
    /// <summary>
    /// Grey with full alpha, as the three-argument Color constructor sets alpha to 1.
    /// </summary>
    private Color DisableColor {
        get { return new Color(grayColor, grayColor, grayColor); }
    }

    public static UISupportSkillSelect Open(DeckInfo deckInfo) {
        return null;
    }

    public static void Close() {
    }

    /// <summary>
    /// Uses the Dialog_DispAction added in Init, so Init must have run; clearing the callbacks and
    /// destroying the object happen in the component's DidClose.
    /// </summary>
    public void Dispose() {
        var comp = this.transform.GetComponent<Dialog_DispAction>();
        comp.Close();
        comp.DidClose = () => {
            DidOk = null;
            DidClose = null;
            m_DeckInfo = null;
            GameObject.Destroy(this.gameObject);
            return;
        };
    }

    private void Init(DeckInfo deckInfo) {
        // A null deck leaves the dialog without labels, sprites, buttons or the animation
        // component.
        if (deckInfo == null) {
            return;
        }
        base.InitInternalLabel(false);
        base.InitInternalSprite();
        base.InitInternalButton(false);

        m_DeckInfo = deckInfo;

        // Sprites "Attribute0" to "Attribute8" get ATTR_FIRE to ATTR_FIRE + 8, e.g. "Attribute2"
        // gets ATTR_FIRE + 2.
        for (int i = 0; i < 9; i++) {
            var comp = Sprites["Attribute" + i.ToString()].gameObject.AddComponent<AttrIconLoadApply>();
            comp.ATTR = (int)ECardAttribute.ATTR_FIRE + i;
        }

        GameObject icon = null;
        UISprite sprite = null;
        for (int i = 0; i < 10; i++) {
            // Slots below DeckNum show their card; the rest of the ten buttons show placeholders.
            if (i < deckInfo.DeckNum) {
                CardInfo info = deckInfo.GetCardByIdx(i);
                icon = Buttons[btnHeadName + i].gameObject.transform.FindChild("AttributeIcon").gameObject;
                sprite = icon.GetComponent<UISprite>();
                var comp = sprite.gameObject.AddComponent<AttrIconLoadApply>();
                comp.ATTR = (int)info.BaseCard.Attr;

                icon = Buttons[btnHeadName + i].gameObject.transform.FindChild("CardIcon").gameObject;
                UISprite cardSprite = icon.GetComponent<UISprite>();
                var castSprite = icon.AddComponent<EditCardTex>();
                // The sprite name is set in the completion callback, after the icon atlas has been
                // loaded onto the sprite.
                castSprite.LoadToSetAtlas(CardResourceDefine.ESpriteType.eIcon, CardResources.GetPrefabPath(info.BaseCardID), ref cardSprite, () => 
                    castSprite.SetSpriteTarget(ref cardSprite, CardResources.GetResourceData(info.BaseCardID).GetSlicedName(CardResourceDefine.ESpriteType.eIcon))
                );

                Buttons[btnHeadName + i].gameObject.transform.FindChild("Label_Card").GetComponent<UILabel>().text = info.BaseCard.Name;
            } else {
                Buttons[btnHeadName + i].gameObject.transform.FindChild("CardIcon").gameObject.SetActive(false);;
                Buttons[btnHeadName + i].gameObject.transform.FindChild("AttributeIcon").gameObject.SetActive(false);
                Buttons[btnHeadName + i].gameObject.transform.FindChild("Label_Card").GetComponent<UILabel>().text = "----------";
            }
        }

        // UI表示用アニメーションに関するコンポーネント
        var dispAction = gameObject.AddComponent<Dialog_DispAction>();
        dispAction.Init(transform.FindChild("Anchor/Panel").gameObject);
        // OK stays disabled until the open animation reports completion, so it can't be pressed
        // mid-animation.
        dispAction.DidOpen = () => {
            Buttons["Button_Ok"].SetEnable(true);
            return;
        };
        Buttons["Button_Ok"].SetEnable(false);
        dispAction.Open();
    }

    /// <summary>
    /// Each of these shows slot N of the deck; a slot whose GetCardByIdx gives null does nothing.
    /// </summary>
    public void DispSupportSkill_0() {
        SetSupportSkillInfo(m_DeckInfo.GetCardByIdx(0));
    }
    public void DispSupportSkill_1() {
        SetSupportSkillInfo(m_DeckInfo.GetCardByIdx(1));
    }
    public void DispSupportSkill_2() {
        SetSupportSkillInfo(m_DeckInfo.GetCardByIdx(2));
    }
    public void DispSupportSkill_3() {
        SetSupportSkillInfo(m_DeckInfo.GetCardByIdx(3));
    }
    public void DispSupportSkill_4() {
        SetSupportSkillInfo(m_DeckInfo.GetCardByIdx(4));
    }
    public void DispSupportSkill_5() {
        SetSupportSkillInfo(m_DeckInfo.GetCardByIdx(5));
    }
    public void DispSupportSkill_6() {
        SetSupportSkillInfo(m_DeckInfo.GetCardByIdx(6));
    }
    public void DispSupportSkill_7() {
        SetSupportSkillInfo(m_DeckInfo.GetCardByIdx(7));
    }
    public void DispSupportSkill_8() {
        SetSupportSkillInfo(m_DeckInfo.GetCardByIdx(8));
    }
    public void DispSupportSkill_9() {
        SetSupportSkillInfo(m_DeckInfo.GetCardByIdx(9));
    }

    private void SetSupportSkillInfo(CardInfo info) {
        if (info == null) {
            return;
        }

        for (int i = 0; i < 9; i++) {
            Sprites["Attribute" + i.ToString()].color = UnityEngine.Random.Range(0, 1000) % 2 == 0 ? DisableColor: EnabeleColor;
        }

        info.Dump();
    }

    /// <summary>
    /// The callback runs before Dispose, since Dispose's close callback clears it.
    /// </summary>
    private void onOk() {
        if (DidOk != null) {
            DidOk(true);
        }
        Dispose();
    }

    /// <summary>
    /// DidClose is raised before Dispose clears it.
    /// </summary>
    private void onCancel() {
        if (DidClose != null) {
            DidClose();
        }
        Dispose();
    }
}
