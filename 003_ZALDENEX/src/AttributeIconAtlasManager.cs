/*
 * Loads UIAtlas objects out of locally stored asset bundles, one at a time, and keeps them in an
 * in-memory LRU cache. Load answers at once on a memory hit and otherwise queues the request.
 * Update takes the next queued request only while no load is running. LoadInternal then reads the
 * bundle through the inherited storage cache, caches the atlas and calls back. Init must run
 * before any other member, because it creates both caches.
 */
using UnityEngine;
using ElbeRix.Unity;
using ElbeRix.Unity.Net;
using System.Collections.Generic;

public class AttributeIconAtlasManager : ResourceManagerBase
{
	protected class LoadInfo
	{
		public string FileName;
		public System.Action<UIAtlas> DidLoadDelegate;
	}
	
	/// <summary>
	/// Set while a bundle read is running. It stops Update from starting another read until the
	/// load callback clears it.
	/// </summary>
	private bool m_bLoading;
	
	private UIAtlasLRUCache m_memoryCache;
	protected readonly List<LoadInfo> m_loadQueue = new List<LoadInfo>();
	
	protected AttributeIconAtlasManager() {}
	
	public void Init(string saveDir, uint memCapacity)
	{
		m_memoryCache = new UIAtlasLRUCache(memCapacity, GC_COLLECT_LOCK);
		m_storageCache = new MCLocalAssetBundleCache(saveDir, 1u, GC_COLLECT_LOCK);
	}
	
	
	public virtual void ClearMemCache()
	{
		m_memoryCache.Clear();
		m_storageCache.MemoryClear();
	}
	
	public void ClearMemCache(string key)
	{
		m_memoryCache.Remove(key, true);
		m_storageCache.MemoryRemove(key);
	}
	
	public virtual void ClearAll()
	{
		// Stops network work under NET_TAG and drops pending requests before both caches are
		// emptied.
		StopLoad();
		
		m_memoryCache.Clear();
		m_storageCache.Clear();
	}
	
	public void StopLoad()
	{
		MCNetManager.StopForTag(NET_TAG);
		m_loadQueue.Clear();
		// Reset so that Update can take requests again if a load was running when it was stopped.
		m_bLoading = false;
	}
	
	
	public void Load(string imgID, System.Action<UIAtlas> didLoad)
	{
		if(m_memoryCache.Exist(imgID)) {
			didLoad(m_memoryCache[imgID]);
			return;
		}
		
		m_loadQueue.Enqueue(new LoadInfo{FileName = imgID, DidLoadDelegate = didLoad});
	}
    protected virtual string NET_TAG { get { return "AttributeIconAtlas"; } }

    private void Update()
	{
		if(m_bLoading) return;
		if(m_loadQueue.Count <= 0) return;
		LoadInfo info = m_loadQueue.Dequeue();
		
		// Checked again because an earlier queued request for the same name may have filled the
		// cache since this one was queued.
		if(m_memoryCache.Exist(info.FileName)) {
			info.DidLoadDelegate(m_memoryCache[info.FileName]);
			return;
		}
		
		m_bLoading = true;
		// m_bLoading is cleared only after the caller's delegate has run.
		LoadInternal(info.FileName, tex => {
			info.DidLoadDelegate(tex);
			m_bLoading = false;
		});
	}

	private void LoadInternal(string fileName, System.Action<UIAtlas> didLoad)
	{

        string path = string.Empty;
        // Nothing is downloaded here: a file not already in storage gives the caller null.
        if(!m_storageCache.IsExist(fileName))
        {
            Debug.LogError("[AttributeIconAtlasManager] No File!! : " + fileName);
            didLoad(null);
            return;
        }
        bool threadLoad = false;
        StorageCacheLoad(fileName
                , (asset, bError) =>
                {
                    if(bError)
                    {
                        Debug.LogError("[AttributeIconAtlasManager] Load Error!!");
                        didLoad(null);
                        return;
                    }
                    string[] assetPath = asset.GetAllAssetNames();
                    GameObject game = null;
                    // The first bundle asset whose name contains .prefab is loaded, and its
                    // UIAtlas component is the result.
                    for (int i = 0; i < assetPath.Length; i++)
                    {
                        if (assetPath[i].IndexOf(".prefab") >= 0)
                        {
                            game = asset.LoadAsset<GameObject>(assetPath[i]);
                            break;
                        }
                    }
                    UIAtlas atlas = game.GetComponent<UIAtlas>();
                    m_memoryCache.Add(fileName, atlas);
                    // Once the LRU cache holds the atlas, the storage cache's in-memory copy is
                    // dropped, and the caller gets the atlas back from the LRU cache.
                    m_storageCache.MemoryClear();
                    didLoad(m_memoryCache[fileName]);
                }
                , threadLoad
                , path
        );
    }
}
