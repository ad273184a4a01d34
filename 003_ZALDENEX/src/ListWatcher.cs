/*
 * Shows or hides this object's widget depending on whether a draggable panel's UIGrid has any
 * children. It polls every 0.1 seconds through InvokeRepeating instead of Update. It can also turn
 * clipping off on a chosen panel while the grid is empty, and restore the clipping captured at
 * Start once items appear. Hide stops the polling and Visible restarts it.
 */
using UnityEngine;

public class ListWatcher : MonoBehaviour {
    // --------- Member Fields ----------
    public bool m_WidgetSyncWatcher;
    [SerializeField]
    private UIDraggablePanel m_Panel;
    [SerializeField]
    private UIPanel m_ClipControlePanel;
    [SerializeField]
    private bool m_ValidWhenValue;      // true = リストに中身があるときのみ有効
    [SerializeField]
    private bool m_CheckPanelValid;

    private UIWidget m_Widget;
    private UIGrid m_Grid;
    private UIDrawCall.Clipping m_originalClipping;

    // --------- MonoBehaviour Methods ----------
    void Start() {
        m_Widget = GetComponent<UIWidget>();
        if (m_Widget == null) {
            enabled = false;
            return;
        }

        if (m_Panel == null) {
            // When no panel is assigned, the code falls back to a UIDraggablePanel on the direct
            // parent.
            m_Panel = transform.parent.GetComponent<UIDraggablePanel>();
            if (m_Panel == null) {
                enabled = false;
                return;
            }
        }

        // The grid may not exist yet; UpdateProc searches for it again on each poll until it is
        // found.
        m_Grid = m_Panel.GetComponentInChildren<UIGrid>();

        if (m_ClipControlePanel != null) {
            // The clipping is captured once so that it can be restored after being cleared for an
            // empty list.
            m_originalClipping = m_ClipControlePanel.clipping;
        }

        InvokeRepeating("UpdateProc", 0.1f, 0.1f);
    }

    private void UpdateProc() {
        if (m_Grid == null) {
            m_Grid = m_Panel.GetComponentInChildren<UIGrid>();
        }

        if (m_Panel == null ||
            m_Widget == null ||
            m_Grid == null) {
            return;
        }

        // When m_CheckPanelValid is set, a disabled panel hides the widget and skips the list
        // checks.
        if (m_CheckPanelValid) {
            m_Widget.enabled = m_Panel.enabled;
            if (m_Widget.enabled == false) {
                return;
            }
        }

        // For example, with m_ValidWhenValue true the widget is shown at 3 children and hidden at
        // 0; with false, the reverse.
        if (m_Grid.transform.childCount > 0) {
            m_Widget.enabled = m_ValidWhenValue;
        } else {
            m_Widget.enabled = !m_ValidWhenValue;
        }

        if (m_ClipControlePanel != null) {
            if (m_Grid.transform.childCount <= 0) {
                m_ClipControlePanel.clipping = UIDrawCall.Clipping.None;
            } else {
                m_ClipControlePanel.clipping = m_originalClipping;
            }
        }
    }

    // =================================================================
    // Publicメソッド
    // =================================================================
    public void Hide() {
        enabled = false;
        CancelInvoke("UpdateProc");
        // Without m_WidgetSyncWatcher, the widget keeps whatever state the last poll gave it.
        if (m_WidgetSyncWatcher) {
            m_Widget.enabled = false;
        }
    }

    public void Visible() {
        enabled = true;
        // IsInvoking stops a second repeat from being scheduled; polling needs the widget and
        // panel that Start sets up.
        if (m_Widget != null && m_Panel != null && !IsInvoking("UpdateProc")) {
            InvokeRepeating("UpdateProc", 0.1f, 0.1f);
        }
    }
}
