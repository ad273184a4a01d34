/*
 * Runs text through an NGUI UILabel's own line processing and measures the widest result.
 * LabelProcess lays out the source with the line limit lifted, passes processedText to
 * TextProcess, then GetMaxWidth measures each line; IsProhibision looks a character up in a
 * localized list.
 */
using System;
using UnityEngine;

public class ProhibitionProcessor
{
	/// <summary>
	/// Re-localized on each access.
	/// </summary>
	private static string Prohibision { get { return Localization.Localize("illegal_characters"); } }

	/// <summary>
	/// 指定した文字が禁則文字かどうか判別します
	/// </summary>
	/// <param name="ch"></param>
	/// <returns></returns>
	public static bool IsProhibision( char ch )
	{
		return ( Prohibision.IndexOf( ch.ToString() ) == -1 ? false : true ); 
	}

	/// <summary>
	/// 指定したUILabelの禁則処理を行っとください
	/// </summary>
	/// <param name="source"></param>
	/// <param name="label"></param>
	/// <param name="textWidth"></param>
	public static void LabelProcess( string source, UILabel label,out string result,out int textWidth )
	{
		//textの割り当てにより、改行タグが適用される
		label.text = source;
		//禁則処理を適用する為、改行無効
		int maxLine = label.maxLineCount;
		// Zero lifts the line limit so processedText keeps every line; the saved limit is restored
		// below.
		label.maxLineCount = 0;
		//改行タグを考慮した禁則処理を適用する為
		label._isProhibision = true;
		string str = label.processedText;
		label.text = string.Empty;
		label.maxLineCount = maxLine;

		result = TextProcess( str );
		//禁則文字の実処理
		textWidth = GetMaxWidth( result, label );

	}

	public static string TextProcess( string source )
	{
		if ( source == string.Empty )
			return string.Empty;//空文字は処理しない

		return source;
	}

	public static int GetMaxWidth( string source, UILabel label )
	{
		string[] width = source.Split( new string[] { "\n" }, System.StringSplitOptions.None );

		string labelText = label.text;	//ラベル値を突っ込む
		int max = label.lineWidth ;
		//lineWidthを超えた時の折り返しを 0:off(禁則を優先する)
		int maxLine = label.lineWidth;
		// Wrapping is off while measuring, so each line gives its unwrapped width.
		label.lineWidth = 0;
		for ( int i = 0 ; i < width.Length ; i++ )
		{
			label.text = width[ i ];

			float widthTime = 1.0f * label.transform.localScale.x * label.relativeSize.x;
			// max starts at the label's lineWidth, so the result is never below it.
			if ( max < (int)widthTime )
				max = (int)widthTime;
		}

		label.text = labelText;
		//折り返し設定も元に戻す
		label.lineWidth = maxLine;

		return max;
	}
}
