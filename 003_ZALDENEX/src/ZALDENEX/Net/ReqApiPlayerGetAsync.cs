/*
 * Carries the "player_get_async" request with two int fields, quest_get_list and message_type,
 * which are validated, posted after the base parameters and packed in that order.
 */
using System;
using System.Text;
using System.Collections.Generic;


namespace ZALDENEX.Net
{
	// 要求：プレイヤー情報 並列取得
	public class ReqApiPlayerGetAsync : ReqApiBase
	{
		public ReqApiPlayerGetAsync()
			: base()
		{
		}

		public override string ApiName { get { return "player_get_async"; } }
		public override bool IsSync { get { return false; } }

		public int quest_get_list { get; set; }
		public int message_type { get; set; }

		public override bool IsValid()
		{
			if( !base.IsValid() )
			{
				return( false );
			}
			// Both checks pass false as the second IsValid_int argument, where the other requests
			// shown pass true; the full int range itself excludes no value.
			if( !IsValid_int( quest_get_list, false, Int32.MinValue, Int32.MaxValue ) )
			{
				return( false );
			}
			if( !IsValid_int( message_type, false, Int32.MinValue, Int32.MaxValue ) )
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
			query.Append( "quest_get_list=" + quest_get_list );
			query.Append( "&message_type=" + message_type );
			return( query.ToString() );
		}

		public override object[] Pack()
		{
			List<object> tmp = new List<object>();
			tmp.AddRange( base.Pack() );
			tmp.Add( quest_get_list );
			tmp.Add( message_type );
			return( tmp.ToArray() );
		}

		public override void Unpack( object[] obj, ref int count )
		{
			base.Unpack( obj, ref count );
			// Reads the two slots right after those the base consumed, in Pack's order, leaving
			// count two past where the base stopped.
			quest_get_list = Convert.ToInt32( obj[count++] );
			message_type = Convert.ToInt32( obj[count++] );
		}
	}
}
