/*
 * Shows the MUIFood event prefab anchored to a camera. Open instantiates it and runs the inherited
 * Init, and the static Close destroys the first MUIFood found in the scene, doing nothing when
 * none exists.
 */
using UnityEngine;
using System;

public class MUIFood : IEventUI, IDisposable
{
    //---------------------------------------------------
    public static MUIFood Open( Camera anchorTarget )
    {
        GameObject obj = GameObject.Instantiate( MCSceneAssets.Load("Mission/Effect/MUIFood") ) as GameObject;
        MUIFood eff = obj.AddComponent<MUIFood>();
        eff.Init( anchorTarget );
        return eff;
    }
    public static void Close()
    {
        MUIFood obj = GameObject.FindObjectOfType( typeof(MUIFood) ) as MUIFood;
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
