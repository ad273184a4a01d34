/*
 * Carries the "present_get_list" request with an offset and a count, posted as
 * offset=...&count=... after the base parameters and packed offset first.
 */
using System;
using System.Text;
using System.Collections.Generic;


namespace ZALDENEX.Net
{
	// 要求：プレゼントリスト
	public class ReqApiPresentGetList : ReqApiBase
	{
		public ReqApiPresentGetList()
			: base()
		{
		}

		public override string ApiName { get { return "present_get_list"; } }
		public override bool IsSync { get { return false; } }

		public int offset { get; set; }
		public int count { get; set; }

		public override bool IsValid()
		{
			if( !base.IsValid() )
			{
				return( false );
			}
			if( !IsValid_int( offset, true, Int32.MinValue, Int32.MaxValue ) )
			{
				return( false );
			}
			// Unlike offset, count gets the bounds 0 and 50, so a request for a page of 100
			// presents falls outside them.
			if( !IsValid_int( count, true, 0, 50 ) )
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
			query.Append( "offset=" + offset );
			query.Append( "&count=" + count );
			return( query.ToString() );
		}

		public override object[] Pack()
		{
			List<object> tmp = new List<object>();
			tmp.AddRange( base.Pack() );
			tmp.Add( offset );
			tmp.Add( count );
			return( tmp.ToArray() );
		}

		public override void Unpack( object[] obj, ref int count )
		{
			base.Unpack( obj, ref count );
			offset = Convert.ToInt32( obj[count++] );
			// The ref parameter count shadows the property; count++ advances the slot index and
			// this.count sets the property.
			this.count = Convert.ToInt32( obj[count++] );
		}
	}
}
