/*
 * Builds a hunt_retry_start request that carries a hunt ID and a retry token on top of the base
 * request. IsValid runs the base check first and then checks each field. ToPostData adds the two
 * fields as form pairs after the base data. Pack writes them, in order, after the base object
 * array, and Unpack reads them back from the same shared count cursor in that same order.
 */
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
	/// <summary>
	/// [hunt]
	/// ハンティング再挑戦開始
	/// </summary>
	public class ReqApiHuntRetryStart : ReqApiBase
	{
		/// <summary>
		/// constractor
		/// </summary>
		public ReqApiHuntRetryStart()
		{
		}
		/// <summary>
		/// API名
		/// </summary>
		public override string ApiName
		{
			get { return "hunt_retry_start"; }
		}
		/// <summary>
		/// 同期処理のウエイトを必要とするかどうかを判定
		/// </summary>
		public override bool IsSync
		{
			get { return false; }
		}
		/// <summary>
		/// ハンティングID
		/// 接続中サーバーマスターhunt.csvに記述されているIDを指定
		/// </summary>
		public int hunt_id { get; set; }
		/// <summary>
		/// 再挑戦用トークン
		/// </summary>
		public string retry_token { get; set; }
		/// <summary>
		/// バリデーションチェック
		/// </summary>
		/// <returns>正常な場合true</returns>
		public override bool IsValid()
		{
			// A base failure returns at once, so the field checks below only ever see a request
			// whose base part already passed.
			if ( !base.IsValid() )
			{
				return false;
			}
			// 各パラメータ個別に可能な範囲でこの段階でチェック
			if ( ! IsValid_int( hunt_id, true, int.MinValue, int.MaxValue ) )
			{
				return false;
			}
			if ( ! IsValid_string( retry_token, true ) )
			{
				return false;
			}
			return true;
		}
		public override string ToPostData()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append( base.ToPostData() );
			// The separator is added only when the base produced text, so the result never starts
			// with "&".
			if ( sb.Length > 0 )
			{
				sb.Append( "&" );
			}
			sb.Append( "hunt_id=" + hunt_id );
			// The token is appended as it is, with no percent-encoding; a null token yields
			// "retry_token=" with an empty value, since string concatenation treats null as empty.
			sb.Append( "&retry_token=" + retry_token );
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
			objs.Add( hunt_id );
			objs.Add( retry_token );
			return objs.ToArray();
		}
		/// <summary>
		/// バイナリデシリアライズ化
		/// </summary>
		/// <param name="obj">ObejectType配列</param>
		public override void Unpack( object[] obj, ref int count )
		{
			base.Unpack( obj, ref count );
			// The base has already advanced count past its own slots, so this reads the first slot
			// that Pack added after base.Pack().
			hunt_id = System.Convert.ToInt32( obj[count++] );
			// The slot is read as a byte array and decoded as UTF-8; if the slot is not a byte
			// array, "as" yields null and GetString throws ArgumentNullException.
			retry_token = Encoding.UTF8.GetString( obj[count++] as byte[] );
		}
	}
}
