/*
 * Carries the "quest_giveup" request for a single quest_id, validated over the full int range,
 * posted after the base parameters and packed after the base slots.
 */
using System;
using System.Text;
using System.Collections.Generic;


namespace ZALDENEX.Net
{
	// 要求：クエスト放棄
	public class ReqApiQuestGiveup : ReqApiBase
	{
		public ReqApiQuestGiveup()
			: base()
		{
		}

		public override string ApiName { get { return "quest_giveup"; } }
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
			// The separator goes in only when the base text is non-empty, so quest_id 7 alone
			// gives quest_id=7.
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
			// Unpack must read exactly as many slots as Pack wrote, here one, or every later read
			// shifts.
			quest_id = Convert.ToInt32( obj[count++] );
		}
	}
}
