/*
 * Opens an ability-detail dialog from a prefab and ties its lifetime to a Dialog_DispAction
 * open/close animation. Buttons stay disabled until the open animation reports done. Closing
 * through onClose or Dispose disables them again and starts the close animation. Only the
 * animation's close callback runs Destroy, which raises DidClose, drops both handlers and removes
 * the object.
 */
using System;
using UnityEngine;

public class AbilityInfoWnd : MCView, IDisposable
{
    public event Action DidClose;
    public Action<ZMESendSortMessage> DidSelect;

    public static AbilityInfoWnd Open(AbilityInfo ability)
    {
        GameObject objBody = (GameObject)Instantiate(MCSceneAssets.Load("Common/Dialog/Dialog_AbilityDetails"));
        AbilityInfoWnd wnd = objBody.GetComponent<AbilityInfoWnd>();

        wnd.Init(ability);

        return wnd;
    }

    [SerializeField]
    private UILabel lavel;

    [SerializeField]
    private UIButtonMessage ButtonClose;

    private bool m_isClose = false;
    private int m_prevKeyLayerID;

    protected override void OnDestroy()
    {
    }

    private void Init(AbilityInfo ability)
    {
        if (ability != null)
        {
            // The text key uses the template ID as eight lowercase hex digits, e.g. 255 gives
            // ABILITY_INFO_000000ff, and the localized string is formatted with the name and the
            // use count.
            lavel.text = string.Format(Localization.Localize("ABILITY_INFO_" + ability.TemplateID.ToString("x8")), ability.Name, ability.Use.ToString());
        }
        else
        {
            lavel.text = CardDefine.DefaultAbilityTxt;
        }

        InitInternalButton(false);

        foreach (UIButtonMessage msg in Buttons.Values)
        {
            msg.SetEnable(false);
        }

        Dialog_DispAction disp = gameObject.AddComponent<Dialog_DispAction>();
        disp.Init(transform.FindChild("Root/scale").gameObject);
        disp.DidOpen = () =>
        {
            foreach (UIButtonMessage msg in Buttons.Values)
            {
                msg.SetEnable(true);
            }
        };
        disp.DidClose = () =>
        {
            Destroy();
        };

        disp.Open();
    }

    private void Destroy()
    {
        if (DidClose != null)
        {
            DidClose();
        }
        DidClose = null;
        DidSelect = null;

        GameObject.Destroy(gameObject);
    }

    public void Dispose()
    {
        // Ignores a second close request while the close animation is already running.
        if (m_isClose)
        {
            return;
        }

        m_isClose = true;

        foreach (UIButtonMessage msg in Buttons.Values)
        {
            msg.SetEnable(false);
        }

        Dialog_DispAction disp = gameObject.GetComponent<Dialog_DispAction>();
        disp.Close();
    }

    private void onClose()
    {
        Dispose();
    }
}
