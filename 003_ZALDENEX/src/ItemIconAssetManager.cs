/*
 * Owns three UIAtlasManager components: one for item icons, one for equipment icons and one for UI
 * asset atlases. All three read from the item icon local storage path, but each has its own memory
 * cache capacity. Callers pick a manager through the load type given to LoadAtlas, and each
 * manager queues requests and loads them one at a time from its own Update. The managers are
 * created in Awake, so every other member needs Awake to have run first. BootLoad and
 * ClearMemCache empty the memory caches, and PreLoadCardBattle queues the equipment icons of both
 * decks before a battle.
 */
using System;
using System.Collections.Generic;

using ElbeRix.Unity;
using ElbeRix.Unity.Net;
using ZALDENEX.Net;

/// <summary>
/// アイコン画像専用リソースマネージャ
/// </summary>
public class ItemIconAssetManager : AssetManagerBase
{
	private Action<bool> m_didEndDelegate = null;

    public UIAtlasManager Atlas { get; private set; }
    public UIAtlasManager EquipAtlas { get; private set; }
    public UIAtlasManager UIAssets { get; private set; }
    /// <summary>
    /// True while any of the three managers has a load running or a request waiting; see
    /// UIAtlasManager.isLoad.
    /// </summary>
    public bool IsLoading { get { return (this.Atlas.isLoad || this.EquipAtlas.isLoad || this.UIAssets.isLoad); } }


    private uint GetUIAtlasCacheSize()
    {
        // Memory cache capacity for UIAssets, passed to Init in Awake.
        return 8;
    }

    private uint GetEquipIconCacheSize()
    {
        // Memory cache capacity for EquipAtlas, passed to Init in Awake.
        return 30;
    }

    private uint GetItemIconCacheSize()
    {
        return 1;	// テクスチャはガベージコレクションで削除させる
    }


    /// <summary>
    /// メモリ上のデータを開放する
    /// </summary>
    public void ClearMemCache(bool bAll = false)
    {
        // Queued requests of all three managers are dropped first, but only Atlas and EquipAtlas
        // have their memory caches emptied here.
        this.StopLoad();
        this.Atlas.ClearMemCache();
        this.EquipAtlas.ClearMemCache();
    }

    /// <summary>
    /// メモリ上にある画像を全て開放.(キャッシュは残しておく)
    /// </summary>
    public void ClearAll()
    {
        this.ClearMemCache(false);
    }

    /// <summary>
    /// アイコン画像をロードスタック機能をキャンセル.
    /// </summary>
    public void StopLoad()
    {
        // Each manager's StopLoad also stops network requests under its NET_TAG and clears its
        // queue and loading flag.
        this.Atlas.StopLoad();
        this.EquipAtlas.StopLoad();

        this.UIAssets.StopLoad();
    }


    /// <summary>
    /// Delete LRUCache Data
    /// </summary>
    /// <param name="assetName"></param>
    public void UnloadUIAtlas( string assetName )
    {
        // A name not in the UIAssets memory cache is ignored; Remove also drops the storage
        // cache's in-memory entry for that name.
        if( UIAssets.IsExist( assetName ) )
        {
            UIAssets.Remove( assetName );
        }
    }

    /// <summary>
    /// Loadからローカルメモリにある画像広域変数にセットする.
    /// </summary>
    /// <param name="loadAtlasName"></param>
    public void LoadAtlas( string loadAtlasName , bool isItemIcon , Action<UIAtlas> didLoad = null )
    {
        // True routes to the item icon atlas and false to UIAssets; equipment icons need the
        // ELoadType overload below.
        if( isItemIcon )
        {
            LoadAtlas( loadAtlasName , BaseAtlas.ELoadType.eItemIcon , didLoad );
        }
        else
        {
            LoadAtlas( loadAtlasName , BaseAtlas.ELoadType.eUIAsset , didLoad );
        }
    }

