/*
 * Carries the "present_return" request with an index, a target_player_id and a long register_date.
 * IsValid checks each over its type's full range, ToPostData appends them after the base
 * parameters, and Pack and Unpack keep the three in that order.
 */
using System;
using System.Text;
using System.Collections.Generic;


namespace ZALDENEX.Net
{
	// 要求：プレゼント返却
	public class ReqApiPresentReturn : ReqApiBase
	{
		public ReqApiPresentReturn()
			: base()
		{
		}

		public override string ApiName { get { return "present_return"; } }
		public override bool IsSync { get { return false; } }

		public int index { get; set; }
		public int target_player_id { get; set; }
		public long register_date { get; set; }

		public override bool IsValid()
		{
			if( !base.IsValid() )
			{
				return( false );
			}
			if( !IsValid_int( index, true, Int32.MinValue, Int32.MaxValue ) )
			{
				return( false );
			}
			if( !IsValid_int( target_player_id, true, Int32.MinValue, Int32.MaxValue ) )
			{
				return( false );
			}
			// register_date is a long, so it goes through IsValid_long with the Int64 bounds
			// instead of IsValid_int.
			if( !IsValid_long( register_date, true, Int64.MinValue, Int64.MaxValue ) )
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
			query.Append( "index=" + index );
			query.Append( "&target_player_id=" + target_player_id );
			query.Append( "&register_date=" + register_date );
			return( query.ToString() );
		}

		public override object[] Pack()
		{
			List<object> tmp = new List<object>();
			tmp.AddRange( base.Pack() );
			tmp.Add( index );
			tmp.Add( target_player_id );
			tmp.Add( register_date );
			return( tmp.ToArray() );
		}

		public override void Unpack( object[] obj, ref int count )
		{
			base.Unpack( obj, ref count );
			index = Convert.ToInt32( obj[count++] );
			target_player_id = Convert.ToInt32( obj[count++] );
			// Convert.ToInt64 keeps the full long range; Convert.ToInt32 here would throw
			// OverflowException for any date above Int32.MaxValue.
			register_date = Convert.ToInt64( obj[count++] );
		}
	}
}
