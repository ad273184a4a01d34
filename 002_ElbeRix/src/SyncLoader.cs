/*
 * Loads an asset bundle synchronously from a file path, setting isDone on success and error on
 * failure; Dispose unloads the bundle but keeps objects already loaded from it.
 */
using UnityEngine;

public class SyncLoader
{
  public SyncLoader(string fileName)
  {
    this.Dispose();

    /// ロード実行
    this.assetBundle = AssetBundle.CreateFromFile(fileName);
    if(this.assetBundle == null) {
      this.error = "[SyncLoader] Load Error !!";
    }else {
      this.isDone = true;
    }
  }

  public string error
  {
    get ;
    private set ;
  }

  public bool isDone
  {
    get;
    private set;
  }

  public AssetBundle assetBundle
  {
    get;
    private set;
  }

  public void Dispose()
  {
    this.error = null;
    this.isDone = false;
    if(this.assetBundle != null) {
      this.assetBundle.Unload(false);
    }
    this.assetBundle = null;
  }
};
