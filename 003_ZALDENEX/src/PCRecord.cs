/*
 * Keeps a device-bound record of the logged-in account ID in public external storage on Android.
 * The Android ID, read through JNI, is appended to the directory and file names before they are
 * hashed with MCEncryptHelper.ToHashKey. It is also the AES key for the file contents, so both the
 * path and the contents depend on the device's Android ID. SaveRecord writes the record,
 * LoadRecord decrypts it to a string, and m_IsRecord caches whether the file existed at the last
 * check.
 */
using System;
using ZALDENEX.IO;
using UnityEngine;
using System.Text;
using ElbeRix.Unity.IO;

public class PCRecord
{
    private static readonly string DIR_NAME = "DeadMansCrossEN";
    private static readonly string FILE_NAME = "PCRecordEN";
    private string m_FilePath;
	public string FilePath
	{
		get
		{
			// Built on first use and then cached. It needs m_PublicDirCtrl.Init and the Android
			// ID, which the constructor runs first.
			if (m_FilePath == null)
			{
				m_FilePath = m_PublicDirCtrl.Root + ApplyAndroidIDToHashKey (FILE_NAME);
			}
			return m_FilePath;
		}
	}

    private bool m_IsRecord;
    private PublicDirCtrl m_PublicDirCtrl = new PublicDirCtrl();
    private string m_AndroidID = string.Empty;

    public PCRecord()
    {
        // The order matters: the Android ID feeds the hashed directory name, and CheckRecord reads
        // FilePath, which needs the directory root.
        GetAndroidID();
        m_PublicDirCtrl.Init(ApplyAndroidIDToHashKey(DIR_NAME));
        CheckRecord();
    }

    public void CheckRecord()
    {
        m_IsRecord = File.Exists(FilePath);
    }

    public bool IsRecord()
    {
        return m_IsRecord;
    }

    public void SaveRecord()
    {
        try
        {
            m_PublicDirCtrl.MakeDir();
            // Any old record is removed before writing. Errors anywhere in this block are logged
            // as warnings and not rethrown, so callers see no failure.
            DeleteFile();

            byte[] data = System.Text.Encoding.UTF8.GetBytes(ZALDENEXApp.SharedInstance.LocalData.Login.AccountID);
            MCEncryptHelper.WriteToFileAES(data, m_AndroidID, FilePath);

            CheckRecord();
        }
        catch (Exception exception)
        {
            Debug.LogWarning("[PCRecord] Exception : " + (exception == null ? "<null>" : exception.Message));
        }
    }

    public string LoadRecord()
    {
        byte[] data = MCEncryptHelper.ReadFromFileAES(m_AndroidID, FilePath);

        // Returns null when the helper returns no data.
        if (data == null)
        {
            return null;
        }

        return System.Text.Encoding.UTF8.GetString(data);
    }

    public void DeleteFile()
    {
        if (File.Exists(FilePath))
        {
            File.Delete(FilePath);
        }
    }

    private void GetAndroidID()
    {
        // Reads Settings.Secure.ANDROID_ID through the current activity's ContentResolver. These
        // AndroidJavaClass calls work only on an Android player.
        AndroidJavaClass up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = up.GetStatic<AndroidJavaObject>("currentActivity");
        AndroidJavaObject contentResolver = currentActivity.Call<AndroidJavaObject>("getContentResolver");
        AndroidJavaClass secure = new AndroidJavaClass("android.provider.Settings$Secure");
        String ANDROID_ID = secure.GetStatic<String>("ANDROID_ID");
        m_AndroidID = secure.CallStatic<String>("getString", contentResolver, ANDROID_ID);
    }

    private string ApplyAndroidIDToHashKey(string target)
    {
        return MCEncryptHelper.ToHashKey(target + m_AndroidID);
    }
}
