/*
 * Opens the mission tutorial prefab and adjusts the header's energy display while it is shown.
 * Init finds the scene's UIHeader, links its Right_Anchor_energy child with this object through
 * ParentChild.MakeParentChild, and turns on the tutorial energy position. Dispose turns that
 * position off again and destroys the tutorial. Both need a UIHeader in the scene.
 */
using UnityEngine;
using System;

public class MUITutorial : MCView, IDisposable
{
    //---------------------------------------------------
    public static MUITutorial Open()
    {
        GameObject obj = GameObject.Instantiate( MCSceneAssets.Load("Mission/Tutorial/UI_Tutorial_Mission") ) as GameObject;
        MUITutorial eff = obj.AddComponent<MUITutorial>();
        eff.Init();
        return eff;
    }
    public static void Close()
    {
        MUITutorial obj = GameObject.FindObjectOfType( typeof(MUITutorial) ) as MUITutorial;
        if ( obj == null )
        {
            return;
        }
        obj.Dispose();
    }

    public void Init()
    {
        UIHeader hud = GameObject.FindObjectOfType( typeof(UIHeader) ) as UIHeader;
        GameObject header_energy = hud.gameObject.transform.FindChild("Right_Anchor_energy").gameObject;
        ParentChild.MakeParentChild(header_energy, this.gameObject);
        hud.SetTutorialEnergyPosition(true);
    }

    public void Dispose()
    {
        //  チュートリアルのエナジーバーの位置をリセット
        UIHeader hud = GameObject.FindObjectOfType( typeof(UIHeader) ) as UIHeader;
        hud.SetTutorialEnergyPosition(false); //  移動処理
        GameObject.Destroy( gameObject ); //  演出削除
    }

    void Start()
    {
	}
	void Update()
    {
	}
}
