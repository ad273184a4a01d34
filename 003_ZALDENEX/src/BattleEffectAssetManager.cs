/*
 * Owns a BattleEffectPrefabManager component, which Awake adds to the same GameObject, and passes
 * loading and cache clearing on to it. ReInit destroys that component and builds a new one with
 * the given memory cache capacity.
 */
using UnityEngine;
using ElbeRix.Unity.Net;
using ZALDENEX.Net;

public class BattleEffectAssetManager : AssetManagerBase
{	
	private System.Action<bool> m_didEndDelegate;
    /// <summary>
    /// Memory cache capacity handed to Init. It stays 0 until ReInit sets it.
    /// </summary>
    private uint m_CacheSize = 0;

	public  BattleEffectPrefabManager		Prefab		{	get; private set;	}

	public BattleEffectAssetManager() {}
	
	public void ClearMemCache()
	{
		StopLoad();
		
		Prefab.ClearMemCache();
	}
	public void ClearAll()
	{
		ClearMemCache();
	}
	
	public void StopLoad()
	{
		Prefab.StopLoad();
	}

	public void LoadAsset(string fileName, System.Action<GameObject> didLoad)
	{
		Prefab.Load(fileName, prefab => {
			if(didLoad != null) {
				didLoad(prefab);
			}
		});
	}

	public void BootLoad(DownloadingProgessData progressData, System.Action<bool> didEnd)
	{
		m_didEndDelegate = didEnd;
        Prefab.ClearMemCache();
        // Clears the prefab memory cache and then reports false to the caller at once.
        m_didEndDelegate(false);
    }

	public void ReInit(uint cacheSize = 0)
	{
		if(Prefab == null) {
			return;
		}
		// ReInit does nothing before Awake has created Prefab.
		Destroy(Prefab);
		Prefab = null;
        m_CacheSize = cacheSize;
		Awake();
	}
	private void Awake()
	{
		Prefab = gameObject.AddComponent<BattleEffectPrefabManager>();
		string savePath = BattleEffectPackLocalStorage.LocalPathOfBattleEffect;
		Prefab.Init(savePath, GetBattleEffectCacheSize());
	}

	private void Start()
	{
	}
    private uint GetBattleEffectCacheSize()
	{
        uint battleEffectCacheSize = m_CacheSize;
		return battleEffectCacheSize;
	}

}
