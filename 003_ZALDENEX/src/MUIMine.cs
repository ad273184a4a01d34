/*
 * Presents a red or blue button choice from the MUIMine prefab. Init gives each image button a
 * disabled fade-out tween. When onRed or onBlue runs, it raises the matching event, hides the
 * other button, and plays the chosen button's fade plus the first TweenScale in the hierarchy.
 * onFinish only forwards DidFinish. The static Close and DetachCollider act on the first MUIMine
 * found, and Dispose clears all three events without raising them.
 */
using UnityEngine;
using System;

public class MUIMine : IEventUI, IDisposable
{
    public event Action DidRed;
    public event Action DidBlue;
    public event Action DidFinish;
    //---------------------------------------------------
    public static MUIMine Open( Camera anchorTarget )
    {
        GameObject obj = GameObject.Instantiate( MCSceneAssets.Load("Mission/Effect/MUIMine") ) as GameObject;
        MUIMine eff = obj.AddComponent<MUIMine>();
        eff.Init( anchorTarget );
        return eff;
    }
    public static void Close()
    {
        MUIMine obj = GameObject.FindObjectOfType( typeof(MUIMine) ) as MUIMine;
        if ( obj == null )
        {
            return;
        }
        obj.Dispose();
    }
    public static void DetachCollider()
    {
        MUIMine obj = GameObject.FindObjectOfType( typeof(MUIMine) ) as MUIMine;
        if ( obj == null )
        {
            return;
        }
        obj.SetCollider(false);
    }
    public void Dispose()
    {
        DidRed    = null;
        DidBlue   = null;
        DidFinish = null;
        GameObject.Destroy( gameObject );
    }

    protected override void Init( Camera anchorTarget )
    {
        // InitInternalButton runs before base.Init here, whereas MUIShotcut calls it after.
        InitInternalButton();
        base.Init( anchorTarget );
        UIImageButton[] btns = transform.GetComponentsInChildren<UIImageButton>();
        foreach ( UIImageButton btn in btns )
        {
            // The fade goes from 1 to 0 over 0.1 after a 0.3 delay and plays once. It stays
            // disabled until PushButton enables it.
            TweenAlpha twAlpha = btn.gameObject.AddComponent<TweenAlpha>();
            twAlpha.enabled = false;
            twAlpha.duration = 0.1f;
            twAlpha.delay = 0.3f;
            twAlpha.from  = 1.0f;
            twAlpha.to    = 0.0f;
            twAlpha.style = UITweener.Style.Once;
            twAlpha.Reset();
        }
    }

    private void SetCollider( bool enable )
    {
        UIPanel panel = transform.GetComponentInChildren<UIPanel>();
        panel.GetComponent<Collider>().enabled = enable;
    }
    void Start()
    {
	}
	void Update()
    {
	}

    void PushButton( UIImageButton btn )
    {
        // The pushed button is disabled first, so it cannot be pressed again while it fades.
        btn.isEnabled = false;
        TweenAlpha twAlpha = btn.GetComponent<TweenAlpha>();
        twAlpha.enabled = true;
        twAlpha.Reset();
        twAlpha.Play( true );

        TweenScale twScale = transform.GetComponentInChildren<TweenScale>();
        twScale.Reset();
        twScale.enabled = true;
        twScale.Play( true );
    }
    void onBlue()
    {
        if ( DidBlue != null )
        {
            DidBlue();
        }
        // The other colour is hidden before the chosen one fades, so only one choice stays on
        // screen.
        Buttons[ "Button_red" ].gameObject.SetActive(false);
        PushButton( Buttons[ "Button_blue" ].GetComponent<UIImageButton>() );
    }
    void onRed()
    {
        if ( DidRed != null )
        {
            DidRed();
        }
        Buttons[ "Button_blue" ].gameObject.SetActive(false);
        PushButton( Buttons[ "Button_red" ].GetComponent<UIImageButton>() );
    }
    void onFinish()
    {
        if ( DidFinish != null )
        {
            DidFinish();
        }
    }
}
