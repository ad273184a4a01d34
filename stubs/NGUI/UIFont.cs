// Replacement for NGUI 2.x UIFont: a font for labels; measures text in units of the font's size.
using System.Text;
using UnityEngine;

/// <summary>
/// Font used by <see cref="UILabel"/>. Without glyph art, a character is one em wide when it is a
/// full-width (East Asian) character and half an em otherwise; a line is one em high.
/// </summary>
public class UIFont : MonoBehaviour
{
	/// <summary>
	/// How emoticon symbols in the text are drawn.
	/// </summary>
	public enum SymbolStyle
	{
		None,
		Uncolored,
		Colored,
	}

	[SerializeField] Font m_DynamicFont;

	/// <summary>
	/// True when the font is drawn from a dynamic (OS) font.
	/// </summary>
	public bool isDynamic
	{
		get { return m_DynamicFont != null; }
	}

	/// <summary>
	/// The dynamic font the glyphs come from.
	/// </summary>
	public Font dynamicFont
	{
		get { return m_DynamicFont; }
		set { m_DynamicFont = value; }
	}

	/// <summary>
	/// Width of one character, in ems.
	/// </summary>
	public static float GetCharWidth(char ch)
	{
		if (ch >= '\uFF61' && ch <= '\uFFDC')
		{
			return 0.5f;	// half-width katakana and hangul
		}
		return (ch >= '\u1100') ? 1.0f : 0.5f;
	}

	/// <summary>
	/// True when a glyph can be drawn for the character (not a control, surrogate or private-use code).
	/// </summary>
	public static bool CanDisplay(char ch)
	{
		if (ch == '\n')
		{
			return true;
		}
		switch (char.GetUnicodeCategory(ch))
		{
			case System.Globalization.UnicodeCategory.Control:
			case System.Globalization.UnicodeCategory.Surrogate:
			case System.Globalization.UnicodeCategory.PrivateUse:
			case System.Globalization.UnicodeCategory.OtherNotAssigned:
				return false;
		}
		return true;
	}

	/// <summary>
	/// Removes NGUI colour codes ([RRGGBB] and [-]) from the text.
	/// </summary>
	public static string StripEncoding(string text)
	{
		if (string.IsNullOrEmpty(text) || text.IndexOf('[') < 0)
		{
			return text ?? string.Empty;
		}
		StringBuilder sb = new StringBuilder(text.Length);
		for (int i = 0; i < text.Length; i++)
		{
			int skip = EncodingLength(text, i);
			if (skip > 0)
			{
				i += skip - 1;
				continue;
			}
			sb.Append(text[i]);
		}
		return sb.ToString();
	}

	/// <summary>
	/// Length of the colour code starting at index, or 0 when none starts there.
	/// </summary>
	public static int EncodingLength(string text, int index)
	{
		if (text[index] != '[')
		{
			return 0;
		}
		if (index + 2 < text.Length && text[index + 1] == '-' && text[index + 2] == ']')
		{
			return 3;
		}
		if (index + 7 < text.Length && text[index + 7] == ']')
		{
			for (int i = 1; i < 7; i++)
			{
				if (!System.Uri.IsHexDigit(text[index + i]))
				{
					return 0;
				}
			}
			return 8;
		}
		return 0;
	}

	/// <summary>
	/// Width of one line of text, in ems.
	/// </summary>
	public static float MeasureLine(string line, bool encoding)
	{
		if (encoding)
		{
			line = StripEncoding(line);
		}
		float width = 0f;
		foreach (char ch in line)
		{
			width += GetCharWidth(ch);
		}
		return width;
	}

	/// <summary>
	/// Size of the text in ems: the widest line by the number of lines.
	/// </summary>
	public Vector2 CalculatePrintedSize(string text, bool encoding, SymbolStyle symbolStyle)
	{
		return Measure(text, encoding);
	}

	/// <summary>
	/// Size of the text in ems: the widest line by the number of lines.
	/// </summary>
	public static Vector2 Measure(string text, bool encoding)
	{
		if (string.IsNullOrEmpty(text))
		{
			return Vector2.zero;
		}
		string[] lines = text.Split('\n');
		float max = 0f;
		foreach (string line in lines)
		{
			max = Mathf.Max(max, MeasureLine(line, encoding));
		}
		return new Vector2(max, lines.Length);
	}
}
