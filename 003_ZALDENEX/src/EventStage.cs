using System;
using UnityEngine;

/// <summary>
/// The event window of a scene (one a scene, reached by Inst): it plays an event's conversation
/// over the scene and reports its close through DidClose. The handlers added to DidClose run once,
/// at the next close, and are then dropped (every caller adds its own continuation before each
/// Open; a handler may open the next event).
/// </summary>
public class EventStage : MonoBehaviour
{
	/// <summary>
	/// eAuto: the window closes itself after the last line is touched; eManual: it stays until Close.
	/// </summary>
	public enum ECloseMode
	{
		eAuto,
		eManual,
	}

	private const string PREFAB_PATH = "Event/EventStage";

	public static EventStage Inst { get; private set; }

	/// <summary>
	/// True while the scene's event window shows a conversation.
	/// </summary>
	public static bool IsOpenMsgWnd
	{
		get { return Inst != null && !Inst.IsClose(); }
	}

	/// <summary>
	/// Run at the next close of the window.
	/// </summary>
	public Action DidClose;

	/// <summary>
	/// While true, the skip key (Triangle) ends the event at once.
	/// </summary>
	public bool IsSkipButtonEnabled { get; set; }

	private EventMessage m_Message;
	private ECloseMode m_CloseMode;
	private UILabel.Effect m_Effect = UILabel.Effect.None;
	private object[] m_FormatArgs;
	private bool m_TouchEnable = true;
	private GameObject m_ShakeObject;
	private float m_ShakePower;

	/// <summary>
	/// Makes the scene's event window from the event stage prefab under the parent.
	/// </summary>
	public static EventStage Create(GameObject parent)
	{
		return Create(MCSceneAssets.Load(PREFAB_PATH) as GameObject, parent);
	}

	/// <summary>
	/// Makes the scene's event window from the given prefab (an empty window when there is none)
	/// under the parent.
	/// </summary>
	public static EventStage Create(GameObject prefab, GameObject parent)
	{
		GameObject obj = (prefab != null) ? Instantiate(prefab) as GameObject : new GameObject("EventStage");
		ParentChild.MakeParentChild(parent, obj);
		EventStage stage = obj.GetComponent<EventStage>();
		if (stage == null)
		{
			stage = obj.AddComponent<EventStage>();
		}
		Inst = stage;
		obj.SetActive(false);
		return stage;
	}

	/// <summary>
	/// Plays the event of that ID. An event without a conversation counts as closed at once (the
	/// close handlers run) and gives false.
	/// </summary>
	public bool Open(int eventID, ECloseMode closeMode, UILabel.Effect effect = UILabel.Effect.None)
	{
		EventSimpleInfo info = EventMessage.FromEventId(eventID);
		if (info == null)
		{
			m_FormatArgs = null;
			CallDidClose();
			return false;
		}
		m_Effect = effect;
		Play(info, closeMode);
		return true;
	}

	/// <summary>
	/// Plays a conversation built in code; with keepOpen the window stays after its last line until Close.
	/// </summary>
	public void Open(EventSimpleInfo info, bool keepOpen)
	{
		m_Effect = UILabel.Effect.None;
		Play(info, keepOpen ? ECloseMode.eManual : ECloseMode.eAuto);
	}

	/// <summary>
	/// Closes the window; with callDidClose the close handlers run.
	/// </summary>
	public void Close(bool callDidClose)
	{
		if (m_Message == null)
		{
			return;
		}
		m_Message = null;
		m_FormatArgs = null;
		gameObject.SetActive(false);
		if (callDidClose)
		{
			CallDidClose();
		}
	}

	/// <summary>
	/// Runs the close handlers once; those a handler adds wait for the next close.
	/// </summary>
	private void CallDidClose()
	{
		Action didClose = DidClose;
		DidClose = null;
		if (didClose != null)
		{
			didClose();
		}
	}

	public bool IsClose()
	{
		return m_Message == null;
	}

	/// <summary>
	/// Arguments put into the {0}, {1}... places of the texts of the next event.
	/// </summary>
	public void SetFormatText(object[] args)
	{
		m_FormatArgs = args;
	}

	/// <summary>
	/// Whether touches move the conversation on.
	/// </summary>
	public void SetTouchEnable(bool enable)
	{
		m_TouchEnable = enable;
	}

	/// <summary>
	/// The object that lines marked to shake shake, and by how many pixels.
	/// </summary>
	public void SetShakeObject(GameObject obj, float power)
	{
		m_ShakeObject = obj;
		m_ShakePower = power;
	}

	private void Play(EventSimpleInfo info, ECloseMode closeMode)
	{
		m_CloseMode = closeMode;
		gameObject.SetActive(true);
		m_Message = new EventMessage(gameObject, info, m_FormatArgs, m_Effect, m_ShakeObject, m_ShakePower);
	}

	void Update()
	{
		if (m_Message == null)
		{
			return;
		}
		m_Message.Update(m_TouchEnable);
		if (IsSkipButtonEnabled && PSP2KeyInput.GetKeyButtonTrigger(PSP2KeyInput.ButtonName.Triangle))
		{
			Close(true);
			return;
		}
		if (m_Message.IsEnd && m_CloseMode == ECloseMode.eAuto)
		{
			Close(true);
		}
	}

	void OnDestroy()
	{
		if (Inst == this)
		{
			Inst = null;
		}
	}
}
