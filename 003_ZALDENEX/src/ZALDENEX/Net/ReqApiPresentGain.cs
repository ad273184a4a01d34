/*
 * Carries the "present_gain" request, a CSV list of present indexes that IsValid requires,
 * ToPostData appends after the base parameters, and Pack and Unpack keep in one slot after the
 * base slots.
 */
using System;
using System.Text;
using System.Collections.Generic;


namespace ZALDENEX.Net
{
	// 要求：プレゼント受け取り
	public class ReqApiPresentGain : ReqApiBase
	{
		public ReqApiPresentGain()
			: base()
		{
		}

		public override string ApiName { get { return "present_gain"; } }
		public override bool IsSync { get { return false; } }

		public string present_index_list_csv { get; set; }

		public override bool IsValid()
		{
			if( !base.IsValid() )
			{
				return( false );
			}
			if( !IsValid_string( present_index_list_csv, true ) )
			{
				return( false );
			}
			return( true );
		}

		public override string ToPostData()
		{
			StringBuilder query = new StringBuilder();
			query.Append( base.ToPostData() );
			// The ampersand joins this field to base text only when the base wrote any, so the
			// query never begins with one.
			if( query.Length > 0 )
			{
				query.Append( "&" );
			}
			// Host Parameter
			query.Append( "present_index_list_csv=" + present_index_list_csv );
			return( query.ToString() );
		}

		public override object[] Pack()
		{
			List<object> tmp = new List<object>();
			tmp.AddRange( base.Pack() );
			tmp.Add( present_index_list_csv );
			return( tmp.ToArray() );
		}

		public override void Unpack( object[] obj, ref int count )
		{
			base.Unpack( obj, ref count );
			// The CSV is decoded from UTF-8 bytes without splitting; a non-byte slot makes
			// GetString throw.
			present_index_list_csv = Encoding.UTF8.GetString( obj[count++] as Byte[] );
		}
	}
}
