/*
 * Loads UIAtlas objects from local asset bundles on request and keeps them in a UIAtlas LRU memory
 * cache whose capacity Init sets. Load returns a cached atlas at once or queues the request.
 * Update starts one queued request whenever no load is running, and LoadInternal reads the bundle
 * through the storage cache, takes the UIAtlas from its first prefab, caches it and calls back,
 * which clears m_bLoading. StopLoad also stops network requests tagged with NET_TAG. The region
 * below defines the LRU caches used here and by the prefab managers.
 */
using ElbeRix.Unity;
using ElbeRix.Unity.Net;
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// UIAtlas専用のマネージャ
/// ややこしいのでBaseAtlas.csを参照
/// </summary>
public class UIAtlasManager : ResourceManagerBase
{
    protected class LoadInfo
    {
        public string FileName;
        public Action<UIAtlas> DidLoadDelegate;
    }
    /// <summary>
    /// Pending requests: Load appends them and Update takes one whenever m_bLoading is false.
    /// </summary>
    protected readonly List<LoadInfo> m_loadQueue = new List<LoadInfo>();

    /// <summary>
    /// Kept so IsSpace can compare the cache count against the capacity given to Init.
    /// </summary>
    private uint m_Capacity;
    private bool m_bLoading = false;

    private UIAtlasLRUCache m_memoryAssetCache;

    /// <summary>
    /// True if a load is running or any request is waiting; ItemIconAssetManager.IsLoading combines
    /// this across its managers.
    /// </summary>
    public bool isLoad { get { return ( m_bLoading || m_loadQueue.Count > 0 ); } }
    /// <summary>
    /// Passed as the last argument to StorageCacheLoad in LoadInternal; Init resets it to false.
    /// </summary>
    public bool IsUseThread { get; set; }

    protected UIAtlasManager() 
    {
    }


    static public void StaticMemoryCacheClear()
    {
    }


    /// <summary>
    /// 初期化
    /// </summary>
    public void Init(string saveDir , uint memCapacity )
    {
        // Init must run before any other member, because it creates both caches.
        this.m_Capacity = memCapacity;
        this.m_memoryAssetCache = new UIAtlasLRUCache( m_Capacity , GC_COLLECT_LOCK );
        this.m_storageCache = new MCLocalAssetBundleCache( saveDir , 1 , GC_COLLECT_LOCK );
        this.IsUseThread = false;
    }
	
    public void Remove( string key )
    {
        this.MemoryCache_Remove( key );
        // Both the loaded atlas and the storage cache's in-memory entry for the key are dropped.
        this.m_storageCache.MemoryRemove( key );
    }

    /// <summary>
    /// メモリキャッシュクリア
    /// </summary>
    public virtual void ClearMemCache()
    {
        this.MemoryCache_Clear();
        this.m_storageCache.MemoryClear();
    }

    /// <summary>
    /// 全てのキャッシュクリア
    /// </summary>
    public virtual void ClearAll()
    {
        this.StopLoad();
        this.MemoryCache_Clear();
        this.m_storageCache.Clear();
    }

    public void StopLoad()
    {
        // Network requests under NET_TAG are stopped before the queue is dropped; a subclass
        // overriding NET_TAG changes which requests this stops.
        MCNetManager.StopForTag( NET_TAG );

        this.m_loadQueue.Clear();
        this.m_bLoading = false;
    }

    /// <summary>
    /// 指定データが存在するか確認.
    /// </summary>
    public bool IsExist( string fileName )
    {
        // Only the memory cache is checked, so an atlas that is in storage but not yet loaded
        // gives false.
        if( MemoryCache_Exists( fileName ) ){
            return true;
        }
		return false;
    }

    /// <summary>
    /// 指定データを登録できるかどうか確認.
    /// </summary>
    public bool IsSpace()
    {
        // Example: with capacity 8 and 8 atlases cached, 8 < 8 is false, so this returns false;
        // with 7 cached it returns true.
        return ( this.m_memoryAssetCache.Count < this.m_Capacity );
    }

    public void Load( string fileName , Action<UIAtlas> didLoad = null )
    {
        // didLoad may be null here. On a cache hit it runs before Load returns; otherwise it runs
        // from a later Update.
        if( this.MemoryCache_Exists( fileName ) )
        {
            if( didLoad != null ) didLoad( this.MemoryCache_Get( fileName ) );
            return;
        }

        this.m_loadQueue.Enqueue( new LoadInfo(){ FileName = fileName , DidLoadDelegate = didLoad } );
    }
	
    private void Update()
    {
        if( this.m_bLoading || ( this.m_loadQueue.Count <= 0 ) ){
            return;
        }

        LoadInfo info = this.m_loadQueue.Dequeue();
        // A file queued more than once is served to the later requests from the cache filled by
        // the first load.
        if( MemoryCache_Exists( info.FileName ) )
        {
            if( info.DidLoadDelegate != null ) info.DidLoadDelegate( this.MemoryCache_Get( info.FileName ) );
            return;
        }
        this.m_bLoading = true;
        // Each failure branch of LoadInternal also calls back, with null, so m_bLoading is cleared
        // and the queue moves on.
        this.LoadInternal( info.FileName, ( UIAtlas tex ) =>{
            if( info.DidLoadDelegate != null ) info.DidLoadDelegate( tex );
            this.m_bLoading = false;
        });
    }
	
