/*
 * Sends a medal_consume request that names one item template ID. That ID is validated after the
 * base, posted as a form pair, and packed as the slot that follows the base slots.
 */
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
	/// <summary>
	/// [medal]
	/// 所有枚数分のメダルをアイテムに変える
	/// </summary>
	public class ReqApiMedalConsume : ReqApiBase
	{
		/// <summary>
		/// constractor
		/// </summary>
		public ReqApiMedalConsume()
		{
		}
		/// <summary>
		/// API名
		/// </summary>
		public override string ApiName
		{
			get { return "medal_consume"; }
		}
		/// <summary>
		/// 同期処理のウエイトを必要とするかどうかを判定
		/// </summary>
		public override bool IsSync
		{
			get { return false; }
		}
		/// <summary>
		/// The item template ID is the only request-specific value, and every method below uses it:
		/// IsValid, ToPostData, Pack and Unpack.
		/// </summary>
		public int item_template_id { get; set; }
		/// <summary>
		/// バリデーションチェック
		/// </summary>
		/// <returns>正常な場合true</returns>
		public override bool IsValid()
		{
			// The base check runs first and decides the result whenever it fails.
			if ( !base.IsValid() )
			{
				return false;
			}
			// 各パラメータ個別に可能な範囲でこの段階でチェック
			if ( ! IsValid_int( item_template_id, true, int.MinValue, int.MaxValue ) )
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
			// With empty base data and ID 40, the output is "item_template_id=40"; with base data
			// present, "&" comes first.
			sb.Append( "item_template_id=" + item_template_id );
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
			objs.Add( item_template_id );
			return objs.ToArray();
		}
		/// <summary>
		/// バイナリデシリアライズ化
		/// </summary>
		/// <param name="obj">ObejectType配列</param>
		public override void Unpack( object[] obj, ref int count )
		{
			base.Unpack( obj, ref count );
			// A null slot becomes 0, and an out-of-range boxed value throws OverflowException.
			item_template_id = System.Convert.ToInt32( obj[count++] );
		}
	}
}
