/*
 * Keeps this object's own collider enabled or disabled to match a target collider, and can copy
 * the target's UIButtonMessage components once. The target counts as on only when its collider is
 * enabled and its object is active. That value is compared with _isSynchroCollider, so setting it
 * false inverts the result. Start caches the state, and Update recomputes it each frame but
 * changes the own collider only when the state flips.
 */
using UnityEngine;

public class ColliderWatcher : MonoBehaviour {
	// --------- Member Fields ----------
    public Collider _targetCollider;
    public bool _isSynchroCollider = true;
    public bool _isMyCollider = true;
    public bool _isCopyBtnMsg = true;

    private bool m_isEnable;
    

    // --------- MonoBehaviour Methods ----------
	void Awake() {
	}

	void Start() {
        if (_targetCollider == null) {
            // With no target, the component disables itself and does no watching.
            enabled = false;
            return;
        }

        m_isEnable = (_targetCollider.enabled && _targetCollider.gameObject.activeSelf) == _isSynchroCollider;

        UpdateWatch();
	}

	void Update() {
        enabled = _targetCollider != null;
        if (!enabled) {
            return;
        }

        // The flag is cleared only after a copy succeeds, so copying happens once; while the
        // target has no UIButtonMessage, it is retried every frame.
        if (_isCopyBtnMsg) {
            CopyMessage();
        }

        bool isEnable = (_targetCollider.enabled && _targetCollider.gameObject.activeSelf) == _isSynchroCollider;
        if (m_isEnable == isEnable) {
            return;
        }

        m_isEnable = isEnable;

        UpdateWatch();
	}

    private void UpdateWatch() {
        // When _isMyCollider is false, the state is still tracked but no collider is changed.
        if (_isMyCollider) {
            UpdateCollider(m_isEnable);
        }
    }

    private void UpdateCollider(bool isEnable) {
        Collider mine = GetComponent<Collider>();
        if (mine == null) {
            Debug.LogWarning("UpdateCollider failed -> mine null");
            return;
        }
        mine.enabled = isEnable;
    }

    private void CopyMessage() {
        UIButtonMessage[] targetMessage = _targetCollider.gameObject.GetComponents<UIButtonMessage>();
        if (targetMessage == null || targetMessage.Length == 0) {
            return;
        }
        UIButtonMessage[] myMessage = GetComponents<UIButtonMessage>();
        // Existing messages are removed before the copy; Unity's Destroy takes effect at the end
        // of the frame.
        foreach (UIButtonMessage msg in myMessage) {
            Destroy(msg);
        }
        myMessage = new UIButtonMessage[targetMessage.Length];
        // Components are paired by index, so each new one takes target and functionName from the
        // target's component at the same position.
        for (int i = 0; i < myMessage.Length; i++) {
            myMessage[i] = gameObject.AddComponent<UIButtonMessage>();
            myMessage[i].target = targetMessage[i].target;
            myMessage[i].functionName = targetMessage[i].functionName;
        }

        _isCopyBtnMsg = false;
    }
}
