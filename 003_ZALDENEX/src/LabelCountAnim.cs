/*
 * Animates a UILabel counting from StartValue to EndValue over Duration seconds after an optional
 * Delay, then invokes DidEnd. Play arms both timers and shows StartValue. Update waits until the
 * delay timer passes, then interpolates with the main timer's PastRate each frame. Once that timer
 * reports completion, Update writes EndValue and disables itself. The component's enabled flag
 * doubles as the running state returned by isAnim.
 */
using UnityEngine;
using System;

public class LabelCountAnim : MonoBehaviour {
    // --------- Properties ----------
    public Action DidEnd;
    public float Duration = 0.5f;
    public float Delay;
    public string FormatKey = string.Empty;
    public int StartValue;
    public int EndValue;
    public bool isLocalize;

    // --------- Member Fields ----------
    private UILabel m_Label;
    private UILocalize m_Loc;
    private Timer m_Timer = new Timer(false);
	private Timer m_Delay = new Timer(false);

    // --------- MonoBehaviour Methods ----------
	void Awake() {
	}

	void Start() {
        // Start can also run from Play or SetSatrtVal; once the label is cached, these calls
        // return here.
        if (m_Label != null) {
            return;
        }
        m_Label = GetComponent<UILabel>();
        if (m_Label == null) {
            enabled = false;
            return;
        }
        SetText(StartValue);
	}

	void Update() {
        if (m_Label == null) {
            enabled = false;
            return;
        }

        if (!m_Delay.Update()) {
            return;
        }

        if (m_Timer.Update()) {
            SetText(EndValue);
            if (DidEnd != null) {
                DidEnd();
            }
            enabled = false;
            return;
        }

		float val = m_Timer.PastRate;
		// This is linear interpolation, floored: with StartValue 0, EndValue 100 and PastRate
		// 0.25, the label shows 25.
		SetText(Mathf.FloorToInt(StartValue * (1-val) + EndValue * val));
	}

    // --------- Properties ----------
    public bool isAnim { get { return enabled; } }

    // --------- Public Method ---------
    public void Play() {
        enabled = true;


		if (m_Label == null) {
			Start();
			// Start disables the component when no UILabel exists, so Play stops here.
			if (!isAnim) { return; }
		}

        // Equal values finish at once, without running the timers or calling DidEnd.
        if (StartValue == EndValue) {
            SetText(StartValue);
            enabled = false;
            return;
        }

		m_Delay.Set(Delay);
        m_Timer.Set(Duration);
        SetText(StartValue);
    }
	
	public void SetSatrtVal() {
		Start();
	}

    // --------- Help Methods ---------
    private void SetText(int val) {
        if (isLocalize) {
            InitLocalize();
            // The localized label text is used as a format string, and its placeholder receives
            // the number formatted with FormatKey.
            m_Label.text = string.Format(m_Label.text, val.ToString(FormatKey));
        } else {
            m_Label.text = val.ToString(FormatKey);
        }
    }

    private void InitLocalize() {
        if (m_Loc == null) {
            m_Loc = GetComponent<UILocalize>();
            if (m_Loc == null) {
                // With no UILocalize present, later SetText calls fall back to plain number text.
                isLocalize = false;
                return;
            }
            m_Loc.enabled = false;
        }
        m_Loc.Localize();
    }

}
