/*
 * Holds a MapPrefabManager for map prefabs and a RoomPrefabManager for room atlases. Both are
 * built in Awake over the map local storage path with a memory capacity of one entry.
 * LoadMapPrefab and LoadAtlas hand requests to those managers, which queue them and load them one
 * at a time. BootLoad and ClearMemCache empty both memory caches, and ClearAll does the same as
 * ClearMemCache.
 */
using ElbeRix.Unity;
using ElbeRix.Unity.Net;
using System;
using UnityEngine;
using ZALDENEX.Net;


/// <summary>
/// Mapのプレハブを管理するマネージャ
/// </summary>
public class MapAssetManager : AssetManagerBase
{

	public MapPrefabManager Prefab { get; private set; }
	public RoomPrefabManager RoomPrefab { get; private set; }

    public const string MAP_HUNT_FILE_NAME = "Hunt";
    public const string MAP_MISSION_FILE_NAME = "Mission";
    public const string MAP_HOME_FILE_NAME = "Home";
    public const string MAP_MERGE_FILE_NAME = "Merge";
    public const string MAP_ROOM_FILE_NAME = "At_Mission_room";

	private Action<bool> m_didEndDelegate = null;

	/// <summary>
	/// GetCardCacheSize returns this value, so each of the two managers holds a memory cache of one
	/// entry.
	/// </summary>
	private readonly uint CARD_ATLAS_CAPACITY = 1;

    /// <summary>
    /// メモリ上のデータを開放する
    /// </summary>
    public void ClearMemCache()
    {
        this.StopLoad();
		this.Prefab.ClearMemCache();
		this.RoomPrefab.ClearMemCache();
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
        this.RoomPrefab.StopLoad();
    }

    /// <summary>
    /// didLoad may be null because the wrapper checks it. A prefab already in memory is delivered
    /// before this returns; otherwise it arrives from a later Update.
    /// </summary>
    public void LoadMapPrefab(string fileName, System.Action<GameObject> didLoad)
    {
        this.Prefab.Load(fileName, (prefab) => {
            if (didLoad != null) didLoad(prefab);
        });
    }

    /// <summary>
    /// Despite its name, this loads a room atlas through RoomPrefab, not a map prefab.
    /// </summary>
    public void LoadAtlas(string fileName, System.Action<UIAtlas> didLoad)
    {
        this.RoomPrefab.Load(fileName, (atlas) => {
            if (didLoad != null) didLoad(atlas);
        });
	}

    void Awake()
	{
		this.Prefab = gameObject.AddComponent<MapPrefabManager>();
		string saveDir = MapPackLocalStorage.LocalPathOfMap;
		this.Prefab.Init(saveDir, this.GetCardCacheSize());

		this.RoomPrefab = gameObject.AddComponent<RoomPrefabManager>();
		this.RoomPrefab.Init(saveDir, this.GetCardCacheSize());
    }

    void Start()
    {
    }

	public void BootLoad(DownloadingProgessData progressData, Action<bool> didEnd)
	{
        this.m_didEndDelegate = didEnd;

        this.Prefab.ClearMemCache();
        this.RoomPrefab.ClearMemCache();

        // didEnd is called with false before BootLoad returns; nothing is downloaded.
        this.m_didEndDelegate(false);
    }
	
	uint GetCardCacheSize()
	{
		uint result = this.CARD_ATLAS_CAPACITY;
		return result;
	}
}
