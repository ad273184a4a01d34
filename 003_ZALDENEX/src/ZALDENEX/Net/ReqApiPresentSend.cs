/*
 * Carries the "present_send" request: a target_player_id, an optional message and three CSV lists.
 * IsValid requires the id and the lists but never checks message, ToPostData appends all five
 * after the base parameters, and Pack and Unpack keep them in the same order. Unpack alone treats
 * message as nullable.
 */
using System;
using System.Text;
using System.Collections.Generic;


namespace ZALDENEX.Net
{
	// 要求：プレゼント送信
	public class ReqApiPresentSend : ReqApiBase
	{
		public ReqApiPresentSend()
			: base()
		{
		}

		public override string ApiName { get { return "present_send"; } }
		public override bool IsSync { get { return false; } }

		public int target_player_id { get; set; }
		public string message { get; set; }
		public string send_type_list_csv { get; set; }
		public string send_index_list_csv { get; set; }
		public string send_value_list_csv { get; set; }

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
			if( !IsValid_string( send_type_list_csv, true ) )
			{
				return( false );
			}
			if( !IsValid_string( send_index_list_csv, true ) )
			{
				return( false );
			}
			if( !IsValid_string( send_value_list_csv, true ) )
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
			query.Append( "target_player_id=" + target_player_id );
			// A null message concatenates as empty, so the post then contains message= with no
			// value.
			query.Append( "&message=" + message );
			query.Append( "&send_type_list_csv=" + send_type_list_csv );
			query.Append( "&send_index_list_csv=" + send_index_list_csv );
			query.Append( "&send_value_list_csv=" + send_value_list_csv );
			return( query.ToString() );
		}

		public override object[] Pack()
		{
			List<object> tmp = new List<object>();
			tmp.AddRange( base.Pack() );
			tmp.Add( target_player_id );
			tmp.Add( message );
			tmp.Add( send_type_list_csv );
			tmp.Add( send_index_list_csv );
			tmp.Add( send_value_list_csv );
			return( tmp.ToArray() );
		}

		public override void Unpack( object[] obj, ref int count )
		{
			base.Unpack( obj, ref count );
			target_player_id = Convert.ToInt32( obj[count++] );
			// message is decoded only when the slot holds a Byte[]; otherwise it is set to null
			// instead of throwing, in line with IsValid leaving it unchecked.
			Byte[] messageBytes = obj[count++] as Byte[];
			message = messageBytes != null ? Encoding.UTF8.GetString( messageBytes ) : null;
			// The three CSVs have no such guard: a non-byte slot makes GetString throw
			// ArgumentNullException.
			send_type_list_csv = Encoding.UTF8.GetString( obj[count++] as Byte[] );
			send_index_list_csv = Encoding.UTF8.GetString( obj[count++] as Byte[] );
			send_value_list_csv = Encoding.UTF8.GetString( obj[count++] as Byte[] );
		}
	}
}
