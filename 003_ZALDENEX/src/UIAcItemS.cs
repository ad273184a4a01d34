/*
 * Same wrapper pattern as the card version, but for the cocktail list. Opening builds
 * AJUICocktailList in the given mode, and both entering and an empty list close through
 * Btn_Return, which disposes the list once the layout change calls back and then raises DidReturn.
 */
using UnityEngine;

public class UIAcItemS : IUIAcDeviceContents
{
    public System.Action DidReturn;

    public static UIAcItemS Open(AJUICocktailList.EMode mode)
    {
        GameObject obj = Instantiate(MCSceneAssets.Load(AccessDefine.PrefabRoot + "UIDummy")) as GameObject;
        UIAcItemS com = obj.AddComponent<UIAcItemS>();
        com.Init(mode);
        return com;
    }

    private void Init(AJUICocktailList.EMode mode)
    {
        AJUICocktailList ajui = AJUICocktailList.Open(mode);
        ajui.DidEnter += () =>
        {
            Btn_Return();
        };

        // Assignment replaces any DidEmpty handler already on the list, where DidEnter is added
        // with +=.
        ajui.DidEmpty = () =>
        {
            Btn_Return();
        };

        // Turns off this behaviour's per-frame Unity callbacks while the list is shown.
        enabled = false;

        if (mode == AJUICocktailList.EMode.eSend)
        {
            SetInfoText("RECENT_FIX_MESSAGE_021", true);
        }
        else
        {
            SetInfoText("RECENT_FIX_MESSAGE_025", true);
        }
    }

    protected override void SelfDispose()
    {
        DidReturn = null;
        base.SelfDispose();
    }

    protected override void Btn_Return()
    {
        ChangeLayout(false, () =>
        {
            var ajui = FindObjectOfType(typeof(AJUICocktailList)) as AJUICocktailList;
            ajui.Dispose();
            if (DidReturn != null) DidReturn();
        });
    }
}
