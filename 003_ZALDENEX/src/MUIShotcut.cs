/*
 * Shows an up or down shortcut prompt with optional buttons. Init anchors, registers buttons,
 * attaches a disabled fade-out tween to every sprite and sliced sprite, shows the buttons only
 * when isOption is set, and hides the unused direction. onUse raises DidUse, fades everything out
 * and locks the buttons. onNouse only raises DidNouse. Finished sprite fades call onAnimEnd, which
 * raises DidAnimEnd. Dispose clears all three events without raising them.
 */
using UnityEngine;
using System;

public class MUIShotcut : IEventUI, IDisposable
{
    public event Action DidUse;
    public event Action DidNouse;
    public event Action DidAnimEnd;
    //---------------------------------------------------
    public static MUIShotcut Open( Camera anchorTarget, bool isUp, bool isOption )
    {
        GameObject obj = GameObject.Instantiate( MCSceneAssets.Load("Mission/Effect/MUIShortcut") ) as GameObject;
        MUIShotcut eff = obj.AddComponent<MUIShotcut>();
        eff.Init( anchorTarget, isUp, isOption );
        return eff;
    }
    public static void Close()
    {
        MUIShotcut obj = GameObject.FindObjectOfType( typeof(MUIShotcut) ) as MUIShotcut;
        if ( obj == null )
        {
            return;
        }
        obj.Dispose();
    }
    public void Dispose()
    {
        DidUse     = null;
        DidNouse   = null;
        DidAnimEnd = null;
        GameObject.Destroy( gameObject );
    }

    private void Init( Camera anchorTarget, bool isUp, bool isOption )
    {
        base.Init( anchorTarget );

        InitInternalButton();

        UISprite[] sprites = transform.GetComponentsInChildren<UISprite>();
        foreach ( UISprite spr in sprites )
        {
            SetTweenAlpha( spr.gameObject, true );
        }
        UISlicedSprite[] slices = transform.GetComponentsInChildren<UISlicedSprite>();
        foreach ( UISlicedSprite slice in slices )
        {
            SetTweenAlpha( slice.gameObject, false );
        }
        UIButton[] btns = transform.GetComponentsInChildren<UIButton>();
        foreach ( UIButton btn in btns )
        {
            // Button visibility follows isOption. The arrow is chosen below: for example, isUp
            // true hides shortcut_down and keeps shortcut_up.
            btn.gameObject.SetActive(isOption);
        }
        if ( isUp )
        {
            transform.FindChild( "Anchor/Panel/shortcut_down" ).gameObject.SetActive(false);
        }
        else
        {
            transform.FindChild( "Anchor/Panel/shortcut_up" ).gameObject.SetActive(false);
        }
    }

    private void SetTweenAlpha( GameObject obj, bool isCallback = false )
    {
        // The fade goes from 1 to 0 over 0.1 after a 0.3 delay, plays once, and is held disabled
        // until onUse. Only tweens created with isCallback set report back; UISlicedSprite tweens
        // are created without one.
        TweenAlpha twAlpha = obj.AddComponent<TweenAlpha>();
        twAlpha.enabled = false;
        twAlpha.duration = 0.1f;
        twAlpha.delay = 0.3f;
        twAlpha.to    = 0.0f;
        twAlpha.from  = 1.0f;
        twAlpha.style = UITweener.Style.Once;
        twAlpha.Reset();

        if ( isCallback == false )
        {
            return;
        }
        // callWhenFinished sends onAnimEnd to this root object, so with several UISprite tweens
        // DidAnimEnd can be raised once per tween.
        twAlpha.callWhenFinished = "onAnimEnd";
        twAlpha.eventReceiver    = gameObject;
    }
    void Start()
    {
	}
	void Update()
    {
	}
    void onUse()
    {
        if ( DidUse != null )
        {
            DidUse();
        }

        // Every TweenAlpha in the children is reset and played here, including those added by
        // SetTweenAlpha.
        TweenAlpha[] twAlphas = transform.GetComponentsInChildren<TweenAlpha>();
        foreach ( TweenAlpha twAlpha in twAlphas )
        {
            twAlpha.enabled = true;
            twAlpha.Reset();
            twAlpha.Play( true );
        }

        UIButton[] btns = transform.GetComponentsInChildren<UIButton>();
        foreach ( UIButton btn in btns )
        {
            // After the first use all buttons are locked, and Button_notuse is hidden outright.
            btn.isEnabled = false;
        }
        Buttons[ "Button_notuse" ].gameObject.SetActive(false);
    }
    void onNouse()
    {
        if ( DidNouse != null )
        {
            DidNouse();
        }
    }
    void onAnimEnd()
    {
        if ( DidAnimEnd != null )
        {
            DidAnimEnd();
        }
    }
}
