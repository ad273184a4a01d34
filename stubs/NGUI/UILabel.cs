// Replacement for NGUI 2.x UILabel (with the maker's additions): a text widget that wraps and measures its text.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Text widget. The transform's x scale is the font size in pixels; <see cref="lineWidth"/> (pixels) wraps
/// the text and <see cref="maxLineCount"/> cuts it, giving <see cref="processedText"/>.
/// </summary>
public class UILabel : UIWidget
{
	/// <summary>
	/// Outline effect drawn around the text.
	/// </summary>
	public enum Effect
	{
		None,
		Shadow,
		Outline,
	}

	/// <summary>
	/// Characters that may not start a line; wrapping keeps them on the line before when <see cref="_isProhibision"/> is set.
	/// </summary>
	const string LINE_START_PROHIBITED = "、。，．・：；？！ー…‥）」』】〕〉》］｝,.:;?!)]}ぁぃぅぇぉっゃゅょゎァィゥェォッャュョヮヵヶ々";

	[SerializeField] UIFont m_Font;
	[SerializeField] string m_Text = string.Empty;
	[SerializeField] int m_LineWidth = 0;
	[SerializeField] int m_MaxLineCount = 0;
	[SerializeField] bool m_Encoding = true;
	[SerializeField] Effect m_Effect = Effect.None;
	[SerializeField] UIFont.SymbolStyle m_SymbolStyle = UIFont.SymbolStyle.None;

	/// <summary>
	/// When set, wrapping keeps line-start prohibited characters (closing brackets, punctuation) on the line before.
	/// </summary>
	public bool _isProhibision = false;

	bool m_HasBaseScale = false;
	Vector3 m_BaseScale;

	/// <summary>
	/// Font of the text.
	/// </summary>
	public UIFont font
	{
		get { return m_Font; }
		set { m_Font = value; }
	}

	/// <summary>
	/// Text shown (before wrapping).
	/// </summary>
	public string text
	{
		get { return m_Text; }
		set { m_Text = value ?? string.Empty; }
	}

	/// <summary>
	/// Maximum width of a line in pixels; 0 turns wrapping off.
	/// </summary>
	public int lineWidth
	{
		get { return m_LineWidth; }
		set { m_LineWidth = value; }
	}

	/// <summary>
	/// Maximum number of lines; 0 for no limit.
	/// </summary>
	public int maxLineCount
	{
		get { return m_MaxLineCount; }
		set { m_MaxLineCount = value; }
	}

	/// <summary>
	/// True when colour codes ([RRGGBB], [-]) in the text are read as colours, not shown.
	/// </summary>
	public bool supportEncoding
	{
		get { return m_Encoding; }
		set { m_Encoding = value; }
	}

	/// <summary>
	/// Effect drawn around the text.
	/// </summary>
	public Effect effectStyle
	{
		get { return m_Effect; }
		set { m_Effect = value; }
	}

	/// <summary>
	/// How symbols in the text are drawn.
	/// </summary>
	public UIFont.SymbolStyle symbolStyle
	{
		get { return m_SymbolStyle; }
		set { m_SymbolStyle = value; }
	}

	/// <summary>
	/// The text as shown: wrapped at <see cref="lineWidth"/> and cut at <see cref="maxLineCount"/> lines.
	/// </summary>
	public string processedText
	{
		get
		{
			List<string> lines = new List<string>();
			foreach (string line in m_Text.Split('\n'))
			{
				lines.AddRange(Wrap(line));
			}
			if (m_MaxLineCount > 0 && lines.Count > m_MaxLineCount)
			{
				lines.RemoveRange(m_MaxLineCount, lines.Count - m_MaxLineCount);
			}
			return string.Join("\n", lines);
		}
	}

	/// <summary>
	/// Size of the shown text in ems (widest line, number of lines).
	/// </summary>
	public override Vector2 relativeSize
	{
		get
		{
			Vector2 size = UIFont.Measure(processedText, m_Encoding);
			return new Vector2(Mathf.Max(size.x, 1f), Mathf.Max(size.y, 1f));
		}
	}

	/// <summary>
	/// Line width in ems at the current scale, or 0 when wrapping is off.
	/// </summary>
	float LineWidthInEms()
	{
		float fontSize = transform.localScale.x;
		if (m_LineWidth <= 0 || fontSize <= 0f)
		{
			return 0f;
		}
		return m_LineWidth / fontSize;
	}

