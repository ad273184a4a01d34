/*
 * Builds a message_delete request that identifies one message by two values: the sender's player
 * ID and the message's register date, stored as a long. The pair is validated after the base,
 * written as two form fields, and packed as two slots in the order player ID then date. Unpack
 * restores both values from the same positions.
 */
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
	/// <summary>
	/// [message]
	/// 指定送り主からの送信日時が指定したメッセージを削除しする
	/// </summary>
	public class ReqApiMessageDelete : ReqApiBase
	{
		/// <summary>
		/// constractor
		/// </summary>
		public ReqApiMessageDelete()
		{
		}
		/// <summary>
		/// API名
		/// </summary>
		public override string ApiName
		{
			get { return "message_delete"; }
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
			// A failing base check returns false before either identifying field is examined.
			if ( !base.IsValid() )
			{
				return false;
			}
			// 各パラメータ個別に可能な範囲でこの段階でチェック
			if ( ! IsValid_int( target_player_id, true, int.MinValue, int.MaxValue ) )
			{
				return false;
			}
			// register_date is a long, so it goes through IsValid_long; its bounds are the full
			// long range, so no date is outside them.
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
			// The date is written as its decimal long value, for example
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
			// Convert.ToInt64 also accepts a boxed int slot, which widens without loss; a null
			// slot becomes 0.
			register_date = System.Convert.ToInt64( obj[count++] );
		}
	}
}
