/*
 * Loads model prefabs from local asset bundles and keeps them in a GameObject LRU memory cache.
 * Load answers from memory at once or appends a request to m_loadQueue. When no load is running,
 * Update takes one request, sets m_bLoading and calls LoadInternal, which reads the bundle through
 * the storage cache and caches its first .prefab asset. The completion callback clears m_bLoading
 * so a later frame starts the next request. Init must run before Load, because it creates both
 * caches.
 */
using ElbeRix.Unity;
using ElbeRix.Unity.Net;
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ModelのAssetBundleを管理するマネージャ
/// </summary>
public class ModelPrefabManager : ResourceManagerBase
{
    protected class LoadInfo
    {
        public string FileName;
        public Action<GameObject> DidLoadDelegate;
    }
    /// <summary>
    /// Pending requests: Load appends them and Update takes one at a time.
    /// </summary>
    protected readonly List<LoadInfo> m_loadQueue = new List<LoadInfo>();

    /// <summary>
    /// Blocks Update from starting a second load; cleared by the completion callback or by
    /// StopLoad.
    /// </summary>
    private bool m_bLoading = false;

    private GameObjectLRUCache m_memoryCache;

    protected ModelPrefabManager()
    {
    }

    public void Init(string saveDir, uint memCapacity)
    {
        // Evicted models go through GameObjectLRUCache.DisposeItem with the eImmediate type.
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
        // Dropping the queue and flag does not cancel a load already handed to StorageCacheLoad.
        this.m_loadQueue.Clear();
        this.m_bLoading = false;
    }

    public void Load(string ModelName, Action<GameObject> didLoad)
    {
        // didLoad is called without a null check, so callers must pass one; on a cache hit it runs
        // before Load returns.
        if (this.m_memoryCache.Exist(ModelName))
        {
            didLoad(this.m_memoryCache[ModelName]);
            return;
        }

        this.m_loadQueue.Enqueue(new LoadInfo() { FileName = ModelName, DidLoadDelegate = didLoad });
    }

    private void Update()
    {
        if (this.m_bLoading || (this.m_loadQueue.Count <= 0))
        {
            return;
        }

        LoadInfo info = this.m_loadQueue.Dequeue();
        // A model queued twice is served to the later request from the cache filled by the first
        // load.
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
        // A missing bundle is reported as null so the callback still runs and the loading flag is
        // cleared.
        if (!this.m_storageCache.IsExist(fileName))
        {
            Debug.LogError("[ModelPrefabManager] No File!! : " + fileName);
            didLoad(null); // ロード失敗
            return;
        }

        // The final argument, false, is passed to StorageCacheLoad for every model load.
        this.StorageCacheLoad(fileName, (asset, bError) =>
        {
			if( bError )
			{
				Debug.LogError("[ModelPrefabManager] Load Error!!" );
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
            // Once the prefab is cached, the storage cache's in-memory bundles are released.
            this.m_storageCache.MemoryClear();
            didLoad(this.m_memoryCache[fileName]);
        }, false );
    }
}
