/*
 * Loads character icon atlases from local asset bundles through an LRU memory cache and a request
 * queue. Update works through the queue one request per frame and starts a new load only after the
 * previous one has called back. Unlike the card atlas manager, it has no file-name tails,
 * per-sprite replacement, interrupts or load types, and ClearAll here also clears the storage
 * cache. Init must run before Load, Update or any clear.
 */
using UnityEngine;
using System.Collections.Generic;
using ElbeRix.Unity;
using ElbeRix.Unity.Net;

public class CharaIconAtlasManager : ResourceManagerBase
{
	// ----------------------------------------
	// Define.
	// ----------------------------------------
	protected class LoadInfo
	{
		public string FileName;
		public System.Action<UIAtlas> DidLoadDelegate;
	}


	// ----------------------------------------
	// Property.
	// ----------------------------------------
	protected readonly List<LoadInfo> m_loadQueue = new List<LoadInfo>();	// 貯めておくロードキュー.


	// ----------------------------------------
	// Member.
	// ----------------------------------------
	protected CharaIconAtlasManager()
	{
		;
	}

	private bool m_bLoading			= false;	// ロード中フラグ.
	private UIAtlasLRUCache m_memoryCache	= null;	// テクスチャをキャッシュしておくクラス.


	// ----------------------------------------
	// Public method.
	// ----------------------------------------
	public void Init(string saveDir, uint memCapacity)
	{
		m_memoryCache = new UIAtlasLRUCache(memCapacity, GC_COLLECT_LOCK);
		m_storageCache = new ElbeRix.Unity.Net.MCLocalAssetBundleCache(saveDir, 1, GC_COLLECT_LOCK);
	}

	public virtual void ClearMemCache()
	{
		// 全件消去.
		m_memoryCache.Clear();
		
		// ClearMemCache only calls MemoryClear on the storage cache, while ClearAll below calls
		// Clear on it.
		m_storageCache.MemoryClear();
	}
	
	public virtual void ClearAll()
	{
		// 読込中止.
		StopLoad();

		// 全件消去.
		m_memoryCache.Clear();
		m_storageCache.Clear();
	}

	public void StopLoad()
	{
		// ロード中のものを中断.
		MCNetManager.StopForTag(NET_TAG);

		// キューを止める.
		m_loadQueue.Clear();
		// Clearing the flag lets Update start the next request right away, even if a stopped load
		// never calls back.
		m_bLoading = false;
	}
	
	public void Load(string imgID, System.Action<UIAtlas> didLoad)
	{
		if(m_memoryCache.Exist(imgID))
		{// メモリに存在しているか.
			// A cached atlas is handed over synchronously, before Load returns.
			didLoad(m_memoryCache[imgID]);
			return;
		}
		
		// 待ち行列に.
		m_loadQueue.Enqueue(new LoadInfo(){ FileName = imgID , DidLoadDelegate = didLoad});
	}
	
	// ----------------------------------------
	// Override method.
	// ----------------------------------------
	protected virtual string NET_TAG
	{
		get
		{
			return "CharaIconAtlas";
		}
	}
	

	// ----------------------------------------
	// Unity event.
	// ----------------------------------------
	void Update()
	{
		// 処理中か、キューが空の場合は実行しない.
		if(m_bLoading || 0 >= m_loadQueue.Count) return;
		
		LoadInfo info = m_loadQueue.Dequeue();
		
		// An earlier request for the same name may have filled the cache since this one was
		// queued.
		if(m_memoryCache.Exist(info.FileName))
		{// メモリに存在しているか.
			info.DidLoadDelegate(m_memoryCache[info.FileName]);
			return;
		}
		
		m_bLoading = true;

		// m_bLoading is cleared only in this callback, so LoadInternal must call it on every path
		// or the queue stalls.
		LoadInternal(info.FileName, delegate(UIAtlas tex){
			// ロード完了時の呼出し.
			info.DidLoadDelegate(tex);
			
			// ロード終了.
			m_bLoading = false;
		});
	}

	// ----------------------------------------
	// Private method.
	// ----------------------------------------
	// 内部データの読込み処理.
	private void LoadInternal(string fileName, System.Action<UIAtlas> didLoad)
	{
		// A missing file is logged with its name and answered with null at once.
		if(!m_storageCache.IsExist(fileName))
		{
			//ファイルが無い
			Debug.LogError("[CharaIconTextureManager] No File!! : " + fileName);
			didLoad(null);
			return;
		}
		
		bool bError = false;
		StorageCacheLoad(fileName, new ElbeRix.Unity.Net.MCLocalAssetBundleCache.DidLoadDelegate(delegate(AssetBundle asset, bool bLocalError){
			if(bError || bLocalError)
			{
				Debug.LogError("[CharaIconTextureManager] Load Error!!");
				didLoad(null);
				return;
			}
			
			// The first asset name that contains ".prefab" is loaded as a GameObject, and its
			// UIAtlas component is what gets cached.
			string[] names = asset.GetAllAssetNames();
			GameObject uiatlasObj = null;
			for(int i = 0; i < names.Length; i++)
			{
				if(names[i].IndexOf(".prefab") >= 0)
				{
					uiatlasObj = asset.LoadAsset(names[i], typeof(GameObject)) as GameObject;
					break;
				}
			}
			UIAtlas uiatlas = uiatlasObj.GetComponent<UIAtlas>();
			
			//メモリキャッシュの追加
			m_memoryCache.Add(fileName, uiatlas);
			
			//ストレージキャッシュのメモリを解放。
			m_storageCache.MemoryClear();
			
			// The caller gets the entry read back from the memory cache after the storage cache's
			// memory is released.
			didLoad(m_memoryCache[fileName]);
		}), bError, string.Empty);
	}
}
