using System.Collections.Generic;
using ZALDENEX.Net;

/// <summary>
/// The hunt log of the hunt list reply: who caught which card on which ground, newest first.
/// </summary>
public static class UIHuntLogModel
{
	/// <summary>One line of the log.</summary>
	public class Line
	{
		public string Name;
		public int HuntTemplateId;
		public int CardTemplateId;
	}

	private static List<Line> s_Lines = new List<Line>();

	public static List<Line> Lines
	{
		get { return s_Lines; }
	}

	public static void UpdateFrom( RocHuntHuntlog[] logs )
	{
		s_Lines.Clear();
		if( logs == null )
		{
			return;
		}
		foreach( RocHuntHuntlog log in logs )
		{
			s_Lines.Add( new Line { Name = log.Name, HuntTemplateId = log.HuntTemplateId, CardTemplateId = log.CardTemplateId } );
		}
	}
}
