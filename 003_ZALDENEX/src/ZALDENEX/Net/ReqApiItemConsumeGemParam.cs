/*
 * Builds an item_consume_gem_param request: which gacha coin item to spend, how many times to
 * generate, and which card to use. The three integers go through base-first validation, a form
 * string, and a packed object array, always in the order item index, item count, card index.
 * Unpack rebuilds them in that order from the cursor the base leaves behind.
 */
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
	/// <summary>
	/// [item]
	/// アイテムGem消費(パラメータ割り振り取得): ガチャコインを消費して、指定したカードの各アビリティの初期値割振りを1回ずつロールし返す。
	/// </summary>
	public class ReqApiItemConsumeGemParam : ReqApiBase
	{
		/// <summary>
		/// constractor
		/// </summary>
		public ReqApiItemConsumeGemParam()
		{
		}
		/// <summary>
		/// API名
		/// </summary>
		public override string ApiName
		{
			get { return "item_consume_gem_param"; }
		}
		/// <summary>
		/// 同期処理のウエイトを必要とするかどうかを判定
		/// </summary>
		public override bool IsSync
		{
			get { return false; }
		}
		/// <summary>
		/// [in] ガチャコインアイテム指定（index）
		/// </summary>
		public int target_item_index { get; set; }
		/// <summary>
		/// [in] 生成回数
		/// </summary>
		public int target_item_count { get; set; }
		/// <summary>
		/// [in] 対象のカード指定（index）
		/// </summary>
		public int target_card_index { get; set; }
		/// <summary>
		/// バリデーションチェック
		/// </summary>
		/// <returns>正常な場合true</returns>
		public override bool IsValid()
		{
			// The base validation short-circuits, so a failing base never reaches the field
			// checks.
			if ( !base.IsValid() )
			{
				return false;
			}
			// 各パラメータ個別に可能な範囲でこの段階でチェック
			if ( ! IsValid_int( target_item_index, true, int.MinValue, int.MaxValue ) )
			{
				return false;
			}
			// target_item_count gets the full int range as its bounds, so those bounds exclude
			// neither zero nor a negative count.
			if ( ! IsValid_int( target_item_count, true, int.MinValue, int.MaxValue ) )
			{
				return false;
			}
			if ( ! IsValid_int( target_card_index, true, int.MinValue, int.MaxValue ) )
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
			// With empty base data, item 4, count 2 and card 8, the output is
			// "target_item_index=4&target_item_count=2&target_card_index=8".
			sb.Append( "target_item_index=" + target_item_index );
			sb.Append( "&target_item_count=" + target_item_count );
			sb.Append( "&target_card_index=" + target_card_index );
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
			objs.Add( target_item_index );
			objs.Add( target_item_count );
			objs.Add( target_card_index );
			return objs.ToArray();
		}
		/// <summary>
		/// バイナリデシリアライズ化
		/// </summary>
		/// <param name="obj">ObejectType配列</param>
		public override void Unpack( object[] obj, ref int count )
		{
			base.Unpack( obj, ref count );
			// Each read advances count by one, so the three fields take the three slots right
			// after the base slots, in the same order Pack wrote them.
			target_item_index = System.Convert.ToInt32( obj[count++] );
			target_item_count = System.Convert.ToInt32( obj[count++] );
			target_card_index = System.Convert.ToInt32( obj[count++] );
		}
	}
}
