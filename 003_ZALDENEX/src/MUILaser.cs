/*
 * Shows the UILaser event prefab and exposes its MUIDirectionLaserMng. Open instantiates the
 * prefab and runs Init, which anchors through the base class and then initialises the laser
 * manager. The static Close disposes the first MUILaser in the scene, if there is one.
 */
using UnityEngine;
using System;

public class MUILaser : IEventUI, IDisposable
{
    private MUIDirectionLaserMng m_Laser;
    public MUIDirectionLaserMng Laser { get { return m_Laser; } }
    //---------------------------------------------------
    public static MUILaser Open( Camera anchorTarget )
    {
        GameObject obj = GameObject.Instantiate( MCSceneAssets.Load("Mission/Effect/UILaser") ) as GameObject;
        MUILaser eff = obj.AddComponent<MUILaser>();
        eff.Init( anchorTarget );
        return eff;
    }
    public static void Close()
    {
        MUILaser obj = GameObject.FindObjectOfType( typeof(MUILaser) ) as MUILaser;
        if ( obj == null )
        {
            return;
        }
        obj.Dispose();
    }
    public void Dispose()
    {
        // Sound effect SND1009 is stopped before the object is destroyed.
        AppMng.Inst.SoundMng.SE.Stop(SoundDefine.SE.SND1009);
        GameObject.Destroy( gameObject );
    }

    protected override void Init( Camera anchorTarget )
    {
        base.Init( anchorTarget );
        m_Laser = transform.GetComponentInChildren<MUIDirectionLaserMng>();
        m_Laser.Init();
    }
    void Start()
    {
	}
	void Update()
    {
	}
}
