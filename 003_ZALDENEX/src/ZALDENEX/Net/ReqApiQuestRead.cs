/*
 * Carries the "quest_read" request, a CSV of quest template ids that IsValid requires and that
 * ToPostData posts after the base parameters; Pack and Unpack keep it in one slot after the base
 * slots.
 */
using System;
using System.Text;
using System.Collections.Generic;


namespace ZALDENEX.Net
{
	// 要求：クエスト処理対象の作品参照
	public class ReqApiQuestRead : ReqApiBase
	{
		public ReqApiQuestRead()
			: base()
		{
		}

		public override string ApiName { get { return "quest_read"; } }
		public override bool IsSync { get { return false; } }

		public string quest_template_id_list_csv { get; set; }

		public override bool IsValid()
		{
			if( !base.IsValid() )
			{
				return( false );
			}
			// The list is checked only as a string; its CSV contents are not parsed here.
			if( !IsValid_string( quest_template_id_list_csv, true ) )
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
			query.Append( "quest_template_id_list_csv=" + quest_template_id_list_csv );
			return( query.ToString() );
		}

		public override object[] Pack()
		{
			List<object> tmp = new List<object>();
			tmp.AddRange( base.Pack() );
			tmp.Add( quest_template_id_list_csv );
			return( tmp.ToArray() );
		}

		public override void Unpack( object[] obj, ref int count )
		{
			base.Unpack( obj, ref count );
			// A slot that is not a Byte[] becomes null and GetString throws ArgumentNullException.
			quest_template_id_list_csv = Encoding.UTF8.GetString( obj[count++] as Byte[] );
		}
	}
}
