/*
 * Builds a hunt_start request from a hunt ID, a use type and a ticket item index. IsValid checks
 * the base and then each field, ToPostData writes the three fields as form pairs, and Pack and
 * Unpack carry them as array slots after the base data. All three of these methods handle the
 * fields in the fixed order hunt_id, use_type, ticket_item_index, and Unpack depends on that order
 * to pair each slot with its field.
 */
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
	/// <summary>
	/// [hunt]
	/// ハンティング開始
	/// </summary>
	public class ReqApiHuntStart : ReqApiBase
	{
		/// <summary>
		/// constractor
		/// </summary>
		public ReqApiHuntStart()
		{
		}
		/// <summary>
		/// API名
		/// </summary>
		public override string ApiName
		{
			get { return "hunt_start"; }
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
		/// 利用タイプ
		/// 1.チケットで遊ぶ(回数制のみ(時間制は不要とのこと))
		/// 2.アイテム（時間延長 or ガチャコインなど）
		/// 3.回数カウントなし（マスタを弄るのみ（限定ハンティング用）
		/// </summary>
		public int use_type { get; set; }
		/// <summary>
		/// use_type = 2 の場合。 ガチャコインIDなどを指定します
		/// </summary>
		public int ticket_item_index { get; set; }
		/// <summary>
		/// バリデーションチェック
		/// </summary>
		/// <returns>正常な場合true</returns>
		public override bool IsValid()
		{
			// The base check runs first and returns false before any field is looked at.
			if ( !base.IsValid() )
			{
				return false;
			}
			// 各パラメータ個別に可能な範囲でこの段階でチェック
			if ( ! IsValid_int( hunt_id, true, int.MinValue, int.MaxValue ) )
			{
				return false;
			}
			if ( ! IsValid_int( use_type, true, int.MinValue, int.MaxValue ) )
			{
				return false;
			}
			// ticket_item_index is the only field here that passes false as the second argument;
			// per its own documentation it applies only when use_type is 2. The full int bounds
			// leave no value outside them.
			if ( ! IsValid_int( ticket_item_index, false, int.MinValue, int.MaxValue ) )
			{
				return false;
			}
			return true;
		}
		public override string ToPostData()
		{
			StringBuilder sb = new StringBuilder();
			sb.Append( base.ToPostData() );
			// "&" joins the base data and this class's pairs only when the base data is not empty.
			// With empty base data and hunt_id 7, use_type 1 and ticket_item_index 0, the result
			// is "hunt_id=7&use_type=1&ticket_item_index=0".
			if ( sb.Length > 0 )
			{
				sb.Append( "&" );
			}
			sb.Append( "hunt_id=" + hunt_id );
			sb.Append( "&use_type=" + use_type );
			sb.Append( "&ticket_item_index=" + ticket_item_index );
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
			objs.Add( use_type );
			objs.Add( ticket_item_index );
			return objs.ToArray();
		}
		/// <summary>
		/// バイナリデシリアライズ化
		/// </summary>
		/// <param name="obj">ObejectType配列</param>
		public override void Unpack( object[] obj, ref int count )
		{
			base.Unpack( obj, ref count );
			// Convert.ToInt32 accepts any convertible boxed value, such as a long or a numeric
			// string. A null slot becomes 0, and a value outside the int range throws
			// OverflowException.
			hunt_id = System.Convert.ToInt32( obj[count++] );
			use_type = System.Convert.ToInt32( obj[count++] );
			ticket_item_index = System.Convert.ToInt32( obj[count++] );
		}
	}
}
