/*
 * Builds a mission_event_sensor request that reports one integer, successed, which its field
 * documentation describes as the client's warp-success result. The value goes through base-first
 * validation, a single form pair, and a single array slot after the base data.
 */
using System.Text;
using System.Collections.Generic;

namespace ZALDENEX.Net
{
	/// <summary>
	/// [mission]
	/// ゲーム開始の処理
	/// </summary>
	public class ReqApiMissionEventSensor : ReqApiBase
	{
		/// <summary>
		/// constractor
		/// </summary>
		public ReqApiMissionEventSensor()
		{
		}
		/// <summary>
		/// API名
		/// </summary>
		public override string ApiName
		{
			get { return "mission_event_sensor"; }
		}
		/// <summary>
		/// 同期処理のウエイトを必要とするかどうかを判定
		/// </summary>
		public override bool IsSync
		{
			get { return false; }
		}
		/// <summary>
		/// クライアントが解析したワープ成功判定
		/// </summary>
		public int successed { get; set; }
		/// <summary>
		/// バリデーションチェック
		/// </summary>
		/// <returns>正常な場合true</returns>
		public override bool IsValid()
		{
			// The base validation must pass before successed is examined.
			if ( !base.IsValid() )
			{
				return false;
			}
			// 各パラメータ個別に可能な範囲でこの段階でチェック
			if ( ! IsValid_int( successed, false, int.MinValue, int.MaxValue ) )
			{
				// The check on successed used false as the second argument and the full int range
				// as its bounds, so no value lies outside them.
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
			// For successed 1 with empty base data, the output is "successed=1"; when base data is
			// present, "&" comes first.
			sb.Append( "successed=" + successed );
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
			objs.Add( successed );
			return objs.ToArray();
		}
		/// <summary>
		/// バイナリデシリアライズ化
		/// </summary>
		/// <param name="obj">ObejectType配列</param>
		public override void Unpack( object[] obj, ref int count )
		{
			base.Unpack( obj, ref count );
			// Reads the single slot that Pack added after the base; a null slot yields 0, and an
			// out-of-range value throws OverflowException.
			successed = System.Convert.ToInt32( obj[count++] );
		}
	}
}
