/*
 * Carries the "player_create" request with four string fields. Only player_name is required by
 * IsValid; ToPostData posts all four after the base parameters, and Pack and Unpack move them in a
 * fixed order, Unpack going through a helper that tolerates missing bytes.
 */
using System;
using System.Text;
using System.Collections.Generic;


namespace ZALDENEX.Net
{
	// 要求：プレイヤー作成
	public class ReqApiPlayerCreate : ReqApiBase
	{
		public ReqApiPlayerCreate()
			: base()
		{
		}

		public override string ApiName { get { return "player_create"; } }
		public override bool IsSync { get { return false; } }

		public string player_name { get; set; }
		public string invite_code { get; set; }
		public string player_name_base { get; set; }
		public string psn_ticket { get; set; }

		public override bool IsValid()
		{
			if( !base.IsValid() )
			{
				return( false );
			}
			// The other three fields stay unchecked, and a null one concatenates as empty, posting
			// for example invite_code= with no value.
			if( !IsValid_string( player_name, true ) )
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
			query.Append( "player_name=" + player_name );
			query.Append( "&invite_code=" + invite_code );
			query.Append( "&player_name_base=" + player_name_base );
			query.Append( "&psn_ticket=" + psn_ticket );
			return( query.ToString() );
		}

		public override object[] Pack()
		{
			List<object> tmp = new List<object>();
			tmp.AddRange( base.Pack() );
			tmp.Add( player_name );
			tmp.Add( invite_code );
			tmp.Add( player_name_base );
			tmp.Add( psn_ticket );
			return( tmp.ToArray() );
		}

		public override void Unpack( object[] obj, ref int count )
		{
			base.Unpack( obj, ref count );
			player_name = BytesToString( obj[count++] );
			invite_code = BytesToString( obj[count++] );
			player_name_base = BytesToString( obj[count++] );
			psn_ticket = BytesToString( obj[count++] );
		}

		/// <summary>
		/// Returns null rather than throwing when the slot is null or not a Byte[], so unset
		/// optional fields read back as null.
		/// </summary>
		private static string BytesToString( object value )
		{
			Byte[] bytes = value as Byte[];
			return( bytes == null ? null : Encoding.UTF8.GetString( bytes ) );
		}
	}
}
