using System;
using UnityEngine;

/// <summary>
/// Base of the hunt course windows: closing once through the window's open/close action, the
/// buttons that lead to the rare card list, the guide and the collection, and the swap of the
/// window's atlas. DidClose runs when the window is gone, unless it was closed to open one of
/// those sub-windows (which reopen the course window afterwards).
/// </summary>
public abstract class UICourseWndBase : MCView
{
	/// <summary>
	/// Sprites that keep their own atlas when the window's atlas is swapped.
	/// </summary>
	[SerializeField]
	protected GameObject[] _IgnoreAtlasReplace = new GameObject[0];

	/// <summary>
	/// True once the window started closing.
	/// </summary>
	protected bool m_isClose;

	public event Action DidClose;
	public event Action DidRare;
	public event Action DidGuide;
	public event Action DidCollection;

	/// <summary>
	/// Closes the window (once): its action plays the close and then destroys it.
	/// </summary>
	public void onClose()
	{
		if (m_isClose)
		{
			return;
		}
		m_isClose = true;
		GetComponentInChildren<Dialog_DispAction>().Close();
	}

	/// <summary>
	/// Turns every button of the window on or off.
	/// </summary>
	protected void SetBtn(bool isEnable)
	{
		foreach (UIButton button in transform.GetComponentsInChildren<UIButton>())
		{
			button.isEnabled = isEnable;
		}
	}

	/// <summary>
	/// Puts the atlas on the window's sprites (except those in _IgnoreAtlasReplace), sizes them to
	/// it, and then runs didSet.
	/// </summary>
	protected void SetAtlas(UIAtlas atlas, Action didSet)
	{
		foreach (UISprite sprite in GetComponentsInChildren<UISprite>(true))
		{
			if (Array.IndexOf(_IgnoreAtlasReplace, sprite.gameObject) >= 0)
			{
				continue;
			}
			sprite.atlas = atlas;
			sprite.MakePixelPerfect();
		}
		if (didSet != null)
		{
			didSet();
		}
	}

	/// <summary>
	/// Called when the window is gone: runs DidClose and drops every handler.
	/// </summary>
	protected virtual void Destroy()
	{
		m_isClose = true;
		Action didClose = DidClose;
		DidClose = null;
		DidRare = null;
		DidGuide = null;
		DidCollection = null;
		if (didClose != null)
		{
			didClose();
		}
	}

	private void onRare()
	{
		OpenSub(DidRare);
	}

	private void onGuide()
	{
		OpenSub(DidGuide);
	}

	private void onCollection()
	{
		OpenSub(DidCollection);
	}

	/// <summary>
	/// Leaves the window for a sub-window: its close then no longer counts as closing the course window.
	/// </summary>
	private void OpenSub(Action didOpen)
	{
		if (m_isClose || didOpen == null)
		{
			return;
		}
		DidClose = null;
		didOpen();
	}
}
