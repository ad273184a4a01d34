/*
 * Loads the card atlases of one sprite type from local asset bundles, one at a time. Load either
 * answers from an LRU memory cache at once or adds a request to m_loadQueue, and Update takes one
 * request per frame while no load is running. A request tied to a UISprite removes that sprite's
 * earlier queued requests, and interrupting requests are placed ahead of the normal ones. Every
 * file name gets the tail set in Init, so one ID maps to a different key in each manager. Init
 * must run before any other call.
 */
using UnityEngine;
using System.Collections.Generic;
using ElbeRix.Unity;
using ElbeRix.Unity.Net;

public class CardAtlasManager : ResourceManagerBase
{
	// ----------------------------------------
	// Define.
	// ----------------------------------------
	protected class LoadInfo
	{
		public string FileName;
		public System.Action<UIAtlas> DidLoadDelegate;
		/// <summary>
		/// Null for loads not tied to a sprite, which SameCheck never removes.
		/// </summary>
		public UISprite Sprite;
		public LoadType LoadType;
	}


	// ----------------------------------------
	// Property.
	// ----------------------------------------
	protected readonly List<LoadInfo> m_loadQueue = new List<LoadInfo>();	// 貯めておくロードキュー.


	// ----------------------------------------
	// Member.
	// ----------------------------------------
	protected CardAtlasManager()
	{
		;
	}

	private bool m_bLoading			= false;	// ロード中フラグ.
	private UIAtlasLRUCache m_memoryCache	= null;	// テクスチャをキャッシュしておくクラス.

	/// <summary>
	/// Counts the interrupting entries at the front of the queue. New interrupts go in at this
	/// index so they keep their own order, and Update, SameCheck and StopLoad keep the count in
	/// step.
	/// </summary>
	private int m_InsertCnt				= 0;


	// ファイル名の後ろの文字列
	private string m_Tail = string.Empty;
	
	// ----------------------------------------
	// Public method.
	// ----------------------------------------
	public void Init(string saveDir, uint memCapacity, string tail)
	{
		m_memoryCache = new UIAtlasLRUCache(memCapacity, GC_COLLECT_LOCK);
		m_storageCache = new ElbeRix.Unity.Net.MCLocalAssetBundleCache(saveDir, 1, GC_COLLECT_LOCK);
		m_Tail = tail;
	}

	public virtual void ClearMemCache()
	{
		// 全件消去.
		m_memoryCache.Clear();
		
		m_storageCache.MemoryClear();
	}

	public void ClearMemCache(string imgID, bool bDestroy = true)
	{
		m_memoryCache.Remove(GetFileName(imgID), bDestroy);
	}

	public void ClearMemCacheAtKey(string key, bool bDestroy = true)
	{
		m_memoryCache.Remove(key, bDestroy);
	}
	
	public virtual void ClearAll()
	{
		// 読込中止.
		StopLoad();

		// 全件消去.
		m_memoryCache.Clear();
	}

	public void StopLoad()
	{
		// ロード中のものを中断.
		MCNetManager.StopForTag(NET_TAG);

		// キューを止める.
		m_loadQueue.Clear();
		m_InsertCnt = 0;
		// Clearing the flag lets Update start the next request right away, even if a stopped load
		// never calls back.
		m_bLoading = false;
	}
	
	public string[] MemoryCacheKeys
	{
		get { return m_memoryCache.Keys; }
	}

	public void Load(string imgID, System.Action<UIAtlas> didLoad)
	{
		imgID = GetFileName(imgID);
		
		if(m_memoryCache.Exist(imgID))
		{// メモリに存在しているか.
			// A cached atlas is handed over synchronously, before Load returns.
			didLoad(m_memoryCache[imgID]);
			return;
		}
		
		// 待ち行列に.
		m_loadQueue.Enqueue(new LoadInfo(){ FileName = imgID , DidLoadDelegate = didLoad});
	}

