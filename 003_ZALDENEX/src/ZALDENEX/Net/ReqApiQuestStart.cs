/*
 * Carries the "quest_start" request with a start_quest_id and a giveup_quest_id, both checked over
 * the whole int range, posted after the base parameters and packed in that order.
 */
using System;
using System.Text;
using System.Collections.Generic;


namespace ZALDENEX.Net
{
	// 要求：クエスト開始
	public class ReqApiQuestStart : ReqApiBase
	{
		public ReqApiQuestStart()
			: base()
		{
		}

		public override string ApiName { get { return "quest_start"; } }
		public override bool IsSync { get { return false; } }

		public int start_quest_id { get; set; }
		public int giveup_quest_id { get; set; }

		public override bool IsValid()
		{
			if( !base.IsValid() )
			{
				return( false );
			}
			// Full int bounds mean the range check itself excludes no id.
			if( !IsValid_int( start_quest_id, true, Int32.MinValue, Int32.MaxValue ) )
			{
				return( false );
			}
			if( !IsValid_int( giveup_quest_id, true, Int32.MinValue, Int32.MaxValue ) )
			{
				return( false );
			}
			return( true );
		}

		public override string ToPostData()
		{
			StringBuilder query = new StringBuilder();
			query.Append( base.ToPostData() );
			if( query.Length > 0 )
			{
				query.Append( "&" );
			}
			// Host Parameter
			query.Append( "start_quest_id=" + start_quest_id );
			// With no base text, ids 3 and 0 give start_quest_id=3&giveup_quest_id=0.
			query.Append( "&giveup_quest_id=" + giveup_quest_id );
			return( query.ToString() );
		}

		public override object[] Pack()
		{
			List<object> tmp = new List<object>();
			tmp.AddRange( base.Pack() );
			tmp.Add( start_quest_id );
			tmp.Add( giveup_quest_id );
			return( tmp.ToArray() );
		}

		public override void Unpack( object[] obj, ref int count )
		{
			base.Unpack( obj, ref count );
			// Slot order must match Pack: start_quest_id first, then giveup_quest_id, each
			// advancing count by one.
			start_quest_id = Convert.ToInt32( obj[count++] );
			giveup_quest_id = Convert.ToInt32( obj[count++] );
		}
	}
}
