/*
 * Shows the MUIWeak event prefab anchored to a camera. Open instantiates it and runs the inherited
 * Init, and the static Close destroys the first MUIWeak found in the scene, doing nothing when
 * none exists.
 */
using UnityEngine;
using System;

public class MUIWeak : IEventUI, IDisposable
{
    //---------------------------------------------------
    public static MUIWeak Open( Camera anchorTarget )
    {
        GameObject obj = GameObject.Instantiate( MCSceneAssets.Load("Mission/Effect/MUIWeak") ) as GameObject;
        MUIWeak eff = obj.AddComponent<MUIWeak>();
        eff.Init( anchorTarget );
        return eff;
    }
    public static void Close()
    {
        MUIWeak obj = GameObject.FindObjectOfType( typeof(MUIWeak) ) as MUIWeak;
        if ( obj == null )
        {
            return;
        }
        obj.Dispose();
    }
    public void Dispose()
    {
        GameObject.Destroy( gameObject );
    }
    void Start()
    {
	}
	void Update()
    {
	}
}
