/*
 * Carries the "player_transfer_psn" request with player_name, password and psn_ticket, all three
 * required by IsValid. ToPostData appends them after the base parameters, and Pack and Unpack keep
 * them in that same order so slots line up on read.
 */
using System;
using System.Text;
using System.Collections.Generic;


namespace ZALDENEX.Net
{
	// 要求：プレイヤー情報データの引き継ぎ
	public class ReqApiPlayerTransferPsn : ReqApiBase
	{
		public ReqApiPlayerTransferPsn()
			: base()
		{
		}

		public override string ApiName { get { return "player_transfer_psn"; } }
		public override bool IsSync { get { return false; } }

		public string player_name { get; set; }
		public string password { get; set; }
		public string psn_ticket { get; set; }

		public override bool IsValid()
		{
			if( !base.IsValid() )
			{
				return( false );
			}
			// Checks run in field order and stop at the first failure.
			if( !IsValid_string( player_name, true ) )
			{
				return( false );
			}
			if( !IsValid_string( password, true ) )
			{
				return( false );
			}
			if( !IsValid_string( psn_ticket, true ) )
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
			query.Append( "&password=" + password );
			query.Append( "&psn_ticket=" + psn_ticket );
			return( query.ToString() );
		}

		public override object[] Pack()
		{
			List<object> tmp = new List<object>();
			tmp.AddRange( base.Pack() );
			tmp.Add( player_name );
			tmp.Add( password );
			tmp.Add( psn_ticket );
			return( tmp.ToArray() );
		}

		public override void Unpack( object[] obj, ref int count )
		{
			base.Unpack( obj, ref count );
			// Each slot must hold UTF-8 bytes; a non-byte slot becomes null and GetString throws
			// ArgumentNullException, with count already advanced past that slot.
			player_name = Encoding.UTF8.GetString( obj[count++] as Byte[] );
			password = Encoding.UTF8.GetString( obj[count++] as Byte[] );
			psn_ticket = Encoding.UTF8.GetString( obj[count++] as Byte[] );
		}
	}
}
