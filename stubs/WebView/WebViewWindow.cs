// Stand-in for the web view plugin's WebViewWindow: a native page view over a screen area. No page is loaded
// or drawn here; the component keeps the area, the URL and whether the window is open or has been closed, and tells the host
// the URL of each window shown.
using System;
using UnityEngine;

/// <summary>
/// A web page window placed between two corner transforms, with a close button area.
/// </summary>
public class WebViewWindow : MonoBehaviour
{
	private Camera m_Camera;
	private Transform m_ViewRightTop;
	private Transform m_ViewLeftBottom;
	private Transform m_CloseRightTop;
	private Transform m_CloseLeftBottom;
	private Action<string> m_OnMessage;
	private string m_URL;
	private bool m_IsClose;

	/// <summary>
	/// Told the URL of each window shown (the host prints it: no page is loaded here).
	/// </summary>
	public static Action<string> Shown;

	/// <summary>Whether the window is shown.</summary>
	public bool IsOpen { get; private set; }

	/// <summary>
	/// Places the window between the view corners seen by the camera, with its close button between the
	/// close corners; pages send their messages to onMessage.
	/// </summary>
	public void Init(Camera cam, Transform viewRightTop, Transform viewLeftBottom, Transform closeRightTop, Transform closeLeftBottom, Action<string> onMessage)
	{
		m_Camera = cam;
		m_ViewRightTop = viewRightTop;
		m_ViewLeftBottom = viewLeftBottom;
		m_CloseRightTop = closeRightTop;
		m_CloseLeftBottom = closeLeftBottom;
		m_OnMessage = onMessage;
	}

	/// <summary>
	/// Sets the page to show.
	/// </summary>
	public void SetURL(string url)
	{
		m_URL = url;
	}

	/// <summary>
	/// Shows the window.
	/// </summary>
	public void Show()
	{
		IsOpen = true;
		m_IsClose = false;
		Shown?.Invoke(m_URL);
	}

	/// <summary>
	/// Closes the window; with destroy, the component goes too.
	/// </summary>
	public void Close(bool destroy)
	{
		IsOpen = false;
		m_IsClose = true;
		if (destroy)
		{
			Destroy(this);
		}
	}

	/// <summary>
	/// Whether the window has been closed.
	/// </summary>
	public bool IsClose()
	{
		return m_IsClose;
	}
}