	/// <summary>
	/// Splits one line (no '\n') into lines that fit the line width.
	/// </summary>
	List<string> Wrap(string line)
	{
		List<string> result = new List<string>();
		float max = LineWidthInEms();
		if (max <= 0f)
		{
			result.Add(line);
			return result;
		}
		StringBuilder current = new StringBuilder();
		float width = 0f;
		for (int i = 0; i < line.Length; i++)
		{
			int code = m_Encoding ? UIFont.EncodingLength(line, i) : 0;
			if (code > 0)
			{
				current.Append(line, i, code);
				i += code - 1;
				continue;
			}
			char ch = line[i];
			float w = UIFont.GetCharWidth(ch);
			bool keepOnLine = _isProhibision && LINE_START_PROHIBITED.IndexOf(ch) >= 0;
			if (width + w > max && current.Length > 0 && !keepOnLine)
			{
				// Latin text breaks after its last space; text without spaces (Japanese) breaks at any character.
				string line0 = current.ToString();
				int space = (ch == ' ') ? -1 : line0.LastIndexOf(' ');
				string carry = (space > 0) ? line0.Substring(space + 1) : string.Empty;
				result.Add((space > 0) ? line0.Substring(0, space) : line0.TrimEnd(' '));
				current.Clear();
				current.Append(carry);
				width = UIFont.MeasureLine(carry, m_Encoding);
				if (ch == ' ')
				{
					continue;
				}
			}
			current.Append(ch);
			width += w;
		}
		result.Add(current.ToString());
		return result;
	}

	/// <summary>
	/// Sets the text and narrows the label (x scale) so that the text fits its line width; the label's
	/// first scale is kept as the widest it may be.
	/// </summary>
	public void SetLavelWithScaling(string str)
	{
		if (!m_HasBaseScale)
		{
			m_BaseScale = transform.localScale;
			m_HasBaseScale = true;
		}
		transform.localScale = m_BaseScale;
		text = str;
		if (m_LineWidth <= 0)
		{
			return;
		}
		float width = GetTextWidth(m_Text, m_Encoding);
		if (width > m_LineWidth)
		{
			Vector3 scale = m_BaseScale;
			scale.x = m_BaseScale.x * m_LineWidth / width;
			transform.localScale = scale;
		}
	}

	/// <summary>
	/// Width in pixels of the label's text unwrapped (its widest line).
	/// </summary>
	public float GetTextWidth(bool encoding, UIFont.SymbolStyle symbolStyle = UIFont.SymbolStyle.None)
	{
		return GetTextWidth(m_Text, encoding, symbolStyle);
	}

	/// <summary>
	/// Width in pixels that the given text would take on this label unwrapped (its widest line).
	/// </summary>
	public float GetTextWidth(string str, bool encoding = false, UIFont.SymbolStyle symbolStyle = UIFont.SymbolStyle.None)
	{
		return UIFont.Measure(str, encoding).x * transform.localScale.x;
	}

	/// <summary>
	/// Wraps each given line at the label's line width and returns all resulting lines.
	/// </summary>
	public string[] LavelDevideByWidth(string[] lines)
	{
		List<string> result = new List<string>();
		foreach (string line in lines)
		{
			result.AddRange(Wrap(line));
		}
		return result.ToArray();
	}

	/// <summary>
	/// Number of characters in the text that the font cannot show (a surrogate pair counts once).
	/// </summary>
	public int GetUndispCodeNum()
	{
		int count = 0;
		for (int i = 0; i < m_Text.Length; i++)
		{
			if (UIFont.CanDisplay(m_Text[i]))
			{
				continue;
			}
			count++;
			if (char.IsHighSurrogate(m_Text[i]) && i + 1 < m_Text.Length && char.IsLowSurrogate(m_Text[i + 1]))
			{
				i++;
			}
		}
		return count;
	}

	/// <summary>
	/// Gives the label the localization key: its UILocalize (added when missing) takes the key and shows its text.
	/// An empty key clears the UILocalize's key, so that it no longer overwrites text set on the label.
	/// </summary>
	public void Localize(string key)
	{
		UILocalize loc = GetComponent<UILocalize>();
		if (string.IsNullOrEmpty(key))
		{
			if (loc != null)
			{
				loc.key = string.Empty;
			}
			return;
		}
		if (loc == null)
		{
			loc = gameObject.AddComponent<UILocalize>();
		}
		loc.key = key;
		loc.Localize();
	}

	/// <summary>
	/// The number with its English ordinal suffix: 1st, 2nd, 3rd, 4th, 11th, 21st ...
	/// </summary>
	public static string numberToStringWithOrdinal(int number)
	{
		int lastTwo = number % 100;
		string suffix = "th";
		if (lastTwo < 11 || lastTwo > 13)
		{
			switch (number % 10)
			{
				case 1: suffix = "st"; break;
				case 2: suffix = "nd"; break;
				case 3: suffix = "rd"; break;
			}
		}
		return number.ToString() + suffix;
	}
}
