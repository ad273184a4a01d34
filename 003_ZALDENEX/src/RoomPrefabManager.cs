/*
 * Loads room atlases from local asset bundles and keeps them in a UIAtlas LRU memory cache. Load
 * answers from memory at once or appends a request to m_loadQueue. When no load is running, Update
 * takes one request, sets m_bLoading and calls LoadInternal, which reads the bundle, finds its
 * first .prefab asset and caches that prefab's UIAtlas component. The completion callback clears
 * m_bLoading so the next request can start. Init must run before Load.
 */
using ElbeRix.Unity;
using ElbeRix.Unity.Net;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Room.prefabのアトラスを管理するマネージャ
/// </summary>
public class RoomPrefabManager : ResourceManagerBase
{
    protected class LoadInfo
    {
        public string FileName;
        public Action<UIAtlas> DidLoadDelegate;
    }
    /// <summary>
    /// Pending requests: Load appends them and Update takes one at a time.
    /// </summary>
    protected readonly List<LoadInfo> m_loadQueue = new List<LoadInfo>();

    /// <summary>
    /// Set while a load is running so Update starts no second one; cleared by the completion
    /// callback or by StopLoad.
    /// </summary>
    private bool m_bLoading = false;


    private UIAtlasLRUCache m_memoryCache;

    protected RoomPrefabManager()
    {
    }

    public void Init(string saveDir, uint memCapacity)
    {
        this.m_memoryCache = new UIAtlasLRUCache(memCapacity, GC_COLLECT_LOCK);
        this.m_storageCache = new MCLocalAssetBundleCache(saveDir, 1, GC_COLLECT_LOCK);
    }

    /// <summary>
    /// メモリキャッシュクリア
    /// </summary>
    public virtual void ClearMemCache()
    {
        this.m_memoryCache.Clear();
        this.m_storageCache.MemoryClear();
    }

    /// <summary>
    /// 全てのキャッシュクリア
    /// </summary>
    public virtual void ClearAll()
    {
        this.StopLoad();
        this.m_memoryCache.Clear();
        this.m_storageCache.Clear();
    }

    public void StopLoad()
    {
        // Dropping the queue and flag does not cancel a load already handed to StorageCacheLoad.
        this.m_loadQueue.Clear();
        this.m_bLoading = false;
    }

    public void Load(string mapID, Action<UIAtlas> didLoad)
    {
        // didLoad is called without a null check; on a cache hit it runs before Load returns.
        if (this.m_memoryCache.Exist(mapID))
        {
            didLoad(this.m_memoryCache[mapID]);
            return;
        }

        this.m_loadQueue.Enqueue(new LoadInfo() { FileName = mapID, DidLoadDelegate = didLoad });
    }
	
    private void Update()
    {
        if( this.m_bLoading || ( this.m_loadQueue.Count <= 0 ) )
        {
            return;
        }
	
        LoadInfo info = this.m_loadQueue.Dequeue();
        // A room queued twice is served to the later request from the cache filled by the first
        // load.
        if( this.m_memoryCache.Exist( info.FileName ) )
        {
            info.DidLoadDelegate( this.m_memoryCache[info.FileName] );
            return;
        }
        this.m_bLoading = true;
        this.LoadInternal(info.FileName, (UIAtlas tex) =>{
            info.DidLoadDelegate(tex);
            this.m_bLoading = false;
        });
    }
    protected virtual string NET_TAG { get { return "cardTexAsset"; } }

    private void LoadInternal( string fileName , Action<UIAtlas> didLoad )
    {
        // A missing bundle is reported as null so the callback still runs and m_bLoading is
        // cleared.
        if( !this.m_storageCache.IsExist( fileName ) )
        {
			Debug.LogError("[RoomPrefabManager] No File!! : " + fileName );
            didLoad( null ); // ロード失敗
            return;
        }

		bool bForceCountManage = false;
		this.StorageCacheLoad(fileName, (asset, bError) =>
		{
			if( bError )
			{
				Debug.LogError("[RoomPrefabManager] Load Error!!" );
				didLoad( null );
				return;
			}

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
            // The atlas is the UIAtlas component on the prefab's root object; a prefab without one
            // caches null.
            var tex = targetObj.GetComponent<UIAtlas>();
            this.m_memoryCache.Add(fileName, tex);
            // Once the atlas is cached, the storage cache's in-memory bundles are released.
            this.m_storageCache.MemoryClear();
            didLoad(this.m_memoryCache[fileName]);
        }, bForceCountManage);
    }
}
