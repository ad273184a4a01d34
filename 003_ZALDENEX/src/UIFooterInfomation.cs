/*
 * Footer clock: every frame, Update writes the server time, converted by UnixTimeHelper to Japan
 * time, into the time label as HH:mm. Init must run first to find both labels; it also clears the
 * AM/PM label, which SetTime never writes.
 */
using UnityEngine;
using ZALDENEX;

public class UIFooterInfomation : MonoBehaviour
{
    private UILabel m_AmPm;
    private UILabel m_Time;

    //--------------------------------------------------------------
    // 公開メソッド
    //--------------------------------------------------------------

    public void Init()
    {
        m_AmPm = transform.FindChild("Label_AMPM").gameObject.GetComponent<UILabel>();

        m_Time = transform.FindChild("Label_Time").gameObject.GetComponent<UILabel>();

        m_AmPm.text = string.Empty;
        m_Time.text = string.Empty;
    }

    public void SetTime()
    {
        System.DateTime time = UnixTimeHelper.GetDateTimeJST(ZALDENEXNetManager.SharedInstance.ServerTime);
        SetTime(time.Hour, time.Minute);
    }

    public void SetTime(int hour, int minute)
    {
        // For example, hour 9 and minute 5 give "09:05".
        m_Time.text = hour.ToString("00") + ":" + minute.ToString("00");
    }

    #region UnityエンジンのMonoBehavior
	private void Start()
	{
	}

	private void Update()
	{
		this.SetTime();
    }
    #endregion UnityエンジンのMonoBehavior
}
