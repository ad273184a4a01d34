/*
 * Shows the communication panel with a scale tween on its Commander child. Open instantiates it
 * and hooks the tween so that the end of the open animation invokes DidOpen. Dispose replays the
 * tween in reverse, and its end calls Destroy, which invokes DidClose, clears both callbacks and
 * destroys the object. Without a TweenScale, Dispose destroys the panel at once.
 */
using UnityEngine;
using System;

public class UICommunication : MCView, IDisposable
{
	public Action DidOpen;
	public Action DidClose;
	private TweenScale m_Scale;
	public static UICommunication Open()
	{
		GameObject obj = GameObject.Instantiate(MCSceneAssets.Load("Hunt/Gimmick/Carrier/Communication")) as GameObject;
		UICommunication view = obj.AddComponent<UICommunication>();
		view.Init();
		return view;
	}

	public void Dispose()
	{
		if(m_Scale != null)
		{
			m_Scale.to = m_Scale.from;
			m_Scale.from = new Vector3(1.0f, 1.0f, 1.0f);
			m_Scale.eventReceiver = this.gameObject;
			// The tween calls this method by its name, so renaming the callback methods breaks
			// opening and closing.
			m_Scale.callWhenFinished = "onEndCommunicationCloseAnim";
			m_Scale.enabled = true;
			m_Scale.Reset();
			m_Scale.Play(true);
		}
		else
		{
			this.Destroy ();
		}
	}

	private void Init()
	{
		m_Scale = this.transform.Find ("Commander").GetComponent<TweenScale>();
		if(m_Scale != null)
		{
			m_Scale.eventReceiver = this.gameObject;
			m_Scale.callWhenFinished = "onEndCommunicationOpenAnim";
		}
	}

	private void Destroy()
	{
		if(DidClose != null)
		{
			DidClose.Invoke ();
		}
		DidOpen = null;
		DidClose = null;
		GameObject.Destroy(this.gameObject);
	}

	private void Start () 
	{
	}
	
	private void Update () 
	{
	}

	#region UIアニメ関数

	void onEndCommunicationOpenAnim()
	{
		if(DidOpen != null)
		{
			DidOpen.Invoke ();
		}
	}

	void onEndCommunicationCloseAnim()
	{
		this.Destroy ();
	}

	#endregion
}
