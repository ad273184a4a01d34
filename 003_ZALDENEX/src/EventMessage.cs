using UnityEngine;

/// <summary>
/// Plays a conversation in an event window: the speaker's name and the text of each line, the
/// text typed out a few characters at a time. A touch (or the Circle key) shows the rest of the
/// line at once, or goes on to the next line. EventStage and UIEvent show their events with it.
/// </summary>
public class EventMessage
{
	private const string NAME_LABEL = "Label_Name";
	private const string TEXT_LABEL = "Label_Text";
	private const string EVENT_KEY_FORMAT = "EVENT_{0:x8}";

	private EventSimpleInfo m_Info;
	private object[] m_FormatArgs;
	private UILabel m_NameLabel;
	private UILabel m_TextLabel;
	private GameObject m_ShakeObject;
	private float m_ShakePower;
	private Vector3 m_ShakeOrigin;
	private EventTextCounter m_Counter;
	private int m_Index;

	/// <summary>
	/// The conversation of an event ID: the localized text "EVENT_xxxxxxxx" (its ID in eight hex
	/// digits), one line for each line of the text. Null when there is no such text.
	/// </summary>
	public static EventSimpleInfo FromEventId(int eventId)
	{
		string key = string.Format(EVENT_KEY_FORMAT, eventId);
		string text = Localization.Localize(key);
		if (text == key || string.IsNullOrEmpty(text))
		{
			return null;
		}
		string[] lines = text.Split('\n');
		return new EventSimpleInfo(null, lines, null, null, null);
	}

	/// <summary>
	/// Shows the conversation in the window's name and text labels (made under the window when it
	/// has none). The texts take formatArgs into their {0}, {1}... places; lines marked to shake
	/// shake shakeObject by shakePower pixels.
	/// </summary>
	public EventMessage(GameObject window, EventSimpleInfo info, object[] formatArgs, UILabel.Effect effect, GameObject shakeObject, float shakePower)
	{
		m_Info = info;
		m_FormatArgs = formatArgs;
		m_NameLabel = FindLabel(window, NAME_LABEL);
		m_TextLabel = FindLabel(window, TEXT_LABEL);
		m_TextLabel.effectStyle = effect;
		m_ShakeObject = shakeObject;
		m_ShakePower = shakePower;
		if (m_ShakeObject != null)
		{
			m_ShakeOrigin = m_ShakeObject.transform.localPosition;
		}
		m_Index = 0;
		ShowLine();
	}

	/// <summary>
	/// True once the last line has been read to its end and touched.
	/// </summary>
	public bool IsEnd
	{
		get { return m_Index >= m_Info.Count; }
	}

	/// <summary>
	/// Types the text on by one frame, reading a touch when acceptTouch; shakes while a shaking
	/// line is typed.
	/// </summary>
	public void Update(bool acceptTouch)
	{
		if (IsEnd)
		{
			return;
		}
		if (acceptTouch && (Input.GetMouseButtonDown(0) || PSP2KeyInput.GetKeyButtonTrigger(PSP2KeyInput.ButtonName.Circle)))
		{
			Touch();
			if (IsEnd)
			{
				return;
			}
		}
		bool typing = m_Counter.Update();
		m_TextLabel.text = m_Counter.GetText();
		if (m_ShakeObject != null && m_Info[m_Index].IsShake)
		{
			m_ShakeObject.transform.localPosition = m_ShakeOrigin + (typing ? (Vector3)(Random.insideUnitCircle * m_ShakePower) : Vector3.zero);
		}
	}

	/// <summary>
	/// Shows the rest of the line, or goes on to the next line.
	/// </summary>
	private void Touch()
	{
		if (!m_Counter.IsEnd)
		{
			m_Counter = new EventTextCounter(m_Counter.GetTextAll(), true);
			m_TextLabel.text = m_Counter.GetTextAll();
			return;
		}
		m_Index++;
		if (m_ShakeObject != null)
		{
			m_ShakeObject.transform.localPosition = m_ShakeOrigin;
		}
		if (!IsEnd)
		{
			ShowLine();
		}
	}

	private void ShowLine()
	{
		EventSimpleInfo.Line line = m_Info[m_Index];
		m_NameLabel.text = string.IsNullOrEmpty(line.Name) ? string.Empty : Localization.Localize(line.Name);
		string text = Localization.Localize(line.Text);
		if (m_FormatArgs != null && m_FormatArgs.Length > 0)
		{
			text = string.Format(text, m_FormatArgs);
		}
		m_Counter = new EventTextCounter(text, false);
		m_TextLabel.text = string.Empty;
	}

	private static UILabel FindLabel(GameObject window, string name)
	{
		Transform child = window.transform.FindChild(name);
		if (child == null)
		{
			GameObject obj = new GameObject(name);
			ParentChild.MakeParentChild(window, obj);
			return obj.AddComponent<UILabel>();
		}
		UILabel label = child.GetComponent<UILabel>();
		return (label != null) ? label : child.gameObject.AddComponent<UILabel>();
	}
}
