/*
 * Builds an item_consume_gem_ability request from three indexes: the gacha coin item to spend, the
 * target card, and the ability to raise. IsValid, ToPostData, Pack and Unpack all handle these
 * fields in the same order: item, card, ability. Unpack relies on that order, because it reads the
 * slots by position from the shared count cursor after the base has consumed its own slots.
 */
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
	/// <summary>
	/// [item]
	/// アイテムGem割振: ガチャコインを消費して、指定したカードの指定したアビリティを上昇させる。
	/// </summary>
	public class ReqApiItemConsumeGemAbility : ReqApiBase
	{
		/// <summary>
		/// constractor
		/// </summary>
		public ReqApiItemConsumeGemAbility()
		{
		}
		/// <summary>
		/// API名
		/// </summary>
		public override string ApiName
		{
			get { return "item_consume_gem_ability"; }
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
		/// [in] 対象のカード指定（index）
		/// </summary>
		public int target_card_index { get; set; }
		/// <summary>
		/// [in] 上昇アビリティ選択
		/// 0:出力 1:弾数 2:最大HP 3:防御力 4:機動力 5:照明
		/// </summary>
		public int target_ability_index { get; set; }
		/// <summary>
		/// バリデーションチェック
		/// </summary>
		/// <returns>正常な場合true</returns>
		public override bool IsValid()
		{
			// The base check comes first; if it fails, none of the three indexes is examined.
			if ( !base.IsValid() )
			{
				return false;
			}
			// 各パラメータ個別に可能な範囲でこの段階でチェック
			if ( ! IsValid_int( target_item_index, true, int.MinValue, int.MaxValue ) )
			{
				return false;
			}
			if ( ! IsValid_int( target_card_index, true, int.MinValue, int.MaxValue ) )
			{
				return false;
			}
			// target_ability_index passes false as the second argument, while the two indexes
			// above pass true. Its bounds are the full int range, not the documented 0 to 5
			// selector (0 output through 5 lighting), so a value such as 9 is not outside them.
			if ( ! IsValid_int( target_ability_index, false, int.MinValue, int.MaxValue ) )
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
			// With empty base data, item 3, card 10 and ability 2, the output is
			// "target_item_index=3&target_card_index=10&target_ability_index=2".
			sb.Append( "target_item_index=" + target_item_index );
			sb.Append( "&target_card_index=" + target_card_index );
			sb.Append( "&target_ability_index=" + target_ability_index );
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
			objs.Add( target_card_index );
			objs.Add( target_ability_index );
			return objs.ToArray();
		}
		/// <summary>
		/// バイナリデシリアライズ化
		/// </summary>
		/// <param name="obj">ObejectType配列</param>
		public override void Unpack( object[] obj, ref int count )
		{
			base.Unpack( obj, ref count );
			// The three reads must stay in the order of the three Add calls in Pack; swapping two
			// of them would put the card index into the item field.
			target_item_index = System.Convert.ToInt32( obj[count++] );
			target_card_index = System.Convert.ToInt32( obj[count++] );
			target_ability_index = System.Convert.ToInt32( obj[count++] );
		}
	}
}
