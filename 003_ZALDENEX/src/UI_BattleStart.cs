/*
 * Instantiates the battle start prefab, sets its UI anchor camera and starts every legacy
 * Animation under it. Update waits until none is playing, then calls DidEnd and destroys the
 * object.
 */
using UnityEngine;
using System;

/// <summary>
/// バトル開始前の演出を管理するクラス
/// </summary>
public class UI_BattleStart : MonoBehaviour , IDisposable
{
	public System.Action DidEnd;		//終了時コールバック

    Animation[] m_Anims;

    public static UI_BattleStart Open(Camera anchorTarget)
    {
        GameObject prefab = MCSceneAssets.Load(PrefabRoot.BattleLoc + "UI_BattleStart");
        GameObject go = GameObject.Instantiate( prefab ) as GameObject;
        UI_BattleStart com = go.AddComponent<UI_BattleStart>();
        com.Init( anchorTarget );
        return com;
    }

    public void Dispose()
    {
    	// Clearing DidEnd before Destroy means a Dispose called from outside ends the intro
    	// without invoking the callback.
    	DidEnd = null;
        GameObject.Destroy(gameObject);
    }

	private void Init(Camera anchorTarget)
	{
        // カメラ設定
        transform.GetComponentInChildren<UIAnchor>().uiCamera = anchorTarget;

        m_Anims = transform.GetComponentsInChildren<Animation>();

        foreach ( var anim in m_Anims )
        {
            anim.enabled = true;
            anim.Play();
        }

    }

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

        foreach ( var anim in m_Anims )
        {
            // One playing Animation is enough to keep waiting; the callback runs before Dispose
            // clears it.
            if (anim.isPlaying == true )
                return;
        }

        if ( DidEnd != null )
        	DidEnd();

		Dispose();
	}
}
