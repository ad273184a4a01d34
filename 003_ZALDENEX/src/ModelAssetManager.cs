/*
 * Wraps a ModelPrefabManager created in Awake over the model local storage path, with a memory
 * capacity of 15 prefabs. LoadModelPrefab passes the caller's idx through to didLoad, so a
 * callback that arrives after queued loads can be matched to the slot that asked for it. BootLoad
 * empties the memory cache and reports false at once.
 */
using ElbeRix.Unity;
using ElbeRix.Unity.Net;
using System;
using UnityEngine;
using ZALDENEX.Net;


/// <summary>
/// Modelのプレハブを管理するマネージャ
/// </summary>
public class ModelAssetManager : AssetManagerBase
{

    public ModelPrefabManager Prefab { get; private set; }

    private Action<bool> m_didEndDelegate = null;

    private readonly uint CARD_ATLAS_CAPACITY = 15;

    /// <summary>
    /// メモリ上のデータを開放する
    /// </summary>
    public void ClearMemCache()
    {
        this.StopLoad();
        this.Prefab.ClearMemCache();
    }

    /// <summary>
    /// メモリ上のデータを全て開放する
    /// </summary>
    public void ClearAll()
    {
        this.ClearMemCache();
    }

    /// <summary>
    /// ロードスタック機能をキャンセル.
    /// </summary>
    public void StopLoad()
    {
        this.Prefab.StopLoad();
    }

    public void LoadModelPrefab(int idx ,string fileName, System.Action<int, GameObject> didLoad)
    {
        this.Prefab.Load(fileName, (prefab) =>
        {
            // didLoad may be null; the prefab it receives is null when the bundle is missing or
            // fails to load.
            if (didLoad != null) didLoad(idx, prefab);
        });
    }

    void Awake()
    {
        this.Prefab = gameObject.AddComponent<ModelPrefabManager>();
        string saveDir = ModelPackLocalStorage.LocalPathOfModel;
        this.Prefab.Init(saveDir, this.GetCardCacheSize());
    }

    void Start()
    {
    }

    /// <summary>
    /// ModelをDLしてバトルで使う為、ブート中にDLとは違う
    /// </summary>
    public void BootLoad(DownloadingProgessData progressData, Action<bool> didEnd)
    {
        this.m_didEndDelegate = didEnd;

        this.Prefab.ClearMemCache();

        // Called before BootLoad returns; no model is downloaded here.
        this.m_didEndDelegate(false);
    }

    uint GetCardCacheSize()
    {
        uint result = this.CARD_ATLAS_CAPACITY;
        return result;
    }
}
