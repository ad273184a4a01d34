/*
 * Spawns a button prefab from the scene assets, adds this component to it and returns it. When the
 * prefab's buttons send onEnter, every child UIButtonMessage is disabled before DidEnter listeners
 * run, so later presses are blocked until resetButtons turns them back on. Dispose drops all
 * listeners and destroys the object.
 */
using UnityEngine;
using System;


public class MUICommonBtn : MonoBehaviour, System.IDisposable
{
	//--------------------------------------------------------------------------------
	public event Action DidEnter;
	//--------------------------------------------------------------------------------
	public static MUICommonBtn Open()
	{
		GameObject obj = GameObject.Instantiate(MCSceneAssets.Load("Mission/UIMDummyBtn")) as GameObject;
		MUICommonBtn wnd = obj.AddComponent<MUICommonBtn>();
		return wnd;
	}

	//--------------------------------------------------------------------------------
	public void Dispose()
	{
		DidEnter = null;
		GameObject.Destroy(this.gameObject);
	}

	//--------------------------------------------------------------------------------
	void Start()
	{
	}

	//--------------------------------------------------------------------------------
	void Update()
	{
	}

	//--------------------------------------------------------------------------------
	void onEnter()
	{
		// The buttons are disabled before the callback runs, so they stay locked even if a
		// listener opens another screen. In this class, only resetButtons turns them back on.
		UIButtonMessage[] buttons = transform.GetComponentsInChildren<UIButtonMessage>();
		foreach(UIButtonMessage button in buttons)
		{
			button.SetEnable(false);
		}

		if( DidEnter != null )
		{
			DidEnter();
		}
	}

	//--------------------------------------------------------------------------------
	public void resetButtons()
	{
		UIButtonMessage[] buttons = transform.GetComponentsInChildren<UIButtonMessage>();
		foreach(UIButtonMessage button in buttons)
		{
			button.SetEnable(true);
		}
	}
}
