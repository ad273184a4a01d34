/*
 * Carries the "news_get_list" request with an offset and a count, both checked over the whole int
 * range and posted as offset=...&count=... after the base parameters; Pack and Unpack keep offset
 * before count.
 */
using System;
using System.Text;
using System.Collections.Generic;


namespace ZALDENEX.Net
{
	// 要求：お知らせリスト
	public class ReqApiNewsGetList : ReqApiBase
	{
		public ReqApiNewsGetList()
			: base()
		{
		}

		public override string ApiName { get { return "news_get_list"; } }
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
			if( !IsValid_int( count, true, Int32.MinValue, Int32.MaxValue ) )
			{
				return( false );
			}
			return( true );
		}

		public override string ToPostData()
		{
			StringBuilder query = new StringBuilder();
			query.Append( base.ToPostData() );
			// With no base text no separator is added, so offset 0 and count 20 yield
			// offset=0&count=20.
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
			// The ref parameter count shadows the property, so count++ moves the slot index and
			// this.count sets the property.
			this.count = Convert.ToInt32( obj[count++] );
		}
	}
}
