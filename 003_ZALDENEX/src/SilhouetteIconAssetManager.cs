/*
 * Keeps a silhouette icon atlas component, created in Awake, and forwards loading, stopping and
 * cache clearing to it. Loading asks for the atlas under one fixed file name and passes the result
 * to an optional callback, while boot loading only clears the cache.
 */
using UnityEngine;
using System;
using ZALDENEX.Net;

public class SilhouetteIconAssetManager : AssetManagerBase
{
    public SilhouetteIconAtlasManager Atlas { get; private set; }    
    private Action<bool> m_didEndDelegate;

    #region Capacity
    /// <summary>
    /// Used as the atlas cache size in Awake, so at most this many atlases are held.
    /// </summary>
    readonly uint CARD_ATLAS_CAPACITY = 1;
    #endregion

    #region Name
    readonly string ATLAS_FILE_NAME = "At_ZombieSilhouette";    
    #endregion

    #region Functions
    public void ClearMemCache()
    {
        StopLoad();

        Atlas.ClearMemCache();
    }

    public void ClearAll()
    {
        ClearMemCache();
    }

    public void StopLoad()
    {
        Atlas.StopLoad();
    }

    public void LoadAtlas(Action<UIAtlas> didLoad)
    {
        Atlas.Load(ATLAS_FILE_NAME,(atlas) => 
            {
                // A null callback still lets the load run; its result is just dropped.
                if(didLoad != null)
                {
                    didLoad(atlas);
                }
            }
        );
    }

    public void BootLoad(DownloadingProgessData progressData, Action<bool> didEnd)
    {
        m_didEndDelegate = didEnd;

        Atlas.ClearMemCache();

        // Reports false straight away, without loading anything or using the progress data.
        m_didEndDelegate(false);
	}
    #endregion

    #region MonoBehaviour Functions
    // Use this for initialization
    void Awake()
    {
        // Atlas is null until Awake runs, so the other methods need Awake to have run first.
        Atlas = gameObject.AddComponent<SilhouetteIconAtlasManager>();
        Atlas.Init(SilhouetteIconPackLocalStorage.LocalPathOfSilhouetteIcon, GetSilhouetteIconCacheSize());
    }

    void Start()
    {

    }

    uint GetSilhouetteIconCacheSize()
    {
        return CARD_ATLAS_CAPACITY;
    }
    #endregion
}
