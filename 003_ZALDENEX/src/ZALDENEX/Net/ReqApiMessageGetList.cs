/*
 * Builds a message_get_list request for one page of received messages: an offset, a count and a
 * type. Validation limits count to 0 through 50 and type to 0 through 1; offset gets the full int
 * range. ToPostData, Pack and Unpack handle the fields in the order offset, count, type.
 */
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
	/// <summary>
	/// [message]
	/// 受信メッセージリストを取得する
	/// </summary>
	public class ReqApiMessageGetList : ReqApiBase
	{
		/// <summary>
		/// constractor
		/// </summary>
		public ReqApiMessageGetList()
		{
		}
		/// <summary>
		/// API名
		/// </summary>
		public override string ApiName
		{
			get { return "message_get_list"; }
		}
		/// <summary>
		/// 同期処理のウエイトを必要とするかどうかを判定
		/// </summary>
		public override bool IsSync
		{
			get { return false; }
		}
		/// <summary>
		/// 取得オフセット
		/// </summary>
		public int offset { get; set; }
		/// <summary>
		/// 取得数
		/// </summary>
		public int count { get; set; }
		/// <summary>
		/// 取得タイプ
		/// 0:全メッセージ(デフォルト)
		/// 1:未読メッセージ
		/// </summary>
		public int type { get; set; }
		/// <summary>
		/// バリデーションチェック
		/// </summary>
		/// <returns>正常な場合true</returns>
		public override bool IsValid()
		{
			// The base validation runs first; if it fails, the page fields are never checked.
			if ( !base.IsValid() )
			{
				return false;
			}
			// 各パラメータ個別に可能な範囲でこの段階でチェック
			if ( ! IsValid_int( offset, true, int.MinValue, int.MaxValue ) )
			{
				return false;
			}
			// count is bounded to 0 through 50, so a request for 60 messages lies outside the
			// bounds and 50 is the largest value inside them.
			if ( ! IsValid_int( count, true, 0, 50 ) )
			{
				return false;
			}
			// type is bounded to 0 through 1, matching the documented all (0) and unread (1)
			// modes; a value of 2 lies outside. It passes false as the second argument, unlike
			// offset and count.
			if ( ! IsValid_int( type, false, 0, 1 ) )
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
			// With empty base data, offset 0, count 20 and type 1, the output is
			// "offset=0&count=20&type=1".
			sb.Append( "offset=" + offset );
			sb.Append( "&count=" + count );
			sb.Append( "&type=" + type );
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
			objs.Add( offset );
			objs.Add( count );
			objs.Add( type );
			return objs.ToArray();
		}
		/// <summary>
		/// バイナリデシリアライズ化
		/// </summary>
		/// <param name="obj">ObejectType配列</param>
		public override void Unpack( object[] obj, ref int count )
		{
			base.Unpack( obj, ref count );
			offset = System.Convert.ToInt32( obj[count++] );
			// The ref parameter named count hides the count property, so "this." is needed here;
			// without it, the assignment would overwrite the slot cursor instead of the field.
			this.count = System.Convert.ToInt32( obj[count++] );
			type = System.Convert.ToInt32( obj[count++] );
		}
	}
}
