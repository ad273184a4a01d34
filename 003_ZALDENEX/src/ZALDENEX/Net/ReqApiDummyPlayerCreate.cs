/*
 * Carries a player_name and an invite_code under the constant API name dummy_player_create.
 * IsValid checks the base and then player_name only, so invite_code has no check here, yet
 * ToPostData still writes it and Pack still adds it. Both fields follow the base's data in the
 * same order in ToPostData, Pack and Unpack.
 */
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
	////////////////////////////////////////////////////////
	/// <summary>
	/// __DUMMY_PLAYER_CREATE
	/// </summary>
	////////////////////////////////////////////////////////
	public class ReqApiDummyPlayerCreate : ReqApiBase
	{
		////////////////////////////////////////////////////////
		/// <summary>
		/// コンストラクタ
		/// </summary>
		////////////////////////////////////////////////////////
		public ReqApiDummyPlayerCreate()
		{
		}

		////////////////////////////////////////////////////////
		/// <summary>
		/// APIKeyを返す
		/// </summary>
		////////////////////////////////////////////////////////
		override public string ApiName
		{
			get { return "dummy_player_create"; }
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

		/// <summary><param value="player_name">プレイヤー名
		/// </param></summary> 
		public string player_name { get; set; }

		/// <summary><param value="invite_code">招待用コード
		/// </param></summary> 
		public string invite_code { get; set; }

		#endregion
		#region リクエスト
		
		/// <summary>
		/// リクエストの有効性を検証する。
		/// </summary>
		override public bool IsValid()
		{
			if ( !base.IsValid() ) { return false; }

			// The name uses the same true flag as the string checks in the other requests.
			if ( !( IsValid_string( player_name, true ) ) ) { return false; }

			return true;
		}
		
		/// <summary>
		/// POST送信整形
		/// </summary>
		override public string ToPostData()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append( base.ToPostData() );

			// With an empty base the body starts at player_name, e.g. player_name=P&invite_code=X.
			if ( sb.Length > 0 ) { sb.Append( "&" ); }
			sb.Append( "player_name=" + player_name );
			// A null invite_code gives invite_code= with nothing after it.
			sb.Append( "&invite_code=" + invite_code );

			return sb.ToString();
		}

		/// <summary>
		/// Photonに渡すための整形
		/// </summary>
		override public object[] Pack()
		{
			List<object> list = new List<object>();
			list.AddRange( base.Pack() );

			list.Add( player_name );
			// A null invite_code is added as a null entry, so the number of entries stays the
			// same.
			list.Add( invite_code );

			return list.ToArray();
		}

		/// <summary>
		/// Photonから戻ってきた配列を変換
		/// </summary>
		/// <param name="obj">Photonから送られてきた結果</param>
		override public void Unpack( object[] obj, ref int count )
		{
			base.Unpack( obj, ref count );

			player_name = System.Text.Encoding.UTF8.GetString( obj[count++] as byte[] );
			// The code entry must be a byte array for GetString; a null entry or one of another
			// type leads to ArgumentNullException.
			invite_code = System.Text.Encoding.UTF8.GetString( obj[count++] as byte[] );
		}

		#endregion
	}
}
