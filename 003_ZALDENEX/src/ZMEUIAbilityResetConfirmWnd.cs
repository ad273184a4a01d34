/*
 * Confirmation window for an ability reset. Open instantiates the prefab and Init plays an opening
 * animation through Dialog_DispAction, keeping buttons disabled until it ends. Init builds the
 * message for item or coin payment from the parent's item count and lists the three selected
 * abilities read from the parent. onOk runs the reset callback and then the close callback;
 * onCancel runs only the close callback. Both then call Dispose, which plays the closing animation
 * and destroys the window afterwards.
 */
using System;
using UnityEngine;
using ZALDENEX;

public class ZMEUIAbilityResetConfirmWnd : MCView, IDisposable {
    public event Action m_DidResetGo;
    public event Action m_DidClose;

    ZMEUIAbilityReset m_UIAbilityReset;

    [SerializeField]
    UILabel m_mainText;

    [SerializeField]
    AbilityInfoBtn[] m_detailAbilityButton;

    public static ZMEUIAbilityResetConfirmWnd Open(ZMEUIAbilityReset UIAbilityReset, Action didResetGo) {
        GameObject prefab = MCSceneAssets.Load("MergeEmpower/UI_AbilityResetConfirmWnd");
        GameObject go = Instantiate(prefab) as GameObject;
        ZMEUIAbilityResetConfirmWnd win = go.GetComponent<ZMEUIAbilityResetConfirmWnd>();
        win.Init(UIAbilityReset, didResetGo);
        return win;
    }

    public static void Close() {
        ZMEUIAbilityResetConfirmWnd win = FindObjectOfType(typeof(ZMEUIAbilityResetConfirmWnd)) as ZMEUIAbilityResetConfirmWnd;
        if (win == null) return;
        win.Dispose();
    }

    /// <summary>
    /// Relies on the Dialog_DispAction added in Init. The destroy waits for the closing animation's
    /// DidClose callback.
    /// </summary>
    public void Dispose() {
        Dialog_DispAction dispAction = this.gameObject.GetComponent<Dialog_DispAction>();
        dispAction.Close();
        dispAction.DidClose = () => {
            GameObject.Destroy(this.gameObject);
        };
    }

    void Init(ZMEUIAbilityReset UIAbilityReset, Action didResetGo) {
        // Buttons stay disabled until DidOpen fires, so nothing can be pressed while the window
        // opens.
        InitInternalButton(false);
        foreach (UIButtonMessage btn in Buttons.Values) {
            UIButtonExtension.SetEnable(btn, false);
        }
        Dialog_DispAction dispAction = this.gameObject.AddComponent<Dialog_DispAction>();
        dispAction.Init(this.transform.FindChild("Anchor/Panel").gameObject);
        dispAction.DidOpen = () => {
            foreach (UIButtonMessage btn in Buttons.Values) {
                UIButtonExtension.SetEnable(btn, true);
            }
        };
        dispAction.Open();

        m_DidResetGo = didResetGo;
        m_UIAbilityReset = UIAbilityReset;

        // This uses the same test as the parent's DoReset, so the message matches the payment
        // actually sent. The item branch shows a quantity of one.
        if(m_UIAbilityReset.getItemNum() > 0) {
            string targetItemName = Localization.instance.Get("ITEM_NAME_20100000");
            string quantity = m_UIAbilityReset.getItemQuantity(1);
            m_mainText.text = string.Format(Localization.instance.Get("SYSTEMPOP_DEDMAN_MIX_12b"), targetItemName, quantity);
        } else {
            string paymentName = Localization.instance.Get("COMMON_TYPE_RAREMETAL");
            string paymentValue = m_UIAbilityReset.getResetCostCoin().ToString();
            m_mainText.text = string.Format(Localization.instance.Get("SYSTEMPOP_DEDMAN_MIX_12c"), paymentName, paymentValue);
        }
        // Requires three selections in the parent and at least three entries in
        // m_detailAbilityButton.
        for(int i = 0; i < 3; i++) {
            m_detailAbilityButton[i].SetAbilityName(new AbilityInfo(m_UIAbilityReset.getSelectedAbilityId(i)));
        }
    }

    void onAbility1() {
        m_UIAbilityReset.DispAbilityViaID(m_UIAbilityReset.getSelectedAbilityId(0));
    }

    void onAbility2() {
        m_UIAbilityReset.DispAbilityViaID(m_UIAbilityReset.getSelectedAbilityId(1));
    }

    void onAbility3() {
        m_UIAbilityReset.DispAbilityViaID(m_UIAbilityReset.getSelectedAbilityId(2));
    }

    void onOk() {
        // Disabling first stops a second press during the closing animation from running the reset
        // again.
        foreach (UIButtonMessage btn in Buttons.Values) {
            UIButtonExtension.SetEnable(btn, false);
        }
        if (m_DidResetGo != null) {
            m_DidResetGo();
        }

        if (m_DidClose != null) {
            m_DidClose();
        }
        Dispose();
    }

    void onCancel() {
        if (m_DidClose != null) {
            m_DidClose();
        }
        Dispose();
    }

    /// <summary>
    /// Assignment replaces any handler already subscribed to m_DidClose.
    /// </summary>
    public void setDidClose(Action didClose) {
        m_DidClose = didClose;
    }

}
