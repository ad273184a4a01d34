/*
 * Loads map prefabs from local asset bundles and keeps them in a GameObject LRU memory cache. Load
 * answers from memory at once or appends a request to m_loadQueue. When no load is running, Update
 * takes one request, sets m_bLoading and calls LoadInternal, which reads the bundle through the
 * storage cache, picks its first .prefab asset and caches it. The completion callback clears
 * m_bLoading so a later frame can start the next request. Init must run before Load, because the
 * caches are created there.
 */
using ElbeRix.Unity;
using ElbeRix.Unity.Net;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// MapのAssetBundleを管理するマネージャ
/// </summary>
public class MapPrefabManager : ResourceManagerBase
{
    protected class LoadInfo
    {
        public string FileName;
        public Action<GameObject> DidLoadDelegate;
    }
    /// <summary>
    /// Pending requests: Load appends them and Update takes one whenever no load is running.
    /// </summary>
    protected readonly List<LoadInfo> m_loadQueue = new List<LoadInfo>();

    /// <summary>
    /// Set while LoadInternal is running so Update starts no second load; cleared by the completion
    /// callback or by StopLoad.
    /// </summary>
    private bool m_bLoading = false;
    public bool IsLoading { get { return this.m_bLoading; } }

    private GameObjectLRUCache m_memoryCache;

    protected MapPrefabManager()
    {
    }

    public void Init(string saveDir, uint memCapacity)
    {
        // Evicted prefabs are handled by GameObjectLRUCache.DisposeItem with the eImmediate type.
        this.m_memoryCache = new GameObjectLRUCache(memCapacity, GC_COLLECT_LOCK, GameObjectLRUCache.EDestroyType.eImmediate);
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
        // Clearing the flag lets Update start the next request at once; nothing here cancels a
        // load already handed to StorageCacheLoad.
        this.m_loadQueue.Clear();
        this.m_bLoading = false;
    }

    public void Load(string mapID, Action<GameObject> didLoad)
    {
        // didLoad is called without a null check, so callers must pass one; on a cache hit it runs
        // before Load returns.
        if (this.m_memoryCache.Exist(mapID))
        {
            didLoad(this.m_memoryCache[mapID]);
            return;
        }

        this.m_loadQueue.Enqueue(new LoadInfo() { FileName = mapID, DidLoadDelegate = didLoad });
    }

    private void Update()
    {
        if (this.m_bLoading || (this.m_loadQueue.Count <= 0))
        {
            return;
        }

        LoadInfo info = this.m_loadQueue.Dequeue();
        // The same map may have been queued twice; the later request is served from the cache
        // filled by the first.
        if (this.m_memoryCache.Exist(info.FileName))
        {
            info.DidLoadDelegate(this.m_memoryCache[info.FileName]);
            return;
        }
        this.m_bLoading = true;
        this.LoadInternal(info.FileName, (GameObject tex) => {
            info.DidLoadDelegate(tex);
            this.m_bLoading = false;
        });
    }
    protected virtual string NET_TAG { get { return "cardTexAsset"; } }

    private void LoadInternal(string fileName, Action<GameObject> didLoad)
    {
        // A missing bundle is reported as null so the callback still runs and m_bLoading is
        // cleared.
        if (!this.m_storageCache.IsExist(fileName))
        {
            Debug.LogError("[MapPrefabManager] No File!! : " + fileName);
            didLoad(null); // ロード失敗
            return;
        }

		bool bForceCountManage = false;
		this.StorageCacheLoad(fileName, (asset, bError) =>
		{
			if( bError )
			{
				Debug.LogError("[MapPrefabManager] Load Error!!" );
				didLoad( null );
				return;
			}

			var tmp = asset.GetAllAssetNames();
            GameObject targetObj = null;
            // The first asset path containing .prefab is loaded; if none matches, null is cached
            // and passed on.
            for (int i = 0; i < tmp.Length; i++)
            {
                if (tmp[i].IndexOf(".prefab") >= 0)
                {
                    targetObj = asset.LoadAsset<GameObject>(tmp[i]);
                    break;
                }
            }
            this.m_memoryCache.Add(fileName, targetObj);
            // Once the prefab is held in m_memoryCache, the storage cache's in-memory bundles are
            // released.
            this.m_storageCache.MemoryClear();
            didLoad(this.m_memoryCache[fileName]);
        }, bForceCountManage );
    }
}
