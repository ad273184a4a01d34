/*
 * Holds one UIAtlas fetched through the app's item icon asset manager and offers helpers that
 * point NGUI sprites or mesh renderers at it. Init requests the load and stores the atlas in the
 * load callback, so isInit and any helper given m_Atlas depend on that callback having run. Final
 * drops the reference again.
 */
using UnityEngine;
using System;

public class BaseAtlas
{
    public enum ELoadType : int
    {
        eItemIcon		//!< 道具アイコン
        , eEquipIcon	//!< 装備アイコン
        , eUIAsset		//!< UI用アセットパック
    }

    public bool isInit
    {
        get
        {
            return (m_Atlas != null);
        }
    }

    protected UIAtlas m_Atlas = null;

    protected void Init(string loadAtlasName, bool isItemIcon, Action didLoad = null)
    {
        // Any request that is not for item icons maps to the UI asset pack; the equipment icon
        // type is only reachable through the public overload.
        if (isItemIcon)
        {
            Init(loadAtlasName, BaseAtlas.ELoadType.eItemIcon, didLoad);
        }
        else
        {
            Init(loadAtlasName, BaseAtlas.ELoadType.eUIAsset, didLoad);
        }
    }

    public virtual void Init(string loadAtlasName, ELoadType loadType, Action didLoad = null)
    {
        // An empty name or an atlas already stored ends the call without invoking didLoad.
        if (loadAtlasName.Length <= 0)
        {
            return;
        }

        if (m_Atlas != null)
        {
            return;
        }

        ZALDENEXApp.SharedInstance.ItemIconAssets.LoadAtlas(loadAtlasName, loadType, (uiAtlas) =>
            {
                m_Atlas = uiAtlas;

                if (didLoad != null)
                {
                    didLoad();
                }
            }
        );
    }

    public void Final()
    {
        m_Atlas = null;
    }

    protected void SetEnable(UISprite sprite, bool enable)
    {
        if (sprite != null)
        {
            sprite.enabled = enable;
        }
    }

    protected void SetEnable(MeshRenderer renderer, bool enable)
    {
        if (renderer != null)
        {
            renderer.enabled = enable;
        }
    }

    protected void SetSprite(UISprite sprite, UIAtlas atlas, string spriteName)
    {
        sprite.atlas = atlas;
        sprite.spriteName = spriteName;
    }    

    protected void SetRenderer(MeshRenderer renderer, UIAtlas atlas, string spriteName)
    {
        UIAtlas.Sprite SetSprite = atlas.GetSprite(spriteName);
        // Texture scale is the sprite's share of the atlas texture, e.g. a 128x64 sprite in a
        // 1024x512 texture gives 0.125 by 0.125; no texture offset is set here.
        float widthRatio = SetSprite.outer.width / atlas.spriteMaterial.mainTexture.width;
        float heightRatio = SetSprite.outer.height / atlas.spriteMaterial.mainTexture.height;

        renderer.material.mainTexture = atlas.texture;
        renderer.material.mainTextureScale = new Vector2(widthRatio, heightRatio);  // アトラスから必要な部分を切り取る
    }
}
