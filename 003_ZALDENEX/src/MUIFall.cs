/*
 * Wraps the UIFallEvent prefab as an event UI and exposes its MUIFallSlider. Open instantiates the
 * prefab, adds this component and runs Init, which anchors through the base class and then
 * initialises the slider. The static Close and DetachCollider act on the first MUIFall found in
 * the scene and do nothing when none exists. Dispose raises DidClose before clearing it and
 * destroying the object.
 */
using UnityEngine;
using System;

public class MUIFall : IEventUI, IDisposable
{
    public event Action DidClose;
    private MUIFallSlider m_FSlider;
    public MUIFallSlider Slider { get { return m_FSlider; } } 
    //---------------------------------------------------
    public static MUIFall Open( Camera anchorTarget )
    {
        GameObject obj = GameObject.Instantiate( MCSceneAssets.Load("Mission/Effect/UIFallEvent") ) as GameObject;
        MUIFall eff = obj.AddComponent<MUIFall>();
        eff.Init( anchorTarget );
        return eff;
    }
    public static void Close()
    {
        MUIFall obj = GameObject.FindObjectOfType( typeof(MUIFall) ) as MUIFall;
        if ( obj == null )
        {
            return;
        }
        obj.Dispose();
    }
    public static void DetachCollider()
    {
        MUIFall obj = GameObject.FindObjectOfType( typeof(MUIFall) ) as MUIFall;
        if ( obj == null )
        {
            return;
        }
        obj.SetCollder(false);
    }
    public void Dispose()
    {
        if ( DidClose != null )
        {
            DidClose();
        }
        DidClose = null;
        GameObject.Destroy( gameObject );
    }

    protected override void Init( Camera anchorTarget )
    {
        base.Init( anchorTarget );
        m_FSlider = transform.GetComponentInChildren<MUIFallSlider>();
        m_FSlider.Init();
    }

    private void SetCollder( bool enable )
    {
        UIPanel panel = transform.GetComponentInChildren<UIPanel>();
        // Only the Collider on the first child UIPanel is toggled; DetachCollider passes false.
        panel.GetComponent<Collider>().enabled = enable;
    }
    void Start()
    {
	}
	void Update()
    {
	}
}
