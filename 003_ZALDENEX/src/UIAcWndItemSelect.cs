/*
 * Opens a localized prompt window from a prefab. Its buttons stay disabled until the open
 * animation finishes, and the window destroys its GameObject once it has closed. The item and card
 * handlers pop the saved cursor and fire DidItem or DidCard but leave the window open. onClose
 * pops the cursor and starts the close.
 */
using UnityEngine;
using System;


public class UIAcWndItemSelect : MCView, IDisposable
{
    public Action DidItem;
    public Action DidCard;

    public static UIAcWndItemSelect
    Open( string key )
    {
        var go = UnityEngine.Object.Instantiate( MCSceneAssets.Load( AccessDefine.PrefabRoot + "UIAcWnd_Select" ) ) as GameObject;
        UIAcWndItemSelect    inst = go.AddComponent<UIAcWndItemSelect>();
        
        inst.Init( key );

        return inst;
    }


    private void
    Init( string key )
    {
        // Each handler below pops this saved cursor. A push without a matching pop leaves it on
        // the stack.
        PSP2KeyInput.PushCurrentCursor();
        InitInternalLabel( false );
        InitInternalButton( false );

        Labels[ "Label_Message" ].text = Localization.Localize( key );

        // The buttons are disabled until DidOpen fires, so they cannot be pressed during the open
        // animation.
        foreach( var button in Buttons.Values ) {
            UIButtonExtension.SetEnable( button, false );
        }

        var dialog = gameObject.AddComponent<Dialog_DispAction>();
        dialog.Init( transform.GetComponentInChildren<UIPanel>().transform.FindChild( "scale" ).gameObject );
        dialog.DidOpen  += delegate {
            foreach( var button in Buttons.Values ) {
                UIButtonExtension.SetEnable( button, true );
            }
        };
        dialog.DidClose += delegate { Destroy( gameObject );    };
        dialog.Open();
    }


    public void
    Dispose()
    {
        // This only starts the close animation. The GameObject is destroyed later, in the DidClose
        // handler.
        var dialog = transform.GetComponent< Dialog_DispAction >();
        dialog.Close();
    }


    public void
    onClose()
    {
        PSP2KeyInput.PopCurrentCursor();

        Dispose();
    }


    private void
    onItem()
    {
        PSP2KeyInput.PopCurrentCursor();
         if( DidItem != null ) {
        DidItem();
    }
    }


    private void
    onCard()
    {
        PSP2KeyInput.PopCurrentCursor();
        if( DidCard != null ) {
            DidCard();
        }
    }
}
