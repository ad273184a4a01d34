/*
 * Carries the "player_transfer" request with a player_name and a password, both checked by
 * IsValid, posted as player_name=...&password=... after the base parameters, and moved through
 * Pack and Unpack in that order.
 */
using System;
using System.Text;
using System.Collections.Generic;


namespace ZALDENEX.Net
{
	// 要求：プレイヤー情報データの引き継ぎ（データID＋パスワード）
	public class ReqApiPlayerTransfer : ReqApiBase
	{
		public ReqApiPlayerTransfer()
			: base()
		{
		}

		public override string ApiName { get { return "player_transfer"; } }
		public override bool IsSync { get { return false; } }

		public string player_name { get; set; }
		public string password { get; set; }

		public override bool IsValid()
		{
			if( !base.IsValid() )
			{
				return( false );
			}
			// IsValid returns at the first failing check, so a bad player_name hides any problem
			// with password.
			if( !IsValid_string( player_name, true ) )
			{
				return( false );
			}
			if( !IsValid_string( password, true ) )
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
			return( query.ToString() );
		}

		public override object[] Pack()
		{
			List<object> tmp = new List<object>();
			tmp.AddRange( base.Pack() );
			tmp.Add( player_name );
			tmp.Add( password );
			return( tmp.ToArray() );
		}

		public override void Unpack( object[] obj, ref int count )
		{
			base.Unpack( obj, ref count );
			// Both strings are read as UTF-8 bytes in Pack's order; a non-byte slot becomes null
			// and makes GetString throw.
			player_name = Encoding.UTF8.GetString( obj[count++] as Byte[] );
			password = Encoding.UTF8.GetString( obj[count++] as Byte[] );
		}
	}
}
