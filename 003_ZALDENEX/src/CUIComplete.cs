/*
 * Instantiates the campaign-complete prefab, attaches this component and plays a DirectionRoot on
 * it. When playback ends, the callback runs and the object destroys itself.
 */
using UnityEngine;
using System;

public class CUIComplete : MonoBehaviour, IDisposable
{
	// ----------------------------------------------------
    public static CUIComplete Open(Action didEnd)
    {
        GameObject go = Instantiate(MCSceneAssets.Load(PrefabRoot.CampaignDir + "UICampaignComplete")) as GameObject;
        CUIComplete prefab = go.AddComponent<CUIComplete>();
        prefab.Init(didEnd);
        return prefab;
    }

    public void Dispose()
    {
        Destroy(gameObject);
    }

	// ----------------------------------------------------
	void Init(Action didEnd)
    {
		// Local copy captured by the closure; clearing it after the call stops a repeated
		// completion from invoking the callback again.
		Action DidEnd = didEnd;
		DirectionRoot root = gameObject.AddComponent<DirectionRoot>();
		root.Init();
		root.Play(()=>{
			if (DidEnd != null)
            {
                DidEnd();
                DidEnd = null;
            }
            Dispose();
		});
    }
}