    protected virtual string NET_TAG { get { return "ItemIconAtlas"; } }

    private void LoadInternal( string fileName , Action<UIAtlas> didLoad )
    {
        // A file absent from the storage cache fails at once, without logging, and passes null.
        if( !this.m_storageCache.IsExist( fileName ) )
        {
            didLoad( null ); // ロード失敗
            return;
        }

        this.StorageCacheLoad(fileName, (asset, bError) =>
        {
            // A null bundle is treated the same as a reported error.
            if (bError || asset == null)
            {
                Debug.LogError("[UIAtlasManager] Load Error : " + fileName);
                didLoad(null);
                return;
            }

            try
            {
                var tmp = asset.GetAllAssetNames();
                GameObject targetObj = null;
                // The first asset path containing .prefab is taken as the atlas prefab.
                for (int i = 0; i < tmp.Length; i++)
                {
                    if (tmp[i].IndexOf(".prefab") >= 0)
                    {
                        targetObj = asset.LoadAsset<GameObject>(tmp[i]);
                        break;
                    }
                }
                var tex = targetObj.GetComponent<UIAtlas>();
                // The atlas is cached before the callback, so a callback that asks for the same
                // file again is answered from memory.
                MemoryCache_Add(fileName, tex);
                didLoad(tex);
            }
            catch (Exception e)
            {
                // If no prefab or UIAtlas is found, an exception is caught here and didLoad is
                // called with null so the next request can start.
                Debug.LogError(e.Message + "\n" + new System.Diagnostics.StackTrace());
                didLoad(null);
            }
            finally
            {
                // Runs on success and failure alike, releasing the storage cache's in-memory
                // bundles once the atlas, if any, has been cached.
                this.m_storageCache.MemoryClear();
            }
        }, IsUseThread);
    }
	

    #region Cache

    private void MemoryCache_Clear()
    {
        this.m_memoryAssetCache.Clear();	
    }

    private void MemoryCache_Remove( string key )
    {
        this.m_memoryAssetCache.Remove( key );
    }

    private bool MemoryCache_Exists(string key)
    {
        bool bResult = this.m_memoryAssetCache.Exist( key );
        return bResult;
    }

    private void MemoryCache_Add( string key , UIAtlas a )
    {
        this.m_memoryAssetCache.Add(key, a);
    }
	
    private UIAtlas MemoryCache_Get( string key )
    {
        UIAtlas value = this.m_memoryAssetCache[key];
        return value;
    }

    #endregion
}


//////////////////////////////////////////////////////////////////////////
#region LRUCache

/// <summary>
/// ゲームオブジェクト.プレハブ用
/// </summary>
sealed class GameObjectLRUCache : MCLRUCache<string, GameObject>
{
    /// <summary>
    /// Selects what DisposeItem does to the GameObject when the base cache disposes an item; the
    /// prefab managers pass eImmediate.
    /// </summary>
    private EDestroyType m_DestroyType;
    public enum EDestroyType
    {
        eNone ,
        eDestroy ,
        eImmediate ,
    }

    public GameObjectLRUCache( uint capacity , bool gcCollectLock = false , EDestroyType destroyType = EDestroyType.eNone ) : base( capacity , gcCollectLock )
    {
        this.m_DestroyType = destroyType;
    }

    protected override void DisposeItem( CacheItem<string, GameObject> item )
    {
        // eDestroy calls GameObject.Destroy on the value; eNone and eImmediate leave it as is
        // before item.Dispose runs.
        switch( this.m_DestroyType )
        {
            case EDestroyType.eNone:
                break;
            case EDestroyType.eDestroy:
                GameObject.Destroy(item.Value);
                break;
            case EDestroyType.eImmediate:
                break;
        }
        item.Dispose();
    }
}


/// <summary>
/// 立ち絵など、テクスチャそのものを扱うクラス
/// </summary>
sealed class TextureLRUCache : MCLRUCache<string, Texture>
{
    public TextureLRUCache(uint capacity, bool gcCollectLock = false)
		: base( capacity , gcCollectLock )
    {
    }
    protected override void DisposeItem(CacheItem<string, Texture > item)
    {
        // Only the cache item is disposed; the texture object is not destroyed here.
        item.Dispose();
    }
}


/// <summary>
/// UIAtlas専用のLRUCache
/// </summary>
sealed class UIAtlasLRUCache : MCLRUCache<string, UIAtlas>
{
    public UIAtlasLRUCache(uint capacity, bool gcCollectLock = false)
		: base( capacity , gcCollectLock )
    {
    }

    private UIAtlasLRUCache()
    {
    }

    protected override void DisposeItem(CacheItem<string, UIAtlas > item)
    {
        // A null item is skipped; the UIAtlas itself is not destroyed here, only the cache item is
        // disposed.
        if( item != null )
            item.Dispose();
    }
}

#endregion
