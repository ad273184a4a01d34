/*
 * Builds a message_set_read request that identifies one message by its sender's player ID and its
 * long register date. The two values are validated after the base, posted as two form pairs, and
 * packed into two slots in the order sender then date, which Unpack reads back in that order.
 */
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
	/// <summary>
	/// [message]
	/// メッセージを後読みにする
	/// </summary>
	public class ReqApiMessageSetRead : ReqApiBase
	{
		/// <summary>
		/// constractor
		/// </summary>
		public ReqApiMessageSetRead()
		{
		}
		/// <summary>
		/// API名
		/// </summary>
		public override string ApiName
		{
			get { return "message_set_read"; }
		}
		/// <summary>
		/// 同期処理のウエイトを必要とするかどうかを判定
		/// </summary>
		public override bool IsSync
		{
			get { return false; }
		}
		/// <summary>
		/// 送り主
		/// </summary>
		public int target_player_id { get; set; }
		/// <summary>
		/// 送信予定日時
		/// </summary>
		public long register_date { get; set; }
		/// <summary>
		/// バリデーションチェック
		/// </summary>
		/// <returns>正常な場合true</returns>
		public override bool IsValid()
		{
			// The base validation gates the two field checks that follow.
			if ( !base.IsValid() )
			{
				return false;
			}
			// 各パラメータ個別に可能な範囲でこの段階でチェック
			if ( ! IsValid_int( target_player_id, true, int.MinValue, int.MaxValue ) )
			{
				return false;
			}
			// The long date uses IsValid_long with the full long range as its bounds, so no date
			// value lies outside them.
			if ( ! IsValid_long( register_date, true, long.MinValue, long.MaxValue ) )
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
			// The date is written in decimal, giving for example
			// "target_player_id=101&register_date=1500000000" when the base data is empty.
			sb.Append( "&register_date=" + register_date );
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
			objs.Add( register_date );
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
			// Convert.ToInt64 accepts a boxed int or long in this slot; a null slot yields 0.
			register_date = System.Convert.ToInt64( obj[count++] );
		}
	}
}