    public void LoadAtlas(string loadName, BaseAtlas.ELoadType loadType, Action<UIAtlas> didLoad = null)
    {
        // didLoad may be null, since each branch wraps it in a lambda that checks it. A load type
        // other than these three queues nothing, and didLoad is not called.
        switch (loadType)
        {
        case BaseAtlas.ELoadType.eItemIcon:
            this.Atlas.Load(loadName, (atlas) => {
                if (didLoad != null) didLoad(atlas);
            });

            break;
        case BaseAtlas.ELoadType.eEquipIcon:
            this.EquipAtlas.Load(loadName, (atlas) => {
                if (didLoad != null) didLoad(atlas);
            });

            break;
        case BaseAtlas.ELoadType.eUIAsset:
            this.UIAssets.Load( loadName , (atlas) => {
                if( didLoad != null )
                { 
                    didLoad( atlas );
                }
            } );

            break;
        }
    }

    /// <summary>
    /// カードバトル用PreLoad.
    /// </summary>
    /// <param name="myDeck"></param>
    /// <param name="enemyDeck"></param>
    /// <param name="isSkip"></param>
    public void PreLoadCardBattle(BattleDeckInfo myDeck, BattleDeckInfo enemyDeck, bool isSkip)
    {
        // Equipment icon names are collected without duplicates, so an icon shared by several
        // cards, or by both decks, is requested once.
        var equipList = new List<string>();
        for (var i = 0; i < myDeck.CardNum; ++i)
        {
            if (myDeck.Card[i].Card.IsEquipped)
            {
                // The player's own cards hold an index into the player's equipment list, which is
                // resolved to a template ID; enemy cards carry the template ID directly.
                var equipInfo = GameMng.Inst.PlayerInfo.Equip.GetEquipByIndex(myDeck.Card[i].Card.EquippedIndex);
                var iconName = ItemIconAtlas.GetEquipIconName(equipInfo.EquipTemplateID);
                if (equipList.IndexOf(iconName) >= 0) continue;
                equipList.Add(iconName);
            }
        }
        for (var i = 0; i < enemyDeck.CardNum; ++i)
        {
            if (enemyDeck.Card[i].Card.IsEquipped)
            {
                var iconName = ItemIconAtlas.GetEquipIconName(enemyDeck.Card[i].Card.EquipTempleteID);
                if (equipList.IndexOf(iconName) >= 0) continue;
                equipList.Add(iconName);
            }
        }

        // The callback does nothing; these loads serve to fill EquipAtlas's memory cache so later
        // requests for the same icons are answered from memory.
        Action<UIAtlas> action = (UIAtlas atlas) => {
		};
        for (var i = 0; i < equipList.Count; ++i)
        {
            this.EquipAtlas.Load(equipList[i], action);
        }
    }

	// Use this for initialization
	void Awake ()
	{
		// The three managers are added to this GameObject, so their Update methods run alongside
		// this component and they are destroyed with the object.
		this.Atlas = gameObject.AddComponent<UIAtlasManager>();
		this.Atlas.Init(ItemIconPackLocalStorage.LocalPathOfItemIcon, GetItemIconCacheSize());
        this.Atlas.IsUseThread = false;

		this.EquipAtlas = gameObject.AddComponent<UIAtlasManager>();
		this.EquipAtlas.Init(ItemIconPackLocalStorage.LocalPathOfItemIcon, GetEquipIconCacheSize());
        this.EquipAtlas.IsUseThread = false;
        
        this.UIAssets = gameObject.AddComponent<UIAtlasManager>();
        this.UIAssets.Init(ItemIconPackLocalStorage.LocalPathOfItemIcon, GetUIAtlasCacheSize());
        this.UIAssets.IsUseThread = false;
    }

	public void ResizeCapacity(uint exCapacity = 1, bool force = false)
	{
		// NOP
	}

	// Use this for initialization
	void Start ()
	{
	}

    #region アセットローダーコールバック
    
    public void BootLoad(DownloadingProgessData progressData, Action<bool> didEnd)
    {
        // Nothing is downloaded: all three memory caches are emptied and didEnd is called with
        // false before BootLoad returns.
        this.m_didEndDelegate = didEnd;

        this.Atlas.ClearMemCache();
        this.EquipAtlas.ClearMemCache();
        this.UIAssets.ClearMemCache();

        this.m_didEndDelegate( false );
    }

    #endregion

}
