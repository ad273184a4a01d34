/*
 * Builds a message_search request that looks up a player by name. The name is validated as a
 * string after the base, posted as one form pair, and packed as the last slot. Unpack decodes that
 * slot from UTF-8 bytes.
 */
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
	/// <summary>
	/// [message]
	/// フレンドIDからプレイヤー名を取得する
	/// </summary>
	public class ReqApiMessageSearch : ReqApiBase
	{
		/// <summary>
		/// constractor
		/// </summary>
		public ReqApiMessageSearch()
		{
		}
		/// <summary>
		/// API名
		/// </summary>
		public override string ApiName
		{
			get { return "message_search"; }
		}
		/// <summary>
		/// 同期処理のウエイトを必要とするかどうかを判定
		/// </summary>
		public override bool IsSync
		{
			get { return false; }
		}
		/// <summary>
		/// プレイヤー名
		/// </summary>
		public string player_name { get; set; }
		/// <summary>
		/// バリデーションチェック
		/// </summary>
		/// <returns>正常な場合true</returns>
		public override bool IsValid()
		{
			// A failing base check ends validation before the name is checked.
			if ( !base.IsValid() )
			{
				return false;
			}
			// 各パラメータ個別に可能な範囲でこの段階でチェック
			if ( ! IsValid_string( player_name, true ) )
			{
				return false;
			}
			return true;
		}
		public override string ToPostData()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append( base.ToPostData() );
			if ( sb.Length > 0 )
			{
				sb.Append( "&" );
			}
			// The name is appended as it is, without the percent-encoding that ReqApiMessageSend
			// applies, so any "&" or "=" in a name becomes part of the form text.
			sb.Append( "player_name=" + player_name );
			return sb.ToString();
		}
		/// <summary>
		/// バイナリシリアライズ化
		/// </summary>
		/// <returns>ObejectType配列</returns>
		public override object[] Pack()
		{
			List<object> objs = new List<object>();
			objs.AddRange( base.Pack() );
			objs.Add( player_name );
			return objs.ToArray();
		}
		/// <summary>
		/// バイナリデシリアライズ化
		/// </summary>
		/// <param name="obj">ObejectType配列</param>
		public override void Unpack( object[] obj, ref int count )
		{
			base.Unpack( obj, ref count );
			// The slot must be a byte array; any other type turns into null through "as", and
			// GetString then throws ArgumentNullException.
			player_name = Encoding.UTF8.GetString( obj[count++] as byte[] );
		}
	}
}
