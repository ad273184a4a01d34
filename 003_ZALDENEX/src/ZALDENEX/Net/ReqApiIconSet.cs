/*
 * Sends an icon_set request naming one icon template ID. The ID is checked after the base
 * validation, appended as a form pair after the base data, and packed into the slot that follows
 * the base slots, where Unpack looks for it.
 */
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
	/// <summary>
	/// [icons]
	/// 使用アイコン設定
	/// </summary>
	public class ReqApiIconSet : ReqApiBase
	{
		/// <summary>
		/// constractor
		/// </summary>
		public ReqApiIconSet()
		{
		}
		/// <summary>
		/// API名
		/// </summary>
		public override string ApiName
		{
			get { return "icon_set"; }
		}
		/// <summary>
		/// 同期処理のウエイトを必要とするかどうかを判定
		/// </summary>
		public override bool IsSync
		{
			get { return false; }
		}
		/// <summary>
		/// 使用アイコンに設定するアイコンテンプレートID
		/// </summary>
		public int icon_template_id { get; set; }
		/// <summary>
		/// バリデーションチェック
		/// </summary>
		/// <returns>正常な場合true</returns>
		public override bool IsValid()
		{
			// The base validation gates the field check; a failing base returns false before
			// icon_template_id is examined.
			if ( !base.IsValid() )
			{
				return false;
			}
			// 各パラメータ個別に可能な範囲でこの段階でチェック
			if ( ! IsValid_int( icon_template_id, true, int.MinValue, int.MaxValue ) )
			{
				// The bounds passed are the full int range, so no icon_template_id lies outside
				// them.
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
			// With empty base data and an ID of 12, the result is "icon_template_id=12"; with base
			// data present, "&" comes first.
			sb.Append( "icon_template_id=" + icon_template_id );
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
			objs.Add( icon_template_id );
			return objs.ToArray();
		}
		/// <summary>
		/// バイナリデシリアライズ化
		/// </summary>
		/// <param name="obj">ObejectType配列</param>
		public override void Unpack( object[] obj, ref int count )
		{
			base.Unpack( obj, ref count );
			// A null slot converts to 0, and a value outside the int range throws
			// OverflowException.
			icon_template_id = System.Convert.ToInt32( obj[count++] );
		}
	}
}
