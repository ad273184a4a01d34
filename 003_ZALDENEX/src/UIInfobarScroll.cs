using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A line of texts that scrolls from right to left through a clipping panel (the info bar's news,
/// the hunt tickers). Each text is a label copied from a base label, with a UILocalize holding its
/// key; once the whole line has passed, the scroll waits a moment and reports the end.
/// </summary>
public class UIInfobarScroll : MonoBehaviour
{
	/// <summary>
	/// Scroll speed in pixels a second.
	/// </summary>
	public const float TEXT_MOVE_SPEED = 80f;

	/// <summary>
	/// Seconds between the end of one pass and the next.
	/// </summary>
	public const float NEXT_RECENT_INTERVAL = 2f;

	/// <summary>
	/// Gap in pixels between two texts of the line.
	/// </summary>
	private const float LABEL_SPACE = 40f;

	/// <summary>
	/// Seconds the texts take to fade in.
	/// </summary>
	private const float ALPHA_TIME = 0.5f;

	/// <summary>
	/// The label the texts are copied from.
	/// </summary>
	[SerializeField] private UILabel _BaseLabel;

	private UILabel m_BaseLabel;
	private UIPanel m_Panel;
	private List<UILabel> m_Labels = new List<UILabel>();
	private float m_Scrolled;
	private float m_Interval;
	private bool m_IsDisp = true;
	private bool m_AlphaCallback = true;
	private float m_AlphaStart = -1f;

	/// <summary>
	/// Shows or hides the texts; the scroll goes on either way.
	/// </summary>
	public bool isDisp
	{
		get { return m_IsDisp; }
		set
		{
			m_IsDisp = value;
			foreach (UILabel label in m_Labels)
			{
				label.enabled = value;
			}
		}
	}

	/// <summary>
	/// Takes the label the texts are copied from (null: the one set on this component, else the
	/// first label inside a clipping panel under this object) and the clipping panel over it.
	/// </summary>
	public void Init(UILabel baseLabel = null)
	{
		m_BaseLabel = (baseLabel != null) ? baseLabel : (_BaseLabel != null) ? _BaseLabel : FindBaseLabel();
		m_BaseLabel.enabled = false;
		m_Panel = m_BaseLabel.GetComponentInParent<UIPanel>();
		Clear();
	}

	private UILabel FindBaseLabel()
	{
		foreach (UIPanel panel in GetComponentsInChildren<UIPanel>(true))
		{
			if (panel.clipping != UIDrawCall.Clipping.None)
			{
				UILabel[] labels = panel.GetComponentsInChildren<UILabel>(true);
				if (labels.Length > 0)
				{
					return labels[0];
				}
			}
		}
		return GetComponentInChildren<UILabel>();
	}

	/// <summary>
	/// Shows one text (a localization key) in place of the line; with isReset it starts again from
	/// the right edge.
	/// </summary>
	public void SetText(string key, bool isReset)
	{
		Clear();
		AddChildLabel(key, true);
		ResetLabelPos();
		if (isReset)
		{
			ResetTextPos(0f);
		}
	}

	/// <summary>
	/// Adds a text at the end of the line. The text is a localization key (a text that is no key
	/// shows as it is); isEncoding reads colour codes in it.
	/// </summary>
	public void AddChildLabel(string key, bool isEncoding)
	{
		GameObject obj = Instantiate(m_BaseLabel.gameObject) as GameObject;
		ParentChild.MakeParentChild(m_BaseLabel.transform.parent.gameObject, obj);
		obj.transform.localScale = m_BaseLabel.transform.localScale;
		UILabel label = obj.GetComponent<UILabel>();
		label.supportEncoding = isEncoding;
		label.enabled = m_IsDisp;
		UILocalize localize = obj.GetComponent<UILocalize>();
		if (localize == null)
		{
			localize = obj.AddComponent<UILocalize>();
		}
		localize.key = key;
		localize.Localize();
		m_Labels.Add(label);
		ResetLabelPos();
	}

	/// <summary>
	/// Removes every text.
	/// </summary>
	public void Clear()
	{
		foreach (UILabel label in m_Labels)
		{
			Destroy(label.gameObject);
		}
		m_Labels.Clear();
		m_Scrolled = 0f;
		m_Interval = 0f;
	}

	/// <summary>
	/// The UILocalize of the text shown for that key, or null.
	/// </summary>
	public UILocalize FindToKey(string key)
	{
		foreach (UILabel label in m_Labels)
		{
			UILocalize localize = label.GetComponent<UILocalize>();
			if (localize.key == key)
			{
				return localize;
			}
		}
		return null;
	}

	/// <summary>
	/// Replaces a part of every text.
	/// </summary>
	public void Replace(string target, string replace)
	{
		foreach (UILabel label in m_Labels)
		{
			label.text = label.text.Replace(target, replace);
		}
		ResetLabelPos();
	}

	/// <summary>
	/// Puts the arguments into the {0}, {1}... places of every text.
	/// </summary>
	public void Format(params object[] args)
	{
		foreach (UILabel label in m_Labels)
		{
			label.text = string.Format(label.text, args);
		}
		ResetLabelPos();
	}

	/// <summary>
	/// Lines the texts up one after another at the current scroll position.
	/// </summary>
	public void ResetLabelPos()
	{
		float x = StartX() - m_Scrolled;
		foreach (UILabel label in m_Labels)
		{
			Vector3 pos = label.transform.localPosition;
			pos.x = x;
			label.transform.localPosition = pos;
			x += label.GetTextWidth(label.supportEncoding) + LABEL_SPACE;
		}
	}

	/// <summary>
	/// Puts the line back at the right edge, already scrolled by the given pixels, and starts a pass.
	/// </summary>
	public void ResetTextPos(float scrolled)
	{
		m_Scrolled = scrolled;
		m_Interval = 0f;
		ResetLabelPos();
		if (m_AlphaCallback)
		{
			RestartAlpha();
		}
	}

	/// <summary>
	/// Width in pixels of the whole line.
	/// </summary>
	public float GetTextWidthThis()
	{
		float width = 0f;
		foreach (UILabel label in m_Labels)
		{
			width += label.GetTextWidth(label.supportEncoding) + LABEL_SPACE;
		}
		return width;
	}

	/// <summary>
	/// Pixels of the line that have not yet scrolled past the right edge.
	/// </summary>
	public float GetRestRange()
	{
		return GetTextWidthThis() - m_Scrolled;
	}

	/// <summary>
	/// Moves the line on by a frame; true once the whole line has passed the left edge and the
	/// pause after it is over.
	/// </summary>
	public bool UpdateScroll()
	{
		UpdateAlpha();
		if (m_Labels.Count == 0)
		{
			return false;
		}
		if (m_Scrolled < GetTextWidthThis() + ClipWidth())
		{
			m_Scrolled += TEXT_MOVE_SPEED * Time.deltaTime;
			ResetLabelPos();
			return false;
		}
		m_Interval += Time.deltaTime;
		return m_Interval >= NEXT_RECENT_INTERVAL;
	}

	/// <summary>
	/// Fades the texts in again from clear.
	/// </summary>
	public void RestartAlpha()
	{
		m_AlphaStart = Time.realtimeSinceStartup;
		UpdateAlpha();
	}

	/// <summary>
	/// Ends the fade at once, the texts fully shown.
	/// </summary>
	public void EndAlpha()
	{
		m_AlphaStart = -1f;
		SetAlpha(1f);
	}

	/// <summary>
	/// Whether each new pass fades the texts in.
	/// </summary>
	public void SetAlphaCallback(bool enable)
	{
		m_AlphaCallback = enable;
	}

	private void UpdateAlpha()
	{
		if (m_AlphaStart < 0f)
		{
			return;
		}
		float rate = Mathf.Clamp01((Time.realtimeSinceStartup - m_AlphaStart) / ALPHA_TIME);
		SetAlpha(rate);
		if (rate >= 1f)
		{
			m_AlphaStart = -1f;
		}
	}

	private void SetAlpha(float alpha)
	{
		foreach (UILabel label in m_Labels)
		{
			label.alpha = alpha;
		}
	}

	private float ClipWidth()
	{
		return (m_Panel != null) ? m_Panel.clipRange.z : Screen.width;
	}

	/// <summary>
	/// The right edge of the clipping, where a pass starts.
	/// </summary>
	private float StartX()
	{
		float center = (m_Panel != null) ? m_Panel.clipRange.x : 0f;
		return center + ClipWidth() * 0.5f;
	}
}
