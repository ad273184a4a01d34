/*
 * Instantiates the touch prefab and attaches this component disabled. onTap passes the tap on to
 * DidEnter when it is set, and Dispose clears the callback and destroys the object.
 */
using System;
using UnityEngine;

public class MUIScreenTouch : MonoBehaviour, IDisposable
{
	public Action DidEnter = null;

	public static MUIScreenTouch Open()
	{
		GameObject obj = Instantiate(MCSceneAssets.Load("Mission/MUIDispTouch")) as GameObject;

		MUIScreenTouch dlg = obj.AddComponent<MUIScreenTouch>();

		dlg.enabled = false;

		return dlg;
	}

	public void Dispose()
	{
		DidEnter = null;

		Destroy(gameObject);
	}

	private void Start()
	{

	}

	private void Update()
	{

	}

	void onTap()
	{
		if (DidEnter == null) { return; }

		DidEnter();
	}
}
