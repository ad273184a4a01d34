/*
 * Loads item icon atlases from a local asset-bundle storage cache and keeps loaded atlases in a
 * memory cache sized by Init. Load answers at once when the atlas is already in memory and
 * otherwise queues the request. Update takes one queued request per call, and only while no load
 * is running. LoadInternal reads the stored bundle and caches its main asset. Init must run before
 * any other method, and callers get null when a file is missing or fails to load.
 */
using ElbeRix.Unity;

public class ItemIconAtlasManager: ResourceManagerBase 
{
    /// <summary>
    /// 画像読み込み要求構造体
    /// </summary>
    protected class LoadInfo
    { 
        /// <summary>
        /// Key for both the memory cache and the storage cache.
        /// </summary>
        public string FileName;
        public System.Action<UIAtlas> DidLoadDelegate; 
    }
    
    /// <summary>
    /// 読み込み中フラグ
    /// </summary>
    private bool m_bLoading;
    
    /// <summary>
    /// メモリキャッシュ
    /// </summary>
    private UIAtlasLRUCache m_memoryCache;
    
    /// <summary>
    /// 画像の読み込みリクエスト
    /// </summary>
    protected readonly System.Collections.Generic.List<LoadInfo> m_loadQueue = new System.Collections.Generic.List<LoadInfo>();
 
    protected ItemIconAtlasManager(){}
    
    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="saveDir">保存ディレクトリ</param>
    /// <param name="memCapacity">メモリキャッシュ最大容量</param>
    public void Init(string saveDir, uint memCapacity)
    {
        // Every other method uses both caches, so calling one before Init would fail.
        m_memoryCache  = new UIAtlasLRUCache(memCapacity, GC_COLLECT_LOCK);
        m_storageCache = new ElbeRix.Unity.Net.MCLocalAssetBundleCache(saveDir, 1, GC_COLLECT_LOCK);
    }
    
    /// <summary>
    /// メモリキャッシュの強制クリア
    /// </summary>
    public virtual void ClearMemCache()
    {
        m_memoryCache.Clear();
        m_storageCache.MemoryClear();
    }
    
    /// <summary>
    /// 保存しているアトラスバンドルを全て強制クリア
    /// </summary>
    public virtual void ClearAll()
    {
        // Cancels tagged network work and drops queued requests before the caches are emptied.
        StopLoad();
        
        m_memoryCache.Clear();
        m_storageCache.Clear();
    }
    
    /// <summary>
    /// 読み込み停止
    /// </summary>
    public void StopLoad()
    {
        ElbeRix.Unity.Net.MCNetManager.StopForTag(NET_TAG);
        
        m_loadQueue.Clear();
        // Cleared so that Update can take new requests after a stop.
        m_bLoading = false;
    }

    /// <summary>
    /// 画像バンドルの読み込みリクエスト
    /// </summary>
    /// <param name="imgID">画像ID</param>
    /// <param name="didLoad">読み込み完了通知</param>
    public void Load(string imgID, System.Action<UIAtlas> didLoad)
    {
        if (m_memoryCache.Exist(imgID))
        {
            // A memory hit calls back before Load returns, while misses are called back later from
            // Update.
            didLoad( m_memoryCache[imgID] );
            return;
        }   
        
        m_loadQueue.Enqueue( new LoadInfo(){ FileName = imgID, DidLoadDelegate = didLoad} );
    }
    
    /// <summary>
    /// 処理に使用するネットワークのタグ名
    /// </summary>
    protected virtual string NET_TAG { get { return "ItemIconAtlas"; } }
    
    /// <summary>
    /// 更新処理
    /// </summary>
    void Update()
    {
        if (m_bLoading || m_loadQueue.Count <= 0)
            return;
        
        LoadInfo info = m_loadQueue.Dequeue();
        
        // Checked again because an earlier request for the same ID may have filled the cache while
        // this one waited, so repeated IDs are read once.
        if( m_memoryCache.Exist(info.FileName) )
        {
            info.DidLoadDelegate(m_memoryCache[info.FileName]);
            return;
        }
        
        // Later Update calls wait while this flag is set, and the completion callback clears it
        // after notifying the caller.
        m_bLoading = true;
        LoadInternal(info.FileName, (tex)=> {
        
            info.DidLoadDelegate(tex);
            m_bLoading = false;
        });
    }
    
    /// <summary>
    /// 指定したファイル名のファイルを読み込む
    /// </summary>
    /// <param name="fileName">ファイル名</param>
    /// <param name="didLoad">読み込み完了通知</param>
    void LoadInternal(string fileName, System.Action<UIAtlas> didLoad)
    {
        // A missing file still calls back with null, so the flag set in Update gets cleared.
        if (!m_storageCache.IsExist( fileName ))
        {
            UnityEngine.Debug.LogError("[ItemIconTextureManager] No File!! : " + fileName);
            didLoad(null);
            return;
        }

        StorageCacheLoad(
            fileName, 
            (tex, bError) =>
            {
                if (bError)
                {
                    UnityEngine.Debug.LogError("[ItemIconTextureManager] Load Error!!");
                    didLoad(null);
                    return;
                }
                
                // The `as` cast stores null when the bundle's main asset is not a UIAtlas.
                m_memoryCache.Add(fileName, tex.mainAsset as UIAtlas);
                // Releases the storage cache's in-memory copy now that the atlas lives in the
                // memory cache.
                m_storageCache.MemoryClear();
                
                didLoad( m_memoryCache[fileName] );
            },
            false
        );
    }
}
