/*
 * Carries the "player_transfer_by_psnonlineid" request with a single psn_ticket string that must
 * pass IsValid, is posted after the base parameters, and fills one slot after the base slots.
 */
using System;
using System.Text;
using System.Collections.Generic;


namespace ZALDENEX.Net
{
	// 要求：この端末のPSNで作成されたプレイヤー情報データの引き継ぎ
	public class ReqApiPlayerTransferByPsnonlineid : ReqApiBase
	{
		public ReqApiPlayerTransferByPsnonlineid()
			: base()
		{
		}

		public override string ApiName { get { return "player_transfer_by_psnonlineid"; } }
		public override bool IsSync { get { return false; } }

		public string psn_ticket { get; set; }

		public override bool IsValid()
		{
			if( !base.IsValid() )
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
			// The base parameters are written first, and the ampersand is added only if they
			// produced text.
			query.Append( base.ToPostData() );
			if( query.Length > 0 )
			{
				query.Append( "&" );
			}
			// Host Parameter
			query.Append( "psn_ticket=" + psn_ticket );
			return( query.ToString() );
		}

		public override object[] Pack()
		{
			List<object> tmp = new List<object>();
			tmp.AddRange( base.Pack() );
			tmp.Add( psn_ticket );
			return( tmp.ToArray() );
		}

		public override void Unpack( object[] obj, ref int count )
		{
			base.Unpack( obj, ref count );
			// A slot that is not a Byte[] becomes null here, and GetString throws
			// ArgumentNullException.
			psn_ticket = Encoding.UTF8.GetString( obj[count++] as Byte[] );
		}
	}
}
