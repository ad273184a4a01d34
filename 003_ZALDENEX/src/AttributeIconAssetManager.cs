using UnityEngine;
using System;
using ZALDENEX.Net;

/// <summary>
/// The card attribute icons: one atlas from the attribute icon pack, from which a sprite is given
/// the icon of an attribute.
/// </summary>
public class AttributeIconAssetManager : AssetManagerBase
{
	/// <summary>
	/// The cache holds one sheet, the only one this manager loads.
	/// </summary>
	readonly uint ATLAS_CAPACITY = 1;

	readonly string ATLAS_FILE_NAME = "At_Attribute";

	/// <summary>
	/// Sprite of attribute n in the atlas: SPRITE_NAME_HEAD + n as two digits.
	/// </summary>
	readonly string SPRITE_NAME_HEAD = "attr_";

	public AttributeIconAtlasManager Atlas { get; private set; }

	public void ClearMemCache()
	{
		Atlas.StopLoad();
		Atlas.ClearMemCache();
	}

	/// <summary>
	/// Gives sprite the icon of attribute attr once the atlas is loaded.
	/// </summary>
	public void LoadAtlas(UISprite sprite, int attr)
	{
		Atlas.Load(ATLAS_FILE_NAME, (UIAtlas atlas) =>
		{
			if (sprite == null) return;
			sprite.atlas = atlas;
			sprite.spriteName = SPRITE_NAME_HEAD + attr.ToString("00");
		});
	}

	/// <summary>
	/// Only clears the cache, so boot never waits on a load.
	/// </summary>
	public void BootLoad(DownloadingProgessData progressData, Action<bool> didEnd)
	{
		Atlas.ClearMemCache();
		didEnd(false);
	}

	void Awake()
	{
		Atlas = gameObject.AddComponent<AttributeIconAtlasManager>();
		Atlas.Init(AttributeIconPackLocalStorage.LocalPathOfAttributeIcon, ATLAS_CAPACITY);
	}
}
