/*
 * Carries the "player_get_status" request for one target_player_id, which IsValid checks,
 * ToPostData appends after the base parameters and Pack and Unpack keep in the slot after the base
 * slots.
 */
using System;
using System.Text;
using System.Collections.Generic;


namespace ZALDENEX.Net
{
	// 要求：プレイヤー公開情報
	public class ReqApiPlayerGetStatus : ReqApiBase
	{
		public ReqApiPlayerGetStatus()
			: base()
		{
		}

		public override string ApiName { get { return "player_get_status"; } }
		public override bool IsSync { get { return false; } }

		public int target_player_id { get; set; }

		public override bool IsValid()
		{
			if( !base.IsValid() )
			{
				return( false );
			}
			if( !IsValid_int( target_player_id, true, Int32.MinValue, Int32.MaxValue ) )
			{
				return( false );
			}
			return( true );
		}

		public override string ToPostData()
		{
			StringBuilder query = new StringBuilder();
			query.Append( base.ToPostData() );
			// The ampersand goes in only when the base wrote something, so the query never starts
			// with a separator.
			if( query.Length > 0 )
			{
				query.Append( "&" );
			}
			// Host Parameter
			query.Append( "target_player_id=" + target_player_id );
			return( query.ToString() );
		}

		public override object[] Pack()
		{
			List<object> tmp = new List<object>();
			tmp.AddRange( base.Pack() );
			tmp.Add( target_player_id );
			return( tmp.ToArray() );
		}

		public override void Unpack( object[] obj, ref int count )
		{
			base.Unpack( obj, ref count );
			// Convert.ToInt32 accepts any boxed numeric type, throwing OverflowException if the
			// value exceeds the int range.
			target_player_id = Convert.ToInt32( obj[count++] );
		}
	}
}
