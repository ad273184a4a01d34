/*
 * Loads and instantiates the replay start prefab, points its UI anchor at the given camera and
 * enables its Animators. Each frame it waits until every animator's layer 0 reaches normalized
 * time 1, then fires DidEnd once and destroys itself.
 */
using UnityEngine;
using System;

/// <summary>
/// リプレイ演出UIクラス
/// </summary>
public class UI_BattleReplay : MonoBehaviour , IDisposable
{
	public System.Action DidEnd;		//終了時コールバック

	Animator[] m_Anims;

	public static UI_BattleReplay Open(Camera anchorTarget)
	{
		GameObject prefab = MCSceneAssets.Load(PrefabRoot.BattleLoc + "UI_ReplayStart");
		GameObject go = GameObject.Instantiate( prefab ) as GameObject;
		UI_BattleReplay com = go.AddComponent<UI_BattleReplay>();
		com.Init( anchorTarget );
		return com;
	}

	public void Dispose()
	{
		DidEnd = null;
		GameObject.Destroy(gameObject);
	}

	private void Init(Camera anchorTarget)
	{
		// カメラ設定
		transform.GetComponentInChildren<UIAnchor>().uiCamera = anchorTarget;

		m_Anims = transform.GetComponentsInChildren<Animator>();

		foreach ( var anim in m_Anims )
		{
			anim.enabled = true;
		}
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

		foreach ( var anim in m_Anims )
		{
			// Any animator still under 1.0 ends this frame's check; with no animators, the
			// sequence finishes on the first Update.
			if (anim.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f)
				return;
		}

		if (DidEnd != null)
			DidEnd();

		Dispose();
	}

}
