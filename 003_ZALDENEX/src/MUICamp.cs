/*
 * Spawns the camp UI from its prefab, adds this component and binds its anchors to the given
 * camera; Close finds one live instance and destroys its GameObject through Dispose.
 */
using UnityEngine;

/// <summary>
/// UI_キャンプ
/// </summary>
public class MUICamp : IEventUI, System.IDisposable
{
	/// <summary>
	/// 作成＆初期化
	/// </summary>
	public static MUICamp Open(Camera anchorTarget)
	{
		GameObject	prefab	= MCSceneAssets.Load("Mission/Effect/MUICamp");
		GameObject	obj		= Instantiate(prefab) as GameObject;
		
		MUICamp getUI	= obj.AddComponent<MUICamp>();
		getUI.Init(anchorTarget);
		
		return getUI;
	}

	/// <summary>
	/// クローズ
	/// </summary>
	public static void Close()
	{
		MUICamp	getUI	= FindObjectOfType(typeof(MUICamp)) as MUICamp;
		// Calling Close with no camp UI open does nothing.
		if(getUI == null)		return;
		getUI.Dispose();
	}

	/// <summary>
	/// 削除
	/// </summary>
	public void Dispose()
	{
		Destroy(gameObject);
	}

	void Start(){}
	void Update(){}
}
