using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
	////////////////////////////////////////////////////////
	/// <summary>
	/// Send comeback request
	/// </summary>
	////////////////////////////////////////////////////////
	public class ReqApiComebackSendRequest : ReqApiBase
	{
		////////////////////////////////////////////////////////
		/// <summary>
		/// コンストラクタ
		/// </summary>
		////////////////////////////////////////////////////////
		public ReqApiComebackSendRequest()
		{
		}

		////////////////////////////////////////////////////////
		/// <summary>
		/// APIKeyを返す
		/// </summary>
		////////////////////////////////////////////////////////
		override public string ApiName
		{
			// The server key for sending a comeback request to a list of players.
			get { return "comeback_send_request"; }
		}

		////////////////////////////////////////////////////////
		/// <summary>
		/// 同期/非同期区分を返す
		/// </summary>
		////////////////////////////////////////////////////////
		override public bool IsSync
		{
			get { return false; }
		}

		#region プロパティ

		/// <summary><param value="target_player_id_csv">送り先List
		/// </param></summary> 
		public string target_player_id_csv { get; set; }

		/// <summary><param value="title">リクエストのタイトル
		/// </param></summary> 
		public string title { get; set; }

		/// <summary><param value="text">リクエストの内容
		/// </param></summary> 
		public string text { get; set; }

		#endregion
		#region リクエスト
		
		/// <summary>
		/// リクエストの有効性を検証する。
		/// </summary>
		override public bool IsValid()
		{
			if ( !base.IsValid() ) { return false; }

			// All three strings are required. The csv field holds the target player ids as a
			// single string.
			if ( !( IsValid_string( target_player_id_csv, true ) ) ) { return false; }
			if ( !( IsValid_string( title, true ) ) ) { return false; }
			if ( !( IsValid_string( text, true ) ) ) { return false; }

			return true;
		}
		
		/// <summary>
		/// POST送信整形
		/// </summary>
		override public string ToPostData()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append( base.ToPostData() );

			// With an empty base, the body is "target_player_id_csv=1,2&title=...&text=...".
			if ( sb.Length > 0 ) { sb.Append( "&" ); }
			// The title and text are percent-encoded, so "&", "=" and "+" stay inside their own
			// field.
			sb.Append( "target_player_id_csv=" + target_player_id_csv );
			sb.Append( "&title=" + EscapeValue( title ) );
			sb.Append( "&text=" + EscapeValue( text ) );

			return sb.ToString();
		}

		/// <summary>
		/// Percent-encodes a form value; null becomes an empty string.
		/// </summary>
		private static string EscapeValue( string value )
		{
			return value == null ? "" : System.Uri.EscapeDataString( value );
		}

		/// <summary>
		/// Photonに渡すための整形
		/// </summary>
		override public object[] Pack()
		{
			// The order is csv, title, text, and Unpack reads them back in the same sequence.
			List<object> list = new List<object>();
			list.AddRange( base.Pack() );

			list.Add( target_player_id_csv );
			list.Add( title );
			list.Add( text );

			return list.ToArray();
		}

		/// <summary>
		/// Photonから戻ってきた配列を変換
		/// </summary>
		/// <param name="obj">Photonから送られてきた結果</param>
		override public void Unpack( object[] obj, ref int count )
		{
			base.Unpack( obj, ref count );

			// Each string slot must be a byte[]. Any other type leads to a null argument and an
			// exception in GetString.
			target_player_id_csv = System.Text.Encoding.UTF8.GetString( obj[count++] as byte[] );
			title = System.Text.Encoding.UTF8.GetString( obj[count++] as byte[] );
			text = System.Text.Encoding.UTF8.GetString( obj[count++] as byte[] );
		}

		#endregion
	}
}
