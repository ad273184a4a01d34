/*
 * Builds a message_send request with a recipient ID, a title and a body. After the base check, the
 * recipient and both texts are validated. ToPostData percent-encodes the two texts, while Pack
 * stores them as the raw strings. All three fields keep the order recipient, title, text in every
 * method, and Unpack depends on that order.
 */
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
	/// <summary>
	/// [message]
	/// メッセージを送信する
	/// </summary>
	public class ReqApiMessageSend : ReqApiBase
	{
		/// <summary>
		/// constractor
		/// </summary>
		public ReqApiMessageSend()
		{
		}
		/// <summary>
		/// API名
		/// </summary>
		public override string ApiName
		{
			get { return "message_send"; }
		}
		/// <summary>
		/// 同期処理のウエイトを必要とするかどうかを判定
		/// </summary>
		public override bool IsSync
		{
			get { return false; }
		}
		/// <summary>
		/// 送り先
		/// </summary>
		public int target_player_id { get; set; }
		/// <summary>
		/// メッセージタイトル
		/// </summary>
		public string title { get; set; }
		/// <summary>
		/// メッセージ本文
		/// </summary>
		public string text { get; set; }
		/// <summary>
		/// バリデーションチェック
		/// </summary>
		/// <returns>正常な場合true</returns>
		public override bool IsValid()
		{
			// The base check runs first, and a failure skips every field check.
			if ( !base.IsValid() )
			{
				return false;
			}
			// 各パラメータ個別に可能な範囲でこの段階でチェック
			if ( ! IsValid_int( target_player_id, true, int.MinValue, int.MaxValue ) )
			{
				return false;
			}
			// title and text both pass true as the second argument of the string check.
			if ( ! IsValid_string( title, true ) )
			{
				return false;
			}
			if ( ! IsValid_string( text, true ) )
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
			sb.Append( "target_player_id=" + target_player_id );
			// EscapeDataString percent-encodes the text, so a title of "a&b" is sent as "a%26b"
			// and cannot split the form. The "?? """ turns a null title into an empty value,
			// because EscapeDataString throws ArgumentNullException on null.
			sb.Append( "&title=" + System.Uri.EscapeDataString( title ?? "" ) );
			sb.Append( "&text=" + System.Uri.EscapeDataString( text ?? "" ) );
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
			objs.Add( target_player_id );
			// The unescaped strings go into the array; the encoding applies only to the form
			// output.
			objs.Add( title );
			objs.Add( text );
			return objs.ToArray();
		}
		/// <summary>
		/// バイナリデシリアライズ化
		/// </summary>
		/// <param name="obj">ObejectType配列</param>
		public override void Unpack( object[] obj, ref int count )
		{
			base.Unpack( obj, ref count );
			target_player_id = System.Convert.ToInt32( obj[count++] );
			// Both texts are decoded as UTF-8 from byte arrays in title-then-text order; a slot
			// that is not a byte array makes GetString throw.
			title = Encoding.UTF8.GetString( obj[count++] as byte[] );
			text = Encoding.UTF8.GetString( obj[count++] as byte[] );
		}
	}
}
