/*
 * While a button's TweenScale is running, records its scale once per frame into an in-memory
 * string. Each Update also clears the UIButtonMessage target and function name, so the button has
 * nothing to send to while this component is active.
 */
using UnityEngine;

public class DebugBtnLog : MonoBehaviour
{
    private UIButtonScale m_BtnScl;
    private TweenScale m_TS;

    private bool m_Log = false;
    private int m_LogCnt = 0;
    private string m_LogStr = string.Empty;

	private void Start ()
    {
        m_BtnScl = gameObject.GetComponent<UIButtonScale>();
        m_TS = gameObject.GetComponent<TweenScale>();
	}

	private void Update ()
    {
        UIButtonMessage btnMsg = gameObject.GetComponent<UIButtonMessage>();
        if (btnMsg != null)
        {
            btnMsg.target = null;
            btnMsg.functionName = string.Empty;
        }

        // TweenScale is looked up again each frame until it is found, so a TweenScale added after
        // Start is still picked up.
        if (m_TS == null)
        {
            m_TS = gameObject.GetComponent<TweenScale>();
        }

        if ((m_BtnScl == null) || (m_TS == null))
        {
            return;
        }
        
        if (m_Log)
        {
            DumpLog();

            if (!m_TS.enabled)
            {
                m_Log = false;
            }
        }
        else
        {
            // When the tween turns on, a new block starts with a separator line and the frame
            // counter resets. Logging stops on the first frame that the tween is off.
            if (m_TS.enabled)
            {
                m_Log = true;

                m_LogCnt = 0;
                m_LogStr = string.Empty;
                m_LogStr = m_LogStr + "----------------------------------------------------------------" + "\n";
            }
        }
	}

    private void DumpLog()
    {
        decimal x = (decimal)m_TS.scale.x;
        decimal y = (decimal)m_TS.scale.y;
        m_LogStr = m_LogStr + "Frame : " + m_LogCnt + " | Scale : ( " + x + ", " + y + ")" + "\n";

        ++m_LogCnt;
    }
}
