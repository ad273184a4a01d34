/*
 * Resolves a named public directory on Android external storage and creates it when it is needed.
 */
using ZALDENEX.IO;
using UnityEngine;

public class PublicDirCtrl
{
    public string Root { get; private set; }

    public void Init(string dirName)
    {
        AndroidJavaClass env = new AndroidJavaClass("android.os.Environment");
        AndroidJavaObject dirObj = env.CallStatic<AndroidJavaObject>("getExternalStoragePublicDirectory", dirName);
        // The trailing slash lets callers append a file name directly, as PCRecord.FilePath does.
        Root = dirObj.Call<string>("getAbsolutePath") + "/";
    }

    public void MakeDir()
    {
        if (!Directory.Exists(Root))
        {
            Directory.CreateDirectory(Root);
        }
    }
}
