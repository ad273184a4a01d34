/*
 * Shows one card ability's name on a label and switches the paired button and background sprites
 * to match whether an ability exists. The name setters call AbilityButtonOn or AbilityButtonOff,
 * so the button's enabled state and which of the two backgrounds is visible are updated each time
 * a name is set. The colour setters only restyle the label and the separate BackgroundSprite.
 */
using UnityEngine;

public class AbilityInfoBtn : MCView
{
    [SerializeField]
    private UILabel label;

    [SerializeField]
    private UIButtonMessage Button;

    [SerializeField]
    private UISprite Background;

    [SerializeField]
    private UISprite BackgroundNoAbility;

    [SerializeField]
    private UISprite BackgroundSprite;

    [SerializeField]
    public PSP2CursorBase Cursor;

    public UILabel AbilityName
    {
        get
        {
            return label;
        }
    }

    public bool IsDisp
    {
        get
        {
            if (Background != null)
            {
                return Background.enabled;
            }

            return false;
        }
    }

    /// <summary>
    /// Returns whether an ability was found for the slot. A null or no-data card blanks the label,
    /// whereas a missing ability goes through the other overload and shows
    /// CardDefine.DefaultAbilityTxt.
    /// </summary>
    public bool SetAbilityName(MergeCardInfo card, int abilityIndex)
    {
        if (card == null || card.IsNoData)
        {
            label.text = string.Empty;
            AbilityButtonOff();
            return false;
        }

        AbilityInfo ablity = null;

        ablity = card.Card.CardAbility.GetAbility(abilityIndex);

        return SetAbilityName(ablity);
    }

    /// <summary>
    /// A null ability shows the default text, disables the button and returns false.
    /// </summary>
    public bool SetAbilityName(AbilityInfo ability)
    {
        if (ability != null)
        {
            label.SetLavelWithScaling(ability.Name);
            AbilityButtonOn();

            return true;
        }

        label.SetLavelWithScaling(CardDefine.DefaultAbilityTxt);
        AbilityButtonOff();

        return false;
    }

    /// <summary>
    /// Background and BackgroundNoAbility are null-checked, but Button is dereferenced without a
    /// check.
    /// </summary>
    public void AbilityButtonOff()
    {
        Button.SetEnable(false);
        if (Background != null)
        {
            Background.enabled = false;
        }
        if (BackgroundNoAbility != null)
        {
            BackgroundNoAbility.enabled = true;
        }
    }

    public void AbilityButtonOn()
    {
        Button.SetEnable(true);
        if (Background != null)
        {
            Background.enabled = true;
        }
        if (BackgroundNoAbility != null)
        {
            BackgroundNoAbility.enabled = false;
        }
    }

    public void ChangeAbirityNameColor(Color color)
    {
        if (label != null)
        {
            if (label.color.r != color.r ||
                label.color.g != color.g ||
                label.color.b != color.b ||
                label.color.a != color.a)
            {
                // 値が違えば変更する
                label.color = color;
            }
        }
    }

    public void ChangeBackgroundColor(Color color)
    {
        if (BackgroundSprite != null)
        {
            if (BackgroundSprite.color.r != color.r ||
                BackgroundSprite.color.g != color.g ||
                BackgroundSprite.color.b != color.b ||
                BackgroundSprite.color.a != color.a)
            {
                // 値が違えば変更する
                BackgroundSprite.color = color;
            }
        }
    }
}
