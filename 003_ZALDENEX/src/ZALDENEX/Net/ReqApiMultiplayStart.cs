/*
 * Carries the "multiplay_start" request: IsValid checks a leader id, an operation template id and
 * a CSV list of player ids, ToPostData appends them after the base parameters, and Pack and Unpack
 * store them in three slots after the base slots. Both methods must keep the same field order,
 * since Unpack reads by position alone.
 */
using System;
using System.Text;
using System.Collections.Generic;


namespace ZALDENEX.Net
{
	// 要求：マルチプレイ開始
	public class ReqApiMultiplayStart : ReqApiBase
	{
		public ReqApiMultiplayStart()
			: base()
		{
		}

		public override string ApiName { get { return "multiplay_start"; } }
		public override bool IsSync { get { return false; } }

		public int leader_player_id { get; set; }
		public int operation_template_id { get; set; }
		public string player_id_list_csv { get; set; }

		public override bool IsValid()
		{
			if( !base.IsValid() )
			{
				return( false );
			}
			// Int32.MinValue to Int32.MaxValue covers every int, so the range passed here excludes
			// no value.
			if( !IsValid_int( leader_player_id, true, Int32.MinValue, Int32.MaxValue ) )
			{
				return( false );
			}
			if( !IsValid_int( operation_template_id, true, Int32.MinValue, Int32.MaxValue ) )
			{
				return( false );
			}
			if( !IsValid_string( player_id_list_csv, true ) )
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
			query.Append( "leader_player_id=" + leader_player_id );
			query.Append( "&operation_template_id=" + operation_template_id );
			query.Append( "&player_id_list_csv=" + player_id_list_csv );
			return( query.ToString() );
		}

		public override object[] Pack()
		{
			List<object> tmp = new List<object>();
			tmp.AddRange( base.Pack() );
			tmp.Add( leader_player_id );
			tmp.Add( operation_template_id );
			tmp.Add( player_id_list_csv );
			return( tmp.ToArray() );
		}

		public override void Unpack( object[] obj, ref int count )
		{
			base.Unpack( obj, ref count );
			leader_player_id = Convert.ToInt32( obj[count++] );
			operation_template_id = Convert.ToInt32( obj[count++] );
			// Expects UTF-8 bytes; a slot that is not a Byte[] becomes null and GetString then
			// throws ArgumentNullException.
			player_id_list_csv = Encoding.UTF8.GetString( obj[count++] as Byte[] );
		}
	}
}
