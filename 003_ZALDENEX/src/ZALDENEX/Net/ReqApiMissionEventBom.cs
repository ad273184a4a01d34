/*
 * Builds a mission_event_bom request carrying a single direction integer. The value is validated
 * after the base, posted as one form pair, and packed as the last slot, from which Unpack restores
 * it.
 */
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
	/// <summary>
	/// [mission]
	/// ゲーム開始の処理
	/// </summary>
	public class ReqApiMissionEventBom : ReqApiBase
	{
		/// <summary>
		/// constractor
		/// </summary>
		public ReqApiMissionEventBom()
		{
		}
		/// <summary>
		/// API名
		/// </summary>
		public override string ApiName
		{
			get { return "mission_event_bom"; }
		}
		/// <summary>
		/// 同期処理のウエイトを必要とするかどうかを判定
		/// </summary>
		public override bool IsSync
		{
			get { return false; }
		}
		/// <summary>
		/// 起動方向
		/// </summary>
		public int direction { get; set; }
		/// <summary>
		/// バリデーションチェック
		/// </summary>
		/// <returns>正常な場合true</returns>
		public override bool IsValid()
		{
			// The base check runs first; a failure returns false before direction is checked.
			if ( !base.IsValid() )
			{
				return false;
			}
			// 各パラメータ個別に可能な範囲でこの段階でチェック
			if ( ! IsValid_int( direction, false, int.MinValue, int.MaxValue ) )
			{
				// direction passes false as the second argument, and its bounds are the full int
				// range, so no value lies outside them.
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
			// For direction 2 with empty base data, the output is "direction=2".
			sb.Append( "direction=" + direction );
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
			objs.Add( direction );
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
			direction = System.Convert.ToInt32( obj[count++] );
		}
	}
}
