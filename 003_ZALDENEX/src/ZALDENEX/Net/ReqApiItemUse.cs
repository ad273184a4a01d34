/*
 * Sends an item_use request naming one of the user's items by index. The index is validated after
 * the base, appended as a form pair, and stored as the slot after the base slots, from which
 * Unpack reads it back.
 */
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
	/// <summary>
	/// [item]
	/// ユーザがアイテムを使用する
	/// </summary>
	public class ReqApiItemUse : ReqApiBase
	{
		/// <summary>
		/// constractor
		/// </summary>
		public ReqApiItemUse()
		{
		}
		/// <summary>
		/// API名
		/// </summary>
		public override string ApiName
		{
			get { return "item_use"; }
		}
		/// <summary>
		/// 同期処理のウエイトを必要とするかどうかを判定
		/// </summary>
		public override bool IsSync
		{
			get { return false; }
		}
		/// <summary>
		/// ユーザのアイテムのインデックス
		/// </summary>
		public int item_index { get; set; }
		/// <summary>
		/// バリデーションチェック
		/// </summary>
		/// <returns>正常な場合true</returns>
		public override bool IsValid()
		{
			// A base failure returns false before item_index is checked.
			if ( !base.IsValid() )
			{
				return false;
			}
			// 各パラメータ個別に可能な範囲でこの段階でチェック
			if ( ! IsValid_int( item_index, true, int.MinValue, int.MaxValue ) )
			{
				// The bounds are the full int range, so no item_index falls outside them.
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
			// For item_index 5 with empty base data, the output is "item_index=5"; otherwise "&"
			// separates it from the base pairs.
			sb.Append( "item_index=" + item_index );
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
			objs.Add( item_index );
			return objs.ToArray();
		}
		/// <summary>
		/// バイナリデシリアライズ化
		/// </summary>
		/// <param name="obj">ObejectType配列</param>
		public override void Unpack( object[] obj, ref int count )
		{
			base.Unpack( obj, ref count );
			// Convert.ToInt32 turns a null slot into 0 and throws OverflowException for a boxed
			// value outside the int range.
			item_index = System.Convert.ToInt32( obj[count++] );
		}
	}
}
