/*
 * Carries the "present_get_info" request for one present_index, checked over the full int range,
 * posted after the base parameters and packed in the slot after the base slots.
 */
using System;
using System.Text;
using System.Collections.Generic;


namespace ZALDENEX.Net
{
	// 要求：プレゼント情報取得
	public class ReqApiPresentGetInfo : ReqApiBase
	{
		public ReqApiPresentGetInfo()
			: base()
		{
		}

		public override string ApiName { get { return "present_get_info"; } }
		public override bool IsSync { get { return false; } }

		public int present_index { get; set; }

		public override bool IsValid()
		{
			if( !base.IsValid() )
			{
				return( false );
			}
			// The bounds cover every int, so the range passed here rules out no index, negative
			// ones included.
			if( !IsValid_int( present_index, true, Int32.MinValue, Int32.MaxValue ) )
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
			query.Append( "present_index=" + present_index );
			return( query.ToString() );
		}

		public override object[] Pack()
		{
			List<object> tmp = new List<object>();
			tmp.AddRange( base.Pack() );
			tmp.Add( present_index );
			return( tmp.ToArray() );
		}

		public override void Unpack( object[] obj, ref int count )
		{
			base.Unpack( obj, ref count );
			// Convert.ToInt32 takes any boxed numeric value and throws OverflowException outside
			// the int range.
			present_index = Convert.ToInt32( obj[count++] );
		}
	}
}
