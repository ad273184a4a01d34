/*
 * Reads a battery level from a Java plugin through Unity's Android bridge and caches the last
 * integer read; Dispose only resets that cache to -1.
 */
using UnityEngine;

public class BatteryBinding : MonoBehaviour {
    private static AndroidJavaObject m_Battery;
    private static int m_Value = -1;

    public static void Init() {
        m_Battery = new AndroidJavaObject("com.nowp.batteryplugin.BatteryPlugin");

        AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activity = playerClass.GetStatic<AndroidJavaObject>("currentActivity");

        m_Battery.Call("init", activity);
        GetBattery();
    }

    public static void Dispose() {
        m_Value = -1;
    }

    /// <summary>
    /// Requires Init first, since m_Battery stays null until then.
    /// </summary>
    public static int GetBattery() {
        m_Value = m_Battery.Call<int>("getBattery");
        return m_Value;
    }

}
