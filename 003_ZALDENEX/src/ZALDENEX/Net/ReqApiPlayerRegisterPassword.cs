/*
 * Carries the "player_register_password" request, whose single password field must pass IsValid
 * and is posted and packed after the base parameters.
 */
using System;
using System.Text;
using System.Collections.Generic;


namespace ZALDENEX.Net
{
	// 要求：引き継ぎ用パスワードの登録
	public class ReqApiPlayerRegisterPassword : ReqApiBase
	{
		public ReqApiPlayerRegisterPassword()
			: base()
		{
		}

		public override string ApiName { get { return "player_register_password"; } }
		public override bool IsSync { get { return false; } }

		public string password { get; set; }

		public override bool IsValid()
		{
			if( !base.IsValid() )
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
			// Base parameters come first so this field always trails them, joined by one ampersand
			// when the base wrote any.
			query.Append( base.ToPostData() );
			if( query.Length > 0 )
			{
				query.Append( "&" );
			}
			// Host Parameter
			query.Append( "password=" + password );
			return( query.ToString() );
		}

		public override object[] Pack()
		{
			List<object> tmp = new List<object>();
			tmp.AddRange( base.Pack() );
			tmp.Add( password );
			return( tmp.ToArray() );
		}

		public override void Unpack( object[] obj, ref int count )
		{
			base.Unpack( obj, ref count );
			// Expects the password as UTF-8 bytes; a slot that is not a Byte[] becomes null and
			// GetString throws ArgumentNullException.
			password = Encoding.UTF8.GetString( obj[count++] as Byte[] );
		}
	}
}
