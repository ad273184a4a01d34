/*
 * Prefixes text with a bracketed six-digit hex color tag taken from a fixed palette; white returns
 * the text with no tag.
 */
using UnityEngine;

public class ColorLabel
{
	public enum EColor
	{
		eWhite,
		eRed,
		eGreen,
		eBlue,
		eYellow,
		eGray,
	}

	public static string GetColorText(EColor color, string text)
	{
		string colorCode = "FFFFFF";
		
		switch(color)
		{
		case EColor.eRed	:		colorCode = "FF2633"; break;
		case EColor.eGreen	:		colorCode = "5CFF61"; break;
		case EColor.eBlue	:		colorCode = "0000FF"; break;
		case EColor.eYellow	:		colorCode = "FFE678"; break;
		case EColor.eGray	:		colorCode = "A5A5A5"; break;
		case EColor.eWhite	:		return text;	//	何も処理しない
		// Values not listed keep the initial "FFFFFF" and still get a tag, unlike eWhite.
		default	:	break;
		}
		return GetColorText(colorCode, text);
	}
	
	// 指定されて色を文字列の先頭につける
	public static string GetColorText(string colorCode, string text)
	{
		// No closing tag is added, so ("A5A5A5", "x") gives "[A5A5A5]x".
		return "[" + colorCode + "]" + text;
	}
}
