/*
 * Open finishes the campaign-end step at once by invoking the callback and creates nothing. The
 * instance path stores the callback and plays a DirectionRoot, then on completion calls the
 * callback once and destroys the object.
 */
using UnityEngine;
using System;

public class CUICampaignEnd : MonoBehaviour, IDisposable
{
    Action DidEnd;
	
	public static void Open(Action didEnd)
	{
		if(didEnd != null)
			didEnd();
	}

    public void Dispose()
    {
        DidEnd = null;
        Destroy(gameObject);
    }
	
    // ----------------------------------------------------
	void Init(Action didEnd)
    {
		DidEnd = didEnd;
		DirectionRoot root = gameObject.AddComponent<DirectionRoot>();
		root.Init();
		root.Play(()=>{
			onEnd();
		});
		enabled = false;
    }

    // ----------------------------------------------------
    void onEnd()
    {
        if (DidEnd != null)
            DidEnd();

        Dispose();
	}
}
