/*
 * Each frame, shows or hides this object's UILabel, or its UISprite when there is no label, based
 * on whether a watched label's text is empty. With _isStrEmpty true, the widget is visible only
 * while that text is null or empty; false inverts this.
 */
using UnityEngine;

public class LabelWatcher : MonoBehaviour {
    // --------- Member Fields ----------
    public UILabel _Label;
    public bool _isStrEmpty = true;

    private UIWidget m_Wiget;
    
    // --------- MonoBehaviour Methods ----------
	void Awake () {
        m_Wiget = transform.GetComponent<UILabel>();
        if (m_Wiget == null) {
            m_Wiget = transform.GetComponent<UISprite>();
        }
	}

	void Start () {
	}

	void Update () {
        // Nothing happens until both the watched label and this object's own widget exist.
        if (!isActive) {
            return;
        }

        if (_isStrEmpty) {
            m_Wiget.enabled = string.IsNullOrEmpty(_Label.text);
        } else {
            m_Wiget.enabled = !string.IsNullOrEmpty(_Label.text);
        }
	}

    // --------- Properties ----------
    public bool isActive { get { return _Label != null && m_Wiget != null; } }
}
