/*
 * Asks Android's AccountManager whether the device holds any account of type "com.google" and
 * exposes the result as a read-only flag. Init resets the flag to false first, so it must run
 * before the flag is read, and an empty or null account list leaves it false.
 */
using UnityEngine;

public class AndroidAccountCtrl
{
    public bool IsActiveAccount { get; private set; }

    public void Init()
    {
        IsActiveAccount = false;

        using (AndroidJavaClass AccountManager = new AndroidJavaClass("android.accounts.AccountManager"))
        using (AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            AndroidJavaObject currentActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            AndroidJavaObject context = currentActivity.Call<AndroidJavaObject>("getApplication");
            AndroidJavaObject accountManager = AccountManager.CallStatic<AndroidJavaObject>("get", context);
            AndroidJavaObject[] oList = accountManager.Call<AndroidJavaObject[]>("getAccounts");
            // A null list returns early with the flag still false.
            if (oList == null)
            {
                return;
            }

            if (oList.Length > 0)
            {
                for (int i = 0; i < oList.Length; i++)
                {
                    // The loop does not stop at a match, so several Google accounts still just set
                    // the flag true.
                    if (oList[i].Get<string>("type").Equals("com.google"))
                    {
                        IsActiveAccount = true;
                    }
                }
            }
        }
    }
}
