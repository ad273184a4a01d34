/*
 * Wraps a child text input and an optional message button. Init must run first to find the
 * UIInput; after that, text and isValid read it, and isActive shows or hides both objects
 * together.
 */
using UnityEngine;

public class UIAcInputRoot : UnityEngine.MonoBehaviour
{
    private UIInput m_Input;

    private UIButtonMessage m_Msg;

    public string text
    {
        get
        {
            return this.m_Input.text;
        }
    }

    public bool isValid
    {
        get
        {
            return !string.IsNullOrEmpty(this.m_Input.text);
        }
    }

    public bool isActive
    {
        get
        {
            return base.gameObject.activeSelf;
        }
        set
        {
            base.gameObject.SetActive(value);
            if (this.m_Msg != null)
            {
                this.m_Msg.gameObject.SetActive(value);
            }
        }
    }

    public void Init(UIButtonMessage msg, int maxChars=-1)
    {
        this.m_Msg = msg;
        this.m_Input = base.transform.GetComponentInChildren<UIInput>();
        this.m_Input.type = UIInput.KeyboardType.Default;
        base.enabled = false;
        // A negative maxChars keeps the input's own limit, while Init(msg, 12) caps the text at 12
        // characters.
        if (maxChars < 0)
        {
            return;
        }
        this.m_Input.maxChars = maxChars;
    }
}
