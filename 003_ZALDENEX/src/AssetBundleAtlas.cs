/*
 * Loads one UI asset pack atlas through BaseAtlas and assigns sprites from it by name.
 */
using UnityEngine;
using System;

public class AssetBundleAtlas : BaseAtlas
{
    public void Init(string loadAtlasName = "", Action didLoad = null)
    {
        Init(loadAtlasName, false, ()=>
        {
            if (didLoad != null)
            {
                didLoad();
            }
        });
    }

    public void SetSprite(UISprite target = null, string spriteName = "")
    {
        if (target == null)
        {
            return;
        }

        if (spriteName == string.Empty)
        {
            return;
        }

        // Uses whatever m_Atlas holds now, so a call made before the load callback fires assigns a
        // null atlas.
        SetSprite(target, m_Atlas, spriteName);
    }
}
