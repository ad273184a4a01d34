/*
 * Loads battle-effect prefabs out of locally stored asset bundles and keeps them in a GameObject
 * LRU cache created with the eImmediate destroy type. Load hands back a cached prefab at once or
 * queues a request. Update starts the next queued load only when none is running, and LoadInternal
 * reads the bundle with a coroutine through the inherited StorageCacheLoad. Init must run before
 * any other member.
 */
using UnityEngine;
using ElbeRix.Unity;
using ElbeRix.Unity.Net;
using System.Collections.Generic;

public class BattleEffectPrefabManager : ResourceManagerBase
{
	protected class LoadInfo
	{
		public string FileName;
		public System.Action<GameObject> DidLoadDelegate;
	}
	
	/// <summary>
	/// Set while a bundle read is running, so that Update handles only one request at a time.
	/// </summary>
	private bool m_bLoading;
	
	private GameObjectLRUCache m_memoryCache;
	protected readonly List<LoadInfo> m_loadQueue = new List<LoadInfo>();
	
	protected BattleEffectPrefabManager() {}
	
	public void Init(string saveDir, uint memCapacity)
	{
		m_memoryCache = new GameObjectLRUCache(memCapacity, GC_COLLECT_LOCK, GameObjectLRUCache.EDestroyType.eImmediate);
		m_storageCache = new MCLocalAssetBundleCache(saveDir, 1u, GC_COLLECT_LOCK);
	}
	
	public virtual void ClearMemCache()
	{
		m_memoryCache.Clear();
		m_storageCache.MemoryClear();
	}
	
	public virtual void ClearAll()
	{
		StopLoad();
		
		m_memoryCache.Clear();
		m_storageCache.Clear();
	}
	
	public void StopLoad()
	{
		MCNetManager.StopForTag(NET_TAG);
		m_loadQueue.Clear();
		m_bLoading = false;
	}
	
	
	public void Load(string BattleEffectName, System.Action<GameObject> didLoad)
	{
		if(m_memoryCache.Exist(BattleEffectName)) {
			didLoad(m_memoryCache[BattleEffectName]);
			return;
		}
		
		m_loadQueue.Enqueue(new LoadInfo{FileName = BattleEffectName, DidLoadDelegate = didLoad});
	}
	
	protected virtual string NET_TAG { get { return "BattleEffectPrefab"; } }
	
	private void Start()
	{
	}
	
	private void Update()
	{
		if(m_bLoading) return;
		if(m_loadQueue.Count <= 0) return;
		LoadInfo info = m_loadQueue.Dequeue();
		
		// Checked again because an earlier request for the same name may have cached the prefab
		// since this one was queued.
		if(m_memoryCache.Exist(info.FileName)) {
			info.DidLoadDelegate(m_memoryCache[info.FileName]);
			// The delegate reference is dropped on a cache hit too, for the same reason given in
			// the load callback.
			info.DidLoadDelegate = null;
			return;
		}
		
		m_bLoading = true;
		LoadInternal(info.FileName, tex => {
			info.DidLoadDelegate(tex);
			info.DidLoadDelegate = null;	// 参照を削除しないとEffectPoolのメモリリークを誘発する
			m_bLoading = false;
		});
	}
	
	private void LoadInternal(string fileName, System.Action<GameObject> didLoad)
	{
		// Coroutine loading is chosen directly through the LoadType overload.
		LoadType loadType = LoadType.Coroutin;
		string path = string.Empty;
		if(!m_storageCache.IsExist(fileName))
		{
			Debug.LogError("[BattleEffectPrefabManager] No File!! : " + fileName);
			didLoad(null);
			return;
		}
		StorageCacheLoad(fileName
				, (asset, bError) =>
				{
					if(bError)
					{
						Debug.LogError("[BattleEffectPrefabManager] Load Error!!");
						didLoad(null);
						return;
					}
					string[] assetPath = asset.GetAllAssetNames();
					GameObject game = null;
					for (int i = 0; i < assetPath.Length; i++)
					{
						if (assetPath[i].IndexOf(".prefab") >= 0)
						{
							game = asset.LoadAsset<GameObject>(assetPath[i]);
							break;
						}
					}
					// The first asset whose name contains .prefab is cached. After that, the
					// storage cache's memory copy is dropped and the caller gets the object back
					// from the LRU cache.
					m_memoryCache.Add(fileName, game);
					m_storageCache.MemoryClear();
					didLoad(m_memoryCache[fileName]);
				}
				, loadType
				, path
				);
	}
}
