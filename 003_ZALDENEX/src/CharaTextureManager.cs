/*
 * Loads character textures from local asset bundles, each holding one texture, through an LRU
 * memory cache and a request queue. Update works through the queue one request per frame and
 * starts a new load only after the previous one calls back. ClearMemCache empties the memory cache
 * except for the names in NO_CLEAR_CHACHE. LoadNoClearCache loads those names ahead of time and
 * signals with one callback when all have answered. ClearAll removes everything, storage cache
 * included, and Init must run before any other call.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using ElbeRix.Unity;
using ElbeRix.Unity.Net;

public class CharaTextureManager : ResourceManagerBase
{
	// ----------------------------------------
	// Define.
	// ----------------------------------------
	// ロード情報.
	protected class LoadInfo
	{
		public string FileName;
		public System.Action<Texture> DidLoadDelegate;
	}


	// ----------------------------------------
	// Property.
	// ----------------------------------------
	protected readonly List<LoadInfo> m_loadQueue = new List<LoadInfo>();	// 貯めておくロードキュー.


	// ----------------------------------------
	// Member.
	// ----------------------------------------
	protected CharaTextureManager()
	{
		;
	}
	/// <summary>
	/// Among this class's methods, only ClearAll removes these keys from the memory cache.
	/// </summary>
	private static readonly string[] NO_CLEAR_CHACHE = {
		"chara01",
		"chara28"
	};

	private bool m_bLoading			= false;	// ロード中フラグ.
	private TextureLRUCache m_memoryCache	= null;	// テクスチャをキャッシュしておくクラス.

	/// <summary>
	/// Counts the LoadNoClearCache callbacks still outstanding.
	/// </summary>
	private int m_NoClearCacheLoadCnt	= 0;

	// ----------------------------------------
	// Public method.
	// ----------------------------------------
	public void Init(string saveDir, uint memCapacity)
	{
		m_memoryCache = new TextureLRUCache(memCapacity, GC_COLLECT_LOCK);
		m_storageCache = new ElbeRix.Unity.Net.MCLocalAssetBundleCache(saveDir, 1, GC_COLLECT_LOCK);
	}

	public virtual void ClearMemCache()
	{
		MemoryCacheClear();	//任意のファイルの削除禁止
		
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
	
	public void Load(string imgID, System.Action<Texture> didLoad)
	{
		if(m_memoryCache.Exist(imgID))
		{// メモリに存在しているか.
			// A cached texture is handed over synchronously, before Load returns.
			didLoad(m_memoryCache[imgID]);
			return;
		}
		
		// 待ち行列に.
		m_loadQueue.Enqueue(new LoadInfo(){ FileName = imgID , DidLoadDelegate = didLoad});
	}

	public void LoadNoClearCache(System.Action didEnd)
	{
		// The counter is set before any Load because cached textures call back inside Load. With
		// both textures cached, didEnd runs during this call, after the second callback.
		m_NoClearCacheLoadCnt = NO_CLEAR_CHACHE.Length;
		
		for(int i = 0; i < NO_CLEAR_CHACHE.Length; i++)
		{
			Load(NO_CLEAR_CHACHE[i], delegate(Texture ca)
			{
				// Failed loads also call back, with null, so didEnd still fires once both names
				// have answered.
				m_NoClearCacheLoadCnt--;
				if(m_NoClearCacheLoadCnt <= 0)
				{
					if(didEnd != null)
					{
						didEnd();
					}
				}
			});
		}
	}
	
	// ----------------------------------------
	// Override method.
	// ----------------------------------------
	protected virtual string NET_TAG
	{
		get
		{
			return "CharaTexture";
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
		LoadInternal(info.FileName, delegate(Texture tex){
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
	private void LoadInternal(string fileName, System.Action<Texture> didLoad)
	{
		// A missing file is logged with its name and answered with null at once.
		if(!m_storageCache.IsExist(fileName))
		{
			//ファイルが無い
			Debug.LogError("[CharaTextureManager] No File!! : " + fileName);
			didLoad(null);
			return;
		}
				
		bool bError = false;
		StorageCacheLoad(fileName, new ElbeRix.Unity.Net.MCLocalAssetBundleCache.DidLoadDelegate(delegate(AssetBundle asset, bool bLocalError){
			if(bError || bLocalError)
			{
				Debug.LogError("[CharaTextureManager] Load Error!!");
				didLoad(null);
				return;
			}
			
			//1つしか入っていない前提なので先頭を読む
			string[] names = asset.GetAllAssetNames();
			// Only the first asset name is used, and any other assets in the bundle are ignored.
			Texture2D texture = asset.LoadAsset(names[0], typeof(Texture2D)) as Texture2D;
			
			//メモリキャッシュの追加
			m_memoryCache.Add(fileName, texture);
			
			//ストレージキャッシュのメモリを解放。
			m_storageCache.MemoryClear();
			
			// The caller gets the entry read back from the memory cache after the storage cache's
			// memory is released.
			didLoad(m_memoryCache[fileName]);
		}), bError, string.Empty);
	}
	
	private void MemoryCacheClear()
	{
		//削除禁止キーを除いたキーリストだけを取得
		var deleteKeys = System.Linq.Enumerable.Except(
			m_memoryCache.Keys, NO_CLEAR_CHACHE
		);
		// Except yields each key not in NO_CLEAR_CHACHE once. "chara01" and "chara28" stay cached,
		// and every other key is removed with destroy set.
		foreach(string key in deleteKeys)
		{
			m_memoryCache.Remove(key, true);
		}
	}
}
