/*
 * Carries the "quest_gain_bonus" request for one quest_id, which IsValid checks over every int,
 * ToPostData posts after the base parameters, and Pack and Unpack keep in the slot after the base
 * slots.
 */
using System;
using System.Text;
using System.Collections.Generic;


namespace ZALDENEX.Net
{
	// 要求：報酬受け取り
	public class ReqApiQuestGainBonus : ReqApiBase
	{
		public ReqApiQuestGainBonus()
			: base()
		{
		}

		public override string ApiName { get { return "quest_gain_bonus"; } }
		public override bool IsSync { get { return false; } }

		public int quest_id { get; set; }

		public override bool IsValid()
		{
			if( !base.IsValid() )
			{
				return( false );
			}
			if( !IsValid_int( quest_id, true, Int32.MinValue, Int32.MaxValue ) )
			{
				return( false );
			}
			return( true );
		}

		public override string ToPostData()
		{
			StringBuilder query = new StringBuilder();
			query.Append( base.ToPostData() );
			// No ampersand is written if the base produced no text.
			if( query.Length > 0 )
			{
				query.Append( "&" );
			}
			// Host Parameter
			query.Append( "quest_id=" + quest_id );
			return( query.ToString() );
		}

		public override object[] Pack()
		{
			List<object> tmp = new List<object>();
			tmp.AddRange( base.Pack() );
			tmp.Add( quest_id );
			return( tmp.ToArray() );
		}

		public override void Unpack( object[] obj, ref int count )
		{
			base.Unpack( obj, ref count );
			// Reads the slot immediately after those the base consumed and advances count by one,
			// mirroring Pack.
			quest_id = Convert.ToInt32( obj[count++] );
		}
	}
}