	/// <summary>
	/// Before anything else, SameCheck drops queued requests for the same sprite, even when this
	/// request is then served from the cache.
	/// </summary>
	public void Load(string imgID, UISprite uiSprite, System.Action<UIAtlas> didLoad, ResourceManagerBase.LoadType loadType = ResourceManagerBase.LoadType.Coroutin, bool interrupt = false)
	{
		// 前のやつがキューに入ってたら排除する.
		SameCheck(uiSprite);

		imgID = GetFileName(imgID);
		if(m_memoryCache.Exist(imgID))
		{// メモリに存在しているか.
			didLoad(m_memoryCache[imgID]);
			return;
		}

		LoadInfo info = new LoadInfo(){ FileName = imgID , DidLoadDelegate = didLoad, Sprite = uiSprite, LoadType = loadType };

		// If two interrupts already wait at indices 0 and 1, a new one goes to index 2: after them
		// but before the normal requests.
		if(interrupt)
		{
			// 先頭に割り込ませる.
			m_loadQueue.Insert(m_InsertCnt, info);
			m_InsertCnt++;
		}
		else
		{
			// 待ち行列に.
			m_loadQueue.Enqueue(info);
		}
	}

	// 末尾取得.
	public string GetFileName(string imgID)
	{
		// Plain concatenation: "X" with tail "_c" gives "X_c", and an empty tail leaves the name
		// as it is.
		return imgID + m_Tail;
	}
	
	public void LockGCCollect(bool bLock)
	{
		m_memoryCache.LockGCCollect(bLock);
		m_storageCache.LockGCCollect(bLock);
	}
	
	// ----------------------------------------
	// Override method.
	// ----------------------------------------
	protected virtual string NET_TAG
	{
		get
		{
			return "CardAtlas";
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
		// When interrupts were waiting, the entry just taken was one of them, so the count drops
		// by one.
		if(0 < m_InsertCnt) m_InsertCnt--;
		// An earlier request may have loaded this file since this one was queued. In that case the
		// cached atlas is handed over and no load starts.
		if(m_memoryCache.Exist(info.FileName))
		{// メモリに存在しているか.
			info.DidLoadDelegate(m_memoryCache[info.FileName]);
			return;
		}
		
		m_bLoading = true;

		// m_bLoading is cleared only in this callback, so LoadInternal must call it on every path
		// or this queue stalls.
		LoadInternal(info.FileName, delegate(UIAtlas tex){
			// ロード完了時の呼出し.
			info.DidLoadDelegate(tex);
			
			// ロード終了.
			m_bLoading = false;
		}, info.LoadType);
	}

	// ----------------------------------------
	// Private method.
	// ----------------------------------------
	// 内部データの読込み処理.
	private void LoadInternal(string fileName, System.Action<UIAtlas> didLoad, ResourceManagerBase.LoadType loadType)
	{
		string pass = string.Empty;
		// A missing file is answered with null at once, without logging.
		if(!m_storageCache.IsExist(fileName))
		{
			//ストレージに無い
			didLoad(null);
			return;
		}
		
		StorageCacheLoad(fileName, new ElbeRix.Unity.Net.MCLocalAssetBundleCache.DidLoadDelegate(delegate(AssetBundle asset, bool bError){
			if(bError || asset == null)
			{
				Debug.LogError("[CardTextureManager] Load Error!!");
				didLoad(null);
				return;
			}
			// The first asset name in the bundle that contains ".prefab" is loaded as a
			// GameObject, and its UIAtlas component is what gets cached.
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
			
			// The atlas is cached first, then the storage cache's memory is released, and the
			// caller gets the entry read back from the memory cache.
			didLoad(m_memoryCache[fileName]);
		}), loadType, pass);
	}
		
	// 前のやつがキューに入ってたら排除する.
	private void SameCheck(UISprite uiSprite)
	{
		// 列挙中に削除できないのでキャッシュ
		System.Collections.Generic.List<LoadInfo> cache = new System.Collections.Generic.List<LoadInfo>();
		
		// コレと同じものを排除
		foreach(LoadInfo info in m_loadQueue)
		{
			// Matching is by reference to the same UISprite object.
			if(info.Sprite != null && object.ReferenceEquals(info.Sprite, uiSprite))
			{
				cache.Add(info);
			}
		}
		foreach(LoadInfo info in cache)
		{
			// This is checked before Remove, while the index still points at the entry. Removing
			// the entry at index 1 when the count is 2 leaves one interrupt ahead.
			if(m_loadQueue.IndexOf(info) < m_InsertCnt) m_InsertCnt--;
			m_loadQueue.Remove(info);
		}
	}
	
	public void FlushLoad()
	{
	}
	
	public int MemoryCount()
	{
		return 0;
	}
}
