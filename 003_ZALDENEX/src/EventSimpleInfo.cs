using System.Collections.Generic;

/// <summary>
/// A short event conversation built in code (not read from the event tables): one or more lines,
/// each with the speaker's name key, the text, a sub text, whether the window shakes, the
/// speaker's face number and the side the speaker stands on.
/// </summary>
public class EventSimpleInfo
{
	/// <summary>One line of the conversation.</summary>
	public class Line
	{
		public string Name;
		public string Text;
		public string Sub;
		public bool IsShake;
		public int Face;
		public EventStageDefine.EPos Pos;
	}

	private List<Line> m_Lines = new List<Line>();

	/// <summary>
	/// A single line.
	/// </summary>
	public EventSimpleInfo( string name, string text, string sub, bool isShake, int face, EventStageDefine.EPos pos )
	{
		m_Lines.Add( new Line { Name = name, Text = text, Sub = sub, IsShake = isShake, Face = face, Pos = pos } );
	}

	/// <summary>
	/// Several lines; the arrays are read line by line (a shorter array gives the default value).
	/// </summary>
	public EventSimpleInfo( string[] names, string[] texts, bool[] isShakes, int[] faces, EventStageDefine.EPos[] poses )
	{
		int count = ( texts != null ) ? texts.Length : 0;
		for( int i = 0; i < count; i++ )
		{
			m_Lines.Add( new Line
			{
				Name	= ( names != null && i < names.Length ) ? names[i] : string.Empty,
				Text	= texts[i],
				Sub		= string.Empty,
				IsShake	= isShakes != null && i < isShakes.Length && isShakes[i],
				Face	= ( faces != null && i < faces.Length ) ? faces[i] : 0,
				Pos		= ( poses != null && i < poses.Length ) ? poses[i] : default(EventStageDefine.EPos),
			} );
		}
	}

	public int Count
	{
		get { return m_Lines.Count; }
	}

	public Line this[int index]
	{
		get { return m_Lines[index]; }
	}
}
