using System;
using UnityEngine;

/// <summary>
/// A stand-alone event window for scenes without an event stage: it plays one conversation,
/// runs DidClose when the last line is touched, and then removes itself.
/// </summary>
public class UIEvent : MonoBehaviour
{
	private const string PREFAB_PATH = "Event/UIEvent";

	/// <summary>
	/// Run when the conversation has been read to its end.
	/// </summary>
	public Action DidClose;

	private EventMessage m_Message;
	private bool m_IsLockInput;

	/// <summary>
	/// Opens the window on the event of that ID; with lockInput the other UI takes no touch while
	/// it is open. An event without a conversation closes at once.
	/// </summary>
	public static UIEvent Open(int eventId, bool lockInput = false)
	{
		return Open(EventMessage.FromEventId(eventId), lockInput);
	}

	/// <summary>
	/// Opens the window on a conversation built in code; with lockInput the other UI takes no
	/// touch while it is open.
	/// </summary>
	public static UIEvent Open(EventSimpleInfo info, bool lockInput = false)
	{
		GameObject prefab = MCSceneAssets.Load(PREFAB_PATH) as GameObject;
		GameObject obj = (prefab != null) ? Instantiate(prefab) as GameObject : new GameObject("UIEvent");
		UIEvent window = obj.GetComponent<UIEvent>();
		if (window == null)
		{
			window = obj.AddComponent<UIEvent>();
		}
		window.m_IsLockInput = lockInput;
		if (lockInput)
		{
			MCUIManager.SharedInstance.LockInput = true;
		}
		if (info != null)
		{
			window.m_Message = new EventMessage(obj, info, null, UILabel.Effect.None, null, 0f);
		}
		return window;
	}

	/// <summary>
	/// Removes the window (without running DidClose).
	/// </summary>
	public void Dispose()
	{
		if (m_IsLockInput)
		{
			MCUIManager.SharedInstance.LockInput = false;
			m_IsLockInput = false;
		}
		Destroy(gameObject);
	}

	void Update()
	{
		if (m_Message != null)
		{
			m_Message.Update(true);
			if (!m_Message.IsEnd)
			{
				return;
			}
		}
		// Closed once: the window goes after its handlers ran.
		enabled = false;
		if (DidClose != null)
		{
			DidClose();
		}
		Dispose();
	}
}
