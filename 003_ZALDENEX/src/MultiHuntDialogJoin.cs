/*
 * Loads and shows a join dialog with a random choice and a search choice, passes the chosen action
 * to the caller's callback and then closes itself. Open instantiates the prefab and calls Init,
 * which keeps both buttons off until the open animation's DidOpen fires. Dispose starts the close
 * animation only once, and DidClose then destroys the object.
 */
using UnityEngine;
using System;

public class MultiHuntDialogJoin : IDialog_System
{
	[SerializeField]
	private Dialog_DispAction m_DialogDispAction;
	[SerializeField]
	private GameObject m_ObjRootScale;
	[SerializeField]
	private UIButtonMessage m_RandomButtonMessage;
	[SerializeField]
	private UIButtonMessage m_SearchButtonMessage;

	private Action m_DidRandom;
	private Action m_DidSearch;

	public static MultiHuntDialogJoin Open(Action DidRandom, Action DidSearch)
	{
		View_NowLoading.SharedInstance.ForceVisibleOff();
		
		GameObject res = MCSceneAssets.Load("MultiHunt/Dialog/Dialog_Join") as GameObject;
		GameObject gobj = GameObject.Instantiate(res) as GameObject;
		MultiHuntDialogJoin dialog = gobj.GetComponent<MultiHuntDialogJoin>();
		dialog.Init(DidRandom, DidSearch);
		return dialog;
	}
	
	public void Init(Action DidRandom, Action DidSearch)
	{
		Init();
		
		this.m_DidRandom = DidRandom;
		this.m_DidSearch = DidSearch;
		
		m_DialogDispAction.Init(m_ObjRootScale);
		
		this.m_DialogDispAction.DidOpen = () => 
		{
			m_RandomButtonMessage.SetEnable(true);
			m_SearchButtonMessage.SetEnable(true);
		};

		this.m_DialogDispAction.DidClose = () => 
		{
			Destroy();
		};

		// The buttons stay off during the open animation, so no choice can be made before DidOpen
		// turns them back on.
		m_RandomButtonMessage.SetEnable(false);
		m_SearchButtonMessage.SetEnable(false);
		m_DialogDispAction.Open();
	}
	
	public override void Dispose()
	{
		// isClose stops a second close once a button handler or onClose has already started
		// closing.
		if (isClose) {
			return;
		}
		isClose = true;

		m_DialogDispAction.Close();
	}
	
	private void Destroy()
	{
		// The callbacks are dropped before the object is destroyed, so the dialog no longer holds
		// the caller's actions.
		m_DidRandom = null;
		m_DidSearch = null;
		GameObject.Destroy(gameObject);
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
	}
	
	//-----------------------------------------------

	private void onRandom()
	{
		if (isClose) {
			return;
		}
		IsEnableButton = false;
		// The callback runs before Dispose, so the caller acts while the close animation is only
		// starting.
		if(m_DidRandom != null) {
			m_DidRandom();
		}
		Dispose();
	}

	private void onSearch()
	{
		if (isClose) {
			return;
		}
		IsEnableButton = false;
		if(m_DidSearch != null) {
			m_DidSearch();
		}
		Dispose();
	}

	public void onClose()
	{
		if (isClose) {
			return;
		}
		IsEnableButton = false;
		Dispose();
	}
}
